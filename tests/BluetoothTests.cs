/*
 * xUnit tests that drive the Bluetooth form through Ui on its shared thread. Each test sets up
 * saved settings and the module list with the Board helpers, hands a new form to Show, clicks its
 * buttons and checks labels, ListView cells, the saved Settings and the message box texts Ui
 * collects. Some tests link a BluetoothClient of their own first, so the form finds a module
 * already in use or a live static client.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using strikeKeyboardMain.Properties;
using Xunit;

namespace strikeKeyboardMain.Tests
{
    public class BluetoothTests : Board
    {
        /// <summary>
        /// Reads cell 1 of every row, which holds the module address, as the expectations of the
        /// other tests show.
        /// </summary>
        private static string[] Rows(Form form)
        {
            return Ui.Get<ListView>(form, "lvDevice").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// Clicks btnReset and polls form.Enabled for up to Until's default ten seconds, so callers
        /// read the list only once the form is enabled again after the scan.
        /// </summary>
        private static async Task Rescan(Form form)
        {
            Ui.Click(form, "btnReset");
            await Ui.Until(() => form.Enabled, "the scan");
        }

        [Fact]
        public void OpenShowsTheSavedAddressAndNoLink()
        {
            // With an address saved, opening fills the labels from it and reports 尚未連接 without
            // raising any message box.
            SaveAddress();
            Ui.Run(async () =>
            {
                var bluetooth = await Show(new Bluetooth());
                Assert.Equal("已經設定", Text(bluetooth, "labSettingStatus"));
                Assert.Equal(Address, Text(bluetooth, "labDeviceAddress"));
                Assert.Equal("尚未連接", Text(bluetooth, "labConnectStatus"));
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void OpenWithNoPairedModuleSaysSo()
        {
            SaveAddress();
            // The only HC-06 listed is unpaired and the paired module has another name, so opening
            // warns 藍牙配對異常 and the status falls back to 尚未設定.
            Modules($"HC-06 {Address} no {hc06.Port}", $"Speaker 001122334455 yes {hc06.Port}");
            Ui.Run(async () =>
            {
                var bluetooth = await Show(new Bluetooth());
                Assert.Contains(Ui.Messages, m => m.StartsWith("藍牙配對異常"));
                Assert.Equal("尚未設定", Text(bluetooth, "labSettingStatus"));
            });
        }

        [Fact]
        public void RescanListsTheHC06ModulesByAddressDescending()
        {
            SaveAddress();
            // Of four paired modules only the two named exactly HC-06 are expected as rows, so
            // lower-case hc-06 and Speaker are left out; the rescan also clears the saved
            // deviceAddress.
            Modules($"HC-06 001122334455 yes 1", $"HC-06 {Address} yes {hc06.Port}", "hc-06 AABBCCDDEEFF yes 2", "Speaker FFEEDDCCBBAA yes 3");
            Ui.Run(() => Show(new Bluetooth(), async bluetooth =>
            {
                await Rescan(bluetooth);
                Assert.Equal("", Settings.Default.deviceAddress);
                Assert.Equal(new[] { Address, "001122334455" }, Rows(bluetooth));
                var row = Ui.Get<ListView>(bluetooth, "lvDevice").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                // Each row has six cells: name, address, paired, connected, an unchecked cell 4,
                // and a cell 5 that reads 1 here.
                Assert.Equal(6, row.Length);
                Assert.Equal(new[] { "HC-06", Address, "True", "False" }, row.Take(4));
                Assert.Equal("1", row[5]);
                Assert.Empty(Ui.Messages);
            }));
        }

        [Fact]
        public void RescanWithNoHC06Warns()
        {
            Modules("Speaker FFEEDDCCBBAA yes 3");
            Ui.Run(() => Show(new Bluetooth(), async bluetooth =>
            {
                // Messages are cleared first, so Single counts only the box raised by the rescan.
                Ui.Messages.Clear();
                await Rescan(bluetooth);
                await Ui.Until(() => Ui.Messages.Any(), "the warning");
                Assert.StartsWith("沒有找到藍牙裝置HC-06", Ui.Messages.Single());
                Assert.Empty(Rows(bluetooth));
            }));
        }

        [Fact]
        public void AnAdapterSwitchedOffIsShownAndTheFormStaysUsable()
        {
            // Points the stub at a file name the test expects not to exist, so DiscoverDevices
            // throws as for an adapter that is off. One box is expected on opening and one more on
            // each rescan, while the form stays enabled.
            Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", Path.Combine(Path.GetTempPath(), "no adapter"));
            Ui.Run(() => Show(new Bluetooth(), async bluetooth =>
            {
                Assert.True(bluetooth.Enabled);
                Assert.Single(Ui.Messages);
                Ui.Messages.Clear();
                await Rescan(bluetooth);
                Assert.Single(Ui.Messages);
            }));
        }

        [Fact]
        public void SelectSavesTheAddressForTheNextRun()
        {
            Ui.Run(() => Show(new Bluetooth(), async bluetooth =>
            {
                // No address is saved here, so row 0 comes from the Board's default module list.
                await Rescan(bluetooth);
                Ui.Get<ListView>(bluetooth, "lvDevice").Items[0].Selected = true;
                Ui.Click(bluetooth, "btnSelect");
                Assert.Equal("已經設定", Text(bluetooth, "labSettingStatus"));
                Assert.Equal(Address, Text(bluetooth, "labDeviceAddress"));
            }));
            // Reload rereads the persisted settings, so the checks below see what the next run
            // would load. Only the first six bytes are compared, because ToByteArray gives eight
            // bytes with the top two zero.
            Settings.Default.Reload();
            Assert.Equal(Address, Settings.Default.deviceAddressDisplay);
            Assert.Equal(BluetoothAddress.Parse(Address).ToByteArray().Take(6), System.Convert.FromBase64String(Settings.Default.deviceAddress).Take(6));
        }

        [Fact]
        public void SelectRefusesAConnectedOrUnpairedModule()
        {
            Modules($"HC-06 {Address} yes {hc06.Port}", $"HC-06 001122334455 no {hc06.Port}");
            var other = new BluetoothClient();
            // This client links to the Address module before the form opens, so that row reads
            // True in the connected cell 3.
            other.Connect(new BluetoothEndPoint(BluetoothAddress.Parse(Address), BluetoothService.SerialPort));
            try
            {
                Ui.Run(() => Show(new Bluetooth(), async bluetooth =>
                {
                    await Rescan(bluetooth);
                    var items = Ui.Get<ListView>(bluetooth, "lvDevice").Items;
                    Assert.Equal("True", items[0].SubItems[3].Text);
                    // Row 0 is the linked module and must be refused with 運作中; row 1 is unpaired
                    // and must be refused with 還沒有配對. Neither attempt may save an address.
                    foreach (var (row, message) in new[] { (0, "運作中"), (1, "還沒有配對") })
                    {
                        Ui.Messages.Clear();
                        items[row].Selected = true;
                        Ui.Click(bluetooth, "btnSelect");
                        await Ui.Until(() => Ui.Messages.Any(), "the refusal");
                        Assert.Contains(message, Ui.Messages.Single());
                        Assert.Equal("", Settings.Default.deviceAddress);
                    }
                }));
            }
            finally
            {
                // The stub keeps links in a static set shared by all clients, so a link left open
                // would show as connected in later tests.
                other.Close();
            }
        }

        [Fact]
        public void ColumnClickSortsAndASecondClickReverses()
        {
            Modules($"HC-06 001122334455 yes 1", $"HC-06 {Address} yes {hc06.Port}");
            Ui.Run(() => Show(new Bluetooth(), async bluetooth =>
            {
                await Rescan(bluetooth);
                var list = Ui.Get<ListView>(bluetooth, "lvDevice");
                // OnColumnClick is protected, so it is called through reflection; it raises
                // ColumnClick as a header click would. The first click on column 1 puts
                // 001122334455 ahead of Address, and the second click reverses that order.
                var click = typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                click.Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                Assert.Equal(new[] { "001122334455", Address }, Rows(bluetooth));
                click.Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                Assert.Equal(new[] { Address, "001122334455" }, Rows(bluetooth));
            }));
        }

        [Fact]
        public void ConnectLinksAndCloses()
        {
            // After Run has closed every form, the static Bluetooth.client must still be
            // connected, and hc06 must have logged exactly one line containing linked.
            Ui.Run(Link);
            Assert.True(Bluetooth.client.Connected);
            Assert.Equal(1, hc06.Count("linked"));
        }

        [Fact]
        public void ConnectRefusesWithNoAddressOrALiveLink()
        {
            Ui.Run(() => Show(new Bluetooth(), async bluetooth =>
            {
                Ui.Click(bluetooth, "btnConnect");
                await Ui.Until(() => Ui.Messages.Any(), "the refusal");
                Assert.Equal("硬件連接設定尚未設定", Ui.Messages.Single());
                // The refusal enables 選取 again, with no row listed to select.
                Ui.Click(bluetooth, "btnSelect");
                Assert.Equal("尚未設定", Text(bluetooth, "labSettingStatus"));

                // The second refusal needs a saved address and a live client already held in
                // Bluetooth.client; it must warn 已經連接 and leave allReady false.
                SaveAddress();
                var live = new BluetoothClient();
                live.Connect(new BluetoothEndPoint(BluetoothAddress.Parse(Address), BluetoothService.SerialPort));
                Bluetooth.client = live;
                Ui.Messages.Clear();
                Ui.Click(bluetooth, "btnConnect");
                await Ui.Until(() => Ui.Messages.Any(), "the refusal");
                Assert.StartsWith("已經連接", Ui.Messages.Single());
                Assert.False(bluetooth.allReady);
            }));
        }

        [Fact]
        public void ConnectFailsAfterFiveTries()
        {
            // With hc06 disposed before the form opens, every connection attempt fails. The test
            // expects a report of 5 tries, btnConnect enabled again, allReady false and the static
            // client reset to null.
            hc06.Dispose();
            Ui.Run(async () =>
            {
                var bluetooth = await Show(new Bluetooth(), async b =>
                {
                    SaveAddress();
                    Ui.Click(b, "btnConnect");
                    await Ui.Until(() => Ui.Messages.Any(), "the failure");
                });
                Assert.StartsWith("連接失敗，已嘗試 5 次", Ui.Messages.Single());
                Assert.True(Ui.Get<Button>(bluetooth, "btnConnect").Enabled);
                Assert.False(bluetooth.allReady);
                Assert.Null(Bluetooth.client);
            });
        }

        [Fact]
        public void OpenWithALiveLinkClosesAtOnce()
        {
            Ui.Run(async () =>
            {
                // After Link leaves a live client, ShowDialog on Ui's thread must return by itself
                // with allReady set and no message box; a dialog that stayed open would block Run
                // until its 60-second limit.
                await Link();
                var bluetooth = new Bluetooth();
                bluetooth.ShowDialog();
                Assert.True(bluetooth.allReady);
                Assert.Empty(Ui.Messages);
            });
        }
    }
}
