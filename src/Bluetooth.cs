/*
 * Runs a Windows Forms dialog that finds paired Bluetooth devices with one fixed name, saves the
 * chosen address in application settings and opens a serial-port connection to it. Load first
 * probes any existing static client by writing one byte. On success it marks the form ready and
 * closes it; otherwise it sets up the list and checks that a paired device of that name is
 * visible. Rescanning runs discovery on a worker thread and posts the rows back through Invoke.
 * Selecting a row saves the address as Base64 for connect to decode, and connect retries up to
 * five times while user closing is blocked.
 */
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace strikeKeyboardMain
{
    /// <summary>
    /// The dialog's outcome is held in allReady and the shared static client; the selection state
    /// lives in devices and selectedDeviceAddress.
    /// </summary>
    public class Bluetooth : Form
    {
        /// <summary>
        /// Static, so every instance of the form shares one connection and it stays after this
        /// dialog closes; connect replaces it and sets it to null after each failed attempt.
        /// </summary>
        public static BluetoothClient client;
        /// <summary>
        /// Set true only after a write over the connection succeeded, in Load or in connect; when
        /// true, Load also skips its discovery check.
        /// </summary>
        public bool allReady;
        /// <summary>
        /// Address text from the second list column, later matched against DeviceAddress.ToString()
        /// in btnSelect_Click.
        /// </summary>
        public string selectedDeviceAddress;
        /// <summary>
        /// Written by the worker task in btnReset_Click and null until a rescan completes, which
        /// btnSelect_Click handles with its null-conditional lookup.
        /// </summary>
        public IReadOnlyCollection<BluetoothDeviceInfo> devices;
        public Bluetooth()
        {
            InitializeComponent();
        }

        private void Bluetooth_Load(object sender, EventArgs e)
        {
            // Common.debugMode puts the window at a fixed debug location instead of the designer's
            // CenterParent.
            if (Common.debugMode)
            {
                StartPosition = FormStartPosition.Manual;
                this.Location = Common.debugWindowsPosition;
            }
            // The form stays disabled through the checks below, some of which block, and is
            // enabled again at the end.
            this.Enabled = false;
            allReady = false;

            // An empty saved address means no device has been chosen; btnReset_Click writes it
            // empty and btnSelect_Click fills it.
            if (Properties.Settings.Default.deviceAddress.Length < 1)
            {
                updateLabel(labSettingStatus, "尚未設定", Color.FromArgb(255, 128, 128));
            }
            else
            {
                labDeviceAddress.Text = Properties.Settings.Default.deviceAddressDisplay;
                updateLabel(labSettingStatus, "已經設定", Color.FromArgb(128, 255, 128));
            }

            if (client != null)
            {
                if (client.Connected)
                {
                    // client.Connected 返回local。經第二層檢查，保證是否連通和即時ping到設備。
                    try
                    {
                        // 嘗試進行數據通討
                        // GetStream() 沒實際讀到數才算斷線
                        NetworkStream stream = client.GetStream();
                        // 設置小的超時時間來快速檢測
                        stream.WriteTimeout = 2000;

                        // 發送一個簡單的查詢命令
                        string queryCommand = "r";
                        // The probe is the single character r, one byte in UTF-8, and connect
                        // sends the same probe; a failed write lands in the catch and marks the
                        // connection as down.
                        byte[] data = Encoding.UTF8.GetBytes(queryCommand);
                        stream.Write(data, 0, data.Length);
                        updateLabel(labConnectStatus, "已經連接", Color.FromArgb(128, 255, 128));
                        // allReady is set before Close, so it already holds true when the form
                        // closes.
                        allReady = true;
                        this.Enabled = true;

                        // 關閉窗口
                        this.Close();
                    }
                    catch
                    {
                        updateLabel(labConnectStatus, "尚未連接", Color.FromArgb(255, 128, 128));
                    }
                }
                else
                {
                    updateLabel(labConnectStatus, "尚未連接", Color.FromArgb(255, 128, 128));
                }
            }
            else
            {
                updateLabel(labConnectStatus, "尚未連接", Color.FromArgb(255, 128, 128));
            }

            // ListView
            lvDevice.Columns.Clear();
            // Columns are rebuilt on every load, and their order fixes the SubItems indexes used
            // later, with the address at index 1.
            lvDevice.View = View.Details;
            lvDevice.GridLines = true;
            lvDevice.LabelEdit = false;
            lvDevice.FullRowSelect = true;

            // 新增欄位標題
            lvDevice.Columns.Add("裝置名稱", 80);
            lvDevice.Columns.Add("地址", 100);
            lvDevice.Columns.Add("已Windows驗證", 110);
            lvDevice.Columns.Add("已連接", 60);
            lvDevice.Columns.Add("裝置別類", 110);
            lvDevice.Columns.Add("已安裝服務數量", 110);
            // 自動換行
            lvDevice.LabelWrap = true;

            // 初始化時禁用
            lvDevice.Enabled = false;
            btnSelect.Enabled = false;
            // Runs only when no live connection was confirmed above; it checks for a paired
            // (Authenticated) device of the fixed name but does not list it.
            if (!allReady)
            {
                try
                {
                    // 找尋相應藍牙裝置
                    using var discoverer = new BluetoothClient();
                    // FirstOrDefault gives null when nothing matches, which triggers the message
                    // below; this name match ignores case, unlike the exact match in
                    // btnReset_Click.
                    var deviceHC06 = discoverer
                        .DiscoverDevices()
                        .Where(d => d.Authenticated)
                        .FirstOrDefault(device => device.DeviceName.Equals("HC-06", StringComparison.OrdinalIgnoreCase));
                    if (deviceHC06 == null)
                    {
                        MessageBox.Show("藍牙配對異常，請重探索與設定，", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        updateLabel(labSettingStatus, "尚未設定", Color.FromArgb(255, 128, 128));
                    }
                }
                catch (Exception ex)
                {
                    // Discovery throws when the adapter is off. The form is still enabled below.
                    MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            this.Enabled = true;
        }
        /// <summary>
        /// Sets text and background colour together: light green for set or connected, light red
        /// for not.
        /// </summary>
        private void updateLabel(Label label, string text, Color color)
        {
            label.Text = text;
            label.BackColor = color;
        }

        #region 藍牙地址管理
        /// <summary>
        /// Clears the saved device, then rescans; the form is disabled here and re-enabled only by
        /// the UI callback or by the fault continuation, so a second scan cannot start meanwhile.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // 探索藍牙，防止在還未就緒的情債下探索，通常只需要探索一次。

            this.Enabled = false;
            labSettingStatus.Text = "";

            // 重新啟用互動
            lvDevice.Enabled = true;
            lvDevice.Items.Clear();

            // 給出異常情況
            updateLabel(labSettingStatus, "尚未設定", Color.FromArgb(255, 128, 128));

            // 清除狀況
            labDeviceAddress.Text = "";
            // Clearing and saving the settings makes Load and connect treat the device as unset
            // until a new row is selected.
            Properties.Settings.Default.deviceAddress = "";
            Properties.Settings.Default.deviceAddressDisplay = "";
            Properties.Settings.Default.Save();
            labDeviceAddress.Text = Properties.Settings.Default.deviceAddressDisplay;


            // 啟動異步任務
            Task.Run(() =>
            {
                // BluetoothClient 需要一個時間，啟動前後有時間差導致有時找不到。
                // 設置 BluetoothClient並獲取所有設備 探索藍牙設備，包客所有已配對。
                // 建立實例再探索，確保掃描最新狀態，操作顆粒。
                using var Client = new BluetoothClient();
                // Assigned on the worker thread; btnSelect_Click reads it later on the UI thread
                // to resolve the selected row.
                devices = Client.DiscoverDevices(); // 探索藍牙設備

                // 過濾HC-06
                // 按地址降序，Where有件選擇，descending 固定降序 
                var dHC06 = devices
                    .Where(device => device.DeviceName == "HC-06")
                    .OrderByDescending(device => device.DeviceAddress)
                    .ToArray();

                // 創建ListViewItem數組
                var items = new ListViewItem[dHC06.Length];
                // Items are built here, off the UI thread, and handed to the ListView only inside
                // Invoke, since controls must be touched on their own thread.
                var i = 0;
                foreach (var device in dHC06)
                {
                    var item = new ListViewItem(device.DeviceName);
                    item.SubItems.Add(device.DeviceAddress.ToString());
                    item.SubItems.Add(device.Authenticated.ToString());
                    item.SubItems.Add(device.Connected.ToString());
                    item.SubItems.Add(device.ClassOfDevice.ToString());
                    item.SubItems.Add(device.InstalledServices.Count.ToString());

                    items[i] = item;
                    i++;
                }
                // Invoke blocks the worker until the UI thread has added the rows; an exception
                // thrown in there also faults the task and so reaches the continuation below.
                this.Invoke(new MethodInvoker(() =>
                {
                    // 添加項目
                    lvDevice.Items.AddRange(items);

                    // Count is checked after AddRange, so an empty scan result produces the
                    // warning.
                    if (lvDevice.Items.Count == 0)
                    {
                        MessageBox.Show("沒有找到藍牙裝置HC-06，請重新試試! 請確保Windows的藍牙裝置存在HC-06。如有需要手動新增。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    this.Enabled = true;
                }));
            }).ContinueWith(task => this.Invoke(new MethodInvoker(() =>
            {
                // Discovery throws when the adapter is off. The error is shown and the form is
                // enabled again.
                MessageBox.Show(task.Exception.InnerException.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Enabled = true;
            })), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// The result of connect is ignored here; the labels and message boxes already report it.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            connect();
        }
        /// <summary>
        /// Returns true only when a probe write succeeded within five attempts. Each failure path
        /// re-enables the buttons before returning false, because allButtonsEnabled(false) also
        /// blocks closing the form.
        /// </summary>
        private bool connect()
        {
            allButtonsEnabled(false);
            if (Properties.Settings.Default.deviceAddress.Length < 1)
            {
                MessageBox.Show("硬件連接設定尚未設定", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                allButtonsEnabled(true);
                return false;
            }
            // 檢查是否已連接
            if (client != null && client.Connected)
            {
                MessageBox.Show("已經連接，無需再連接。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                allButtonsEnabled(true);
                return false;
            }
            // Records that client has been touched, so the outer catch drops the reference if
            // something outside the inner try throws.
            bool needClose = false;
            try
            {
                int maxRetries = 5;    // 最大重試次數
                int retryCount = 0;
                bool connected = false;

                while (retryCount < maxRetries && !connected)
                {
                    // 顯示連接嘗試次數
                    labConnectLog.Text = $"嘗試連接... (嘗試次數: {retryCount + 1}/{maxRetries})";
                    // DoEvents lets the label repaint, since this loop runs on the UI thread and
                    // makes blocking calls.
                    Application.DoEvents();

                    try
                    {
                        // Incremented before the attempt, so after the first failure retryCount is
                        // 1, and after the fifth it equals maxRetries and the failure branch ends
                        // the method.
                        retryCount++;
                        // 先釋放現有客戶端
                        if (client != null)
                        {
                            try { client.Close(); } catch { }
                            client = null;
                        }
                        needClose = true;

                        // 創建新客戶端
                        client = new BluetoothClient();

                        // 將字符串地址轉換為 BluetoothAddress
                        byte[] deviceBytes = Convert.FromBase64String(Properties.Settings.Default.deviceAddress);
                        // 如果字節陣列大於6字節，則使用前6字節
                        if (deviceBytes.Length > 6)
                        {
                            // The setting holds the Base64 of DeviceAddress.ToByteArray(); only
                            // the first six bytes are passed to BluetoothAddress.
                            byte[] originalDeviceBytes = deviceBytes;
                            deviceBytes = new byte[6];
                            Array.Copy(originalDeviceBytes, deviceBytes, 6);
                        }

                        // 將字符串地址轉換為 BluetoothAddress
                        BluetoothAddress deviceAddress = new BluetoothAddress(deviceBytes);
                        // Connects to the Serial Port service class at the stored address; the
                        // call blocks until it connects or throws.
                        client.Connect(new BluetoothEndPoint(deviceAddress, BluetoothService.SerialPort));

                        // 等待 HC-06 初始化
                        Thread.Sleep(300);

                        // 發送測試命令確保連接穩定
                        NetworkStream stream = client.GetStream();
                        stream.WriteTimeout = 2000; // 2秒超時
                        string queryCommand = "r";
                        byte[] data = Encoding.UTF8.GetBytes(queryCommand);
                        // Same one-byte r probe as in Load, with a 2000 ms write timeout; only a
                        // successful write counts as connected.
                        stream.Write(data, 0, data.Length);

                        connected = true;
                        updateLabel(labConnectStatus, "已經連接", Color.FromArgb(128, 255, 128));
                        // Buttons, and with them closing, are re-enabled before Close, because a
                        // Close call is treated as a user close and FormClosing would cancel it
                        // while allowFormClose is false.
                        allButtonsEnabled(true);
                        allReady = true;
                        this.Close();
                    }
                    catch (Exception innerEx)
                    {
                        // The failed client is closed and cleared, so the next attempt, or any
                        // later check of the static field, starts from null.
                        if (client != null)
                        {
                            try { client.Close(); } catch { }
                            client = null;
                        }

                        // 超時錯誤通常需要重試
                        if (((innerEx.Message.Contains("因為連線的主機無法回應")) && retryCount == 3) ||
                            (innerEx.Message.Contains("通訊端操作遇到一個停用的網路") && retryCount == 3) ||
                            retryCount >= maxRetries)
                        {
                            if ((innerEx.Message.Contains("因為連線的主機無法回應")) && retryCount == 3)
                            {
                                //錯誤訊息: 連接目標電腦失敗，因為連線的主機無法回應
                                MessageBox.Show($"連接失敗，已嘗試 {retryCount} 次。估計裝置USB連接問題或距離問題，建議縮短距離和重新插入USB等待5秒，重新再試\n\n最後錯誤: {innerEx.Message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (innerEx.Message.Contains("通訊端操作遇到一個停用的網路") && retryCount == 3)
                            {
                                //連接失敗，最後錯誤: 通訊端操作遇到一個停用的網路。
                                MessageBox.Show($"連接失敗，已嘗試 {retryCount} 次。估計電腦端的藍芽問題\n\n最後錯誤: {innerEx.Message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (retryCount >= maxRetries)
                            {
                                MessageBox.Show($"連接失敗，已嘗試 {maxRetries} 次。原因未明，建議拔USB等待5秒，重新插入再試，\n最後錯誤: {innerEx.Message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            updateLabel(labConnectStatus, "尚未連接", Color.FromArgb(255, 128, 128));
                            allButtonsEnabled(true);
                            return false;
                        }
                        // 非最後一次嘗試，等待後重試
                        Thread.Sleep(500);
                    }
                }
            }
            catch (Exception ex)
            {
                // 處理未捕獲的異常
                if (needClose)
                {
                    // The reference is cleared so later checks of the static field see no client.
                    client = null;
                }
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                updateLabel(labConnectStatus, "尚未連接", Color.FromArgb(255, 128, 128));
                allButtonsEnabled(true);
                return false;
            }
            // Reached once the loop exits with connected set to true.
            return true;
        }

        /// <summary>
        /// Reacts only to a non-empty selection; clearing the selection leaves
        /// selectedDeviceAddress and btnSelect as they were.
        /// </summary>
        private void lvDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is ListView listView)
            {
                if (listView.SelectedItems.Count > 0)
                {
                    int selectedIndex = listView.SelectedIndices[0];
                    // SubItems[1] is the address column, filled from DeviceAddress.ToString() in
                    // btnReset_Click.
                    selectedDeviceAddress = listView.Items[selectedIndex].SubItems[1].Text;
                    btnSelect.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Resolves the selected address back to the discovered device, refuses a device that is
        /// connected or not paired, then saves the address and locks the list.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            var device = devices?
                .FirstOrDefault(device => device.DeviceAddress.ToString() == selectedDeviceAddress);
            // 選取 is enabled again after a connect attempt, also when no scan has listed a row.
            if (device == null)
            {
                return;
            }
            if (device.Connected)
            {
                MessageBox.Show("藍牙裝置HC-06運作中，建議中斷連接，重新啟動電池再試。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Authenticated 已驗證
            if (!device.Authenticated)
            {
                MessageBox.Show("找到HC-06，但還沒有配對，建議刪除HC-06，重新手動新增藍牙裝置，在通知提示上輸入配對密碼。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // 將字符串地址轉換為 byte[]
            Properties.Settings.Default.deviceAddress = Convert.ToBase64String(device.DeviceAddress.ToByteArray());
            Properties.Settings.Default.deviceAddressDisplay = device.DeviceAddress.ToString();
            Properties.Settings.Default.Save();
            labDeviceAddress.Text = Properties.Settings.Default.deviceAddressDisplay;

            // 更新設定
            updateLabel(labSettingStatus, "已經設定", Color.FromArgb(128, 255, 128));
            // 禁用互動
            lvDevice.Enabled = false;
            btnSelect.Enabled = false;
        }

        /// <summary>
        /// Setting ListViewItemSorter replaces the sorting in effect, and Sort then applies it to
        /// the current rows.
        /// </summary>
        private void SortListView(int columnIndex, SortOrder sortOrder)
        {
            // 創建排序器
            lvDevice.ListViewItemSorter = new ListViewItemComparer(columnIndex, sortOrder);

            // 執行排序
            lvDevice.Sort();
        }
        /// <summary>
        /// Compares the text of one column, so numbers sort as text: in ascending order "12" comes
        /// before "3" in the services-count column.
        /// </summary>
        private class ListViewItemComparer : System.Collections.IComparer
        {
            private int columnIndex;
            private SortOrder sortOrder;
            public ListViewItemComparer(int columnIndex, SortOrder sortOrder)
            {
                this.columnIndex = columnIndex;
                this.sortOrder = sortOrder;
            }
            // 實現IComparer.Compare方法
            public int Compare(object x, object y)
            {
                ListViewItem itemX = (ListViewItem)x;
                ListViewItem itemY = (ListViewItem)y;

                int result = string.Compare(itemX.SubItems[columnIndex].Text, itemY.SubItems[columnIndex].Text);
                if (sortOrder == SortOrder.Descending)
                    result = -result;
                return result;
            }
        }

        /// <summary>
        /// -1 matches no column, so the first click on any column sorts ascending.
        /// </summary>
        private int lastSortColumn = -1;
        private SortOrder lastSortOrder = SortOrder.Ascending;
        /// <summary>
        /// Example: clicking column 2 twice sorts it ascending, then descending; clicking column 0
        /// next starts again at ascending.
        /// </summary>
        private void lvDevice_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // 確定哪一列被點擊
            if (e.Column == lastSortColumn)
            {
                // 冇轉列，只轉排序方式
                lastSortOrder = (lastSortOrder == SortOrder.Ascending) ?
                    SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                // 另一列，每列設初始化排序方式=默認升序
                lastSortOrder = SortOrder.Ascending;
            }

            // 執行排序
            SortListView(e.Column, lastSortOrder);

            // 保存排序
            lastSortColumn = e.Column;
        }
        #endregion 藍牙地址管理

        /// <summary>
        /// Cleared by allButtonsEnabled(false) while connect runs, so FormClosing rejects user
        /// closes until it is set back to true.
        /// </summary>
        private bool allowFormClose = true; // 添加標誌控制是否允許關閉
        /// <summary>
        /// Enabling also turns on btnSelect and the list whether or not a row is selected, which is
        /// why btnSelect_Click returns when nothing matches.
        /// </summary>
        private void allButtonsEnabled(bool boolEnabled)
        {
            allowFormClose = boolEnabled;
            btnConnect.Enabled = boolEnabled;
            btnReset.Enabled = boolEnabled;
            btnSelect.Enabled = boolEnabled;
            lvDevice.Enabled = boolEnabled;
        }

        /// <summary>
        /// Closes for any reason other than UserClosing are never cancelled here.
        /// </summary>
        private void Bluetooth_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 只在禁止關閉且尚未允許關閉時阻止
            if (!allowFormClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                return;
            }
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox3;
        private Button btnConnect;
        private Button btnReset;
        private Label labSettingStatus;
        private Label label6;
        private Label labConnectStatus;
        private Label label3;
        private GroupBox groupBox1;
        private ListView lvDevice;
        private Label labDeviceAddress;
        private Label label1;
        private Button btnSelect;
        private Label labConnectLog;
        private Label label2;

        /// <summary>
        /// Disposes the designer container, if one was created, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the Load, FormClosing, button Click,
        /// ColumnClick and SelectedIndexChanged handlers; Load later rebuilds the list's columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox3 = new GroupBox();
            this.btnConnect = new Button();
            this.labConnectStatus = new Label();
            this.label3 = new Label();
            this.labConnectLog = new Label();
            this.btnReset = new Button();
            this.labSettingStatus = new Label();
            this.label6 = new Label();
            this.groupBox1 = new GroupBox();
            this.btnSelect = new Button();
            this.labDeviceAddress = new Label();
            this.label1 = new Label();
            this.lvDevice = new ListView();
            this.label2 = new Label();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnConnect);
            this.groupBox3.Controls.Add(this.labConnectStatus);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Font = new Font("PMingLiU", 12F);
            this.groupBox3.Location = new Point(14, 19);
            this.groupBox3.Margin = new Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new Padding(4);
            this.groupBox3.Size = new Size(684, 94);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "藍牙連接";
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new Point(195, 29);
            this.btnConnect.Margin = new Padding(4);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new Size(89, 48);
            this.btnConnect.TabIndex = 5;
            this.btnConnect.Text = "連接";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            // 
            // labConnectStatus
            // 
            this.labConnectStatus.AutoSize = true;
            this.labConnectStatus.BackColor = Color.Red;
            this.labConnectStatus.Location = new Point(89, 41);
            this.labConnectStatus.Margin = new Padding(4, 6, 4, 6);
            this.labConnectStatus.Name = "labConnectStatus";
            this.labConnectStatus.Padding = new Padding(4);
            this.labConnectStatus.Size = new Size(23, 24);
            this.labConnectStatus.TabIndex = 1;
            this.labConnectStatus.Text = "  ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(30, 45);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(43, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "狀態:";
            // 
            // labConnectLog
            // 
            this.labConnectLog.BackColor = Color.WhiteSmoke;
            this.labConnectLog.Font = new Font("Microsoft JhengHei UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.labConnectLog.ImageAlign = ContentAlignment.MiddleLeft;
            this.labConnectLog.Location = new Point(99, 547);
            this.labConnectLog.Margin = new Padding(4, 6, 4, 6);
            this.labConnectLog.Name = "labConnectLog";
            this.labConnectLog.Padding = new Padding(4);
            this.labConnectLog.Size = new Size(599, 38);
            this.labConnectLog.TabIndex = 6;
            this.labConnectLog.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnReset
            // 
            this.btnReset.Location = new Point(566, 336);
            this.btnReset.Margin = new Padding(4);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(89, 48);
            this.btnReset.TabIndex = 4;
            this.btnReset.Text = "重新探索";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // labSettingStatus
            // 
            this.labSettingStatus.AutoSize = true;
            this.labSettingStatus.BackColor = Color.Red;
            this.labSettingStatus.Location = new Point(89, 33);
            this.labSettingStatus.Margin = new Padding(4, 6, 4, 6);
            this.labSettingStatus.Name = "labSettingStatus";
            this.labSettingStatus.Padding = new Padding(4);
            this.labSettingStatus.Size = new Size(23, 24);
            this.labSettingStatus.TabIndex = 3;
            this.labSettingStatus.Text = "  ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(29, 37);
            this.label6.Margin = new Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(43, 16);
            this.label6.TabIndex = 2;
            this.label6.Text = "設定:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSelect);
            this.groupBox1.Controls.Add(this.labDeviceAddress);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lvDevice);
            this.groupBox1.Controls.Add(this.btnReset);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.labSettingStatus);
            this.groupBox1.Font = new Font("PMingLiU", 12F);
            this.groupBox1.Location = new Point(14, 122);
            this.groupBox1.Margin = new Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(4);
            this.groupBox1.Size = new Size(684, 400);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "藍牙設定";
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new Point(300, 336);
            this.btnSelect.Margin = new Padding(4);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(89, 48);
            this.btnSelect.TabIndex = 8;
            this.btnSelect.Text = "選取";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // labDeviceAddress
            // 
            this.labDeviceAddress.AutoSize = true;
            this.labDeviceAddress.Location = new Point(182, 76);
            this.labDeviceAddress.Margin = new Padding(4, 0, 4, 0);
            this.labDeviceAddress.Name = "labDeviceAddress";
            this.labDeviceAddress.Size = new Size(0, 16);
            this.labDeviceAddress.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(29, 76);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(123, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "已選取藍牙地址:";
            // 
            // lvDevice
            // 
            this.lvDevice.Font = new Font("PMingLiU", 9.75F);
            this.lvDevice.FullRowSelect = true;
            this.lvDevice.Location = new Point(33, 125);
            this.lvDevice.Margin = new Padding(4);
            this.lvDevice.MultiSelect = false;
            this.lvDevice.Name = "lvDevice";
            this.lvDevice.Size = new Size(622, 195);
            this.lvDevice.Sorting = SortOrder.Descending;
            this.lvDevice.TabIndex = 5;
            this.lvDevice.UseCompatibleStateImageBehavior = false;
            this.lvDevice.ColumnClick += new ColumnClickEventHandler(this.lvDevice_ColumnClick);
            this.lvDevice.SelectedIndexChanged += new EventHandler(this.lvDevice_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Font = new Font("Microsoft JhengHei UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new Point(14, 547);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(77, 38);
            this.label2.TabIndex = 18;
            this.label2.Text = "系統訊息:";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Bluetooth
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(714, 608);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labConnectLog);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Margin = new Padding(4);
            this.Name = "Bluetooth";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "硬件連接尚未就緒";
            this.FormClosing += new FormClosingEventHandler(this.Bluetooth_FormClosing);
            this.Load += new EventHandler(this.Bluetooth_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

}
