namespace Jalvanor.Demos_Utils.Framework.Shell {
    partial class MainGUI {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainGUI));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStartLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStopLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfigFileSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiLoadConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCommunication = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemConnectSerial = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemConnectTCPIP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDisconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorComm01 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemshutDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExtras = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripLabelMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelPH = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslDeviceName = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslFWVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslConnectionType = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslConnectionState = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelControl = new System.Windows.Forms.Panel();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemCommunication,
            this.tsmiExtras});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemStartLog,
            this.toolStripMenuItemStopLog,
            this.tsmiConfigFileSeparator,
            this.tsmiLoadConfiguration,
            this.tsmiSaveConfiguration,
            this.toolStripSeparator1,
            this.toolStripMenuItemExit});
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            resources.ApplyResources(this.toolStripMenuItemFile, "toolStripMenuItemFile");
            // 
            // toolStripMenuItemStartLog
            // 
            this.toolStripMenuItemStartLog.Name = "toolStripMenuItemStartLog";
            resources.ApplyResources(this.toolStripMenuItemStartLog, "toolStripMenuItemStartLog");
            this.toolStripMenuItemStartLog.Click += new System.EventHandler(this.toolStripMenuItemStartLog_Click);
            // 
            // toolStripMenuItemStopLog
            // 
            resources.ApplyResources(this.toolStripMenuItemStopLog, "toolStripMenuItemStopLog");
            this.toolStripMenuItemStopLog.Name = "toolStripMenuItemStopLog";
            this.toolStripMenuItemStopLog.Click += new System.EventHandler(this.toolStripMenuItemStopLog_Click);
            // 
            // tsmiConfigFileSeparator
            // 
            this.tsmiConfigFileSeparator.Name = "tsmiConfigFileSeparator";
            resources.ApplyResources(this.tsmiConfigFileSeparator, "tsmiConfigFileSeparator");
            // 
            // tsmiLoadConfiguration
            // 
            this.tsmiLoadConfiguration.Name = "tsmiLoadConfiguration";
            resources.ApplyResources(this.tsmiLoadConfiguration, "tsmiLoadConfiguration");
            this.tsmiLoadConfiguration.Click += new System.EventHandler(this.tsmiLoadConfiguration_Click);
            // 
            // tsmiSaveConfiguration
            // 
            this.tsmiSaveConfiguration.Name = "tsmiSaveConfiguration";
            resources.ApplyResources(this.tsmiSaveConfiguration, "tsmiSaveConfiguration");
            this.tsmiSaveConfiguration.Click += new System.EventHandler(this.tsmiSaveConfiguration_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            resources.ApplyResources(this.toolStripMenuItemExit, "toolStripMenuItemExit");
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // toolStripMenuItemCommunication
            // 
            this.toolStripMenuItemCommunication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemConnectSerial,
            this.toolStripMenuItemConnectTCPIP,
            this.toolStripMenuItemDisconnect,
            this.toolStripSeparatorComm01,
            this.toolStripMenuItemshutDown});
            this.toolStripMenuItemCommunication.Name = "toolStripMenuItemCommunication";
            resources.ApplyResources(this.toolStripMenuItemCommunication, "toolStripMenuItemCommunication");
            // 
            // toolStripMenuItemConnectSerial
            // 
            this.toolStripMenuItemConnectSerial.Name = "toolStripMenuItemConnectSerial";
            resources.ApplyResources(this.toolStripMenuItemConnectSerial, "toolStripMenuItemConnectSerial");
            this.toolStripMenuItemConnectSerial.Click += new System.EventHandler(this.toolStripMenuItemConnectSerial_Click);
            // 
            // toolStripMenuItemConnectTCPIP
            // 
            this.toolStripMenuItemConnectTCPIP.Name = "toolStripMenuItemConnectTCPIP";
            resources.ApplyResources(this.toolStripMenuItemConnectTCPIP, "toolStripMenuItemConnectTCPIP");
            this.toolStripMenuItemConnectTCPIP.Click += new System.EventHandler(this.toolStripMenuItemConnectTCPIP_Click);
            // 
            // toolStripMenuItemDisconnect
            // 
            resources.ApplyResources(this.toolStripMenuItemDisconnect, "toolStripMenuItemDisconnect");
            this.toolStripMenuItemDisconnect.Name = "toolStripMenuItemDisconnect";
            this.toolStripMenuItemDisconnect.Click += new System.EventHandler(this.toolStripMenuItemDisconnect_Click);
            // 
            // toolStripSeparatorComm01
            // 
            this.toolStripSeparatorComm01.Name = "toolStripSeparatorComm01";
            resources.ApplyResources(this.toolStripSeparatorComm01, "toolStripSeparatorComm01");
            // 
            // toolStripMenuItemshutDown
            // 
            resources.ApplyResources(this.toolStripMenuItemshutDown, "toolStripMenuItemshutDown");
            this.toolStripMenuItemshutDown.Name = "toolStripMenuItemshutDown";
            this.toolStripMenuItemshutDown.Click += new System.EventHandler(this.toolStripMenuItemshutDown_Click);
            // 
            // tsmiExtras
            // 
            this.tsmiExtras.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOptions});
            this.tsmiExtras.Name = "tsmiExtras";
            resources.ApplyResources(this.tsmiExtras, "tsmiExtras");
            // 
            // tsmiOptions
            // 
            this.tsmiOptions.Name = "tsmiOptions";
            resources.ApplyResources(this.tsmiOptions, "tsmiOptions");
            this.tsmiOptions.Click += new System.EventHandler(this.tsmiOptions_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelMsg,
            this.toolStripLabelPH,
            this.tsslDeviceName,
            this.tsslFWVersion,
            this.tsslConnectionType,
            this.tsslConnectionState});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            // 
            // toolStripLabelMsg
            // 
            resources.ApplyResources(this.toolStripLabelMsg, "toolStripLabelMsg");
            this.toolStripLabelMsg.ForeColor = System.Drawing.Color.Red;
            this.toolStripLabelMsg.Name = "toolStripLabelMsg";
            this.toolStripLabelMsg.Spring = true;
            // 
            // toolStripLabelPH
            // 
            resources.ApplyResources(this.toolStripLabelPH, "toolStripLabelPH");
            this.toolStripLabelPH.Name = "toolStripLabelPH";
            // 
            // tsslDeviceName
            // 
            this.tsslDeviceName.BackColor = System.Drawing.SystemColors.Control;
            this.tsslDeviceName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslDeviceName.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tsslDeviceName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsslDeviceName.ForeColor = System.Drawing.Color.DimGray;
            this.tsslDeviceName.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.tsslDeviceName.Name = "tsslDeviceName";
            resources.ApplyResources(this.tsslDeviceName, "tsslDeviceName");
            // 
            // tsslFWVersion
            // 
            this.tsslFWVersion.BackColor = System.Drawing.SystemColors.Control;
            this.tsslFWVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslFWVersion.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tsslFWVersion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsslFWVersion.ForeColor = System.Drawing.Color.DimGray;
            this.tsslFWVersion.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.tsslFWVersion.Name = "tsslFWVersion";
            resources.ApplyResources(this.tsslFWVersion, "tsslFWVersion");
            // 
            // tsslConnectionType
            // 
            this.tsslConnectionType.BackColor = System.Drawing.SystemColors.Control;
            this.tsslConnectionType.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.tsslConnectionType.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tsslConnectionType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsslConnectionType.ForeColor = System.Drawing.Color.DimGray;
            this.tsslConnectionType.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.tsslConnectionType.Name = "tsslConnectionType";
            resources.ApplyResources(this.tsslConnectionType, "tsslConnectionType");
            // 
            // tsslConnectionState
            // 
            this.tsslConnectionState.BackColor = System.Drawing.SystemColors.Control;
            this.tsslConnectionState.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)(((System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)));
            this.tsslConnectionState.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.tsslConnectionState.ForeColor = System.Drawing.Color.DarkGray;
            this.tsslConnectionState.Image = global::Jalvanor.Demos_Utils.Framework.Shell.Properties.Resources.Disconnected;
            resources.ApplyResources(this.tsslConnectionState, "tsslConnectionState");
            this.tsslConnectionState.Margin = new System.Windows.Forms.Padding(0, 6, 0, 2);
            this.tsslConnectionState.Name = "tsslConnectionState";
            this.tsslConnectionState.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            // 
            // panelControl
            // 
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "Connected");
            this.imlIcons.Images.SetKeyName(1, "Disconnected");
            this.imlIcons.Images.SetKeyName(2, "OnDemand");
            // 
            // MainGUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainGUI";
            this.Deactivate += new System.EventHandler(this.MainGUI_Deactivate);
            this.Load += new System.EventHandler(this.MainGUI_Load);
            this.Shown += new System.EventHandler(this.MainGUI_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainGUI_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCommunication;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemConnectSerial;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDisconnect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorComm01;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemshutDown;
        private System.Windows.Forms.ToolStripSeparator tsmiConfigFileSeparator;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemStartLog;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemStopLog;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemConnectTCPIP;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelMsg;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.ToolStripStatusLabel tsslFWVersion;
        private System.Windows.Forms.ToolStripMenuItem tsmiLoadConfiguration;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveConfiguration;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiExtras;
        private System.Windows.Forms.ToolStripMenuItem tsmiOptions;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelPH;
        private System.Windows.Forms.ToolStripStatusLabel tsslConnectionType;
        private System.Windows.Forms.ToolStripStatusLabel tsslDeviceName;
        private System.Windows.Forms.ToolStripStatusLabel tsslConnectionState;
        private System.Windows.Forms.ImageList imlIcons;
    }
}
