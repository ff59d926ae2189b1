using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using InTheHand.Net;
using strikeKeyboardMain.Properties;

namespace strikeKeyboardMain.Tests
{
    /// <summary>
    /// Each test starts unlinked with no saved address, and with the HC-06 stand-in running and
    /// listed as the one paired module.
    /// </summary>
    public abstract class Board : IDisposable
    {
        protected const string Address = "98D331F51234";
        internal readonly Stand hc06 = new Stand("hc06.py", Stand.FreePort());

        protected Board()
        {
            Modules($"HC-06 {Address} yes {hc06.Port}");
            Unlink();
            SaveAddress("", "");
        }

        public virtual void Dispose()
        {
            hc06.Dispose();
            Unlink();
        }

        protected static void Modules(params string[] lines)
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", file);
        }

        protected static void SaveAddress(string base64 = null, string display = Address)
        {
            // A null base64 stores the display address's bytes as Base64. The constructor passes
            // "" for both, so the stored address stays empty.
            Settings.Default.deviceAddress = base64 ?? Convert.ToBase64String(BluetoothAddress.Parse(display).ToByteArray());
            Settings.Default.deviceAddressDisplay = display;
            Settings.Default.Save();
        }

        private static void Unlink()
        {
            // Bluetooth.client is static and outlives each test, so it is closed and cleared here.
            Bluetooth.client?.Close();
            Bluetooth.client = null;
        }

        /// <summary>
        /// Shows the form as a dialog, runs drive once it is shown, then closes it.
        /// </summary>
        internal static async Task<T> Show<T>(T form, Func<T, Task> drive = null) where T : Form
        {
            Task driving = null;
            async Task Drive()
            {
                try
                {
                    // Yielding lets the Shown handler return to the dialog's message loop before
                    // drive runs, instead of running drive inside the event.
                    await Task.Yield();
                    if (drive != null)
                    {
                        await drive(form);
                    }
                }
                finally
                {
                    // Closing in finally ends ShowDialog even when drive throws.
                    form.Close();
                }
            }
            form.Shown += (s, e) => driving = Drive();
            form.ShowDialog();
            // Driving stays null if the form was never shown. Awaiting it passes on any exception
            // from drive.
            if (driving != null)
            {
                await driving;
            }
            return form;
        }

        /// <summary>Links as Program does: the Bluetooth window with the saved address, then 連接.</summary>
        internal static async Task Link()
        {
            SaveAddress();
            var bluetooth = await Show(new Bluetooth(), b =>
            {
                Ui.Click(b, "btnConnect");
                return Task.CompletedTask;
            });
            Xunit.Assert.True(bluetooth.allReady);
        }

        internal static string Text(Form form, string label)
        {
            return Ui.Get<Label>(form, label).Text;
        }
    }
}
