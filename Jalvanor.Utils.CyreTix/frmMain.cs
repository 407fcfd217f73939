/*
 * Main window of a device finder: it runs a Searcher on a background thread and shows each
 * DeviceData it reports in a grid, with actions to open, copy or inspect a row. The constructor
 * loads the AppSettings file, or writes a default one if loading fails, and shows the search mask
 * read from it. Search starts a thread only when none is running, and m_SearcherThread serves as
 * the busy flag until SearcherStopped clears it. Stop, the Stop button and form closing all end
 * the search through the static Searcher.StopAll. Context menu, Tools menu and double click all
 * act on the grid's current row through three shared helpers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox;


namespace Jalvanor.Utils.CyreTix
{
    /// <summary>
    /// Exception handlers are hooked in the constructor, so they stay in place for the life of the
    /// process, not just while this form is open.
    /// </summary>
    public class frmMain : Form
    {
        #region Member variables

        /// <summary>
        /// Bound directly as the grid's DataSource, so the grid's row indices are used as indices
        /// into this list.
        /// </summary>
        private SortableSearchableList<DeviceData>      m_DeviceDataList            = new SortableSearchableList<DeviceData>();
        private BindingSource                           m_DeviceDataListBinding     = new BindingSource();
        /// <summary>
        /// Created in the constructor and used later by GuiUpdateSettings, Search and the settings
        /// menu, which each return early when it or its Data is null.
        /// </summary>
        private XmlDataManager<AppSettings>             m_SettingsDataManager;
        /// <summary>
        /// Null means no search is running; set in Search and reset only in
        /// newSearcher_SearcherStopped.
        /// </summary>
        private Thread                                  m_SearcherThread;
        private AppDomain                               currentDomain               = AppDomain.CurrentDomain;
        #endregion


        #region Constructors

        public frmMain()
        {
            // init windows form desinger components
            InitializeComponent();


            // Register exception handling
            currentDomain.UnhandledException    += new UnhandledExceptionEventHandler  (currentDomain_UnhandledException);
            Application.ThreadException         += new ThreadExceptionEventHandler     (Application_ThreadException);


            // init grid view
            dgvTableView.AutoGenerateColumns = false;
            dgvTableView.DataSource          = m_DeviceDataList;

            
            // update app title with version
            Text = "CyreTix (V" + NVersion.ToString() +")";



            // initialize data manager object  for settings (load and save on demand)
            m_SettingsDataManager                           = new XmlDataManager<AppSettings>(this);
            // The file path is the directory of the running assembly plus ProductName and
            // ".confxml", e.g. a program at C:\Apps\CyreTix.exe with ProductName CyreTix uses
            // C:\Apps\CyreTix.confxml.
            m_SettingsDataManager.AutoSetTitle();                                              
            m_SettingsDataManager.FileVersion               = this.NVersion;
            m_SettingsDataManager.FullFileName              = System.IO.Path.Combine(new System.IO.FileInfo(GetType().Assembly.Location).DirectoryName, ProductName + ".confxml");
            m_SettingsDataManager.FileComment               = "CyreTix application configuration file.";
            // Subscribed before the first LoadData call, so any message raised while loading is
            // shown in a dialog.
            m_SettingsDataManager.Message                  += new MessageEventHandler(m_SettingsDataManager_Message);



            // Load application config file. In case that loading is not possible, initialize with default
            if (m_SettingsDataManager.LoadData(true) == false)
            {
                // On a failed load the error state is cleared, defaults are filled in and written
                // back, so the next start can find a readable file.
                m_SettingsDataManager.ClearError();
                m_SettingsDataManager.DefaultData();
                m_SettingsDataManager.SaveData();
            }


            // update GUI for settings
            GuiUpdateSettings();
        }


        #endregion


        #region Windows Form Designer code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip stsStatus;
        private System.Windows.Forms.DataGridView dgvTableView;
        private System.Windows.Forms.ToolStripStatusLabel tsslStatus;
        private System.Windows.Forms.ToolStripProgressBar tspgProgress;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripLabel tslRange;
        private System.Windows.Forms.ToolStripTextBox tstbSearchMask;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbFind;
        private System.Windows.Forms.ToolStripButton tsbStop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel tslSpacer;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiTools;
        private System.Windows.Forms.ToolStripMenuItem tsmiClose;
        private System.Windows.Forms.ContextMenuStrip cmsCell;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenInBrowser;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyIP;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyData;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenInBrowser2;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyIP2;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyData2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmiTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn HostName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MacAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn IP;
        private System.Windows.Forms.DataGridViewTextBoxColumn TcpPort;
        /// <summary>
        /// Binds to the DeviceData property Model, although the field and column are named Modell.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Modell;
        private System.Windows.Forms.DataGridViewTextBoxColumn PN;
        private System.Windows.Forms.DataGridViewTextBoxColumn SN;
        private System.Windows.Forms.DataGridViewTextBoxColumn Firmware;
        /// <summary>
        /// Its cell style shows null values as "000" and numbers with format N0, i.e. whole numbers
        /// with group separators such as 1,234 in an English culture.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ReturnCode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created items such as the context menu; the searcher
            // thread is not disposed here.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspgProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.dgvTableView = new System.Windows.Forms.DataGridView();
            this.HostName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MacAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TcpPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Modell = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Firmware = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReturnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsCell = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiOpenInBrowser = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyIP = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyData = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenInBrowser2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyIP2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyData2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tslRange = new System.Windows.Forms.ToolStripLabel();
            this.tstbSearchMask = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tslSpacer = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbFind = new System.Windows.Forms.ToolStripButton();
            this.tsbStop = new System.Windows.Forms.ToolStripButton();
            this.stsStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTableView)).BeginInit();
            this.cmsCell.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // stsStatus
            // 
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus,
            this.tspgProgress});
            this.stsStatus.Location = new System.Drawing.Point(0, 450);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.Size = new System.Drawing.Size(772, 22);
            this.stsStatus.TabIndex = 1;
            this.stsStatus.Text = "statusStrip1";
            // 
            // tsslStatus
            // 
            this.tsslStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Size = new System.Drawing.Size(39, 17);
            this.tsslStatus.Text = "Status";
            // 
            // tspgProgress
            // 
            this.tspgProgress.BackColor = System.Drawing.Color.DarkBlue;
            this.tspgProgress.ForeColor = System.Drawing.Color.AliceBlue;
            this.tspgProgress.Name = "tspgProgress";
            this.tspgProgress.Size = new System.Drawing.Size(100, 16);
            this.tspgProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.tspgProgress.Visible = false;
            // 
            // dgvTableView
            // 
            this.dgvTableView.AllowUserToAddRows = false;
            this.dgvTableView.AllowUserToDeleteRows = false;
            this.dgvTableView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.dgvTableView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTableView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dgvTableView.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgvTableView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTableView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgvTableView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTableView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.HostName,
            this.MacAddress,
            this.IP,
            this.TcpPort,
            this.Modell,
            this.PN,
            this.SN,
            this.Firmware,
            this.ReturnCode});
            this.dgvTableView.Location = new System.Drawing.Point(5, 150);
            this.dgvTableView.MultiSelect = false;
            this.dgvTableView.Name = "dgvTableView";
            this.dgvTableView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvTableView.RowHeadersVisible = false;
            this.dgvTableView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTableView.Size = new System.Drawing.Size(765, 297);
            this.dgvTableView.TabIndex = 2;
            this.dgvTableView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvTableView_MouseClick);
            this.dgvTableView.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTableView_CellContentDoubleClick);
            // 
            // HostName
            // 
            this.HostName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.HostName.DataPropertyName = "HostName";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.HostName.DefaultCellStyle = dataGridViewCellStyle2;
            this.HostName.HeaderText = "Host Name";
            this.HostName.MinimumWidth = 100;
            this.HostName.Name = "HostName";
            // 
            // MacAddress
            // 
            this.MacAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.MacAddress.DataPropertyName = "MacAddress";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.MacAddress.DefaultCellStyle = dataGridViewCellStyle3;
            this.MacAddress.HeaderText = "Mac Address";
            this.MacAddress.MinimumWidth = 120;
            this.MacAddress.Name = "MacAddress";
            this.MacAddress.Width = 120;
            // 
            // IP
            // 
            this.IP.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.IP.DataPropertyName = "IP";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.IP.DefaultCellStyle = dataGridViewCellStyle4;
            this.IP.HeaderText = "IP";
            this.IP.MinimumWidth = 120;
            this.IP.Name = "IP";
            this.IP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IP.Width = 120;
            // 
            // TcpPort
            // 
            this.TcpPort.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TcpPort.DataPropertyName = "TcpPort";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.TcpPort.DefaultCellStyle = dataGridViewCellStyle5;
            this.TcpPort.HeaderText = "Tcp Port";
            this.TcpPort.MinimumWidth = 55;
            this.TcpPort.Name = "TcpPort";
            this.TcpPort.Width = 73;
            // 
            // Modell
            // 
            this.Modell.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Modell.DataPropertyName = "Model";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Modell.DefaultCellStyle = dataGridViewCellStyle6;
            this.Modell.HeaderText = "Model";
            this.Modell.MinimumWidth = 50;
            this.Modell.Name = "Modell";
            this.Modell.Width = 61;
            // 
            // PN
            // 
            this.PN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PN.DataPropertyName = "PN";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.PN.DefaultCellStyle = dataGridViewCellStyle7;
            this.PN.HeaderText = "P/N";
            this.PN.MinimumWidth = 50;
            this.PN.Name = "PN";
            this.PN.Width = 52;
            // 
            // SN
            // 
            this.SN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SN.DataPropertyName = "SN";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.SN.DefaultCellStyle = dataGridViewCellStyle8;
            this.SN.HeaderText = "S/N";
            this.SN.MinimumWidth = 50;
            this.SN.Name = "SN";
            this.SN.Width = 52;
            // 
            // Firmware
            // 
            this.Firmware.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Firmware.DataPropertyName = "Firmware";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Firmware.DefaultCellStyle = dataGridViewCellStyle9;
            this.Firmware.HeaderText = "Firmware";
            this.Firmware.MinimumWidth = 80;
            this.Firmware.Name = "Firmware";
            // 
            // ReturnCode
            // 
            this.ReturnCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ReturnCode.DataPropertyName = "ReturnCode";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.Format = "N0";
            dataGridViewCellStyle10.NullValue = "000";
            this.ReturnCode.DefaultCellStyle = dataGridViewCellStyle10;
            this.ReturnCode.HeaderText = "Return Code";
            this.ReturnCode.MinimumWidth = 50;
            this.ReturnCode.Name = "ReturnCode";
            this.ReturnCode.Width = 92;
            // 
            // cmsCell
            // 
            this.cmsCell.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTitle,
            this.toolStripSeparator6,
            this.tsmiOpenInBrowser,
            this.tsmiCopyIP,
            this.tsmiCopyData});
            this.cmsCell.Name = "cmsCell";
            this.cmsCell.Size = new System.Drawing.Size(196, 98);
            // 
            // tsmiTitle
            // 
            this.tsmiTitle.Enabled = false;
            this.tsmiTitle.Name = "tsmiTitle";
            this.tsmiTitle.Size = new System.Drawing.Size(195, 22);
            this.tsmiTitle.Text = "Host Name";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(192, 6);
            // 
            // tsmiOpenInBrowser
            // 
            this.tsmiOpenInBrowser.Name = "tsmiOpenInBrowser";
            this.tsmiOpenInBrowser.Size = new System.Drawing.Size(195, 22);
            this.tsmiOpenInBrowser.Text = "Open in browser";
            this.tsmiOpenInBrowser.Click += new System.EventHandler(this.tsmiOpenInBrowser_Click);
            // 
            // tsmiCopyIP
            // 
            this.tsmiCopyIP.Name = "tsmiCopyIP";
            this.tsmiCopyIP.Size = new System.Drawing.Size(195, 22);
            this.tsmiCopyIP.Text = "Copy IP to clipboard";
            this.tsmiCopyIP.Click += new System.EventHandler(this.tsmiCopyIP_Click);
            // 
            // tsmiCopyData
            // 
            this.tsmiCopyData.Name = "tsmiCopyData";
            this.tsmiCopyData.Size = new System.Drawing.Size(195, 22);
            this.tsmiCopyData.Text = "Copy data to clipboard";
            this.tsmiCopyData.Click += new System.EventHandler(this.tsmiCopyData_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiTools,
            this.tsmiSettings});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(772, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiClose});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(37, 20);
            this.tsmiFile.Text = "&File";
            // 
            // tsmiClose
            // 
            this.tsmiClose.Name = "tsmiClose";
            this.tsmiClose.Size = new System.Drawing.Size(92, 22);
            this.tsmiClose.Text = "&Exit";
            this.tsmiClose.ToolTipText = "Close application.";
            this.tsmiClose.Click += new System.EventHandler(this.tsmiClose_Click);
            // 
            // tsmiTools
            // 
            this.tsmiTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenInBrowser2,
            this.tsmiCopyIP2,
            this.tsmiCopyData2});
            this.tsmiTools.Name = "tsmiTools";
            this.tsmiTools.Size = new System.Drawing.Size(48, 20);
            this.tsmiTools.Text = "Tools";
            // 
            // tsmiOpenInBrowser2
            // 
            this.tsmiOpenInBrowser2.Name = "tsmiOpenInBrowser2";
            this.tsmiOpenInBrowser2.Size = new System.Drawing.Size(195, 22);
            this.tsmiOpenInBrowser2.Text = "Open in Browser";
            this.tsmiOpenInBrowser2.Click += new System.EventHandler(this.tsmiOpenInBrowser2_Click);
            // 
            // tsmiCopyIP2
            // 
            this.tsmiCopyIP2.Name = "tsmiCopyIP2";
            this.tsmiCopyIP2.Size = new System.Drawing.Size(195, 22);
            this.tsmiCopyIP2.Text = "Copy IP to clipboard";
            this.tsmiCopyIP2.Click += new System.EventHandler(this.tsmiCopyIP2_Click);
            // 
            // tsmiCopyData2
            // 
            this.tsmiCopyData2.Name = "tsmiCopyData2";
            this.tsmiCopyData2.Size = new System.Drawing.Size(195, 22);
            this.tsmiCopyData2.Text = "Copy data to clipboard";
            this.tsmiCopyData2.Click += new System.EventHandler(this.tsmiCopyData2_Click);
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(61, 20);
            this.tsmiSettings.Text = "Settings";
            this.tsmiSettings.Click += new System.EventHandler(this.tsmiSettings_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(5, 54);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(765, 90);
            this.panel1.TabIndex = 5;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::CyreTix.Properties.Resources.Banner_Rechts2;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(539, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(222, 86);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::CyreTix.Properties.Resources.Banner3_Links;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(222, 86);
            this.panel2.TabIndex = 0;
            // 
            // tslRange
            // 
            this.tslRange.Name = "tslRange";
            this.tslRange.Size = new System.Drawing.Size(79, 22);
            this.tslRange.Text = "Search Mask: ";
            // 
            // tstbSearchMask
            // 
            this.tstbSearchMask.BackColor = System.Drawing.SystemColors.Menu;
            this.tstbSearchMask.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tstbSearchMask.Enabled = false;
            this.tstbSearchMask.ForeColor = System.Drawing.Color.Gray;
            this.tstbSearchMask.Name = "tstbSearchMask";
            this.tstbSearchMask.Size = new System.Drawing.Size(100, 25);
            this.tstbSearchMask.Text = "192.168.128.255";
            this.tstbSearchMask.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tslSpacer
            // 
            this.tslSpacer.Name = "tslSpacer";
            this.tslSpacer.Size = new System.Drawing.Size(16, 22);
            this.tslSpacer.Text = "   ";
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(23, 23);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslRange,
            this.tstbSearchMask,
            this.toolStripSeparator1,
            this.tsbFind,
            this.tsbStop,
            this.toolStripSeparator3,
            this.toolStripSeparator2,
            this.tslSpacer});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(772, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbFind
            // 
            this.tsbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFind.Name = "tsbFind";
            this.tsbFind.Size = new System.Drawing.Size(46, 22);
            this.tsbFind.Text = "&Search";
            this.tsbFind.ToolTipText = "Search...";
            this.tsbFind.Click += new System.EventHandler(this.tsbFind_Click);
            // 
            // tsbStop
            // 
            this.tsbStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbStop.Enabled = false;
            this.tsbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStop.Name = "tsbStop";
            this.tsbStop.Size = new System.Drawing.Size(35, 22);
            this.tsbStop.Text = "S&top";
            this.tsbStop.Click += new System.EventHandler(this.tsbStop_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(772, 472);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dgvTableView);
            this.Controls.Add(this.stsStatus);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(650, 500);
            this.Name = "frmMain";
            this.Text = "CyreTix";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTableView)).EndInit();
            this.cmsCell.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Built from the executing assembly's version on every read; used for the window title and
        /// as the settings file version.
        /// </summary>
        public JalvanorVersion  NVersion
        {
            get
            {
                Version appVersion;
                appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                return (new JalvanorVersion(appVersion));
            }
        }


        #endregion


        #region Event handling for simple windows data manager

        /// <summary>
        /// Handles messages from dataManager object (message, error).
        /// </summary>
        void m_SettingsDataManager_Message(object sender, MessageEventArgs e)
        {
            // A message with no Error is shown as information; any other message is shown as an
            // error.
            if (e.Error == null)
            {
                MessageBox.Show(this, e.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion


        #region Update Gui
        
        /// <summary>
        /// Update main GUI for AppSettings
        /// </summary>
        private void GuiUpdateSettings()
        {
            // Guarded because it is called from the constructor and from the settings dialog, both
            // of which depend on loaded data.
            if ((m_SettingsDataManager == null) || (m_SettingsDataManager.Data == null)) { return; }

            // The search mask box is disabled in the designer, so the mask can only be changed
            // through the settings dialog, which calls this method again.
            tstbSearchMask.Text = m_SettingsDataManager.Data.SearchMask.ToString();
        }


        private void OpenSelectedInBrowser()
        {
            // No current row means an empty grid or no selection, so nothing is opened.
            if (dgvTableView.CurrentRow == null) { return; }


            try
            {
                int row = dgvTableView.CurrentRow.Index;

                // The grid index is used directly on the bound list, so this check keeps a stale
                // index from throwing.
                if ((row >= 0) && (row < m_DeviceDataList.Count))
                {
                    // Only the IP is used; the device's TCP port is not added to the address.
                    string url = "http://" + m_DeviceDataList[row].IP.ToString();

                    // Mono 6 no longer hands an address to the desktop (mono/mono#19836): give it to xdg-open there
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        System.Diagnostics.Process.Start("xdg-open", url);
                    }
                    else
                    {
                        System.Diagnostics.Process.Start(url);
                    }
                }
            }
            catch (Exception exp)
            {
                // Failures from starting the process are shown as information, not raised further.
                MessageBox.Show(this, exp.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        private void CopySelectedIP()
        {
            if (dgvTableView.CurrentRow == null) { return; }


            try
            {
                int row = dgvTableView.CurrentRow.Index;

                if ((row >= 0) && (row < m_DeviceDataList.Count))
                {
                    // Copies just the IP as plain text, unlike CopySelectedData, which copies the
                    // row.
                    System.Windows.Forms.Clipboard.SetText(m_DeviceDataList[row].IP.ToString());
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        private void CopySelectedData()
        {
            if (dgvTableView.CurrentRow == null) { return; }


            try
            {
                int row = dgvTableView.CurrentRow.Index;

                if ((row >= 0) && (row < m_DeviceDataList.Count))
                {
                    // With full-row selection, single selection and header text always included,
                    // this copies the current row plus column headers; true keeps the data on the
                    // clipboard after the program exits.
                    System.Windows.Forms.Clipboard.SetDataObject(dgvTableView.GetClipboardContent(), true);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion


        #region Action


        private void Search()
        {
            if ((m_SettingsDataManager == null) || (m_SettingsDataManager.Data == null)) { return; }


            // A second click while a thread exists only shows "Searcher is busy"; it never starts
            // a second searcher.
            if (m_SearcherThread == null)
            {

                tsbFind.Enabled = false;
                // The list is cleared before the new thread starts, so results from a previous run
                // never mix with the new ones.
                m_DeviceDataList.Clear();

                // Mask and minimum search time are read once here; settings changed during a
                // search affect only the next one.
                Searcher search = new Searcher(m_SettingsDataManager.Data.SearchMask, m_SettingsDataManager.Data.MinimumSearchTime);
                search.SearcherStarted += new EventHandler                  (newSearcher_SearcherStarted);
                search.DeviceFound     += new DeviceFoundEventHandler       (newSearcher_DeviceFound);
                search.SearcherStopped += new SearcherStoppedEventHandler   (newSearcher_SearcherStopped);

                m_SearcherThread               = new Thread(search.Search);
                // A background thread does not keep the process alive once the form has closed.
                m_SearcherThread.IsBackground  = true;

				m_SearcherThread.Start();
            }
            else
            {
                MessageBox.Show(this, "Searcher is busy", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Stop does not wait for the thread or clear m_SearcherThread; that happens when
        /// SearcherStopped arrives.
        /// </summary>
        private void Stop()
        {
            if (m_SearcherThread != null)
            {
                // StopAll is static, so the call does not need the Searcher created in Search.
                Searcher.StopAll();
            }
        }


        private void newSearcher_SearcherStarted(object sender, EventArgs e)
        {
            tsbStop.Enabled          = true;
            tspgProgress.Visible     = true;
            tsslStatus.Text          = "Searching...";
        }


        /// <summary>
        /// Results that carry an Error are dropped; only error-free devices reach the grid.
        /// </summary>
        private void newSearcher_DeviceFound(object sender, DeviceFoundEventArgs e)
        {
            if (e.Error == null)
            {
                m_DeviceDataList.Add(e.Device);
            }
        }


        /// <summary>
        /// Restores the toolbar and status to the idle state and reports either the searcher's
        /// error or an empty result.
        /// </summary>
        private void newSearcher_SearcherStopped(object sender, SearcherStoppedEventArgs e)
        {
            if (e.Error != null)
            {
                tsslStatus.Text = "Error";
                MessageBox.Show(this, e.Error.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                tsslStatus.Text = "Ready";
            }

            // Checked after any error message as well, so a failed search with no results shows
            // two dialogs.
            if (m_DeviceDataList.Count == 0)
            {
                MessageBox.Show(this, "No devices found!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }


            // Clearing the busy flag here is what allows Search to start a new thread.
            m_SearcherThread                   = null;
            tsbFind.Enabled                  = true;
            tsbStop.Enabled                  = false;
            tspgProgress.Visible             = false;
        }


        #endregion


        #region Handling Unhandled Exceptions

        private void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; in that case no dialog is shown.
            Exception exp = e.ExceptionObject as Exception;

            if (exp != null)
            {
                // The user decides whether to exit; answering No leaves the program running.
                if (MessageBox.Show(exp.Message + "\r\nIt is strongly recommended to close the application!\r\nClose application?", "Critical Error!", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    Application.Exit();
                }
            }
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Exceptions raised on the UI thread arrive here; the same Yes/No choice is offered.
            Exception exp = e.Exception;

            if (exp != null)
            {
                if (MessageBox.Show(exp.Message + "\r\nIt is strongly recommended to close the application!\r\nClose application?", "Critical Error!", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    Application.Exit();
                }
            }
        }

        #endregion


        #region Menu and Button Clicks

        private void tsbFind_Click(object sender, EventArgs e)
        {
            Search();
        }


        private void tsbStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmiClose_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form always asks a running searcher to stop; with no thread present
            // nothing is done.
            Stop();
        }


        private void dgvTableView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hit;

                hit = dgvTableView.HitTest(e.Location.X, e.Location.Y);

                // Clicks on headers or empty grid space give negative indices, so no context menu
                // is shown there.
                if ((hit.RowIndex < 0) || (hit.ColumnIndex < 0))
                {
                    return;
                }

                try
                {
                    // chose the pressed cell in the grid
                    dgvTableView.CurrentCell = dgvTableView[hit.ColumnIndex, hit.RowIndex];

                    // The disabled first menu item serves as a heading showing the clicked
                    // device's host name.
                    tsmiTitle.Text           = m_DeviceDataList[hit.RowIndex].HostName;

                    // show context menu
                    cmsCell.Show(dgvTableView, e.Location);
                }
                catch (Exception exp)
                {
                    MessageBox.Show(this, exp.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }


        private void dgvTableView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Fires on any cell's content double click, not only the IP column.
            OpenSelectedInBrowser();
        }


        private void tsmiOpenInBrowser_Click(object sender, EventArgs e)
        {
            OpenSelectedInBrowser();
        }

        private void tsmiOpenInBrowser2_Click(object sender, EventArgs e)
        {
            OpenSelectedInBrowser();
        }

        private void tsmiCopyIP_Click(object sender, EventArgs e)
        {
            CopySelectedIP();
        }


        private void tsmiCopyIP2_Click(object sender, EventArgs e)
        {
            CopySelectedIP();
        }


        private void tsmiCopyData_Click(object sender, EventArgs e)
        {
            CopySelectedData();
        }


        private void tsmiCopyData2_Click(object sender, EventArgs e)
        {
            CopySelectedData();
        }
        #endregion


        #region Open and save settings dialog / toolbar menu


        private void tsmiSettings_Click(object sender, EventArgs e)
        {
            if ((m_SettingsDataManager == null) || (m_SettingsDataManager.Data == null)) { return; }

            // Settings are refreshed in the GUI and saved only when the dialog returns OK.
            if (SettingsBox.Show(this, m_SettingsDataManager.Data) == DialogResult.OK)
            {
                GuiUpdateSettings();

                m_SettingsDataManager.SaveData();
            }
        }
        #endregion
    }
}
