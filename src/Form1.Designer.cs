namespace WindowsForms06
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxPort = new System.Windows.Forms.GroupBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.labelBaud = new System.Windows.Forms.Label();
            this.comboBoxBaud = new System.Windows.Forms.ComboBox();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.numericUpDownTimeout = new System.Windows.Forms.NumericUpDown();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxChip = new System.Windows.Forms.GroupBox();
            this.comboBoxChip = new System.Windows.Forms.ComboBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonInfo = new System.Windows.Forms.Button();
            this.labelGo = new System.Windows.Forms.Label();
            this.textBoxGo = new System.Windows.Forms.TextBox();
            this.buttonGo = new System.Windows.Forms.Button();
            this.groupBoxErase = new System.Windows.Forms.GroupBox();
            this.buttonEraseAll = new System.Windows.Forms.Button();
            this.textBoxEraseStart = new System.Windows.Forms.TextBox();
            this.textBoxEraseEnd = new System.Windows.Forms.TextBox();
            this.buttonEraseRange = new System.Windows.Forms.Button();
            this.groupBoxProtect = new System.Windows.Forms.GroupBox();
            this.buttonReadoutProtect = new System.Windows.Forms.Button();
            this.buttonReadoutUnprotect = new System.Windows.Forms.Button();
            this.labelSectors = new System.Windows.Forms.Label();
            this.numericUpDownSectors = new System.Windows.Forms.NumericUpDown();
            this.buttonWriteProtect = new System.Windows.Forms.Button();
            this.buttonWriteUnprotect = new System.Windows.Forms.Button();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.buttonLoadHex = new System.Windows.Forms.Button();
            this.buttonProgram = new System.Windows.Forms.Button();
            this.labelReadStart = new System.Windows.Forms.Label();
            this.textBoxReadStart = new System.Windows.Forms.TextBox();
            this.labelReadCount = new System.Windows.Forms.Label();
            this.textBoxReadCount = new System.Windows.Forms.TextBox();
            this.buttonRead = new System.Windows.Forms.Button();
            this.buttonBinToHex = new System.Windows.Forms.Button();
            this.listBoxLog = new System.Windows.Forms.ListBox();
            this.groupBoxPort.SuspendLayout();
            this.groupBoxChip.SuspendLayout();
            this.groupBoxErase.SuspendLayout();
            this.groupBoxProtect.SuspendLayout();
            this.groupBoxFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSectors)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPort
            // 
            this.groupBoxPort.Controls.Add(this.labelPort);
            this.groupBoxPort.Controls.Add(this.comboBoxPort);
            this.groupBoxPort.Controls.Add(this.labelBaud);
            this.groupBoxPort.Controls.Add(this.comboBoxBaud);
            this.groupBoxPort.Controls.Add(this.labelTimeout);
            this.groupBoxPort.Controls.Add(this.numericUpDownTimeout);
            this.groupBoxPort.Controls.Add(this.buttonOpen);
            this.groupBoxPort.Controls.Add(this.buttonClose);
            this.groupBoxPort.Location = new System.Drawing.Point(12, 12);
            this.groupBoxPort.Name = "groupBoxPort";
            this.groupBoxPort.Size = new System.Drawing.Size(300, 110);
            this.groupBoxPort.TabIndex = 0;
            this.groupBoxPort.TabStop = false;
            this.groupBoxPort.Text = "Порт";
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(10, 22);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(75, 13);
            this.labelPort.TabIndex = 1;
            this.labelPort.Text = "Порт:";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.FormattingEnabled = true;
            this.comboBoxPort.Location = new System.Drawing.Point(90, 19);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(200, 21);
            this.comboBoxPort.TabIndex = 2;
            // 
            // labelBaud
            // 
            this.labelBaud.AutoSize = true;
            this.labelBaud.Location = new System.Drawing.Point(10, 50);
            this.labelBaud.Name = "labelBaud";
            this.labelBaud.Size = new System.Drawing.Size(75, 13);
            this.labelBaud.TabIndex = 3;
            this.labelBaud.Text = "Скорость:";
            // 
            // comboBoxBaud
            // 
            this.comboBoxBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaud.FormattingEnabled = true;
            this.comboBoxBaud.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxBaud.Location = new System.Drawing.Point(90, 47);
            this.comboBoxBaud.Name = "comboBoxBaud";
            this.comboBoxBaud.Size = new System.Drawing.Size(100, 21);
            this.comboBoxBaud.TabIndex = 4;
            // 
            // labelTimeout
            // 
            this.labelTimeout.AutoSize = true;
            this.labelTimeout.Location = new System.Drawing.Point(10, 78);
            this.labelTimeout.Name = "labelTimeout";
            this.labelTimeout.Size = new System.Drawing.Size(75, 13);
            this.labelTimeout.TabIndex = 5;
            this.labelTimeout.Text = "Таймаут, мс:";
            // 
            // numericUpDownTimeout
            // 
            this.numericUpDownTimeout.Location = new System.Drawing.Point(90, 76);
            this.numericUpDownTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.numericUpDownTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTimeout.Name = "numericUpDownTimeout";
            this.numericUpDownTimeout.Size = new System.Drawing.Size(100, 20);
            this.numericUpDownTimeout.TabIndex = 6;
            this.numericUpDownTimeout.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(200, 46);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(90, 23);
            this.buttonOpen.TabIndex = 7;
            this.buttonOpen.Text = "Открыть";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(200, 75);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 8;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxChip
            // 
            this.groupBoxChip.Controls.Add(this.comboBoxChip);
            this.groupBoxChip.Controls.Add(this.buttonConnect);
            this.groupBoxChip.Controls.Add(this.buttonInfo);
            this.groupBoxChip.Controls.Add(this.labelGo);
            this.groupBoxChip.Controls.Add(this.textBoxGo);
            this.groupBoxChip.Controls.Add(this.buttonGo);
            this.groupBoxChip.Location = new System.Drawing.Point(12, 128);
            this.groupBoxChip.Name = "groupBoxChip";
            this.groupBoxChip.Size = new System.Drawing.Size(300, 110);
            this.groupBoxChip.TabIndex = 9;
            this.groupBoxChip.TabStop = false;
            this.groupBoxChip.Text = "Микроконтроллер";
            // 
            // comboBoxChip
            // 
            this.comboBoxChip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChip.FormattingEnabled = true;
            this.comboBoxChip.Items.AddRange(new object[] {
            "STM32F407",
            "STM32F100"});
            this.comboBoxChip.Location = new System.Drawing.Point(10, 19);
            this.comboBoxChip.Name = "comboBoxChip";
            this.comboBoxChip.Size = new System.Drawing.Size(130, 21);
            this.comboBoxChip.TabIndex = 10;
            this.comboBoxChip.SelectedIndexChanged += new System.EventHandler(this.comboBoxChip_SelectedIndexChanged);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(150, 18);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(140, 23);
            this.buttonConnect.TabIndex = 11;
            this.buttonConnect.Text = "Подключиться";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonInfo
            // 
            this.buttonInfo.Location = new System.Drawing.Point(150, 47);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(140, 23);
            this.buttonInfo.TabIndex = 12;
            this.buttonInfo.Text = "Информация";
            this.buttonInfo.UseVisualStyleBackColor = true;
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // labelGo
            // 
            this.labelGo.AutoSize = true;
            this.labelGo.Location = new System.Drawing.Point(10, 81);
            this.labelGo.Name = "labelGo";
            this.labelGo.Size = new System.Drawing.Size(45, 13);
            this.labelGo.TabIndex = 13;
            this.labelGo.Text = "Адрес:";
            // 
            // textBoxGo
            // 
            this.textBoxGo.Location = new System.Drawing.Point(60, 78);
            this.textBoxGo.Name = "textBoxGo";
            this.textBoxGo.Size = new System.Drawing.Size(80, 20);
            this.textBoxGo.TabIndex = 14;
            this.textBoxGo.Text = "0x08000000";
            // 
            // buttonGo
            // 
            this.buttonGo.Location = new System.Drawing.Point(150, 76);
            this.buttonGo.Name = "buttonGo";
            this.buttonGo.Size = new System.Drawing.Size(140, 23);
            this.buttonGo.TabIndex = 15;
            this.buttonGo.Text = "Перейти (Go)";
            this.buttonGo.UseVisualStyleBackColor = true;
            this.buttonGo.Click += new System.EventHandler(this.buttonGo_Click);
            // 
            // groupBoxErase
            // 
            this.groupBoxErase.Controls.Add(this.buttonEraseAll);
            this.groupBoxErase.Controls.Add(this.textBoxEraseStart);
            this.groupBoxErase.Controls.Add(this.textBoxEraseEnd);
            this.groupBoxErase.Controls.Add(this.buttonEraseRange);
            this.groupBoxErase.Location = new System.Drawing.Point(12, 244);
            this.groupBoxErase.Name = "groupBoxErase";
            this.groupBoxErase.Size = new System.Drawing.Size(300, 80);
            this.groupBoxErase.TabIndex = 16;
            this.groupBoxErase.TabStop = false;
            this.groupBoxErase.Text = "Стирание";
            // 
            // buttonEraseAll
            // 
            this.buttonEraseAll.Location = new System.Drawing.Point(10, 19);
            this.buttonEraseAll.Name = "buttonEraseAll";
            this.buttonEraseAll.Size = new System.Drawing.Size(280, 23);
            this.buttonEraseAll.TabIndex = 17;
            this.buttonEraseAll.Text = "Стереть всё";
            this.buttonEraseAll.UseVisualStyleBackColor = true;
            this.buttonEraseAll.Click += new System.EventHandler(this.buttonEraseAll_Click);
            // 
            // textBoxEraseStart
            // 
            this.textBoxEraseStart.Location = new System.Drawing.Point(10, 50);
            this.textBoxEraseStart.Name = "textBoxEraseStart";
            this.textBoxEraseStart.Size = new System.Drawing.Size(85, 20);
            this.textBoxEraseStart.TabIndex = 18;
            this.textBoxEraseStart.Text = "0x08000000";
            // 
            // textBoxEraseEnd
            // 
            this.textBoxEraseEnd.Location = new System.Drawing.Point(100, 50);
            this.textBoxEraseEnd.Name = "textBoxEraseEnd";
            this.textBoxEraseEnd.Size = new System.Drawing.Size(85, 20);
            this.textBoxEraseEnd.TabIndex = 19;
            this.textBoxEraseEnd.Text = "0x08000000";
            // 
            // buttonEraseRange
            // 
            this.buttonEraseRange.Location = new System.Drawing.Point(190, 48);
            this.buttonEraseRange.Name = "buttonEraseRange";
            this.buttonEraseRange.Size = new System.Drawing.Size(100, 23);
            this.buttonEraseRange.TabIndex = 20;
            this.buttonEraseRange.Text = "Стереть";
            this.buttonEraseRange.UseVisualStyleBackColor = true;
            this.buttonEraseRange.Click += new System.EventHandler(this.buttonEraseRange_Click);
            // 
            // groupBoxProtect
            // 
            this.groupBoxProtect.Controls.Add(this.buttonReadoutProtect);
            this.groupBoxProtect.Controls.Add(this.buttonReadoutUnprotect);
            this.groupBoxProtect.Controls.Add(this.labelSectors);
            this.groupBoxProtect.Controls.Add(this.numericUpDownSectors);
            this.groupBoxProtect.Controls.Add(this.buttonWriteProtect);
            this.groupBoxProtect.Controls.Add(this.buttonWriteUnprotect);
            this.groupBoxProtect.Location = new System.Drawing.Point(12, 330);
            this.groupBoxProtect.Name = "groupBoxProtect";
            this.groupBoxProtect.Size = new System.Drawing.Size(300, 80);
            this.groupBoxProtect.TabIndex = 21;
            this.groupBoxProtect.TabStop = false;
            this.groupBoxProtect.Text = "Защита";
            // 
            // buttonReadoutProtect
            // 
            this.buttonReadoutProtect.Location = new System.Drawing.Point(10, 19);
            this.buttonReadoutProtect.Name = "buttonReadoutProtect";
            this.buttonReadoutProtect.Size = new System.Drawing.Size(135, 23);
            this.buttonReadoutProtect.TabIndex = 22;
            this.buttonReadoutProtect.Text = "Защитить от чтения";
            this.buttonReadoutProtect.UseVisualStyleBackColor = true;
            this.buttonReadoutProtect.Click += new System.EventHandler(this.buttonReadoutProtect_Click);
            // 
            // buttonReadoutUnprotect
            // 
            this.buttonReadoutUnprotect.Location = new System.Drawing.Point(155, 19);
            this.buttonReadoutUnprotect.Name = "buttonReadoutUnprotect";
            this.buttonReadoutUnprotect.Size = new System.Drawing.Size(135, 23);
            this.buttonReadoutUnprotect.TabIndex = 23;
            this.buttonReadoutUnprotect.Text = "Снять защиту чтения";
            this.buttonReadoutUnprotect.UseVisualStyleBackColor = true;
            this.buttonReadoutUnprotect.Click += new System.EventHandler(this.buttonReadoutUnprotect_Click);
            // 
            // labelSectors
            // 
            this.labelSectors.AutoSize = true;
            this.labelSectors.Location = new System.Drawing.Point(10, 52);
            this.labelSectors.Name = "labelSectors";
            this.labelSectors.Size = new System.Drawing.Size(60, 13);
            this.labelSectors.TabIndex = 24;
            this.labelSectors.Text = "Секторов:";
            // 
            // numericUpDownSectors
            // 
            this.numericUpDownSectors.Location = new System.Drawing.Point(75, 50);
            this.numericUpDownSectors.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.numericUpDownSectors.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSectors.Name = "numericUpDownSectors";
            this.numericUpDownSectors.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownSectors.TabIndex = 25;
            this.numericUpDownSectors.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // buttonWriteProtect
            // 
            this.buttonWriteProtect.Location = new System.Drawing.Point(135, 48);
            this.buttonWriteProtect.Name = "buttonWriteProtect";
            this.buttonWriteProtect.Size = new System.Drawing.Size(75, 23);
            this.buttonWriteProtect.TabIndex = 26;
            this.buttonWriteProtect.Text = "Защитить";
            this.buttonWriteProtect.UseVisualStyleBackColor = true;
            this.buttonWriteProtect.Click += new System.EventHandler(this.buttonWriteProtect_Click);
            // 
            // buttonWriteUnprotect
            // 
            this.buttonWriteUnprotect.Location = new System.Drawing.Point(215, 48);
            this.buttonWriteUnprotect.Name = "buttonWriteUnprotect";
            this.buttonWriteUnprotect.Size = new System.Drawing.Size(75, 23);
            this.buttonWriteUnprotect.TabIndex = 27;
            this.buttonWriteUnprotect.Text = "Снять";
            this.buttonWriteUnprotect.UseVisualStyleBackColor = true;
            this.buttonWriteUnprotect.Click += new System.EventHandler(this.buttonWriteUnprotect_Click);
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.buttonLoadHex);
            this.groupBoxFile.Controls.Add(this.buttonProgram);
            this.groupBoxFile.Controls.Add(this.labelReadStart);
            this.groupBoxFile.Controls.Add(this.textBoxReadStart);
            this.groupBoxFile.Controls.Add(this.labelReadCount);
            this.groupBoxFile.Controls.Add(this.textBoxReadCount);
            this.groupBoxFile.Controls.Add(this.buttonRead);
            this.groupBoxFile.Controls.Add(this.buttonBinToHex);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 416);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(300, 110);
            this.groupBoxFile.TabIndex = 28;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Файлы";
            // 
            // buttonLoadHex
            // 
            this.buttonLoadHex.Location = new System.Drawing.Point(10, 19);
            this.buttonLoadHex.Name = "buttonLoadHex";
            this.buttonLoadHex.Size = new System.Drawing.Size(135, 23);
            this.buttonLoadHex.TabIndex = 29;
            this.buttonLoadHex.Text = "Загрузить HEX";
            this.buttonLoadHex.UseVisualStyleBackColor = true;
            this.buttonLoadHex.Click += new System.EventHandler(this.buttonLoadHex_Click);
            // 
            // buttonProgram
            // 
            this.buttonProgram.Location = new System.Drawing.Point(155, 19);
            this.buttonProgram.Name = "buttonProgram";
            this.buttonProgram.Size = new System.Drawing.Size(135, 23);
            this.buttonProgram.TabIndex = 30;
            this.buttonProgram.Text = "Программировать";
            this.buttonProgram.UseVisualStyleBackColor = true;
            this.buttonProgram.Click += new System.EventHandler(this.buttonProgram_Click);
            // 
            // labelReadStart
            // 
            this.labelReadStart.AutoSize = true;
            this.labelReadStart.Location = new System.Drawing.Point(10, 53);
            this.labelReadStart.Name = "labelReadStart";
            this.labelReadStart.Size = new System.Drawing.Size(45, 13);
            this.labelReadStart.TabIndex = 31;
            this.labelReadStart.Text = "Адрес:";
            // 
            // textBoxReadStart
            // 
            this.textBoxReadStart.Location = new System.Drawing.Point(60, 50);
            this.textBoxReadStart.Name = "textBoxReadStart";
            this.textBoxReadStart.Size = new System.Drawing.Size(85, 20);
            this.textBoxReadStart.TabIndex = 32;
            this.textBoxReadStart.Text = "0x08000000";
            // 
            // labelReadCount
            // 
            this.labelReadCount.AutoSize = true;
            this.labelReadCount.Location = new System.Drawing.Point(155, 53);
            this.labelReadCount.Name = "labelReadCount";
            this.labelReadCount.Size = new System.Drawing.Size(40, 13);
            this.labelReadCount.TabIndex = 33;
            this.labelReadCount.Text = "Байт:";
            // 
            // textBoxReadCount
            // 
            this.textBoxReadCount.Location = new System.Drawing.Point(200, 50);
            this.textBoxReadCount.Name = "textBoxReadCount";
            this.textBoxReadCount.Size = new System.Drawing.Size(90, 20);
            this.textBoxReadCount.TabIndex = 34;
            this.textBoxReadCount.Text = "1024";
            // 
            // buttonRead
            // 
            this.buttonRead.Location = new System.Drawing.Point(10, 78);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(135, 23);
            this.buttonRead.TabIndex = 35;
            this.buttonRead.Text = "Прочитать в файл";
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // buttonBinToHex
            // 
            this.buttonBinToHex.Location = new System.Drawing.Point(155, 78);
            this.buttonBinToHex.Name = "buttonBinToHex";
            this.buttonBinToHex.Size = new System.Drawing.Size(135, 23);
            this.buttonBinToHex.TabIndex = 36;
            this.buttonBinToHex.Text = "BIN в HEX";
            this.buttonBinToHex.UseVisualStyleBackColor = true;
            this.buttonBinToHex.Click += new System.EventHandler(this.buttonBinToHex_Click);
            // 
            // listBoxLog
            // 
            this.listBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxLog.FormattingEnabled = true;
            this.listBoxLog.HorizontalScrollbar = true;
            this.listBoxLog.IntegralHeight = false;
            this.listBoxLog.Location = new System.Drawing.Point(320, 12);
            this.listBoxLog.Name = "listBoxLog";
            this.listBoxLog.Size = new System.Drawing.Size(548, 514);
            this.listBoxLog.TabIndex = 37;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(880, 538);
            this.Controls.Add(this.groupBoxPort);
            this.Controls.Add(this.groupBoxChip);
            this.Controls.Add(this.groupBoxErase);
            this.Controls.Add(this.groupBoxProtect);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.listBoxLog);
            this.MinimumSize = new System.Drawing.Size(640, 576);
            this.Name = "Form1";
            this.Text = "Загрузчик STM32F407 / STM32F100";
            this.groupBoxPort.ResumeLayout(false);
            this.groupBoxPort.PerformLayout();
            this.groupBoxChip.ResumeLayout(false);
            this.groupBoxChip.PerformLayout();
            this.groupBoxErase.ResumeLayout(false);
            this.groupBoxProtect.ResumeLayout(false);
            this.groupBoxProtect.PerformLayout();
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSectors)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxPort;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.Label labelBaud;
        private System.Windows.Forms.ComboBox comboBoxBaud;
        private System.Windows.Forms.Label labelTimeout;
        private System.Windows.Forms.NumericUpDown numericUpDownTimeout;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxChip;
        private System.Windows.Forms.ComboBox comboBoxChip;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonInfo;
        private System.Windows.Forms.Label labelGo;
        private System.Windows.Forms.TextBox textBoxGo;
        private System.Windows.Forms.Button buttonGo;
        private System.Windows.Forms.GroupBox groupBoxErase;
        private System.Windows.Forms.Button buttonEraseAll;
        private System.Windows.Forms.TextBox textBoxEraseStart;
        private System.Windows.Forms.TextBox textBoxEraseEnd;
        private System.Windows.Forms.Button buttonEraseRange;
        private System.Windows.Forms.GroupBox groupBoxProtect;
        private System.Windows.Forms.Button buttonReadoutProtect;
        private System.Windows.Forms.Button buttonReadoutUnprotect;
        private System.Windows.Forms.Label labelSectors;
        private System.Windows.Forms.NumericUpDown numericUpDownSectors;
        private System.Windows.Forms.Button buttonWriteProtect;
        private System.Windows.Forms.Button buttonWriteUnprotect;
        private System.Windows.Forms.GroupBox groupBoxFile;
        private System.Windows.Forms.Button buttonLoadHex;
        private System.Windows.Forms.Button buttonProgram;
        private System.Windows.Forms.Label labelReadStart;
        private System.Windows.Forms.TextBox textBoxReadStart;
        private System.Windows.Forms.Label labelReadCount;
        private System.Windows.Forms.TextBox textBoxReadCount;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.Button buttonBinToHex;
        internal System.Windows.Forms.ListBox listBoxLog;
    }
}
