namespace Jalvanor.Demos.MultiChannelPower
{
    partial class MainControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
            this.tblpChequerGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.dspProperties01 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.dspProperties02 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.dspProperties03 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.panel2 = new System.Windows.Forms.Panel();
            this.fmrFramesPerSecond = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrameMeter();
            this.labelUpdateRate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tsMenu = new System.Windows.Forms.ToolStrip();
            this.tsddbServiceTables = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbServiceTables = new System.Windows.Forms.ToolStripComboBox();
            this.tslSpace1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbRBW = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbRBW = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbReferenceLevel = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbReferenceLevel = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbResultType = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbResultType = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbAvgMethod = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbAvgMethod = new System.Windows.Forms.ToolStripComboBox();
            this.tsddbAvg = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbAvgValue = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbReset = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiResetMinMax = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOthers = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGraphicalUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSaveCurrentData = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.imlToggleButtons = new System.Windows.Forms.ImageList(this.components);
            this.tbpTable = new System.Windows.Forms.TabPage();
            this.tbvTable = new Jalvanor.Demos.MultiChannelPower.ViewTable();
            this.lblServiceTable = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.grvBargraph = new Jalvanor.Demos.MultiChannelPower.ViewGraph();
            this.tabControl.SuspendLayout();
            this.tbpMain.SuspendLayout();
            this.tbcDisplay.SuspendLayout();
            this.pnlTopSpacer.SuspendLayout();
            this.tbpGeneral.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.tblpChequerGeneral.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tsMenu.SuspendLayout();
            this.tbpTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tbpTable);
            this.tabControl.Location = new System.Drawing.Point(0, 55);
            this.tabControl.Size = new System.Drawing.Size(1014, 505);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.Controls.SetChildIndex(this.tbpTable, 0);
            this.tabControl.Controls.SetChildIndex(this.tbpMain, 0);
            // 
            // tbpMain
            // 
            this.tbpMain.Controls.Add(this.grvBargraph);
            this.tbpMain.Size = new System.Drawing.Size(1006, 479);
            // 
            // pnlTopSpacer
            // 
            this.pnlTopSpacer.BackColor = System.Drawing.Color.Black;
            this.pnlTopSpacer.Controls.Add(this.lblServiceTable);
            this.pnlTopSpacer.Controls.Add(this.label8);
            this.pnlTopSpacer.Size = new System.Drawing.Size(1014, 25);
            // 
            // tbpGeneral
            // 
            this.tbpGeneral.Controls.Add(this.tblpChequerGeneral);
            // 
            // pnlMenu
            // 
            this.pnlMenu.Controls.Add(this.tsMenu);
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
            this.tblpChequerGeneral.TabIndex = 1;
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
            this.dspProperties01.Value01Designator = "Reference level:";
            this.dspProperties01.Value01Text = "";
            this.dspProperties01.Value01Visible = true;
            this.dspProperties01.Value02Designator = "RBW:";
            this.dspProperties01.Value02Text = "";
            this.dspProperties01.Value02Visible = true;
            this.dspProperties01.Value03Designator = "RBW mode:";
            this.dspProperties01.Value03Text = "";
            this.dspProperties01.Value03Visible = true;
            this.dspProperties01.Value04Designator = "";
            this.dspProperties01.Value04Text = "";
            this.dspProperties01.Value04Visible = false;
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
            this.dspProperties02.Value01Designator = "Result type:";
            this.dspProperties02.Value01Text = "";
            this.dspProperties02.Value01Visible = true;
            this.dspProperties02.Value02Designator = "Others:";
            this.dspProperties02.Value02Text = "";
            this.dspProperties02.Value02Visible = true;
            this.dspProperties02.Value03Designator = "AVG:";
            this.dspProperties02.Value03Text = "";
            this.dspProperties02.Value03Visible = true;
            this.dspProperties02.Value04Designator = "";
            this.dspProperties02.Value04Text = "";
            this.dspProperties02.Value04Visible = false;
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
            this.dspProperties03.Value01Designator = "Sweep time:";
            this.dspProperties03.Value01Text = "";
            this.dspProperties03.Value01Visible = true;
            this.dspProperties03.Value02Designator = "Number of runs:";
            this.dspProperties03.Value02Text = "";
            this.dspProperties03.Value02Visible = true;
            this.dspProperties03.Value03Designator = "Number of services:";
            this.dspProperties03.Value03Text = "";
            this.dspProperties03.Value03Visible = true;
            this.dspProperties03.Value04Designator = "";
            this.dspProperties03.Value04Text = "";
            this.dspProperties03.Value04Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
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
            // fmrFramesPerSecond
            // 
            this.fmrFramesPerSecond.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fmrFramesPerSecond.AutosizeProgress = true;
            this.fmrFramesPerSecond.BackColor = System.Drawing.Color.Gainsboro;
            this.fmrFramesPerSecond.Division = ((double)(5));
            this.fmrFramesPerSecond.ForeColor = System.Drawing.Color.Black;
            this.fmrFramesPerSecond.Location = new System.Drawing.Point(83, 27);
            this.fmrFramesPerSecond.Margin = new System.Windows.Forms.Padding(4);
            this.fmrFramesPerSecond.Maximum = ((double)(5));
            this.fmrFramesPerSecond.Name = "fmrFramesPerSecond";
            this.fmrFramesPerSecond.ProgressBarColor = System.Drawing.Color.Gainsboro;
            this.fmrFramesPerSecond.ScaleColor = System.Drawing.Color.Gray;
            this.fmrFramesPerSecond.Size = new System.Drawing.Size(163, 60);
            this.fmrFramesPerSecond.TabIndex = 37;
            this.fmrFramesPerSecond.Value = ((double)(0));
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
            // tsMenu
            // 
            this.tsMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsMenu.Enabled = false;
            this.tsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsddbServiceTables,
            this.tslSpace1,
            this.toolStripSeparator1,
            this.tsddbRBW,
            this.toolStripSeparator2,
            this.tsddbReferenceLevel,
            this.toolStripSeparator3,
            this.tsddbResultType,
            this.toolStripSeparator4,
            this.tsddbAvgMethod,
            this.tsddbAvg,
            this.toolStripSeparator5,
            this.tsddbReset,
            this.toolStripSeparator6,
            this.tsbOthers,
            this.toolStripSeparator7,
            this.tsbGraphicalUpdate,
            this.toolStripSeparator8,
            this.tsbSaveCurrentData,
            this.toolStripSeparator9});
            this.tsMenu.Location = new System.Drawing.Point(0, 0);
            this.tsMenu.Name = "tsMenu";
            this.tsMenu.Size = new System.Drawing.Size(1014, 30);
            this.tsMenu.TabIndex = 42;
            this.tsMenu.Text = "Properties";
            this.tsMenu.MouseEnter += new System.EventHandler(this.tsMenu_MouseEnter);
            // 
            // tsddbServiceTables
            // 
            this.tsddbServiceTables.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbServiceTables});
            this.tsddbServiceTables.Image = global::Jalvanor.Demos.MultiChannelPower.Properties.Resources.Table2_20;
            this.tsddbServiceTables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbServiceTables.Name = "tsddbServiceTables";
            this.tsddbServiceTables.Size = new System.Drawing.Size(110, 27);
            this.tsddbServiceTables.Text = "Service Tables";
            this.tsddbServiceTables.DropDownOpened += new System.EventHandler(this.tsddbServiceTables_DropDownOpened);
            // 
            // tscbServiceTables
            // 
            this.tscbServiceTables.DropDownWidth = 300;
            this.tscbServiceTables.Name = "tscbServiceTables";
            this.tscbServiceTables.Size = new System.Drawing.Size(121, 23);
            this.tscbServiceTables.SelectedIndexChanged += new System.EventHandler(this.tscbServiceTables_SelectedIndexChanged);
            this.tscbServiceTables.DropDownClosed += new System.EventHandler(this.tscbServiceTables_DropDownClosed);
            // 
            // tslSpace1
            // 
            this.tslSpace1.Name = "tslSpace1";
            this.tslSpace1.Size = new System.Drawing.Size(19, 27);
            this.tslSpace1.Text = "    ";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbRBW
            // 
            this.tsddbRBW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbRBW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbRBW});
            this.tsddbRBW.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbRBW.Name = "tsddbRBW";
            this.tsddbRBW.Size = new System.Drawing.Size(45, 27);
            this.tsddbRBW.Text = "RBW";
            this.tsddbRBW.DropDownOpened += new System.EventHandler(this.tsddbRBW_DropDownOpened);
            // 
            // tscbRBW
            // 
            this.tscbRBW.Name = "tscbRBW";
            this.tscbRBW.Size = new System.Drawing.Size(121, 23);
            this.tscbRBW.SelectedIndexChanged += new System.EventHandler(this.tscbRBW_SelectedIndexChanged);
            this.tscbRBW.DropDownClosed += new System.EventHandler(this.tscbRBW_DropDownClosed);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbReferenceLevel
            // 
            this.tsddbReferenceLevel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbReferenceLevel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbReferenceLevel});
            this.tsddbReferenceLevel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbReferenceLevel.Name = "tsddbReferenceLevel";
            this.tsddbReferenceLevel.Size = new System.Drawing.Size(102, 27);
            this.tsddbReferenceLevel.Text = "Reference Level";
            this.tsddbReferenceLevel.DropDownOpened += new System.EventHandler(this.tsddbReferenceLevel_DropDownOpened);
            // 
            // tscbReferenceLevel
            // 
            this.tscbReferenceLevel.Name = "tscbReferenceLevel";
            this.tscbReferenceLevel.Size = new System.Drawing.Size(121, 23);
            this.tscbReferenceLevel.SelectedIndexChanged += new System.EventHandler(this.tscbReferenceLevel_SelectedIndexChanged);
            this.tscbReferenceLevel.DropDownClosed += new System.EventHandler(this.tscbReferenceLevel_DropDownClosed);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbResultType
            // 
            this.tsddbResultType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbResultType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbResultType});
            this.tsddbResultType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbResultType.Name = "tsddbResultType";
            this.tsddbResultType.Size = new System.Drawing.Size(81, 27);
            this.tsddbResultType.Text = "Result Type";
            this.tsddbResultType.DropDownOpened += new System.EventHandler(this.tsddbResultType_DropDownOpened);
            // 
            // tscbResultType
            // 
            this.tscbResultType.Name = "tscbResultType";
            this.tscbResultType.Size = new System.Drawing.Size(121, 23);
            this.tscbResultType.SelectedIndexChanged += new System.EventHandler(this.tscbResultType_SelectedIndexChanged);
            this.tscbResultType.DropDownClosed += new System.EventHandler(this.tscbResultType_DropDownClosed);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbAvgMethod
            // 
            this.tsddbAvgMethod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbAvgMethod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbAvgMethod});
            this.tsddbAvgMethod.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbAvgMethod.Name = "tsddbAvgMethod";
            this.tsddbAvgMethod.Size = new System.Drawing.Size(86, 27);
            this.tsddbAvgMethod.Text = "Avg Method";
            this.tsddbAvgMethod.DropDownOpened += new System.EventHandler(this.tsddbAvgMethod_DropDownOpened);
            // 
            // tscbAvgMethod
            // 
            this.tscbAvgMethod.Name = "tscbAvgMethod";
            this.tscbAvgMethod.Size = new System.Drawing.Size(121, 23);
            this.tscbAvgMethod.SelectedIndexChanged += new System.EventHandler(this.tscbAvgMethod_SelectedIndexChanged);
            this.tscbAvgMethod.DropDownClosed += new System.EventHandler(this.tscbAvgMethod_DropDownClosed);
            // 
            // tsddbAvg
            // 
            this.tsddbAvg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbAvg.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbAvgValue});
            this.tsddbAvg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbAvg.Name = "tsddbAvg";
            this.tsddbAvg.Size = new System.Drawing.Size(41, 27);
            this.tsddbAvg.Text = "Avg";
            this.tsddbAvg.DropDownOpened += new System.EventHandler(this.tsddbAvg_DropDownOpened);
            // 
            // tscbAvgValue
            // 
            this.tscbAvgValue.Name = "tscbAvgValue";
            this.tscbAvgValue.Size = new System.Drawing.Size(121, 23);
            this.tscbAvgValue.SelectedIndexChanged += new System.EventHandler(this.tscbAvgValue_SelectedIndexChanged);
            this.tscbAvgValue.DropDownClosed += new System.EventHandler(this.tscbAvgValue_DropDownClosed);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbReset
            // 
            this.tsddbReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbReset.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiResetMinMax,
            this.tsmiResetAll});
            this.tsddbReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbReset.Name = "tsddbReset";
            this.tsddbReset.Size = new System.Drawing.Size(85, 27);
            this.tsddbReset.Text = "Reset Values";
            // 
            // tsmiResetMinMax
            // 
            this.tsmiResetMinMax.Name = "tsmiResetMinMax";
            this.tsmiResetMinMax.Size = new System.Drawing.Size(153, 22);
            this.tsmiResetMinMax.Text = "Reset Min/Max";
            this.tsmiResetMinMax.Click += new System.EventHandler(this.tsmiResetMinMax_Click);
            // 
            // tsmiResetAll
            // 
            this.tsmiResetAll.Name = "tsmiResetAll";
            this.tsmiResetAll.Size = new System.Drawing.Size(153, 22);
            this.tsmiResetAll.Text = "Reset All";
            this.tsmiResetAll.Click += new System.EventHandler(this.tsmiResetAll_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbOthers
            // 
            this.tsbOthers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbOthers.Image = ((System.Drawing.Image)(resources.GetObject("tsbOthers.Image")));
            this.tsbOthers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOthers.Name = "tsbOthers";
            this.tsbOthers.Size = new System.Drawing.Size(87, 27);
            this.tsbOthers.Text = "Others On/Off";
            this.tsbOthers.Click += new System.EventHandler(this.tsbOthers_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbGraphicalUpdate
            // 
            this.tsbGraphicalUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGraphicalUpdate.Name = "tsbGraphicalUpdate";
            this.tsbGraphicalUpdate.Size = new System.Drawing.Size(60, 27);
            this.tsbGraphicalUpdate.Text = "Chart Off";
            this.tsbGraphicalUpdate.Click += new System.EventHandler(this.tsbGraphicalUpdate_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbSaveCurrentData
            // 
            this.tsbSaveCurrentData.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsbSaveCurrentData.Name = "tsbSaveCurrentData";
            this.tsbSaveCurrentData.Size = new System.Drawing.Size(79, 27);
            this.tsbSaveCurrentData.Text = "CSV-Export...";
            this.tsbSaveCurrentData.Click += new System.EventHandler(this.tsbSaveCurrentData_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 30);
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
            // tbpTable
            // 
            this.tbpTable.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbpTable.Controls.Add(this.tbvTable);
            this.tbpTable.Location = new System.Drawing.Point(4, 22);
            this.tbpTable.Name = "tbpTable";
            this.tbpTable.Padding = new System.Windows.Forms.Padding(3);
            this.tbpTable.Size = new System.Drawing.Size(1006, 479);
            this.tbpTable.TabIndex = 1;
            this.tbpTable.Text = "Table";
            // 
            // tbvTable
            // 
            this.tbvTable.BackColor = System.Drawing.SystemColors.Control;
            this.tbvTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbvTable.Enabled = false;
            this.tbvTable.InfoLabelText = " ";
            this.tbvTable.Location = new System.Drawing.Point(3, 3);
            this.tbvTable.Margin = new System.Windows.Forms.Padding(4);
            this.tbvTable.Name = "tbvTable";
            this.tbvTable.Size = new System.Drawing.Size(1000, 473);
            this.tbvTable.TabIndex = 1;
            // 
            // lblServiceTable
            // 
            this.lblServiceTable.BackColor = System.Drawing.Color.Black;
            this.lblServiceTable.ForeColor = System.Drawing.Color.White;
            this.lblServiceTable.Location = new System.Drawing.Point(18, 0);
            this.lblServiceTable.Name = "lblServiceTable";
            this.lblServiceTable.Size = new System.Drawing.Size(600, 16);
            this.lblServiceTable.TabIndex = 45;
            this.lblServiceTable.Text = "[Service Table]";
            this.lblServiceTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Black;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(5, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(10, 16);
            this.label8.TabIndex = 44;
            this.label8.Text = ">";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grvBargraph
            // 
            this.grvBargraph.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grvBargraph.Data = null;
            this.grvBargraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grvBargraph.Enabled = false;
            this.grvBargraph.InfoLabelText = " ";
            this.grvBargraph.Location = new System.Drawing.Point(0, 0);
            this.grvBargraph.Margin = new System.Windows.Forms.Padding(4);
            this.grvBargraph.Name = "grvBargraph";
            this.grvBargraph.Size = new System.Drawing.Size(1006, 479);
            this.grvBargraph.TabIndex = 1;
            this.grvBargraph.Unit = null;
            this.grvBargraph.YAxisLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this.grvBargraph.YAxisLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grvBargraph.YAxisLabelForeColor = System.Drawing.Color.Black;
            this.grvBargraph.YAxisLabelText = "";
            this.grvBargraph.YScaleMin = -160;
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.Name = "MainControl";
            this.tabControl.ResumeLayout(false);
            this.tbpMain.ResumeLayout(false);
            this.tbcDisplay.ResumeLayout(false);
            this.pnlTopSpacer.ResumeLayout(false);
            this.tbpGeneral.ResumeLayout(false);
            this.pnlMenu.ResumeLayout(false);
            this.pnlMenu.PerformLayout();
            this.tblpChequerGeneral.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tsMenu.ResumeLayout(false);
            this.tsMenu.PerformLayout();
            this.tbpTable.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblpChequerGeneral;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display dspProperties01;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display dspProperties02;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display dspProperties03;
        private System.Windows.Forms.Panel panel2;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrameMeter fmrFramesPerSecond;
        private System.Windows.Forms.Label labelUpdateRate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStrip tsMenu;
        private System.Windows.Forms.ImageList imlToggleButtons;
        private System.Windows.Forms.ToolStripLabel tslSpace1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton tsddbRBW;
        private System.Windows.Forms.ToolStripComboBox tscbRBW;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton tsddbReferenceLevel;
        private System.Windows.Forms.ToolStripComboBox tscbReferenceLevel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton tsddbResultType;
        private System.Windows.Forms.ToolStripComboBox tscbResultType;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton tsddbAvgMethod;
        private System.Windows.Forms.ToolStripComboBox tscbAvgMethod;
        private System.Windows.Forms.ToolStripDropDownButton tsddbAvg;
        private System.Windows.Forms.ToolStripComboBox tscbAvgValue;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton tsddbReset;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetMinMax;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbGraphicalUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbSaveCurrentData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.TabPage tbpTable;
        private System.Windows.Forms.ToolStripDropDownButton tsddbServiceTables;
        private System.Windows.Forms.ToolStripComboBox tscbServiceTables;
        private System.Windows.Forms.Label lblServiceTable;
        private System.Windows.Forms.Label label8;
        private ViewGraph grvBargraph;
        private ViewTable tbvTable;
        private System.Windows.Forms.ToolStripButton tsbOthers;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
    }
}
