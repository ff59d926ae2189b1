/*
 * Runs the assembly's real entry point on Ui's thread with user u7 and token t7, and checks the
 * address the practice window opens.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace strikeKeyboardMain.Tests
{
    public class ProgramTests : Board
    {
        [Fact]
        public void MainLinksThenRunsThePracticeWindowForTheUser()
        {
            SaveAddress();
            string page = null;
            Ui.Run(async () =>
            {
                async Task Drive()
                {
                    await Ui.Until(() => Application.OpenForms.OfType<Bluetooth>().Any(f => f.Visible), "the Bluetooth window");
                    Ui.Click(Application.OpenForms.OfType<Bluetooth>().Single(), "btnConnect");
                    await Ui.Until(() => Application.OpenForms.OfType<Iframe>().Any(f => f.browser?.CoreWebView2 != null), "the practice window");
                    var frame = Application.OpenForms.OfType<Iframe>().Single();
                    page = frame.browser.Text;
                    Ui.Click(frame, "button1");
                }
                // Drive starts before Main because Main blocks in ShowDialog and later in
                // Application.Run. Drive's awaits resume inside the message loops those calls run,
                // so it can click btnConnect and then button1, which ends Application.Run and lets
                // Main return.
                var driving = Drive();
                typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "u7", "t7" } });
                await driving;
            });
            Assert.StartsWith("http://127.0.0.1:18080/training/play.php?id=u-c02&userId=u7&token=t7", page);
        }
    }
}
