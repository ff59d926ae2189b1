/*
 * Holds one person's profile as public fields: ID, name parts, age, handedness, language and
 * creation time. It can be filled field by field after the parameterless constructor, or all at
 * once through the full one.
 */
namespace strikeKeyboardMain
{
    using System;
    using System.Text.Json;
    using System.Web;

    public class Card
    {
        public string id;  // 病人ID、醫護人員ID、個案中心管理人員ID (8碼)
        public string lastName;  // 姓氏
        public string givenName;  // 名字
        /// <summary>
        /// Stays 0 when the parameterless constructor is used and the field is not set later.
        /// </summary>
        public int age = 0;  // 病人年齡
        public string hand;  // 慣用手：左手、右手
        public string lang;  // 語言：cn、tw
        public DateTime createDate;

        public Card()
        {
        }

        public Card(string id, string lastName, string givenName, int age, string hand, string lang, DateTime createDate)
        {
            this.id = id;
            this.lastName = lastName;
            this.givenName = givenName;
            this.age = age;
            this.hand = hand;
            this.lang = lang;
            this.createDate = createDate;
        }
    }
}
