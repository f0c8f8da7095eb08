namespace FenvaLor
{
    partial class FenvaLor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.IO.Ports.SerialPort serialPortUSB;
        private System.Windows.Forms.MenuStrip menuStrip1;

        private System.Windows.Forms.Timer timerSetClock;

        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.Timer timerReConnect;

        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;

        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControlET6;
        private System.Windows.Forms.TabPage tabPageAthletes;
        private System.Windows.Forms.TabPage tabPageNames;
        private System.Windows.Forms.TabPage tabPageClasses;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.TabPage tabPageSplitPlaces;
        private System.Windows.Forms.DataGridView dataGridView3;
        private System.Windows.Forms.TabPage tabPageSplits;
        private System.Windows.Forms.DataGridView dataGridView4;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.DataGridView dataGridView5;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelY;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelW;
        private System.Windows.Forms.ToolStripMenuItem openXMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveXMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem avansertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visLoggToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem skjulLoggToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageLog;
        private System.Windows.Forms.RichTextBox richTextBoxLog;
        private System.Windows.Forms.ToolStripMenuItem dataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncClockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showClassesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem avsluttBinærToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncDateToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageTags;
        private System.Windows.Forms.DataGridView dataGridViewTags;
        private System.Windows.Forms.ToolStripMenuItem transferToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transferClassesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transferWindowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transferSplitsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transferStartlistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tagsToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn startnumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastnameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn firstnameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn starttimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn groupDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagnumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagnumber2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button buttonSendCmd;
        private System.Windows.Forms.TextBox textBoxCmd;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelNewVer;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openeTimingFile;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStriplblError;
        private System.Windows.Forms.ToolStripMenuItem starttimesToolStripMenuItem;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FenvaLor));
            this.serialPortUSB = new System.IO.Ports.SerialPort(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transferClassesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transferWindowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transferSplitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transferStartlistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.starttimesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncClockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showClassesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.avsluttBinærToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.avansertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visLoggToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skjulLoggToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerSetClock = new System.Windows.Forms.Timer(this.components);
            this.timerReConnect = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelY = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelW = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelNewVer = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStriplblError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControlET6 = new System.Windows.Forms.TabControl();
            this.tabPageClasses = new System.Windows.Forms.TabPage();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.tabPageSplitPlaces = new System.Windows.Forms.TabPage();
            this.dataGridView3 = new System.Windows.Forms.DataGridView();
            this.tabPageAthletes = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.tabPageTags = new System.Windows.Forms.TabPage();
            this.dataGridViewTags = new System.Windows.Forms.DataGridView();
            this.tabPageSplits = new System.Windows.Forms.TabPage();
            this.dataGridView4 = new System.Windows.Forms.DataGridView();
            this.tabPageNames = new System.Windows.Forms.TabPage();
            this.dataGridView5 = new System.Windows.Forms.DataGridView();
            this.tabPageLog = new System.Windows.Forms.TabPage();
            this.buttonSendCmd = new System.Windows.Forms.Button();
            this.textBoxCmd = new System.Windows.Forms.TextBox();
            this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.startnumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastnameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.firstnameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.starttimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tagnumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tagnumber2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openeTimingFile = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControlET6.SuspendLayout();
            this.tabPageClasses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.tabPageSplitPlaces.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.tabPageAthletes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabPageTags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTags)).BeginInit();
            this.tabPageSplits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).BeginInit();
            this.tabPageNames.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView5)).BeginInit();
            this.tabPageLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // serialPortUSB
            // 
            this.serialPortUSB.BaudRate = 115200;
            this.serialPortUSB.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.serialPortUSB_ErrorReceived);
            this.serialPortUSB.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPortUSB_DataReceived);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(41)))), ((int)(((byte)(57)))));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.dataToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.avansertToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(953, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openXMLToolStripMenuItem,
            this.saveXMLToolStripMenuItem,
            this.importToolStripMenuItem,
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openXMLToolStripMenuItem
            // 
            this.openXMLToolStripMenuItem.Name = "openXMLToolStripMenuItem";
            this.openXMLToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.openXMLToolStripMenuItem.Text = "&Open XML...";
            this.openXMLToolStripMenuItem.Click += new System.EventHandler(this.buttonGetXML_Click);
            // 
            // saveXMLToolStripMenuItem
            // 
            this.saveXMLToolStripMenuItem.Name = "saveXMLToolStripMenuItem";
            this.saveXMLToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.saveXMLToolStripMenuItem.Text = "&Save XML...";
            this.saveXMLToolStripMenuItem.Click += new System.EventHandler(this.buttonSaveXML_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.importToolStripMenuItem.Text = "Import eTiming XML...";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.quitToolStripMenuItem.Text = "&Quit";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click_1);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testToolStripMenuItem,
            this.transferToolStripMenuItem});
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            this.dataToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.dataToolStripMenuItem.Text = "Data";
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.testToolStripMenuItem.Text = "Test";
            this.testToolStripMenuItem.Visible = false;
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // transferToolStripMenuItem
            // 
            this.transferToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.transferClassesToolStripMenuItem,
            this.transferWindowsToolStripMenuItem,
            this.transferSplitsToolStripMenuItem,
            this.transferStartlistToolStripMenuItem,
            this.tagsToolStripMenuItem,
            this.starttimesToolStripMenuItem});
            this.transferToolStripMenuItem.Name = "transferToolStripMenuItem";
            this.transferToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.transferToolStripMenuItem.Text = "Transfer";
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.allToolStripMenuItem.Text = "All";
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // transferClassesToolStripMenuItem
            // 
            this.transferClassesToolStripMenuItem.Name = "transferClassesToolStripMenuItem";
            this.transferClassesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.transferClassesToolStripMenuItem.Text = "Classes";
            this.transferClassesToolStripMenuItem.Click += new System.EventHandler(this.transferClassesToolStripMenuItem_Click);
            // 
            // transferWindowsToolStripMenuItem
            // 
            this.transferWindowsToolStripMenuItem.Name = "transferWindowsToolStripMenuItem";
            this.transferWindowsToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.transferWindowsToolStripMenuItem.Text = "Windows";
            this.transferWindowsToolStripMenuItem.Visible = false;
            this.transferWindowsToolStripMenuItem.Click += new System.EventHandler(this.transferWindowsToolStripMenuItem_Click);
            // 
            // transferSplitsToolStripMenuItem
            // 
            this.transferSplitsToolStripMenuItem.Name = "transferSplitsToolStripMenuItem";
            this.transferSplitsToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.transferSplitsToolStripMenuItem.Text = "Splits";
            this.transferSplitsToolStripMenuItem.Visible = false;
            this.transferSplitsToolStripMenuItem.Click += new System.EventHandler(this.transferSplitsToolStripMenuItem_Click);
            // 
            // transferStartlistToolStripMenuItem
            // 
            this.transferStartlistToolStripMenuItem.Name = "transferStartlistToolStripMenuItem";
            this.transferStartlistToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.transferStartlistToolStripMenuItem.Text = "Athletes";
            this.transferStartlistToolStripMenuItem.Click += new System.EventHandler(this.transferStartlistToolStripMenuItem_Click);
            // 
            // tagsToolStripMenuItem
            // 
            this.tagsToolStripMenuItem.Name = "tagsToolStripMenuItem";
            this.tagsToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.tagsToolStripMenuItem.Text = "Tags";
            this.tagsToolStripMenuItem.Click += new System.EventHandler(this.tagsToolStripMenuItem_Click);
            // 
            // starttimesToolStripMenuItem
            // 
            this.starttimesToolStripMenuItem.Enabled = false;
            this.starttimesToolStripMenuItem.Name = "starttimesToolStripMenuItem";
            this.starttimesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.starttimesToolStripMenuItem.Text = "Starttimes";
            this.starttimesToolStripMenuItem.Visible = false;
            this.starttimesToolStripMenuItem.Click += new System.EventHandler(this.starttimesToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.syncClockToolStripMenuItem,
            this.syncDateToolStripMenuItem,
            this.showClassesToolStripMenuItem,
            this.avsluttBinærToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // syncClockToolStripMenuItem
            // 
            this.syncClockToolStripMenuItem.Name = "syncClockToolStripMenuItem";
            this.syncClockToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.syncClockToolStripMenuItem.Text = "Sync Clock";
            this.syncClockToolStripMenuItem.Click += new System.EventHandler(this.buttonSync_Click);
            // 
            // syncDateToolStripMenuItem
            // 
            this.syncDateToolStripMenuItem.Name = "syncDateToolStripMenuItem";
            this.syncDateToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.syncDateToolStripMenuItem.Text = "Sync date";
            this.syncDateToolStripMenuItem.Click += new System.EventHandler(this.syncDateToolStripMenuItem_Click);
            // 
            // showClassesToolStripMenuItem
            // 
            this.showClassesToolStripMenuItem.Name = "showClassesToolStripMenuItem";
            this.showClassesToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.showClassesToolStripMenuItem.Text = "Show classes";
            this.showClassesToolStripMenuItem.Click += new System.EventHandler(this.showClassesToolStripMenuItem_Click);
            // 
            // avsluttBinærToolStripMenuItem
            // 
            this.avsluttBinærToolStripMenuItem.Name = "avsluttBinærToolStripMenuItem";
            this.avsluttBinærToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.avsluttBinærToolStripMenuItem.Text = "Avslutt Binær";
            this.avsluttBinærToolStripMenuItem.Click += new System.EventHandler(this.avsluttBinærToolStripMenuItem_Click);
            // 
            // avansertToolStripMenuItem
            // 
            this.avansertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.visLoggToolStripMenuItem,
            this.skjulLoggToolStripMenuItem});
            this.avansertToolStripMenuItem.Name = "avansertToolStripMenuItem";
            this.avansertToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.avansertToolStripMenuItem.Text = "Avansert";
            this.avansertToolStripMenuItem.Visible = false;
            // 
            // visLoggToolStripMenuItem
            // 
            this.visLoggToolStripMenuItem.Name = "visLoggToolStripMenuItem";
            this.visLoggToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.visLoggToolStripMenuItem.Text = "Vis logg";
            this.visLoggToolStripMenuItem.Click += new System.EventHandler(this.visLoggToolStripMenuItem_Click);
            // 
            // skjulLoggToolStripMenuItem
            // 
            this.skjulLoggToolStripMenuItem.Name = "skjulLoggToolStripMenuItem";
            this.skjulLoggToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.skjulLoggToolStripMenuItem.Text = "Skjul logg";
            this.skjulLoggToolStripMenuItem.Click += new System.EventHandler(this.skjulLoggToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            // 
            // timerSetClock
            // 
            this.timerSetClock.Tick += new System.EventHandler(this.timerSetClock_Tick);
            // 
            // timerReConnect
            // 
            this.timerReConnect.Enabled = true;
            this.timerReConnect.Interval = 1000;
            this.timerReConnect.Tick += new System.EventHandler(this.timerReConnect_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(41)))), ((int)(((byte)(57)))));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelY,
            this.toolStripStatusLabelW,
            this.toolStripStatusLabelNewVer,
            this.toolStripProgressBar1,
            this.toolStriplblError});
            this.statusStrip1.Location = new System.Drawing.Point(0, 591);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(953, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelY
            // 
            this.toolStripStatusLabelY.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabelY.Name = "toolStripStatusLabelY";
            this.toolStripStatusLabelY.Size = new System.Drawing.Size(17, 17);
            this.toolStripStatusLabelY.Text = "--";
            // 
            // toolStripStatusLabelW
            // 
            this.toolStripStatusLabelW.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabelW.Name = "toolStripStatusLabelW";
            this.toolStripStatusLabelW.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabelNewVer
            // 
            this.toolStripStatusLabelNewVer.Name = "toolStripStatusLabelNewVer";
            this.toolStripStatusLabelNewVer.Size = new System.Drawing.Size(0, 17);
            this.toolStripStatusLabelNewVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(300, 16);
            this.toolStripProgressBar1.Visible = false;
            // 
            // toolStriplblError
            // 
            this.toolStriplblError.Name = "toolStriplblError";
            this.toolStriplblError.Size = new System.Drawing.Size(0, 17);
            // 
            // tabControlET6
            // 
            this.tabControlET6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlET6.Controls.Add(this.tabPageClasses);
            this.tabControlET6.Controls.Add(this.tabPageSplitPlaces);
            this.tabControlET6.Controls.Add(this.tabPageAthletes);
            this.tabControlET6.Controls.Add(this.tabPageTags);
            this.tabControlET6.Controls.Add(this.tabPageSplits);
            this.tabControlET6.Controls.Add(this.tabPageNames);
            this.tabControlET6.Controls.Add(this.tabPageLog);
            this.tabControlET6.Location = new System.Drawing.Point(0, 27);
            this.tabControlET6.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabControlET6.Name = "tabControlET6";
            this.tabControlET6.SelectedIndex = 0;
            this.tabControlET6.Size = new System.Drawing.Size(953, 559);
            this.tabControlET6.TabIndex = 6;
            this.tabControlET6.Enter += new System.EventHandler(this.tabControlET6_Enter);
            // 
            // tabPageClasses
            // 
            this.tabPageClasses.Controls.Add(this.dataGridView2);
            this.tabPageClasses.Location = new System.Drawing.Point(4, 23);
            this.tabPageClasses.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageClasses.Name = "tabPageClasses";
            this.tabPageClasses.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageClasses.Size = new System.Drawing.Size(945, 532);
            this.tabPageClasses.TabIndex = 2;
            this.tabPageClasses.Text = "Classes";
            this.tabPageClasses.UseVisualStyleBackColor = true;
            this.tabPageClasses.Enter += new System.EventHandler(this.tabPageClasses_Enter);
            // 
            // dataGridView2
            // 
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(4, 4);
            this.dataGridView2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(932, 525);
            this.dataGridView2.TabIndex = 0;
            this.dataGridView2.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView2_RowsAdded);
            this.dataGridView2.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView2_UserAddedRow);
            // 
            // tabPageSplitPlaces
            // 
            this.tabPageSplitPlaces.Controls.Add(this.dataGridView3);
            this.tabPageSplitPlaces.Location = new System.Drawing.Point(4, 23);
            this.tabPageSplitPlaces.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageSplitPlaces.Name = "tabPageSplitPlaces";
            this.tabPageSplitPlaces.Size = new System.Drawing.Size(945, 532);
            this.tabPageSplitPlaces.TabIndex = 3;
            this.tabPageSplitPlaces.Text = "Places";
            this.tabPageSplitPlaces.UseVisualStyleBackColor = true;
            // 
            // dataGridView3
            // 
            this.dataGridView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView3.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataGridView3.Location = new System.Drawing.Point(4, 4);
            this.dataGridView3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.Size = new System.Drawing.Size(938, 525);
            this.dataGridView3.TabIndex = 0;
            // 
            // tabPageAthletes
            // 
            this.tabPageAthletes.Controls.Add(this.dataGridView1);
            this.tabPageAthletes.Location = new System.Drawing.Point(4, 23);
            this.tabPageAthletes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageAthletes.Name = "tabPageAthletes";
            this.tabPageAthletes.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageAthletes.Size = new System.Drawing.Size(945, 532);
            this.tabPageAthletes.TabIndex = 0;
            this.tabPageAthletes.Text = "Startlist";
            this.tabPageAthletes.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(4, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(936, 525);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            // 
            // tabPageTags
            // 
            this.tabPageTags.Controls.Add(this.dataGridViewTags);
            this.tabPageTags.Location = new System.Drawing.Point(4, 23);
            this.tabPageTags.Name = "tabPageTags";
            this.tabPageTags.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTags.Size = new System.Drawing.Size(945, 532);
            this.tabPageTags.TabIndex = 6;
            this.tabPageTags.Text = "Tags";
            this.tabPageTags.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTags
            // 
            this.dataGridViewTags.AllowUserToAddRows = false;
            this.dataGridViewTags.AllowUserToDeleteRows = false;
            this.dataGridViewTags.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTags.Location = new System.Drawing.Point(4, 4);
            this.dataGridViewTags.Name = "dataGridViewTags";
            this.dataGridViewTags.ReadOnly = true;
            this.dataGridViewTags.Size = new System.Drawing.Size(938, 525);
            this.dataGridViewTags.TabIndex = 0;
            // 
            // tabPageSplits
            // 
            this.tabPageSplits.Controls.Add(this.dataGridView4);
            this.tabPageSplits.Location = new System.Drawing.Point(4, 23);
            this.tabPageSplits.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageSplits.Name = "tabPageSplits";
            this.tabPageSplits.Size = new System.Drawing.Size(945, 532);
            this.tabPageSplits.TabIndex = 4;
            this.tabPageSplits.Text = "Splits";
            this.tabPageSplits.UseVisualStyleBackColor = true;
            // 
            // dataGridView4
            // 
            this.dataGridView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView4.Location = new System.Drawing.Point(4, 4);
            this.dataGridView4.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dataGridView4.Name = "dataGridView4";
            this.dataGridView4.Size = new System.Drawing.Size(941, 525);
            this.dataGridView4.TabIndex = 0;
            // 
            // tabPageNames
            // 
            this.tabPageNames.Controls.Add(this.dataGridView5);
            this.tabPageNames.Location = new System.Drawing.Point(4, 23);
            this.tabPageNames.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageNames.Name = "tabPageNames";
            this.tabPageNames.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabPageNames.Size = new System.Drawing.Size(945, 532);
            this.tabPageNames.TabIndex = 1;
            this.tabPageNames.Text = "Names";
            this.tabPageNames.UseVisualStyleBackColor = true;
            // 
            // dataGridView5
            // 
            this.dataGridView5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView5.Location = new System.Drawing.Point(4, 30);
            this.dataGridView5.Name = "dataGridView5";
            this.dataGridView5.Size = new System.Drawing.Size(938, 465);
            this.dataGridView5.TabIndex = 0;
            // 
            // tabPageLog
            // 
            this.tabPageLog.Controls.Add(this.buttonSendCmd);
            this.tabPageLog.Controls.Add(this.textBoxCmd);
            this.tabPageLog.Controls.Add(this.richTextBoxLog);
            this.tabPageLog.Location = new System.Drawing.Point(4, 23);
            this.tabPageLog.Name = "tabPageLog";
            this.tabPageLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLog.Size = new System.Drawing.Size(945, 532);
            this.tabPageLog.TabIndex = 5;
            this.tabPageLog.Text = "Log";
            this.tabPageLog.UseVisualStyleBackColor = true;
            // 
            // buttonSendCmd
            // 
            this.buttonSendCmd.Location = new System.Drawing.Point(199, 501);
            this.buttonSendCmd.Name = "buttonSendCmd";
            this.buttonSendCmd.Size = new System.Drawing.Size(105, 23);
            this.buttonSendCmd.TabIndex = 11;
            this.buttonSendCmd.Text = "Send Command";
            this.buttonSendCmd.UseVisualStyleBackColor = true;
            this.buttonSendCmd.Click += new System.EventHandler(this.buttonSendCmd_Click);
            // 
            // textBoxCmd
            // 
            this.textBoxCmd.Location = new System.Drawing.Point(8, 502);
            this.textBoxCmd.Name = "textBoxCmd";
            this.textBoxCmd.Size = new System.Drawing.Size(185, 20);
            this.textBoxCmd.TabIndex = 10;
            // 
            // richTextBoxLog
            // 
            this.richTextBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxLog.Location = new System.Drawing.Point(4, 4);
            this.richTextBoxLog.MaxLength = 1000;
            this.richTextBoxLog.Name = "richTextBoxLog";
            this.richTextBoxLog.Size = new System.Drawing.Size(938, 490);
            this.richTextBoxLog.TabIndex = 9;
            this.richTextBoxLog.Text = "";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "xml";
            this.openFileDialog1.Filter = "XML files|*.xml|All files|*.*";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xml";
            this.saveFileDialog1.Filter = "XML files|*.xml|All Files|*.*";
            this.saveFileDialog1.Title = "Save XML file as...";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // startnumberDataGridViewTextBoxColumn
            // 
            this.startnumberDataGridViewTextBoxColumn.DataPropertyName = "startnumber";
            this.startnumberDataGridViewTextBoxColumn.HeaderText = "startnumber";
            this.startnumberDataGridViewTextBoxColumn.Name = "startnumberDataGridViewTextBoxColumn";
            // 
            // lastnameDataGridViewTextBoxColumn
            // 
            this.lastnameDataGridViewTextBoxColumn.DataPropertyName = "lastname";
            this.lastnameDataGridViewTextBoxColumn.HeaderText = "lastname";
            this.lastnameDataGridViewTextBoxColumn.Name = "lastnameDataGridViewTextBoxColumn";
            // 
            // firstnameDataGridViewTextBoxColumn
            // 
            this.firstnameDataGridViewTextBoxColumn.DataPropertyName = "firstname";
            this.firstnameDataGridViewTextBoxColumn.HeaderText = "firstname";
            this.firstnameDataGridViewTextBoxColumn.Name = "firstnameDataGridViewTextBoxColumn";
            // 
            // starttimeDataGridViewTextBoxColumn
            // 
            this.starttimeDataGridViewTextBoxColumn.DataPropertyName = "starttime";
            this.starttimeDataGridViewTextBoxColumn.HeaderText = "starttime";
            this.starttimeDataGridViewTextBoxColumn.Name = "starttimeDataGridViewTextBoxColumn";
            // 
            // groupDataGridViewTextBoxColumn
            // 
            this.groupDataGridViewTextBoxColumn.DataPropertyName = "group";
            this.groupDataGridViewTextBoxColumn.HeaderText = "group";
            this.groupDataGridViewTextBoxColumn.Name = "groupDataGridViewTextBoxColumn";
            // 
            // tagnumberDataGridViewTextBoxColumn
            // 
            this.tagnumberDataGridViewTextBoxColumn.DataPropertyName = "tagnumber";
            this.tagnumberDataGridViewTextBoxColumn.HeaderText = "tagnumber";
            this.tagnumberDataGridViewTextBoxColumn.Name = "tagnumberDataGridViewTextBoxColumn";
            // 
            // tagnumber2DataGridViewTextBoxColumn
            // 
            this.tagnumber2DataGridViewTextBoxColumn.DataPropertyName = "tagnumber2";
            this.tagnumber2DataGridViewTextBoxColumn.HeaderText = "tagnumber2";
            this.tagnumber2DataGridViewTextBoxColumn.Name = "tagnumber2DataGridViewTextBoxColumn";
            // 
            // openeTimingFile
            // 
            this.openeTimingFile.FileName = "openFileDialog2";
            this.openeTimingFile.Filter = "XML-files (*.xml)|*.xml";
            this.openeTimingFile.FileOk += new System.ComponentModel.CancelEventHandler(this.openeTimingFile_FileOk);
            // 
            // FenvaLor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(953, 613);
            this.Controls.Add(this.tabControlET6);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "FenvaLor";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FenvaLor_FormClosing);
            this.Load += new System.EventHandler(this.FenvaLor_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControlET6.ResumeLayout(false);
            this.tabPageClasses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.tabPageSplitPlaces.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.tabPageAthletes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabPageTags.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTags)).EndInit();
            this.tabPageSplits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).EndInit();
            this.tabPageNames.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView5)).EndInit();
            this.tabPageLog.ResumeLayout(false);
            this.tabPageLog.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



    }
}
