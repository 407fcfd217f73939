namespace Jalvanor.Demos.SpectrumMultiView
{
    partial class ThumbnailGraphItem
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



        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThumbnailGraphItem));
            this.thumbnailGraph1 = new Jalvanor.Demos.SpectrumMultiView.ThumbnailGraph();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.cbxEnableThumbnail = new System.Windows.Forms.CheckBox();
            this.rrpBorder = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.RoundRectPanel();
            this.m_DataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ttToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlHeader.SuspendLayout();
            this.rrpBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_DataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // thumbnailGraph1
            // 
            this.thumbnailGraph1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.thumbnailGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbnailGraph1.Location = new System.Drawing.Point(10, 18);
            this.thumbnailGraph1.MainGridColor = System.Drawing.Color.Gray;
            this.thumbnailGraph1.MouseZoomEnabled = false;
            this.thumbnailGraph1.Name = "thumbnailGraph1";
            this.thumbnailGraph1.NFI = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();
            this.thumbnailGraph1.Size = new System.Drawing.Size(982, 611);
            this.thumbnailGraph1.SubGridColor = System.Drawing.Color.LightGray;
            this.thumbnailGraph1.TabIndex = 0;
            this.thumbnailGraph1.Unit = null;
            this.thumbnailGraph1.Visible = false;
            this.thumbnailGraph1.YAxisLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this.thumbnailGraph1.YAxisLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thumbnailGraph1.YAxisLabelText = " ";
            this.thumbnailGraph1.YAxisDoubleClick += new System.EventHandler(this.thumbnailGraph1_YAxisDoubleClick);
            this.thumbnailGraph1.Click += new System.EventHandler(this.thumbnailGraph1_Click);
            this.thumbnailGraph1.ChangeFrequencyRange += new System.EventHandler(this.thumbnailGraph1_ChangeFrequencyRange);
            // 
            // pnlHeader
            // 
            this.pnlHeader.AutoSize = true;
            this.pnlHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.cbxEnableThumbnail);
            this.pnlHeader.Location = new System.Drawing.Point(18, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.pnlHeader.Size = new System.Drawing.Size(62, 20);
            this.pnlHeader.TabIndex = 4;
            this.pnlHeader.DoubleClick += new System.EventHandler(this.pnlHeader_DoubleClick);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Location = new System.Drawing.Point(18, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(27, 13);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "Title";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.DoubleClick += new System.EventHandler(this.lblTitle_DoubleClick);
            // 
            // cbxEnableThumbnail
            // 
            this.cbxEnableThumbnail.AutoSize = true;
            this.cbxEnableThumbnail.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbxEnableThumbnail.Location = new System.Drawing.Point(3, 3);
            this.cbxEnableThumbnail.Name = "cbxEnableThumbnail";
            this.cbxEnableThumbnail.Size = new System.Drawing.Size(15, 17);
            this.cbxEnableThumbnail.TabIndex = 2;
            this.cbxEnableThumbnail.UseVisualStyleBackColor = true;
            this.cbxEnableThumbnail.CheckedChanged += new System.EventHandler(this.cbxEnableThumbnail_CheckedChanged);
            // 
            // rrpBorder
            // 
            this.rrpBorder.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rrpBorder.BorderColor = System.Drawing.Color.Silver;
            this.rrpBorder.BorderIndent = 3;
            this.rrpBorder.BorderRadius = 3;
            this.rrpBorder.BorderWidth = 1.5F;
            this.rrpBorder.Controls.Add(this.thumbnailGraph1);
            this.rrpBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rrpBorder.Location = new System.Drawing.Point(5, 8);
            this.rrpBorder.Name = "rrpBorder";
            this.rrpBorder.Padding = new System.Windows.Forms.Padding(10, 18, 10, 10);
            this.rrpBorder.Size = new System.Drawing.Size(1002, 639);
            this.rrpBorder.TabIndex = 4;
            this.rrpBorder.Click += new System.EventHandler(this.rrpBorder_Click);
            // 
            // m_DataBindingSource
            // 
            this.m_DataBindingSource.DataSource = typeof(Jalvanor.Demos.SpectrumMultiView.ThumbnailData);
            // 
            // ThumbnailGraphItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.rrpBorder);
            this.Name = "ThumbnailGraphItem";
            this.Padding = new System.Windows.Forms.Padding(5, 8, 5, 5);
            this.Size = new System.Drawing.Size(1012, 652);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.rrpBorder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_DataBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private ThumbnailGraph thumbnailGraph1;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.RoundRectPanel rrpBorder;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.CheckBox cbxEnableThumbnail;
        private System.Windows.Forms.BindingSource m_DataBindingSource;
        private System.Windows.Forms.ToolTip ttToolTip;
    }
}
