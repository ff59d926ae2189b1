/*
 * Holds one exercise-session record: user, subject, duration, a remark, per-game result counts and
 * a creation time. Each count is a nullable int, so a missing result stays null, which is
 * different from zero. The record can be built empty and filled field by field, or built in one
 * call with the full constructor. That constructor copies each argument into the field of the same
 * name with no checks.
 */
namespace strikeKeyboardMain
{
    using System;

    public class Exercise
    {
        /// <summary>
        /// Nullable, so a record can exist without an id; the full constructor stores whatever it
        /// is given, null included.
        /// </summary>
        public int? id;
        public string userId;
        public string subjectId;
        /// <summary>
        /// Not nullable, unlike the counts: an empty-constructed record reads 0 here, not null.
        /// </summary>
        public int duration;
        public string remark;
        /// <summary>
        /// Games 1 and 3 keep only question and correct counts. Game 2's four rounds and games 4 to
        /// 6 each keep score, correct, miss and wrong.
        /// </summary>
        public int? g1_question;
        public int? g1_correct;
        public int? g2_1_score;
        public int? g2_1_correct;
        public int? g2_1_miss;
        public int? g2_1_wrong;
        /// <summary>
        /// These two game-2 values are declared after round 1 here but come before every round
        /// field in the constructor's parameter list.
        /// </summary>
        public int? g2_people;
        public int? g2_card;
        public int? g2_2_score;
        public int? g2_2_correct;
        public int? g2_2_miss;
        public int? g2_2_wrong;
        public int? g2_3_score;
        public int? g2_3_correct;
        public int? g2_3_miss;
        public int? g2_3_wrong;
        public int? g2_4_score;
        public int? g2_4_correct;
        public int? g2_4_miss;
        public int? g2_4_wrong;
        public int? g3_question;
        public int? g3_correct;
        public int? g4_score;
        public int? g4_correct;
        public int? g4_miss;
        public int? g4_wrong;
        public int? g5_score;
        public int? g5_correct;
        public int? g5_miss;
        public int? g5_wrong;
        public int? g6_score;
        public int? g6_correct;
        public int? g6_miss;
        public int? g6_wrong;
        /// <summary>
        /// Stays DateTime.MinValue when the parameterless constructor is used.
        /// </summary>
        public DateTime createDate;

        public Exercise()
        {

        }

        /// <summary>
        /// Arguments are positional. g2_people and g2_card come right after g1_correct, so
        /// g2_1_score is the tenth argument. Since all these parameters are int?, passing values in
        /// field-declaration order still compiles but puts them into the wrong fields.
        /// </summary>
        public Exercise(int? id, string userId, string subjectId, int duration, string remark, int? g1_question, 
            int? g1_correct, int? g2_people, int? g2_card, int? g2_1_score, int? g2_1_correct, int? g2_1_miss, 
            int? g2_1_wrong, int? g2_2_score, int? g2_2_correct, int? g2_2_miss, int? g2_2_wrong, int? g2_3_score,
            int? g2_3_correct, int? g2_3_miss, int? g2_3_wrong, int? g2_4_score, int? g2_4_correct, int? g2_4_miss,
            int? g2_4_wrong, int? g3_question, int? g3_correct, int? g4_score, int? g4_correct, int? g4_miss, int? g4_wrong,
            int? g5_score, int? g5_correct, int? g5_miss, int? g5_wrong, int? g6_score, int? g6_correct, int? g6_miss,
            int? g6_wrong, DateTime createDate)
        {
            this.id = id;
            this.userId = userId;
            this.subjectId = subjectId;
            this.duration = duration;
            this.remark = remark;
            this.g1_question = g1_question;
            this.g1_correct = g1_correct;
            this.g2_people = g2_people;
            this.g2_card = g2_card;
            this.g2_1_score = g2_1_score;
            this.g2_1_correct = g2_1_correct;
            this.g2_1_miss = g2_1_miss;
            this.g2_1_wrong = g2_1_wrong;
            this.g2_2_score = g2_2_score;
            this.g2_2_correct = g2_2_correct;
            this.g2_2_miss = g2_2_miss;
            this.g2_2_wrong = g2_2_wrong;
            this.g2_3_score = g2_3_score;
            this.g2_3_correct = g2_3_correct;
            this.g2_3_miss = g2_3_miss;
            this.g2_3_wrong = g2_3_wrong;
            this.g2_4_score = g2_4_score;
            this.g2_4_correct = g2_4_correct;
            this.g2_4_miss = g2_4_miss;
            this.g2_4_wrong = g2_4_wrong;
            this.g3_question = g3_question;
            this.g3_correct = g3_correct;
            this.g4_score = g4_score;
            this.g4_correct = g4_correct;
            this.g4_miss = g4_miss;
            this.g4_wrong = g4_wrong;
            this.g5_score = g5_score;
            this.g5_correct = g5_correct;
            this.g5_miss = g5_miss;
            this.g5_wrong = g5_wrong;
            this.g6_score = g6_score;
            this.g6_correct = g6_correct;
            this.g6_miss = g6_miss;
            this.g6_wrong = g6_wrong;
            this.createDate = createDate;
        }
    }
}
