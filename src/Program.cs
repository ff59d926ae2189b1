/*
 * Shows the Bluetooth setup dialog modally, then runs the practice window only if the dialog ends
 * with allReady set.
 */
namespace strikeKeyboardMain
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// 參數: userId token。先開藍牙設定，硬件就緒後才開練習視窗。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var bluetooth = new Bluetooth();
            bluetooth.ShowDialog();
            if (bluetooth.allReady)
            {
                // Iframe takes the token first, so args[1] is passed ahead of args[0].
                Application.Run(new Iframe(args[1], args[0]));
            }
        }
    }
}
