namespace Jalvanor.Demos.Scope
{
    partial class MainControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imlToggleButtons = new System.Windows.Forms.ImageList(this.components);
            this.tsMenu = new System.Windows.Forms.ToolStrip();
            this.tsbFcent = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbTime = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiSweepTime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTimeResolution = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbRBW = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbRBW = new System.Windows.Forms.ToolStripComboBox();
            this.tsddbVBW = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbVBW = new System.Windows.Forms.ToolStripComboBox();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbReferenceLevel = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbReferenceLevel = new System.Windows.Forms.ToolStripComboBox();
            this.ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbResultType = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbResultType = new System.Windows.Forms.ToolStripComboBox();
            this.ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbTrigger = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiTriggerMode = new System.Windows.Forms.ToolStripMenuItem();
            this.tscbTriggerMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTriggerLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.tscbTriggerLevel = new System.Windows.Forms.ToolStripComboBox();
            this.tsmiTriggerLevelVisible = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTriggerSlope = new System.Windows.Forms.ToolStripMenuItem();
            this.tscbSlope = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTriggerDelay = new System.Windows.Forms.ToolStripMenuItem();
            this.tscbTriggerDelay = new System.Windows.Forms.ToolStripComboBox();
            this.tsbArmBreak = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGraphicalUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbBinOnOff = new System.Windows.Forms.ToolStripButton();
            this.tsddbExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiCSVExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIQ2Wav = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tblpChequerGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.dspProperties01 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.dspProperties02 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.dspProperties03 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.panel2 = new System.Windows.Forms.Panel();
            this.elblGaplessMode = new System.Windows.Forms.Label();
            this.elblMeasurement = new System.Windows.Forms.Label();
            this.elbCommunication = new System.Windows.Forms.Label();
            this.pnlGaplessCommunication = new System.Windows.Forms.Panel();
            this.pnlGaplessMeasurement = new System.Windows.Forms.Panel();
            this.fmrFramesPerSecond = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrameMeter();
            this.labelUpdateRate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.grvLinegraph = new Jalvanor.Demos.Scope.ViewGraph();
            this.tabControl.SuspendLayout();
            this.tbpMain.SuspendLayout();
            this.tbcDisplay.SuspendLayout();
            this.tbpGeneral.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.tsMenu.SuspendLayout();
            this.tblpChequerGeneral.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbpMain
            // 
            this.tbpMain.Controls.Add(this.grvLinegraph);
            // 
            // tbpGeneral
            // 
            this.tbpGeneral.Controls.Add(this.tblpChequerGeneral);
            // 
            // pnlMenu
            // 
            this.pnlMenu.Controls.Add(this.tsMenu);
            // 
            // imlToggleButtons
            // 
            this.imlToggleButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToggleButtons.ImageStream")));
            this.imlToggleButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlToggleButtons.Images.SetKeyName(0, "Arm");
            this.imlToggleButtons.Images.SetKeyName(1, "Break");
            this.imlToggleButtons.Images.SetKeyName(2, "ChartOn");
            this.imlToggleButtons.Images.SetKeyName(3, "ChartOff");
            this.imlToggleButtons.Images.SetKeyName(4, "Binary");
            this.imlToggleButtons.Images.SetKeyName(5, "ASCII");
            // 
            // tsMenu
            // 
            this.tsMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFcent,
            this.toolStripSeparator11,
            this.tsddbTime,
            this.toolStripSeparator4,
            this.tsddbRBW,
            this.tsddbVBW,
            this.ToolStripSeparator1,
            this.tsddbReferenceLevel,
            this.ToolStripSeparator2,
            this.tsddbResultType,
            this.ToolStripSeparator3,
            this.tsddbTrigger,
            this.tsbArmBreak,
            this.toolStripSeparator8,
            this.tsbGraphicalUpdate,
            this.toolStripSeparator9,
            this.tsbBinOnOff,
            this.tsddbExport,
            this.toolStripSeparator10});
            this.tsMenu.Location = new System.Drawing.Point(0, 0);
            this.tsMenu.Name = "tsMenu";
            this.tsMenu.Size = new System.Drawing.Size(1014, 30);
            this.tsMenu.TabIndex = 42;
            this.tsMenu.Text = "Properties";
            this.tsMenu.MouseEnter += new System.EventHandler(this.tsMenu_MouseEnter);
            // 
            // tsbFcent
            // 
            this.tsbFcent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFcent.Image = ((System.Drawing.Image)(resources.GetObject("tsbFcent.Image")));
            this.tsbFcent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFcent.Name = "tsbFcent";
            this.tsbFcent.Size = new System.Drawing.Size(49, 27);
            this.tsbFcent.Text = "Fcent...";
            this.tsbFcent.Click += new System.EventHandler(this.tsbFcent_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbTime
            // 
            this.tsddbTime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbTime.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSweepTime,
            this.tsmiTimeResolution});
            this.tsddbTime.Image = ((System.Drawing.Image)(resources.GetObject("tsddbTime.Image")));
            this.tsddbTime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbTime.Name = "tsddbTime";
            this.tsddbTime.Size = new System.Drawing.Size(47, 27);
            this.tsddbTime.Text = "Time";
            // 
            // tsmiSweepTime
            // 
            this.tsmiSweepTime.Name = "tsmiSweepTime";
            this.tsmiSweepTime.Size = new System.Drawing.Size(166, 22);
            this.tsmiSweepTime.Text = "Sweep time...";
            this.tsmiSweepTime.Click += new System.EventHandler(this.tsmiSweepTime_Click);
            // 
            // tsmiTimeResolution
            // 
            this.tsmiTimeResolution.Name = "tsmiTimeResolution";
            this.tsmiTimeResolution.Size = new System.Drawing.Size(166, 22);
            this.tsmiTimeResolution.Text = "Time resolution...";
            this.tsmiTimeResolution.Click += new System.EventHandler(this.tsmiTimeResolution_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbRBW
            // 
            this.tsddbRBW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbRBW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbRBW});
            this.tsddbRBW.Image = ((System.Drawing.Image)(resources.GetObject("tsddbRBW.Image")));
            this.tsddbRBW.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbRBW.Name = "tsddbRBW";
            this.tsddbRBW.Size = new System.Drawing.Size(45, 27);
            this.tsddbRBW.Text = "RBW";
            this.tsddbRBW.DropDownOpened += new System.EventHandler(this.tsddbRBW_DropDownOpened);
            // 
            // tscbRBW
            // 
            this.tscbRBW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbRBW.Name = "tscbRBW";
            this.tscbRBW.Size = new System.Drawing.Size(121, 23);
            this.tscbRBW.SelectedIndexChanged += new System.EventHandler(this.tscbRBW_SelectedIndexChanged);
            this.tscbRBW.DropDownClosed += new System.EventHandler(this.tscbRBW_DropDownClosed);
            // 
            // tsddbVBW
            // 
            this.tsddbVBW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbVBW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbVBW});
            this.tsddbVBW.Image = ((System.Drawing.Image)(resources.GetObject("tsddbVBW.Image")));
            this.tsddbVBW.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbVBW.Name = "tsddbVBW";
            this.tsddbVBW.Size = new System.Drawing.Size(45, 27);
            this.tsddbVBW.Text = "VBW";
            this.tsddbVBW.DropDownOpened += new System.EventHandler(this.tsddbVBW_DropDownOpened);
            // 
            // tscbVBW
            // 
            this.tscbVBW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbVBW.Name = "tscbVBW";
            this.tscbVBW.Size = new System.Drawing.Size(121, 23);
            this.tscbVBW.SelectedIndexChanged += new System.EventHandler(this.tscbVBW_SelectedIndexChanged);
            this.tscbVBW.DropDownClosed += new System.EventHandler(this.tscbVBW_DropDownClosed);
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbReferenceLevel
            // 
            this.tsddbReferenceLevel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbReferenceLevel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbReferenceLevel});
            this.tsddbReferenceLevel.Image = ((System.Drawing.Image)(resources.GetObject("tsddbReferenceLevel.Image")));
            this.tsddbReferenceLevel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbReferenceLevel.Name = "tsddbReferenceLevel";
            this.tsddbReferenceLevel.Size = new System.Drawing.Size(102, 27);
            this.tsddbReferenceLevel.Text = "Reference Level";
            this.tsddbReferenceLevel.DropDownOpened += new System.EventHandler(this.tsddbReferenceLevel_DropDownOpened);
            // 
            // tscbReferenceLevel
            // 
            this.tscbReferenceLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbReferenceLevel.Name = "tscbReferenceLevel";
            this.tscbReferenceLevel.Size = new System.Drawing.Size(121, 23);
            this.tscbReferenceLevel.SelectedIndexChanged += new System.EventHandler(this.tscbReferenceLevel_SelectedIndexChanged);
            this.tscbReferenceLevel.DropDownClosed += new System.EventHandler(this.tscbReferenceLevel_DropDownClosed);
            // 
            // ToolStripSeparator2
            // 
            this.ToolStripSeparator2.Name = "ToolStripSeparator2";
            this.ToolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbResultType
            // 
            this.tsddbResultType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbResultType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbResultType});
            this.tsddbResultType.Image = ((System.Drawing.Image)(resources.GetObject("tsddbResultType.Image")));
            this.tsddbResultType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbResultType.Name = "tsddbResultType";
            this.tsddbResultType.Size = new System.Drawing.Size(81, 27);
            this.tsddbResultType.Text = "Result Type";
            this.tsddbResultType.DropDownOpened += new System.EventHandler(this.tsddbResultType_DropDownOpened);
            // 
            // tscbResultType
            // 
            this.tscbResultType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbResultType.Name = "tscbResultType";
            this.tscbResultType.Size = new System.Drawing.Size(150, 23);
            this.tscbResultType.SelectedIndexChanged += new System.EventHandler(this.tscbResultType_SelectedIndexChanged);
            this.tscbResultType.DropDownClosed += new System.EventHandler(this.tscbResultType_DropDownClosed);
            // 
            // ToolStripSeparator3
            // 
            this.ToolStripSeparator3.Name = "ToolStripSeparator3";
            this.ToolStripSeparator3.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbTrigger
            // 
            this.tsddbTrigger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbTrigger.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTriggerMode,
            this.tscbTriggerMode,
            this.toolStripSeparator5,
            this.tsmiTriggerLevel,
            this.tscbTriggerLevel,
            this.tsmiTriggerLevelVisible,
            this.toolStripSeparator6,
            this.tsmiTriggerSlope,
            this.tscbSlope,
            this.toolStripSeparator7,
            this.tsmiTriggerDelay,
            this.tscbTriggerDelay});
            this.tsddbTrigger.Image = ((System.Drawing.Image)(resources.GetObject("tsddbTrigger.Image")));
            this.tsddbTrigger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbTrigger.Name = "tsddbTrigger";
            this.tsddbTrigger.Size = new System.Drawing.Size(58, 27);
            this.tsddbTrigger.Text = "Trigger";
            // 
            // tsmiTriggerMode
            // 
            this.tsmiTriggerMode.Enabled = false;
            this.tsmiTriggerMode.Name = "tsmiTriggerMode";
            this.tsmiTriggerMode.Size = new System.Drawing.Size(181, 22);
            this.tsmiTriggerMode.Text = "Trigger Mode:";
            // 
            // tscbTriggerMode
            // 
            this.tscbTriggerMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbTriggerMode.Name = "tscbTriggerMode";
            this.tscbTriggerMode.Size = new System.Drawing.Size(121, 23);
            this.tscbTriggerMode.ToolTipText = "Trigger Mode";
            this.tscbTriggerMode.SelectedIndexChanged += new System.EventHandler(this.tscbTriggerMode_SelectedIndexChanged);
            this.tscbTriggerMode.DropDownClosed += new System.EventHandler(this.tscbTriggerMode_DropDownClosed);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmiTriggerLevel
            // 
            this.tsmiTriggerLevel.Enabled = false;
            this.tsmiTriggerLevel.Name = "tsmiTriggerLevel";
            this.tsmiTriggerLevel.Size = new System.Drawing.Size(181, 22);
            this.tsmiTriggerLevel.Text = "Trigger Level:";
            // 
            // tscbTriggerLevel
            // 
            this.tscbTriggerLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbTriggerLevel.DropDownWidth = 160;
            this.tscbTriggerLevel.Name = "tscbTriggerLevel";
            this.tscbTriggerLevel.Size = new System.Drawing.Size(121, 23);
            this.tscbTriggerLevel.ToolTipText = "Trigger Level";
            this.tscbTriggerLevel.SelectedIndexChanged += new System.EventHandler(this.tscbTriggerLevel_SelectedIndexChanged);
            this.tscbTriggerLevel.DropDownClosed += new System.EventHandler(this.tscbTriggerLevel_DropDownClosed);
            // 
            // tsmiTriggerLevelVisible
            // 
            this.tsmiTriggerLevelVisible.Checked = true;
            this.tsmiTriggerLevelVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiTriggerLevelVisible.Name = "tsmiTriggerLevelVisible";
            this.tsmiTriggerLevelVisible.Size = new System.Drawing.Size(181, 22);
            this.tsmiTriggerLevelVisible.Text = "Visible";
            this.tsmiTriggerLevelVisible.Click += new System.EventHandler(this.tsmiTriggerLevelVisible_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmiTriggerSlope
            // 
            this.tsmiTriggerSlope.Enabled = false;
            this.tsmiTriggerSlope.Name = "tsmiTriggerSlope";
            this.tsmiTriggerSlope.Size = new System.Drawing.Size(181, 22);
            this.tsmiTriggerSlope.Text = "Slope:";
            // 
            // tscbSlope
            // 
            this.tscbSlope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbSlope.Name = "tscbSlope";
            this.tscbSlope.Size = new System.Drawing.Size(121, 23);
            this.tscbSlope.ToolTipText = "Slope";
            this.tscbSlope.SelectedIndexChanged += new System.EventHandler(this.tscbSlope_SelectedIndexChanged);
            this.tscbSlope.DropDownClosed += new System.EventHandler(this.tscbSlope_DropDownClosed);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmiTriggerDelay
            // 
            this.tsmiTriggerDelay.Enabled = false;
            this.tsmiTriggerDelay.Name = "tsmiTriggerDelay";
            this.tsmiTriggerDelay.Size = new System.Drawing.Size(181, 22);
            this.tsmiTriggerDelay.Text = "Trigger Delay:";
            // 
            // tscbTriggerDelay
            // 
            this.tscbTriggerDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbTriggerDelay.Name = "tscbTriggerDelay";
            this.tscbTriggerDelay.Size = new System.Drawing.Size(121, 23);
            this.tscbTriggerDelay.ToolTipText = "Trigger Delay";
            this.tscbTriggerDelay.SelectedIndexChanged += new System.EventHandler(this.tscbTriggerDelay_SelectedIndexChanged);
            this.tscbTriggerDelay.DropDownClosed += new System.EventHandler(this.tscbTriggerDelay_DropDownClosed);
            // 
            // tsbArmBreak
            // 
            this.tsbArmBreak.Image = ((System.Drawing.Image)(resources.GetObject("tsbArmBreak.Image")));
            this.tsbArmBreak.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbArmBreak.Name = "tsbArmBreak";
            this.tsbArmBreak.Size = new System.Drawing.Size(50, 27);
            this.tsbArmBreak.Text = "Arm";
            this.tsbArmBreak.Click += new System.EventHandler(this.tsbArmBreak_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbGraphicalUpdate
            // 
            this.tsbGraphicalUpdate.Image = ((System.Drawing.Image)(resources.GetObject("tsbGraphicalUpdate.Image")));
            this.tsbGraphicalUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGraphicalUpdate.Name = "tsbGraphicalUpdate";
            this.tsbGraphicalUpdate.Size = new System.Drawing.Size(76, 27);
            this.tsbGraphicalUpdate.Text = "Chart Off";
            this.tsbGraphicalUpdate.Click += new System.EventHandler(this.tsbGraphicalUpdate_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbBinOnOff
            // 
            this.tsbBinOnOff.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbBinOnOff.AutoSize = false;
            this.tsbBinOnOff.BackColor = System.Drawing.Color.Gainsboro;
            this.tsbBinOnOff.Image = ((System.Drawing.Image)(resources.GetObject("tsbBinOnOff.Image")));
            this.tsbBinOnOff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBinOnOff.Name = "tsbBinOnOff";
            this.tsbBinOnOff.Size = new System.Drawing.Size(80, 22);
            this.tsbBinOnOff.Text = "Binary";
            this.tsbBinOnOff.Click += new System.EventHandler(this.tsbBinOnOff_Click);
            // 
            // tsddbExport
            // 
            this.tsddbExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCSVExport,
            this.tsmiIQ2Wav});
            this.tsddbExport.Image = ((System.Drawing.Image)(resources.GetObject("tsddbExport.Image")));
            this.tsddbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbExport.Name = "tsddbExport";
            this.tsddbExport.Size = new System.Drawing.Size(69, 27);
            this.tsddbExport.Text = "Export";
            // 
            // tsmiCSVExport
            // 
            this.tsmiCSVExport.Name = "tsmiCSVExport";
            this.tsmiCSVExport.Size = new System.Drawing.Size(134, 22);
            this.tsmiCSVExport.Text = "CSV-Export";
            this.tsmiCSVExport.ToolTipText = "Export current measurement to CSV-file";
            this.tsmiCSVExport.Click += new System.EventHandler(this.tsmiCSVExport_Click);
            // 
            // tsmiIQ2Wav
            // 
            this.tsmiIQ2Wav.Name = "tsmiIQ2Wav";
            this.tsmiIQ2Wav.Size = new System.Drawing.Size(134, 22);
            this.tsmiIQ2Wav.Text = "I/Q to WAV";
            this.tsmiIQ2Wav.ToolTipText = "Export I/Q measurement to wav-file";
            this.tsmiIQ2Wav.Click += new System.EventHandler(this.tsmiIQ2Wav_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 30);
            // 
            // tblpChequerGeneral
            // 
            this.tblpChequerGeneral.ColumnCount = 4;
            this.tblpChequerGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblpChequerGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblpChequerGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblpChequerGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblpChequerGeneral.Controls.Add(this.dspProperties01, 0, 0);
            this.tblpChequerGeneral.Controls.Add(this.dspProperties02, 1, 0);
            this.tblpChequerGeneral.Controls.Add(this.dspProperties03, 2, 0);
            this.tblpChequerGeneral.Controls.Add(this.panel2, 3, 0);
            this.tblpChequerGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpChequerGeneral.Location = new System.Drawing.Point(0, 0);
            this.tblpChequerGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.tblpChequerGeneral.Name = "tblpChequerGeneral";
            this.tblpChequerGeneral.RowCount = 1;
            this.tblpChequerGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblpChequerGeneral.Size = new System.Drawing.Size(1006, 84);
            this.tblpChequerGeneral.TabIndex = 2;
            // 
            // dspProperties01
            // 
            this.dspProperties01.BackColor = System.Drawing.Color.Silver;
            this.dspProperties01.BackColorValues = System.Drawing.Color.White;
            this.dspProperties01.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspProperties01.ForeColorValues = System.Drawing.SystemColors.ControlText;
            this.dspProperties01.Location = new System.Drawing.Point(0, 0);
            this.dspProperties01.Margin = new System.Windows.Forms.Padding(0);
            this.dspProperties01.Name = "dspProperties01";
            this.dspProperties01.Size = new System.Drawing.Size(251, 84);
            this.dspProperties01.TabIndex = 0;
            this.dspProperties01.Value01Designator = "Fcent:";
            this.dspProperties01.Value01Text = "";
            this.dspProperties01.Value01Visible = true;
            this.dspProperties01.Value02Designator = "Reference level:";
            this.dspProperties01.Value02Text = "";
            this.dspProperties01.Value02Visible = true;
            this.dspProperties01.Value03Designator = "Result type:";
            this.dspProperties01.Value03Text = "";
            this.dspProperties01.Value03Visible = true;
            this.dspProperties01.Value04Designator = "Data comm. Mode:";
            this.dspProperties01.Value04Text = "";
            this.dspProperties01.Value04Visible = true;
            // 
            // dspProperties02
            // 
            this.dspProperties02.BackColor = System.Drawing.Color.Gainsboro;
            this.dspProperties02.BackColorValues = System.Drawing.Color.White;
            this.dspProperties02.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspProperties02.ForeColorValues = System.Drawing.SystemColors.ControlText;
            this.dspProperties02.Location = new System.Drawing.Point(251, 0);
            this.dspProperties02.Margin = new System.Windows.Forms.Padding(0);
            this.dspProperties02.Name = "dspProperties02";
            this.dspProperties02.Size = new System.Drawing.Size(251, 84);
            this.dspProperties02.TabIndex = 1;
            this.dspProperties02.Value01Designator = "Time Res.:";
            this.dspProperties02.Value01Text = "";
            this.dspProperties02.Value01Visible = true;
            this.dspProperties02.Value02Designator = "RBW:";
            this.dspProperties02.Value02Text = "";
            this.dspProperties02.Value02Visible = true;
            this.dspProperties02.Value03Designator = "VBW:";
            this.dspProperties02.Value03Text = "";
            this.dspProperties02.Value03Visible = true;
            this.dspProperties02.Value04Designator = "Sweep time:";
            this.dspProperties02.Value04Text = "";
            this.dspProperties02.Value04Visible = true;
            // 
            // dspProperties03
            // 
            this.dspProperties03.BackColor = System.Drawing.Color.Silver;
            this.dspProperties03.BackColorValues = System.Drawing.Color.White;
            this.dspProperties03.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspProperties03.ForeColorValues = System.Drawing.SystemColors.ControlText;
            this.dspProperties03.Location = new System.Drawing.Point(502, 0);
            this.dspProperties03.Margin = new System.Windows.Forms.Padding(0);
            this.dspProperties03.Name = "dspProperties03";
            this.dspProperties03.Size = new System.Drawing.Size(251, 84);
            this.dspProperties03.TabIndex = 2;
            this.dspProperties03.Value01Designator = "Complete runs:";
            this.dspProperties03.Value01Text = "";
            this.dspProperties03.Value01Visible = true;
            this.dspProperties03.Value02Designator = "No. of values:";
            this.dspProperties03.Value02Text = "";
            this.dspProperties03.Value02Visible = true;
            this.dspProperties03.Value03Designator = "Trigger state:";
            this.dspProperties03.Value03Text = "";
            this.dspProperties03.Value03Visible = true;
            this.dspProperties03.Value04Designator = "Trigger counter:";
            this.dspProperties03.Value04Text = "";
            this.dspProperties03.Value04Visible = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.elblGaplessMode);
            this.panel2.Controls.Add(this.elblMeasurement);
            this.panel2.Controls.Add(this.elbCommunication);
            this.panel2.Controls.Add(this.pnlGaplessCommunication);
            this.panel2.Controls.Add(this.pnlGaplessMeasurement);
            this.panel2.Controls.Add(this.fmrFramesPerSecond);
            this.panel2.Controls.Add(this.labelUpdateRate);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(753, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(253, 84);
            this.panel2.TabIndex = 3;
            // 
            // elblGaplessMode
            // 
            this.elblGaplessMode.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.elblGaplessMode.BackColor = System.Drawing.Color.Gainsboro;
            this.elblGaplessMode.ForeColor = System.Drawing.Color.Black;
            this.elblGaplessMode.Location = new System.Drawing.Point(3, 7);
            this.elblGaplessMode.Name = "elblGaplessMode";
            this.elblGaplessMode.Size = new System.Drawing.Size(73, 16);
            this.elblGaplessMode.TabIndex = 60;
            this.elblGaplessMode.Text = "Gapless:";
            this.elblGaplessMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // elblMeasurement
            // 
            this.elblMeasurement.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.elblMeasurement.BackColor = System.Drawing.Color.Gainsboro;
            this.elblMeasurement.ForeColor = System.Drawing.Color.Black;
            this.elblMeasurement.Location = new System.Drawing.Point(80, 7);
            this.elblMeasurement.Name = "elblMeasurement";
            this.elblMeasurement.Size = new System.Drawing.Size(45, 16);
            this.elblMeasurement.TabIndex = 59;
            this.elblMeasurement.Text = "Meas.";
            this.elblMeasurement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // elbCommunication
            // 
            this.elbCommunication.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.elbCommunication.BackColor = System.Drawing.Color.Gainsboro;
            this.elbCommunication.ForeColor = System.Drawing.Color.Black;
            this.elbCommunication.Location = new System.Drawing.Point(146, 7);
            this.elbCommunication.Name = "elbCommunication";
            this.elbCommunication.Size = new System.Drawing.Size(45, 16);
            this.elbCommunication.TabIndex = 58;
            this.elbCommunication.Text = "Comm.";
            this.elbCommunication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlGaplessCommunication
            // 
            this.pnlGaplessCommunication.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlGaplessCommunication.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlGaplessCommunication.Location = new System.Drawing.Point(192, 7);
            this.pnlGaplessCommunication.Name = "pnlGaplessCommunication";
            this.pnlGaplessCommunication.Size = new System.Drawing.Size(16, 16);
            this.pnlGaplessCommunication.TabIndex = 57;
            // 
            // pnlGaplessMeasurement
            // 
            this.pnlGaplessMeasurement.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlGaplessMeasurement.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlGaplessMeasurement.Location = new System.Drawing.Point(129, 7);
            this.pnlGaplessMeasurement.Name = "pnlGaplessMeasurement";
            this.pnlGaplessMeasurement.Size = new System.Drawing.Size(16, 16);
            this.pnlGaplessMeasurement.TabIndex = 56;
            // 
            // fmrFramesPerSecond
            // 
            this.fmrFramesPerSecond.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fmrFramesPerSecond.AutosizeProgress = true;
            this.fmrFramesPerSecond.BackColor = System.Drawing.Color.Gainsboro;
            this.fmrFramesPerSecond.Division = 5D;
            this.fmrFramesPerSecond.ForeColor = System.Drawing.Color.Black;
            this.fmrFramesPerSecond.Location = new System.Drawing.Point(83, 27);
            this.fmrFramesPerSecond.Margin = new System.Windows.Forms.Padding(4);
            this.fmrFramesPerSecond.Maximum = 5D;
            this.fmrFramesPerSecond.Name = "fmrFramesPerSecond";
            this.fmrFramesPerSecond.ProgressBarColor = System.Drawing.Color.Gainsboro;
            this.fmrFramesPerSecond.ScaleColor = System.Drawing.Color.Gray;
            this.fmrFramesPerSecond.Size = new System.Drawing.Size(163, 60);
            this.fmrFramesPerSecond.TabIndex = 37;
            this.fmrFramesPerSecond.Value = 0D;
            // 
            // labelUpdateRate
            // 
            this.labelUpdateRate.BackColor = System.Drawing.Color.Gainsboro;
            this.labelUpdateRate.ForeColor = System.Drawing.Color.Black;
            this.labelUpdateRate.Location = new System.Drawing.Point(3, 43);
            this.labelUpdateRate.Name = "labelUpdateRate";
            this.labelUpdateRate.Size = new System.Drawing.Size(73, 16);
            this.labelUpdateRate.TabIndex = 33;
            this.labelUpdateRate.Text = "Update Rate:";
            this.labelUpdateRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Gainsboro;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(3, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 16);
            this.label7.TabIndex = 44;
            this.label7.Text = "( frm./sec.)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grvLinegraph
            // 
            this.grvLinegraph.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grvLinegraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grvLinegraph.Enabled = false;
            this.grvLinegraph.InfoLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this.grvLinegraph.InfoLabelForeColor = System.Drawing.SystemColors.ControlText;
            this.grvLinegraph.InfoLabelText = " ";
            this.grvLinegraph.Location = new System.Drawing.Point(0, 0);
            this.grvLinegraph.MainGridColor = System.Drawing.Color.Gray;
            this.grvLinegraph.Margin = new System.Windows.Forms.Padding(4);
            this.grvLinegraph.Name = "grvLinegraph";
            this.grvLinegraph.NFI = ((System.Globalization.NumberFormatInfo)(resources.GetObject("grvLinegraph.NFI")));
            this.grvLinegraph.Size = new System.Drawing.Size(1006, 488);
            this.grvLinegraph.SubGridColor = System.Drawing.Color.LightGray;
            this.grvLinegraph.TabIndex = 1;
            this.grvLinegraph.Unit = null;
            this.grvLinegraph.XAxisLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this.grvLinegraph.XAxisLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.grvLinegraph.XAxisLabelText = " ";
            this.grvLinegraph.XAxisPixelCompressed = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.PixelCompressionMode.MinMax;
            this.grvLinegraph.YAxisLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this.grvLinegraph.YAxisLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grvLinegraph.YAxisLabelText = " ";
            this.grvLinegraph.YScaleMax = 20;
            this.grvLinegraph.YScaleMaxIQ = 0.01D;
            this.grvLinegraph.YScaleMin = -100;
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "MainControl";
            this.tabControl.ResumeLayout(false);
            this.tbpMain.ResumeLayout(false);
            this.tbcDisplay.ResumeLayout(false);
            this.tbpGeneral.ResumeLayout(false);
            this.pnlMenu.ResumeLayout(false);
            this.pnlMenu.PerformLayout();
            this.tsMenu.ResumeLayout(false);
            this.tsMenu.PerformLayout();
            this.tblpChequerGeneral.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ImageList imlToggleButtons;
        private System.Windows.Forms.ToolStrip tsMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripDropDownButton tsddbTime;
        private System.Windows.Forms.ToolStripMenuItem tsmiSweepTime;
        private System.Windows.Forms.ToolStripMenuItem tsmiTimeResolution;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton tsddbRBW;
        private System.Windows.Forms.ToolStripComboBox tscbRBW;
        private System.Windows.Forms.ToolStripDropDownButton tsddbVBW;
        private System.Windows.Forms.ToolStripComboBox tscbVBW;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton tsddbReferenceLevel;
        private System.Windows.Forms.ToolStripComboBox tscbReferenceLevel;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton tsddbResultType;
        private System.Windows.Forms.ToolStripComboBox tscbResultType;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton tsddbTrigger;
        private System.Windows.Forms.ToolStripMenuItem tsmiTriggerMode;
        private System.Windows.Forms.ToolStripComboBox tscbTriggerMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmiTriggerLevel;
        private System.Windows.Forms.ToolStripComboBox tscbTriggerLevel;
        private System.Windows.Forms.ToolStripMenuItem tsmiTriggerLevelVisible;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmiTriggerSlope;
        private System.Windows.Forms.ToolStripComboBox tscbSlope;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem tsmiTriggerDelay;
        private System.Windows.Forms.ToolStripComboBox tscbTriggerDelay;
        private System.Windows.Forms.ToolStripButton tsbArmBreak;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tsbGraphicalUpdate;
        private System.Windows.Forms.ToolStripButton tsbBinOnOff;
        private ViewGraph grvLinegraph;
        private System.Windows.Forms.TableLayoutPanel tblpChequerGeneral;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display dspProperties01;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display dspProperties02;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display dspProperties03;
        private System.Windows.Forms.Panel panel2;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrameMeter fmrFramesPerSecond;
        private System.Windows.Forms.Label labelUpdateRate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label elblMeasurement;
        private System.Windows.Forms.Label elbCommunication;
        private System.Windows.Forms.Panel pnlGaplessCommunication;
        private System.Windows.Forms.Panel pnlGaplessMeasurement;
        private System.Windows.Forms.Label elblGaplessMode;

        private System.Windows.Forms.ToolStripButton tsbFcent;
        private System.Windows.Forms.ToolStripDropDownButton tsddbExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiCSVExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiIQ2Wav;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;

    }
}
