/*
 * xUnit tests of the practice window Iframe. Practice links a module as Program does, shows an
 * Iframe for user u1, waits until its browser has a CoreWebView2 and then hands it to the test.
 * Lines sent through hc06.Send stand for module input. A python3 portal stand, listening on the
 * port of Common.apiUrl, logs what the window posts, and the tests count those lines. The card
 * tests read the window's private arrays and PictureBoxes by reflection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using strikeKeyboardMain.Properties;
using Xunit;

namespace strikeKeyboardMain.Tests
{
    public class IframeTests : Board
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts its own portal process,
        /// and Dispose kills it before the base cleanup runs.
        /// </summary>
        private readonly Stand portal = new Stand("portal.py", new Uri(Common.apiUrl).Port);

        public override void Dispose()
        {
            portal.Dispose();
            base.Dispose();
        }

        /// <summary>Links as Program does, opens the practice window for u1 and drives it.</summary>
        private void Practice(Func<Iframe, Task> drive, string token = "t1")
        {
            Ui.Run(async () =>
            {
                await Link();
                var frame = new Iframe(token, "u1");
                frame.Show();
                try
                {
                    await Ui.Until(() => frame.browser?.CoreWebView2 != null, "the page");
                    await drive(frame);
                }
                finally
                {
                    // Closes the frame even when drive throws, before Run rethrows the error.
                    frame.Close();
                }
            });
        }

        private static string[] Cards(Iframe frame, string field)
        {
            // Before the window has set the field, Get returns null; four null entries let callers
            // index without throwing.
            return Ui.Get<string[]>(frame, field) ?? new string[4];
        }

        [Fact]
        public void OpenShowsTheUsersPageThenMaximizes()
        {
            Practice(async frame =>
            {
                Assert.Equal(Common.programNameVersion, frame.Text);
                // The browser stub shows the navigated address followed by CRLF, so this checks
                // the address built from productUrl, id u-c02, the user id and the token.
                Assert.Equal(Common.productUrl + "?id=u-c02&userId=u1&token=t1\r\n", frame.browser.Text);
                var screen = Screen.PrimaryScreen.WorkingArea;
                // The window must first open smaller than the working area and then grow to cover
                // it within 3 seconds.
                Assert.True(frame.Height < screen.Height);
                // Under Mono and openbox WindowState reads Normal still; the bounds tell.
                await Ui.Until(() => frame.Width >= screen.Width && frame.Height >= screen.Height, "the maximized window", 3);
            });
        }

        [Fact]
        public void ASilentModuleTurnsTheLightRedAndDropsTheLink()
        {
            Practice(async frame =>
            {
                // A second of a linked module raises no box; once hc06 is gone, the window must
                // warn 硬件狀態不正確, show the red light and drop the static client.
                await Task.Delay(1000);
                Assert.Empty(Ui.Messages);
                hc06.Dispose();
                await Ui.Until(() => Ui.Messages.Any(), "the warning");
                Assert.StartsWith("硬件狀態不正確", Ui.Messages.Single());
                Assert.True(Ui.Same(Ui.Get<PictureBox>(frame, "picConnectStatus").Image, Resources.lightRed));
                Assert.Null(Bluetooth.client);
            });
        }

        [Fact]
        public void EachTapTypesItsLetterOnce()
        {
            Practice(async frame =>
            {
                frame.browser.Focus();
                var page = frame.browser.Text;
                hc06.Send("A3C");
                await Ui.Until(() => frame.browser.Text.Length > page.Length, "the key");
                // After the first line has typed a character, the second is sent; 1.5 seconds
                // later the page must have gained exactly "ad", so neither tap repeats.
                hc06.Send("D99C");
                await Task.Delay(1500);
                Assert.Equal(page + "ad", frame.browser.Text);
            });
        }

        [Fact]
        public void ACardShowsItsCell()
        {
            Practice(async frame =>
            {
                // Card 23 must land in the second slot, with file clap_fruit and step step3, while
                // the other three slots hold empty strings.
                hc06.Send("2 23");
                await Ui.Until(() => Cards(frame, "cardFileName")[1] == "clap_fruit", "card 23");
                Assert.Equal("step3", Cards(frame, "cardFileStep")[1]);
                Assert.Equal(new[] { "", "23", "", "" }, Cards(frame, "cardNos"));
                var shown = Ui.Get<PictureBox>(frame, "picCard2").Image;
                Assert.False(Ui.Same(shown, Resources.sample));
                // The next pass replaces the picture and releases the one it replaces.
                await Ui.Until(() => Ui.Get<PictureBox>(frame, "picCard2").Image != shown, "the next pass");
                // Reading Width of a disposed GDI+ image throws ArgumentException, which is how
                // the test detects the release.
                Assert.Throws<ArgumentException>(() => shown.Width);
            });
        }

        [Fact]
        public void ACardTakenOffClearsAndANumberOutside1To50ShowsSample2()
        {
            Practice(async frame =>
            {
                hc06.Send("1 5");
                hc06.Send("4 77");
                await Ui.Until(() => Cards(frame, "cardNos")[2] == "77" && Cards(frame, "cardNos")[0] == "5", "the cards");
                await Ui.Until(() => Ui.Same(Ui.Get<PictureBox>(frame, "picCard3").Image, Resources.sample2), "sample2");
                Assert.Equal("", Cards(frame, "cardFileName")[2]);
                hc06.Send("1 -");
                await Ui.Until(() => Ui.Same(Ui.Get<PictureBox>(frame, "picCard1").Image, Resources.sample), "the card taken off");
                Assert.Equal("", Cards(frame, "cardNos")[0]);
                Assert.Equal("", Cards(frame, "cardFileName")[0]);
            });
        }

        [Fact]
        public void TheCardsArePostedEverySecond()
        {
            Practice(async frame =>
            {
                hc06.Send("1 5");
                // The portal logs the user and the four card numbers of each post; two matching
                // lines within 6 seconds show that posting repeats.
                await Ui.Until(() => portal.Count("u1 ['5', '', '', '']") >= 2, "two posts", 6);
            });
        }

        [Fact]
        public void AFalseStatusIsIgnoredUntilTheNextPost()
        {
            Practice(async frame =>
            {
                // With an empty token the portal refuses each post; two refusals within 5 seconds
                // show that the window keeps posting after a false status.
                await Ui.Until(() => portal.Count("refused addUpdateDevice u1") >= 2, "two refused posts", 5);
            }, token: "");
        }

        [Fact]
        public void BackStopsTheLoopsAndCloses()
        {
            Practice(async frame =>
            {
                await Ui.Until(() => portal.Count("u1") >= 1, "a post", 5);
                // button1 must close or hide the frame, and both loop tasks must finish within 3
                // seconds. After a 1.2-second grace period, the count of u1 posts must stay
                // unchanged for another 2 seconds.
                Ui.Click(frame, "button1");
                Assert.True(frame.IsDisposed || !frame.Visible);
                await Ui.Until(() => Ui.Get<Task>(frame, "bluetoothTask").IsCompleted && Ui.Get<Task>(frame, "dataProcessTask").IsCompleted, "the loops to stop", 3);
                await Task.Delay(1200);
                var posts = portal.Count("u1");
                await Task.Delay(2000);
                Assert.Equal(posts, portal.Count("u1"));
            });
        }
    }
}
