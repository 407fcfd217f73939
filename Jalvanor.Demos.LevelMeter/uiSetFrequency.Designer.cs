namespace Jalvanor.Demos.LevelMeter
{
    partial class uiSetFrequency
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
            this.lblFcent = new System.Windows.Forms.Label();
            this.fiCenterFrequency = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrequencyInput();
            this.SuspendLayout();
            // 
            // lblFcent
            // 
            this.lblFcent.AutoSize = true;
            this.lblFcent.Location = new System.Drawing.Point(3, 18);
            this.lblFcent.Name = "lblFcent";
            this.lblFcent.Size = new System.Drawing.Size(88, 13);
            this.lblFcent.TabIndex = 2;
            this.lblFcent.Text = "Center frequency";
            // 
            // fiCenterFrequency
            // 
            this.fiCenterFrequency.Location = new System.Drawing.Point(100, 15);
            this.fiCenterFrequency.Name = "fiCenterFrequency";
            this.fiCenterFrequency.Size = new System.Drawing.Size(227, 21);
            this.fiCenterFrequency.TabIndex = 5;
            this.fiCenterFrequency.Value = 0;
            this.fiCenterFrequency.EnterKeyPressed += new System.EventHandler(this.fiCenterFrequency_EnterKeyPressed);
            // 
            // uiSetFrequency
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fiCenterFrequency);
            this.Controls.Add(this.lblFcent);
            this.Name = "uiSetFrequency";
            this.Size = new System.Drawing.Size(338, 128);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFcent;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrequencyInput fiCenterFrequency;
    }
}
