namespace Jalvanor.Demos.SpectrumMultiView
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
            this.tblpChequerGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.dspProperties01 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.dspProperties02 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.dspProperties03 = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.Display();
            this.panel2 = new System.Windows.Forms.Panel();
            this.fmrFramesPerSecond = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrameMeter();
            this.labelUpdateRate = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tsMenu = new System.Windows.Forms.ToolStrip();
            this.tsbFcentFspan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbRBW = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbRBW = new System.Windows.Forms.ToolStripComboBox();
            this.tsddbVBW = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbVBW = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbReferenceLevel = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbReferenceLevel = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbTrace = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbTrace = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbAvgMethod = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbAvgMethod = new System.Windows.Forms.ToolStripComboBox();
            this.tsddbAvg = new System.Windows.Forms.ToolStripDropDownButton();
            this.tscbAvgValue = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFullSpan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbReset = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiResetMinMax = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSaveCurrentData = new System.Windows.Forms.ToolStripButton();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.vgMain = new ViewGraph();
            this.tlpThumbnails = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl.SuspendLayout();
            this.tbpMain.SuspendLayout();
            this.tbcDisplay.SuspendLayout();
            this.tbpGeneral.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.tblpChequerGeneral.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tsMenu.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbpMain
            // 
            this.tbpMain.Controls.Add(this.scMain);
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
            this.dspProperties01.Value01Designator = "Fcent:";
            this.dspProperties01.Value01Text = "";
            this.dspProperties01.Value01Visible = true;
            this.dspProperties01.Value02Designator = "Fspan:";
            this.dspProperties01.Value02Text = "";
            this.dspProperties01.Value02Visible = true;
            this.dspProperties01.Value03Designator = "Reference level:";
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
            this.dspProperties02.Value01Designator = "Trace:";
            this.dspProperties02.Value01Text = "";
            this.dspProperties02.Value01Visible = true;
            this.dspProperties02.Value02Designator = "RBW:";
            this.dspProperties02.Value02Text = "";
            this.dspProperties02.Value02Visible = true;
            this.dspProperties02.Value03Designator = "VBW:";
            this.dspProperties02.Value03Text = "";
            this.dspProperties02.Value03Visible = true;
            this.dspProperties02.Value04Designator = "AVG:";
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
            this.dspProperties03.Value01Designator = "Sweep time:";
            this.dspProperties03.Value01Text = "";
            this.dspProperties03.Value01Visible = true;
            this.dspProperties03.Value02Designator = "Number of runs:";
            this.dspProperties03.Value02Text = "";
            this.dspProperties03.Value02Visible = true;
            this.dspProperties03.Value03Designator = "";
            this.dspProperties03.Value03Text = "";
            this.dspProperties03.Value03Visible = false;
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
            this.fmrFramesPerSecond.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
            // tsMenu
            // 
            this.tsMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsMenu.Enabled = false;
            this.tsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFcentFspan,
            this.toolStripSeparator1,
            this.tsddbRBW,
            this.tsddbVBW,
            this.toolStripSeparator2,
            this.tsddbReferenceLevel,
            this.toolStripSeparator3,
            this.tsddbTrace,
            this.toolStripSeparator7,
            this.tsddbAvgMethod,
            this.tsddbAvg,
            this.toolStripSeparator4,
            this.tsbFullSpan,
            this.toolStripSeparator5,
            this.tsddbReset,
            this.toolStripSeparator6,
            this.tsbSaveCurrentData});
            this.tsMenu.Location = new System.Drawing.Point(0, 0);
            this.tsMenu.Name = "tsMenu";
            this.tsMenu.Size = new System.Drawing.Size(1014, 30);
            this.tsMenu.TabIndex = 42;
            this.tsMenu.Text = "Properties";
            this.tsMenu.MouseEnter += new System.EventHandler(this.tsMenu_MouseEnter);
            // 
            // tsbFcentFspan
            // 
            this.tsbFcentFspan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFcentFspan.Name = "tsbFcentFspan";
            this.tsbFcentFspan.Size = new System.Drawing.Size(90, 27);
            this.tsbFcentFspan.Text = "Fcent/Fspan...";
            this.tsbFcentFspan.Click += new System.EventHandler(this.tsbFcentFspan_Click);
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
            // tsddbVBW
            // 
            this.tsddbVBW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbVBW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbVBW});
            this.tsddbVBW.Name = "tsddbVBW";
            this.tsddbVBW.Size = new System.Drawing.Size(45, 27);
            this.tsddbVBW.Text = "VBW";
            this.tsddbVBW.DropDownOpened += new System.EventHandler(this.tsddbVBW_DropDownOpened);
            // 
            // tscbVBW
            // 
            this.tscbVBW.Name = "tscbVBW";
            this.tscbVBW.Size = new System.Drawing.Size(121, 23);
            this.tscbVBW.SelectedIndexChanged += new System.EventHandler(this.tscbVBW_SelectedIndexChanged);
            this.tscbVBW.DropDownClosed += new System.EventHandler(this.tscbVBW_DropDownClosed);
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
            // tsddbTrace
            // 
            this.tsddbTrace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbTrace.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbTrace});
            this.tsddbTrace.Name = "tsddbTrace";
            this.tsddbTrace.Size = new System.Drawing.Size(48, 27);
            this.tsddbTrace.Text = "Trace";
            this.tsddbTrace.DropDownOpened += new System.EventHandler(this.tsddbTrace_DropDownOpened);
            // 
            // tscbTrace
            // 
            this.tscbTrace.Name = "tscbTrace";
            this.tscbTrace.Size = new System.Drawing.Size(121, 23);
            this.tscbTrace.SelectedIndexChanged += new System.EventHandler(this.tscbTrace_SelectedIndexChanged);
            this.tscbTrace.DropDownClosed += new System.EventHandler(this.tscbTrace_DropDownClosed);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 30);
            // 
            // tsddbAvgMethod
            // 
            this.tsddbAvgMethod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbAvgMethod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbAvgMethod});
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
            this.tsddbAvg.Name = "tsddbAvg";
            this.tsddbAvg.Size = new System.Drawing.Size(43, 27);
            this.tsddbAvg.Text = "AVG";
            this.tsddbAvg.DropDownOpened += new System.EventHandler(this.tsddbAvg_DropDownOpened);
            // 
            // tscbAvgValue
            // 
            this.tscbAvgValue.Name = "tscbAvgValue";
            this.tscbAvgValue.Size = new System.Drawing.Size(121, 23);
            this.tscbAvgValue.SelectedIndexChanged += new System.EventHandler(this.tscbAvgValue_SelectedIndexChanged);
            this.tscbAvgValue.DropDownClosed += new System.EventHandler(this.tscbAvgValue_DropDownClosed);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbFullSpan
            // 
            this.tsbFullSpan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFullSpan.Name = "tsbFullSpan";
            this.tsbFullSpan.Size = new System.Drawing.Size(60, 27);
            this.tsbFullSpan.Text = "Full Span";
            this.tsbFullSpan.Click += new System.EventHandler(this.tsbFullSpan_Click);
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
            // tsbSaveCurrentData
            // 
            this.tsbSaveCurrentData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSaveCurrentData.Name = "tsbSaveCurrentData";
            this.tsbSaveCurrentData.Size = new System.Drawing.Size(79, 27);
            this.tsbSaveCurrentData.Text = "CSV-Export...";
            this.tsbSaveCurrentData.Click += new System.EventHandler(this.tsbSaveCurrentData_Click);
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Name = "scMain";
            this.scMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.vgMain);
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.AutoScroll = true;
            this.scMain.Panel2.Controls.Add(this.tlpThumbnails);
            this.scMain.Size = new System.Drawing.Size(1006, 488);
            this.scMain.SplitterDistance = 329;
            this.scMain.TabIndex = 0;
            // 
            // vgMain
            // 
            this.vgMain.BackColor = System.Drawing.Color.WhiteSmoke;
            this.vgMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgMain.Location = new System.Drawing.Point(0, 0);
            this.vgMain.MainGridColor = System.Drawing.Color.Gray;
            this.vgMain.Name = "vgMain";
            this.vgMain.Size = new System.Drawing.Size(1006, 329);
            this.vgMain.SubGridColor = System.Drawing.Color.LightGray;
            this.vgMain.TabIndex = 0;
            this.vgMain.YAxisLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this.vgMain.YAxisLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vgMain.YAxisLabelText = " ";
            this.vgMain.UserZoomed += new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GP2DUserZoomEventHandler(this.vgMain_UserZoomed);
            this.vgMain.YAxisDoubleClick += new System.EventHandler(this.vgMain_YAxisDoubleClick);
            // 
            // tlpThumbnails
            // 
            this.tlpThumbnails.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tlpThumbnails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpThumbnails.Location = new System.Drawing.Point(0, 0);
            this.tlpThumbnails.Name = "tlpThumbnails";
            this.tlpThumbnails.Size = new System.Drawing.Size(1006, 155);
            this.tlpThumbnails.TabIndex = 0;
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
            this.tbpGeneral.ResumeLayout(false);
            this.pnlMenu.ResumeLayout(false);
            this.pnlMenu.PerformLayout();
            this.tblpChequerGeneral.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tsMenu.ResumeLayout(false);
            this.tsMenu.PerformLayout();
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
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
        private System.Windows.Forms.ToolStripButton tsbFcentFspan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton tsddbRBW;
        private System.Windows.Forms.ToolStripComboBox tscbRBW;
        private System.Windows.Forms.ToolStripDropDownButton tsddbVBW;
        private System.Windows.Forms.ToolStripComboBox tscbVBW;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton tsddbReferenceLevel;
        private System.Windows.Forms.ToolStripComboBox tscbReferenceLevel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton tsddbTrace;
        private System.Windows.Forms.ToolStripComboBox tscbTrace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripDropDownButton tsddbAvgMethod;
        private System.Windows.Forms.ToolStripComboBox tscbAvgMethod;
        private System.Windows.Forms.ToolStripDropDownButton tsddbAvg;
        private System.Windows.Forms.ToolStripComboBox tscbAvgValue;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbFullSpan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton tsddbReset;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetMinMax;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbSaveCurrentData;
        private System.Windows.Forms.SplitContainer scMain;
        private ViewGraph vgMain;
        private System.Windows.Forms.TableLayoutPanel tlpThumbnails;
    }
}
