namespace Jalvanor.Demos.Scope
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.gp2dChart = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.gp2dYScale = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.lblYAxis = new System.Windows.Forms.Label();
            this.pnlChartBottom = new System.Windows.Forms.Panel();
            this.gp2dXScale = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.pnlSizer10 = new System.Windows.Forms.Panel();
            this.lblXAxis = new System.Windows.Forms.Label();
            this.pnlChartBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(860, 20);
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gp2dChart
            // 
            this.gp2dChart.Border = ((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines)(((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Top | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Bottom) 
            | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right)));
            this.gp2dChart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gp2dChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dChart.MouseZoomEnabled = false;
            this.gp2dChart.Name = "gp2dChart";
            // 
            // gp2dYScale
            // 
            this.gp2dYScale.Border = Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right;
            this.gp2dYScale.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gp2dYScale.Dock = System.Windows.Forms.DockStyle.Left;
            this.gp2dYScale.MouseZoomEnabled = false;
            this.gp2dYScale.Name = "gp2dYScale";
            this.gp2dYScale.Size = new System.Drawing.Size(70, 428);
            this.gp2dYScale.ToolTipText = "Use \'DoubleClick\' to scale the y-axis";
            this.gp2dYScale.DoubleClick += new System.EventHandler(this.gp2dYScale_DoubleClick);
            // 
            // lblYAxis
            // 
            this.lblYAxis.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblYAxis.Name = "lblYAxis";
            this.lblYAxis.Size = new System.Drawing.Size(40, 428);
            this.lblYAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblYAxis.DoubleClick += new System.EventHandler(this.gp2dYScale_DoubleClick);
            // 
            // pnlChartBottom
            // 
            this.pnlChartBottom.Controls.Add(this.gp2dXScale);
            this.pnlChartBottom.Controls.Add(this.pnlSizer10);
            this.pnlChartBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlChartBottom.Name = "pnlChartBottom";
            this.pnlChartBottom.Size = new System.Drawing.Size(860, 20);
            // 
            // gp2dXScale
            // 
            this.gp2dXScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dXScale.MouseZoomEnabled = false;
            this.gp2dXScale.Name = "gp2dXScale";
            // 
            // pnlSizer10
            // 
            this.pnlSizer10.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSizer10.Name = "pnlSizer10";
            this.pnlSizer10.Size = new System.Drawing.Size(110, 20);
            // 
            // lblXAxis
            // 
            this.lblXAxis.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblXAxis.Name = "lblXAxis";
            this.lblXAxis.Size = new System.Drawing.Size(860, 20);
            this.lblXAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ViewGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gp2dChart);
            this.Controls.Add(this.gp2dYScale);
            this.Controls.Add(this.lblYAxis);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.pnlChartBottom);
            this.Controls.Add(this.lblXAxis);
            this.Name = "ViewGraph";
            this.Size = new System.Drawing.Size(860, 488);
            this.pnlChartBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dChart;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dYScale;
        private System.Windows.Forms.Label lblYAxis;
        private System.Windows.Forms.Panel pnlChartBottom;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dXScale;
        private System.Windows.Forms.Panel pnlSizer10;
        private System.Windows.Forms.Label lblXAxis;
    }
}
