/*
 * Holds program-wide mutable state in static fields: a debug switch and window position, the
 * current selection and list-view positions, product identity, and two service URLs. The URLs are
 * read from appSettings once, with built-in fallbacks.
 */
namespace strikeKeyboardMain
{
    public static class Common
    {
        public static bool debugMode = false;
        /// <summary>
        /// The negative X places this point left of the primary screen's origin.
        /// </summary>
        public static System.Drawing.Point debugWindowsPosition = new System.Drawing.Point(-1700, 150);
        public static string selectExerciseId = "";

        public static double version = 2.3;
        public static int productId = 3;
        public static string programName = "連環快拍-第二代";
        /// <summary>
        /// Computed once during type initialization, after programName and version because field
        /// initializers run in textual order; with 2.3 it becomes the name followed by " v.2.3".
        /// Changing version later does not update this string.
        /// </summary>
        public static string programNameVersion = programName + " v." + version.ToString("0.0");
        /// <summary>
        /// The program's config file may point these elsewhere (appSettings apiUrl and productUrl).
        /// </summary>
        public static string apiUrl = System.Configuration.ConfigurationManager.AppSettings["apiUrl"] ?? "https://portal.example/api/";
        public static string productUrl = System.Configuration.ConfigurationManager.AppSettings["productUrl"] ?? "https://www.example/training/play-html5-eworkshop.php";

        public static int lvSubjectIndex = 0;
        public static int lvSubjectOrder = 0;
        public static int lvExerciseIndex = 0;
    }
}
