namespace Jalvanor.Demos.SpectrumMultiView
{
    partial class ViewGraph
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
            this.panel4 = new System.Windows.Forms.Panel();
            this.dgvLegend = new System.Windows.Forms.DataGridView();
            this.Items = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gp2dChart = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.gp2dYScale = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.elblYAxis = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.ExtLabel();
            this.pnlChartBottom = new System.Windows.Forms.Panel();
            this.gp2dXScale = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.pnlSizer10 = new System.Windows.Forms.Panel();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLegend)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlChartBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel4.Controls.Add(this.dgvLegend);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(740, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.panel4.Size = new System.Drawing.Size(120, 488);
            this.panel4.TabIndex = 72;
            // 
            // dgvLegend
            // 
            this.dgvLegend.AllowUserToAddRows = false;
            this.dgvLegend.AllowUserToDeleteRows = false;
            this.dgvLegend.AllowUserToResizeColumns = false;
            this.dgvLegend.AllowUserToResizeRows = false;
            this.dgvLegend.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dgvLegend.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvLegend.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvLegend.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvLegend.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLegend.ColumnHeadersVisible = false;
            this.dgvLegend.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Items});
            this.dgvLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLegend.Location = new System.Drawing.Point(5, 0);
            this.dgvLegend.MultiSelect = false;
            this.dgvLegend.Name = "dgvLegend";
            this.dgvLegend.ReadOnly = true;
            this.dgvLegend.RowHeadersVisible = false;
            this.dgvLegend.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvLegend.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLegend.ShowCellErrors = false;
            this.dgvLegend.ShowCellToolTips = false;
            this.dgvLegend.ShowEditingIcon = false;
            this.dgvLegend.ShowRowErrors = false;
            this.dgvLegend.Size = new System.Drawing.Size(110, 483);
            this.dgvLegend.TabIndex = 67;
            this.dgvLegend.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLegend_CellContentClick);
            // 
            // Items
            // 
            this.Items.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Items.HeaderText = "Items";
            this.Items.Name = "Items";
            this.Items.ReadOnly = true;
            this.Items.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gp2dChart);
            this.panel1.Controls.Add(this.gp2dYScale);
            this.panel1.Controls.Add(this.elblYAxis);
            this.panel1.Controls.Add(this.pnlChartBottom);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(740, 488);
            this.panel1.TabIndex = 74;
            // 
            // gp2dChart
            // 
            this.gp2dChart.BackColor = System.Drawing.SystemColors.Control;
            this.gp2dChart.Border = ((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines)(((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Top | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Bottom) 
            | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right)));
            this.gp2dChart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gp2dChart.CurrentLayerIndex = 0;
            this.gp2dChart.Cursor = System.Windows.Forms.Cursors.Default;
            this.gp2dChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dChart.GradientColor1 = System.Drawing.Color.Gainsboro;
            this.gp2dChart.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gp2dChart.Location = new System.Drawing.Point(70, 0);
            this.gp2dChart.MouseZoomEnabled = false;
            this.gp2dChart.Name = "gp2dChart";
            this.gp2dChart.SelectionUsesTolerance = false;
            this.gp2dChart.SelectionXToleranceFactor = 0D;
            this.gp2dChart.SelectionYToleranceFactor = 0D;
            this.gp2dChart.Size = new System.Drawing.Size(670, 453);
            this.gp2dChart.TabIndex = 61;
            this.gp2dChart.ToolTipText = "";
            this.gp2dChart.XAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dChart.XMax = 100D;
            this.gp2dChart.XMin = 1D;
            this.gp2dChart.YAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dChart.YMax = 100D;
            this.gp2dChart.YMin = 1D;
            // 
            // gp2dYScale
            // 
            this.gp2dYScale.BackColor = System.Drawing.SystemColors.Control;
            this.gp2dYScale.Border = Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right;
            this.gp2dYScale.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gp2dYScale.CurrentLayerIndex = 0;
            this.gp2dYScale.Dock = System.Windows.Forms.DockStyle.Left;
            this.gp2dYScale.GradientColor1 = System.Drawing.Color.Gainsboro;
            this.gp2dYScale.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gp2dYScale.Location = new System.Drawing.Point(35, 0);
            this.gp2dYScale.MouseZoomEnabled = false;
            this.gp2dYScale.Name = "gp2dYScale";
            this.gp2dYScale.SelectionUsesTolerance = false;
            this.gp2dYScale.SelectionXToleranceFactor = 0D;
            this.gp2dYScale.SelectionYToleranceFactor = 0D;
            this.gp2dYScale.Size = new System.Drawing.Size(35, 453);
            this.gp2dYScale.TabIndex = 60;
            this.gp2dYScale.ToolTipText = "Use \'DoubleClick\' to scale the y-axis";
            this.gp2dYScale.XAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dYScale.XMax = 100D;
            this.gp2dYScale.XMin = 1D;
            this.gp2dYScale.YAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dYScale.YMax = 100D;
            this.gp2dYScale.YMin = 1D;
            this.gp2dYScale.DoubleClick += new System.EventHandler(this.gp2dYScale_DoubleClick);
            // 
            // elblYAxis
            // 
            this.elblYAxis.BackColor = System.Drawing.SystemColors.Control;
            this.elblYAxis.Border = ((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines)((((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Top | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Bottom) 
            | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Left) 
            | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right)));
            this.elblYAxis.BorderColor = System.Drawing.Color.Red;
            this.elblYAxis.Dock = System.Windows.Forms.DockStyle.Left;
            this.elblYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.elblYAxis.GradientColor1 = System.Drawing.Color.WhiteSmoke;
            this.elblYAxis.GradientColor2 = System.Drawing.Color.Gainsboro;
            this.elblYAxis.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.elblYAxis.Location = new System.Drawing.Point(0, 0);
            this.elblYAxis.Margin = new System.Windows.Forms.Padding(4);
            this.elblYAxis.Name = "elblYAxis";
            this.elblYAxis.RenderingMode = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.elblYAxis.Size = new System.Drawing.Size(35, 453);
            this.elblYAxis.TabIndex = 59;
            this.elblYAxis.Text = " ";
            this.elblYAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.elblYAxis.TextDrawMode = Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.TextDrawingMode.VerticalFlipped;
            this.elblYAxis.DoubleClick += new System.EventHandler(this.elblYAxis_DoubleClick);
            // 
            // pnlChartBottom
            // 
            this.pnlChartBottom.Controls.Add(this.gp2dXScale);
            this.pnlChartBottom.Controls.Add(this.pnlSizer10);
            this.pnlChartBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlChartBottom.Location = new System.Drawing.Point(0, 453);
            this.pnlChartBottom.Name = "pnlChartBottom";
            this.pnlChartBottom.Size = new System.Drawing.Size(740, 35);
            this.pnlChartBottom.TabIndex = 62;
            // 
            // gp2dXScale
            // 
            this.gp2dXScale.BackColor = System.Drawing.SystemColors.Control;
            this.gp2dXScale.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.gp2dXScale.CurrentLayerIndex = 0;
            this.gp2dXScale.Cursor = System.Windows.Forms.Cursors.Default;
            this.gp2dXScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dXScale.GradientColor1 = System.Drawing.Color.Gainsboro;
            this.gp2dXScale.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gp2dXScale.Location = new System.Drawing.Point(70, 0);
            this.gp2dXScale.MouseZoomEnabled = false;
            this.gp2dXScale.Name = "gp2dXScale";
            this.gp2dXScale.SelectionUsesTolerance = false;
            this.gp2dXScale.SelectionXToleranceFactor = 0D;
            this.gp2dXScale.SelectionYToleranceFactor = 0D;
            this.gp2dXScale.Size = new System.Drawing.Size(670, 35);
            this.gp2dXScale.TabIndex = 4;
            this.gp2dXScale.ToolTipText = "";
            this.gp2dXScale.XAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dXScale.XMax = 100D;
            this.gp2dXScale.XMin = 1D;
            this.gp2dXScale.YAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dXScale.YMax = 100D;
            this.gp2dXScale.YMin = 1D;
            // 
            // pnlSizer10
            // 
            this.pnlSizer10.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSizer10.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSizer10.Location = new System.Drawing.Point(0, 0);
            this.pnlSizer10.Name = "pnlSizer10";
            this.pnlSizer10.Size = new System.Drawing.Size(70, 35);
            this.pnlSizer10.TabIndex = 0;
            // 
            // ViewGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Name = "ViewGraph";
            this.Size = new System.Drawing.Size(860, 488);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLegend)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pnlChartBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel4;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dXScale;
        private System.Windows.Forms.Panel panel1;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dChart;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dYScale;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.ExtLabel elblYAxis;
        private System.Windows.Forms.Panel pnlChartBottom;
        private System.Windows.Forms.Panel pnlSizer10;
        private System.Windows.Forms.DataGridView dgvLegend;
        private System.Windows.Forms.DataGridViewTextBoxColumn Items;
    }
}
