/*
 * Shows a web page in an embedded WebView2 browser and runs three background loops, all started by
 * the Load handler once the browser setup has finished or failed. The reader loop pulls text from
 * the stream of `Bluetooth.client`, keeps the latest chunks in the shared `bluetoothInput` queue
 * and joins them into `readData`, which it also writes to `lisLog`. The decoder loop scans
 * snapshots of `readData` for tap codes, which it turns into key presses, and for card markers,
 * whose numbers go into `cardNos` and are shown as image cells. The upload loop posts `cardNos`
 * once a second. `end()` raises the stop flags, waits briefly for the reader and decoder, and
 * disposes the browser panel.
 */
namespace strikeKeyboardMain
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using System.Windows.Forms;
    using Button = System.Windows.Forms.Button;
    using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

    public partial class Iframe : Form
    {

        /// <summary>
        /// Passed in by the second constructor, appended to the page URL and sent with every
        /// upload.
        /// </summary>
        private string token;
        private string userId;
        /// <summary>
        /// Set only by `end()` and checked at the top of both the decoder and the upload loops.
        /// </summary>
        private bool dataProcessStop;
        /// <summary>
        /// Set by `end()`, or by the reader loop on a failure; the reader then empties the queue
        /// and exits.
        /// </summary>
        private bool bluetoothStop;
        /// <summary>
        /// Four slots in the order of `checkArray`, so slot 0 belongs to CHECK1* and slot 3 to
        /// CHECK8*. An empty string means no valid number was found on the decoder's last pass.
        /// </summary>
        private string[] cardNos;
        /// <summary>
        /// Sheet name per slot, set together with the shown cell and cleared when the slot has no
        /// usable card.
        /// </summary>
        private string[] cardFileName;
        /// <summary>
        /// "stepN" per slot, where N is the card's column in its sheet plus one.
        /// </summary>
        private string[] cardFileStep;
        /// <summary>
        /// Join of every chunk now in the queue, rebuilt by the reader on each pass; the decoder
        /// works on a snapshot of it.
        /// </summary>
        private string readData;
        private Task bluetoothTask;
        private Task dataProcessTask;
        private Task dataUploadTask;
        private delegate void UpdateListBoxDelegate(string message);
        /// <summary>
        /// Sliding window of the most recent reads, capped at 15 entries by the reader; both
        /// background loops take its lock before touching it.
        /// </summary>
        private Queue<string> bluetoothInput;
        /// <summary>
        /// Toggled by clicks on the log; while true, each new log line is scrolled into view.
        /// </summary>
        private bool goTop;
        public Microsoft.Web.WebView2.WinForms.WebView2 browser;

        public Iframe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the user id and token that the Load handler and the upload loop use.
        /// </summary>
        public Iframe(string token, string userId)
        {
            InitializeComponent();
            this.token = token;
            this.userId = userId;
        }

        /// <summary>
        /// Because of the await below, the loops only start after the WebView2 setup has completed
        /// or failed. The setup error is shown in a message box.
        /// </summary>
        private async void userPractice_Load(object sender, EventArgs e)
        {
            // Debug mode places the window at a fixed screen point rather than centring it.
            if (Common.debugMode == true)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(2200, 150);
            }

            this.Text = Common.programNameVersion;

            try
            {
                using var ping = new HttpClient();
                _ = ping.GetAsync(Common.productUrl).IsCompleted;
            }
            catch
            {
            }

            // Id and token are appended without encoding; userId "7" and token "abc" give
            // productUrl + "?id=u-c02&userId=7&token=abc".
            string fullUrl = Common.productUrl + "?id=u-c02&userId=" + this.userId + "&token=" + this.token;
            
            

            // The Chromium flag lets the page start audio or video without a user gesture.
            browser = new Microsoft.Web.WebView2.WinForms.WebView2
            {
                Dock = DockStyle.Fill,
                CreationProperties = new Microsoft.Web.WebView2.WinForms.CoreWebView2CreationProperties
                {
                    AdditionalBrowserArguments = "--autoplay-policy=no-user-gesture-required"
                }
            };

            
            webCrehab.Controls.Add(browser);

            try
            {
                // `CoreWebView2` is null until this completes, so the settings and navigation must
                // come after it.
                await browser.EnsureCoreWebView2Async();
                browser.CoreWebView2.Settings.IsStatusBarEnabled = false;
                browser.CoreWebView2.Settings.IsZoomControlEnabled = true;
                browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = true;
                browser.CoreWebView2.Settings.AreDevToolsEnabled = true;


                browser.CoreWebView2.Navigate(fullUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show("WebView2 初始化失敗: " + ex.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);  // WebView2 initialization failed:
            }


            // Runs on a pool thread, so the maximize is marshalled to the UI thread after a
            // one-second wait.
            Task.Run(() =>
            {
                Thread.Sleep(1000);
                Invoke((MethodInvoker)delegate
                {
                     this.WindowState = FormWindowState.Maximized;
                });
            });

           
            // `readData` starts as "" so the decoder's first `IndexOf` calls never see null.
            this.goTop = true;
            this.readData = "";


            /* bluetooth */
            this.bluetoothTask = Task.Run(() =>
            {
                // Built inside the task; `maxdata` caps the window at 15 chunks.
                this.bluetoothInput = new Queue<string>(20);
                int maxdata = 15;
                this.bluetoothStop = false;
                bool continueInput = false;
                while (true)
                {
                    if (this.bluetoothStop == true)
                    {
                        lock (this.bluetoothInput)
                        {
                            this.bluetoothInput.Clear();
                        }
                        break;
                    }
                    try
                    {
                        // A dropped connection is thrown as a non-IO exception, so it takes the
                        // disconnect path below.
                        if (Bluetooth.client.Connected == false)
                        {
                            throw new Exception("disconnect");
                        }

                        // The decoder cuts tap codes out of the same queue, so both take its lock.
                        lock (this.bluetoothInput)
                        {
                            // Dropping the oldest chunk leaves room for this pass's read, so the
                            // queue never holds more than 15. Example: 15 entries become 14 here
                            // and 15 again after the enqueue.
                            if (this.bluetoothInput.Count >= maxdata)
                            {
                                this.bluetoothInput.Dequeue();
                            }

                            string bluetoothData = "";
                            foreach (string input in this.bluetoothInput)
                            {
                                bluetoothData += input;
                            }
                            this.readData = bluetoothData;
                        }
                        continueInput = this.readData.Contains("CHECK");
                        if (continueInput == false)
                        {
                            // Fires whenever the window holds exactly 14 chunks and none of them
                            // contains CHECK. Whether that count comes from the queue growing or
                            // from the trim above, the exception takes the disconnect path.
                            if (this.bluetoothInput.Count == maxdata - 1)
                            {
                                //連續 15 次都沒有 CHECK，斷線
                                throw new Exception("disconnect");
                            }

                        }

                        // List boxes can only be changed on the UI thread; both branches do the
                        // same work.
                        if (lisLog.InvokeRequired)
                        {
                            lisLog.Invoke(new Action(() =>
                            {
                                if (this.lisLog.Items.Count > 1000) // 超過1000筆則清空再記錄
                                {
                                    this.lisLog.Items.Clear();
                                }

                                // Each line holds the whole joined window as it is now, not only
                                // the newest chunk, stamped with a 12-hour clock.
                                this.lisLog.Items.Add(DateTime.Now.ToString("hh:mm:ss") + ": " + this.readData);
                                if (goTop == true)
                                {
                                    this.lisLog.TopIndex = this.lisLog.Items.Count - 1; // Scroll to the new item
                                }

                            }));
                        }
                        else
                        {
                            if (this.lisLog.Items.Count > 1000) // 超過1000筆則清空再記錄
                            {
                                this.lisLog.Items.Clear();
                            }

                            this.lisLog.Items.Add(DateTime.Now.ToString("hh:mm:ss") + ": " + this.readData);
                            if (goTop == true)
                            {
                                this.lisLog.TopIndex = this.lisLog.Items.Count - 1; // Scroll to the new item
                            }
                        }


                        // With 300 ms timeouts, a read that gets no data raises an IOException,
                        // which the catch turns into an empty chunk.
                        NetworkStream stream = Bluetooth.client.GetStream();
                        stream.WriteTimeout = 300;
                        stream.ReadTimeout = 300;
                        byte[] data = new byte[500];
                        // The count returned by Read is not used. The unfilled tail of the fresh
                        // buffer stays zero and decodes to NUL characters, which the next line
                        // strips.
                        stream.Read(data, 0, data.Length);

                        // Removes NUL, CR, LF and every uppercase F, so "A12C\r\n" becomes "A12C".
                        // An empty result becomes one space so that each pass still adds one queue
                        // entry.
                        string received = Encoding.UTF8.GetString(data).Replace("\0", "").Replace("\r", "").Replace("\n", "").Replace("F", "");
                        if (received.Length == 0)
                        {
                            received = " ";
                        }
                        lock (this.bluetoothInput)
                        {
                            this.bluetoothInput.Enqueue(received);
                        }
                        Thread.Sleep(30);
                    }
                    catch (Exception e)
                    {
                        // On a timeout a single space is queued and the pass restarts without the
                        // sleep. Quiet periods therefore still push old chunks out of the window
                        // and count toward the 14-chunk CHECK test.
                        if (e is IOException)
                        {
                            //讀取超時
                            lock (this.bluetoothInput)
                            {
                                this.bluetoothInput.Enqueue(" ");
                            }
                            continue;
                        }
                        // Any other failure closes and drops the client and sets the stop flag. The
                        // loop then empties the queue and exits at the top of the next pass.
                        Bluetooth.client?.Close();
                        Bluetooth.client = null;
                        this.bluetoothStop = true;
                        // Invoke is synchronous, so the reader thread waits here until the warning
                        // box is closed.
                        Invoke((MethodInvoker)delegate
                        {
                            picConnectStatus.Image = Properties.Resources.lightRed;
                            MessageBox.Show("硬件狀態不正確，請返回主頁，再嘗試。\n\n\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        });
                    }

                }
            });


            /* 處理資料問題 */
            this.dataProcessTask = Task.Run(() =>
            {

                // Each marker is 7 characters long, which is why the card number is read from
                // `index + 7`.
                string[] checkArray = { "CHECK1*", "CHECK2*", "CHECK4*", "CHECK8*" };
                // Builds 400 tap codes: a letter A–D, a number 0–99 and a trailing C. For i = 5
                // the codes are "A5C", "B5C", "C5C" and "D5C", and `mapping` sends each code's
                // letter in lower case.
                string[] inputArray = new string[400];
                Dictionary<string, string> mapping = new Dictionary<string, string>();
                for (int i = 0; i < 100; i++)
                {
                    inputArray[i] = "A" + i + "C";
                    inputArray[i + 100] = "B" + i + "C";
                    inputArray[i + 200] = "C" + i + "C";
                    inputArray[i + 300] = "D" + i + "C";
                    mapping.Add("A" + i + "C", "a");
                    mapping.Add("B" + i + "C", "b");
                    mapping.Add("C" + i + "C", "c");
                    mapping.Add("D" + i + "C", "d");
                }

                // All four slots start empty before this loop and the upload loop read them.
                this.cardNos = new string[] { "", "", "", "" };
                this.cardFileName = new string[] { "", "", "", "" };
                this.cardFileStep = new string[] { "", "", "", "" };
                while (true)
                {
                    if (this.dataProcessStop == true)
                    {
                        break;
                    }
                    // A single snapshot keeps the whole pass consistent while the reader keeps
                    // replacing `readData`.
                    string thisData = this.readData;

                    //檢查卡片成功
                    for (int i = 0; i < inputArray.Length; i++)
                    {
                        // Every code present is handled, so one pass can send several keys, in
                        // `inputArray` order rather than arrival order.
                        if (thisData.IndexOf(inputArray[i]) != -1)
                        {
                            //取得失敗按鍵，把資料清除
                            // The reader adds to the queue and rebuilds readData under this lock.
                            lock (this.bluetoothInput)
                            {
                                // Queue entries can't be edited in place, so they are copied,
                                // stripped and enqueued again in their old order.
                                List<string> reads = new List<string>(this.bluetoothInput);
                                for (int i2 = 0; i2 < reads.Count; i2++)
                                {
                                    // The matched code is cut out of the stored reads, so the rebuilt
                                    // readData no longer holds it.
                                    reads[i2] = reads[i2].Replace(inputArray[i], string.Empty);
                                }
                                this.bluetoothInput.Clear();
                                foreach (string temp in reads)
                                {
                                    this.bluetoothInput.Enqueue(temp);
                                }
                                // readData is only rebuilt after the next read, so it is cut there too
                                // and one tap sends its key only once.
                                this.readData = this.readData.Replace(inputArray[i], string.Empty);
                            }

                            //工作執行
                            SendKeys.SendWait(mapping[inputArray[i]]);
                        }
                    }

                    //檢查卡片編號
                    bool[] cardDataCheck = new bool[] { false, false, false, false };
                    // Only the first occurrence of each marker is read. Example: "xxCHECK2*17*"
                    // has index 2, so position 9 is '1' and position 10 is '7', which is not '*';
                    // the length becomes 2 and "17" goes to slot 1.
                    for (int j = 0; j < checkArray.Length; j++)
                    {
                        int index = thisData.IndexOf(checkArray[j]);
                        // At least one character must follow the marker. A '*' straight after it,
                        // as in "CHECK2**", leaves the slot unmarked, so it is cleared below.
                        if (index != -1 && index + 7 <= thisData.Length - 1)
                        {
                            if (thisData.Substring(index + 7, 1) == "*") continue;

                            int cardNoLength = 1;
                            if (index + 8 <= thisData.Length - 1)
                            {
                                if (thisData.Substring(index + 8, 1) != "*")
                                {
                                    cardNoLength = 2;
                                }
                            }
                            string cardNo = thisData.Substring(index + 7, cardNoLength);
                            // Digits only; anything else leaves the slot unmarked for this pass.
                            if (int.TryParse(cardNo, out _) == true)
                            {
                                this.cardNos[j] = cardNo;
                                cardDataCheck[j] = true;
                            }

                        }
                    }

                    //檢查卡片是否不存在
                    for (int i = 0; i < this.cardNos.Length; i++)
                    {
                        // A card disappears as soon as its marker leaves the 15-chunk window.
                        if (cardDataCheck[i] == false)
                        {
                            this.cardNos[i] = "";
                        }
                    }

                    //顯示卡片編號
                    // PictureBox images are set on the UI thread, like lisLog above.
                    Invoke((MethodInvoker)delegate
                    {
                        // Slot i of `cardNos` is drawn in picCard(i+1).
                        var picArr = new PictureBox[] { picCard1, picCard2, picCard3, picCard4 };
                        for (int i = 0; i < this.cardNos.Length; i++)
                        {
                            // Each branch below sets a new bitmap, so the one it replaces is released
                            // after it.
                            var replaced = picArr[i].Image;
                            if (this.cardNos[i] == "")
                            {
                                picArr[i].Image = Properties.Resources.sample;
                                this.cardFileName[i] = "";
                                this.cardFileStep[i] = "";
                            }
                            else
                            {
                                int cno = Convert.ToInt32(this.cardNos[i]);

                                int x = 0;
                                // The sheets are divided into square cells 462 pixels wide.
                                int cellSize = 462;
                                int y = 0;
                                Bitmap[] fileArr = { Properties.Resources.clap_animal, Properties.Resources.clap_face, Properties.Resources.clap_fruit, Properties.Resources.clap_text, Properties.Resources.clap_transportation };
                                string[] fileArrName = { "clap_animal", "clap_face", "clap_fruit", "clap_text", "clap_transportation" };
                                // Maps a card number to its column 0–9 in the sheet; cards 4, 1
                                // and 47 go to columns 0, 2 and 4.
                                var cardMapping = new Dictionary<int, int>() {	//1~50張卡
                                        {4,0},{5,1},{1,2},{2,3},{6,4},{7,5},{8,6},{9,7},{3,8},{10,9},
                                        {11,0},{12,1},{13,2},{14,3},{15,4},{16,5},{17,6},{18,7},{19,8},{20,9},
                                        {21,0},{22,1},{23,2},{24,3},{25,4},{26,5},{27,6},{28,7},{29,8},{30,9},
                                        {31,0},{32,1},{33,2},{34,3},{35,4},{36,5},{37,6},{38,7},{39,8},{40,9},
                                        {41,0},{42,1},{43,2},{44,3},{47,4},{48,5},{49,6},{50,7},{45,8},{46,9},
                                        };
                                // The tens pick the sheet: 1–10 use index 0 and 41–50 use index 4.
                                // Numbers 0 and 51–99 are missing from `cardMapping` and fall to
                                // the else branch.
                                if (cno <= 10) { y = 0; }
                                else if (cno <= 20) { y = 1; }
                                else if (cno <= 30) { y = 2; }
                                else if (cno <= 40) { y = 3; }
                                else if (cno <= 50) { y = 4; }


                                // Example: card 23 gives y = 2, column 2, x = 924, name
                                // "clap_fruit" and "step3".
                                if (cardMapping.TryGetValue(cno, out int targetCard))
                                {
                                    x = targetCard * cellSize;
                                    this.cardFileName[i] = fileArrName[y];
                                    this.cardFileStep[i] = "step" + (targetCard + 1);

                                    Bitmap cell = new Bitmap(cellSize, cellSize);
                                    using (Graphics g = Graphics.FromImage(cell))
                                    {
                                        // Source and destination rectangles have the same width,
                                        // so pixels are copied 1:1 from offset x. The 462-pixel
                                        // cell bitmap keeps only the first cell's worth of them.
                                        g.DrawImage(fileArr[y], new Rectangle(0, 0, 4620, cellSize), new Rectangle(x, 0, 4620, cellSize), GraphicsUnit.Pixel);
                                    }
                                    picArr[i].Image = cell;
                                    picArr[i].SizeMode = PictureBoxSizeMode.Zoom;

                                }
                                else
                                {
                                    this.cardFileName[i] = "";
                                    this.cardFileStep[i] = "";
                                    // Card numbers that are valid digits but unknown to the map
                                    // show `sample2` instead of `sample`.
                                    picArr[i].Image = Properties.Resources.sample2;
                                    picArr[i].SizeMode = PictureBoxSizeMode.Zoom;
                                }
                                // The sheets are new copies on every pass, and only the cut cell is kept.
                                foreach (Bitmap sheet in fileArr)
                                {
                                    sheet.Dispose();
                                }

                            }
                            replaced?.Dispose();
                        }
                    });
                    // Short pause between decoder passes.
                    Thread.Sleep(10);
                }
            });


            /* 定時上傳資料 */
            this.dataUploadTask = Task.Run(() =>
            {
                while (true)
                {
                    // Stops on the same flag as the decoder, so `end()` halts both loops.
                    if (this.dataProcessStop == true)
                    {
                        break;
                    }
                    // The wait comes first, so the first post goes out one second after the loop
                    // starts.
                    Thread.Sleep(1000);
                    try
                    {
                        // The whole API base URL is lower-cased before the path is appended.
                        HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(Common.apiUrl.ToLower() + "ews_clap/application");
                        httpWebRequest.Method = "POST";
                        httpWebRequest.ContentType = "application/x-www-form-urlencoded";

                        // This collection's ToString produces a URL-encoded form body such as
                        // "method=addUpdateDevice&userId=7&card_1_no=12&card_2_no=&…".
                        NameValueCollection parameters = HttpUtility.ParseQueryString(string.Empty);
                        parameters.Add("method", "addUpdateDevice");
                        parameters.Add("userId", userId);
                        parameters.Add("card_1_no", this.cardNos[0]);
                        parameters.Add("card_2_no", this.cardNos[1]);
                        parameters.Add("card_3_no", this.cardNos[2]);
                        parameters.Add("card_4_no", this.cardNos[3]);
                        parameters.Add("token", this.token.ToString());
                        byte[] data = Encoding.UTF8.GetBytes(parameters.ToString());

                        string body = "";
                        using (Stream stream = httpWebRequest.GetRequestStream())
                        {
                            stream.Write(data, 0, data.Length);
                        }

                        using (var response = httpWebRequest.GetResponse())
                        {
                            using (var streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                            {
                                body = streamReader.ReadToEnd();
                            }
                        }
                        JObject result = (JObject)JsonConvert.DeserializeObject(body);

                        // A false status, a network error and a parse error all end in the empty
                        // catch. That second's post is dropped and the loop goes on.
                        if (Convert.ToBoolean(result["status"]) == false)
                        {
                            throw new Exception("addUpdateDevice, status is false");
                        }
                    }
                    catch
                    {

                    }

                }
            });


        }


        /// <summary>
        /// The return button ends the loops and then closes the form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            end(true);
        }

        /// <summary>
        /// Only the reader and decoder are waited on, and for 10 ms at most. Disposing `webCrehab`
        /// also disposes the browser it contains.
        /// </summary>
        private void end(bool closeForm)
        {
            this.dataProcessStop = true;
            this.bluetoothStop = true;
            Task.WaitAll(new Task[] { this.dataProcessTask, this.bluetoothTask }, 10);

            this.webCrehab.Dispose();
            // `Close` raises FormClosing, which runs `end(false)` a second time; the flag passed
            // there keeps `Close` from being called again.
            if (closeForm == true) this.Close();
        }

        private void Iframe_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by any route, including the window's own close button, stops the loops and
            // releases the browser.
            this.end(false);
        }


        private void lisLog_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the log switches auto-scroll off or on, so a line can be read while new
            // entries keep arriving.
            if (goTop == true)
            {
                goTop = false;
            }
            else
            {
                goTop = true;

            }
        }
    }
}
