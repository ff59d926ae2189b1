namespace strikeKeyboardMain
{
    partial class Iframe
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Iframe));
            this.button1 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.webCrehab = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.picConnectStatus = new System.Windows.Forms.PictureBox();
            this.picCard3 = new System.Windows.Forms.PictureBox();
            this.picCard2 = new System.Windows.Forms.PictureBox();
            this.picCard1 = new System.Windows.Forms.PictureBox();
            this.picCard4 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lisLog = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picConnectStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.Info;
            this.button1.Font = new System.Drawing.Font("PMingLiU", 14F);
            this.button1.Location = new System.Drawing.Point(1905, 12);
            this.button1.Margin = new System.Windows.Forms.Padding(5, 6, 220, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(229, 103);
            this.button1.TabIndex = 0;
            this.button1.Text = "返回總結";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 11;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.38511F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 245F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 61F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 129F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 127F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 167F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 61.61489F));
            this.tableLayoutPanel1.Controls.Add(this.webCrehab, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.picConnectStatus, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.picCard3, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.picCard2, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.picCard1, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.picCard4, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lisLog, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.button1, 10, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(-2, -2);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(2354, 1070);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // webCrehab
            // 
            this.webCrehab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webCrehab.AutoSize = true;
            this.webCrehab.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan(this.webCrehab, 11);
            this.webCrehab.Location = new System.Drawing.Point(0, 121);
            this.webCrehab.Margin = new System.Windows.Forms.Padding(0);
            this.webCrehab.Name = "webCrehab";
            this.webCrehab.Size = new System.Drawing.Size(2354, 949);
            this.webCrehab.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(495, 51);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "快拍硬件連接:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picConnectStatus
            // 
            this.picConnectStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picConnectStatus.Image = global::strikeKeyboardMain.Properties.Resources.lightGreen;
            this.picConnectStatus.Location = new System.Drawing.Point(740, 39);
            this.picConnectStatus.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.picConnectStatus.Name = "picConnectStatus";
            this.picConnectStatus.Size = new System.Drawing.Size(41, 49);
            this.picConnectStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picConnectStatus.TabIndex = 3;
            this.picConnectStatus.TabStop = false;
            // 
            // picCard3
            // 
            this.picCard3.Image = global::strikeKeyboardMain.Properties.Resources.sample;
            this.picCard3.Location = new System.Drawing.Point(1082, 9);
            this.picCard3.Name = "picCard3";
            this.picCard3.Size = new System.Drawing.Size(101, 109);
            this.picCard3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCard3.TabIndex = 5;
            this.picCard3.TabStop = false;
            // 
            // picCard2
            // 
            this.picCard2.Image = global::strikeKeyboardMain.Properties.Resources.sample;
            this.picCard2.Location = new System.Drawing.Point(955, 9);
            this.picCard2.Name = "picCard2";
            this.picCard2.Size = new System.Drawing.Size(107, 109);
            this.picCard2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCard2.TabIndex = 6;
            this.picCard2.TabStop = false;
            // 
            // picCard1
            // 
            this.picCard1.Image = global::strikeKeyboardMain.Properties.Resources.sample;
            this.picCard1.Location = new System.Drawing.Point(826, 9);
            this.picCard1.Name = "picCard1";
            this.picCard1.Size = new System.Drawing.Size(113, 109);
            this.picCard1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCard1.TabIndex = 7;
            this.picCard1.TabStop = false;
            // 
            // picCard4
            // 
            this.picCard4.Image = global::strikeKeyboardMain.Properties.Resources.sample;
            this.picCard4.Location = new System.Drawing.Point(1205, 9);
            this.picCard4.Name = "picCard4";
            this.picCard4.Size = new System.Drawing.Size(110, 109);
            this.picCard4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCard4.TabIndex = 4;
            this.picCard4.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::strikeKeyboardMain.Properties.Resources.emvlogo_banner_with_slogan;
            this.pictureBox2.Location = new System.Drawing.Point(5, 12);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(478, 103);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 15;
            this.pictureBox2.TabStop = false;
            // 
            // lisLog
            // 
            this.lisLog.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lisLog.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lisLog.FormattingEnabled = true;
            this.lisLog.ItemHeight = 22;
            this.lisLog.Location = new System.Drawing.Point(1441, 50);
            this.lisLog.Margin = new System.Windows.Forms.Padding(0);
            this.lisLog.Name = "lisLog";
            this.lisLog.Size = new System.Drawing.Size(84, 26);
            this.lisLog.TabIndex = 8;
            this.lisLog.Visible = false;
            this.lisLog.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lisLog_MouseClick);
            // 
            // Iframe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(2351, 1061);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "Iframe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Iframe_FormClosing);
            this.Load += new System.EventHandler(this.userPractice_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picConnectStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCard4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox picConnectStatus;
        private System.Windows.Forms.PictureBox picCard4;
        private System.Windows.Forms.PictureBox picCard3;
        private System.Windows.Forms.PictureBox picCard2;
        private System.Windows.Forms.PictureBox picCard1;
        private System.Windows.Forms.ListBox lisLog;
        private System.Windows.Forms.Panel webCrehab;
        private System.Windows.Forms.PictureBox pictureBox2;
    }
}
