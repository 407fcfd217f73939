namespace Jalvanor.Utils.CyreTix {
    partial class SettingsBox {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsBox));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbcSettings = new System.Windows.Forms.TabControl();
            this.tbpCommon = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.nudMinimumSearchTime = new System.Windows.Forms.NumericUpDown();
            this.tbpNetwork = new System.Windows.Forms.TabPage();
            this.lblSearchMask = new System.Windows.Forms.Label();
            this.ipbSearchMask = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox();
            this.tbcSettings.SuspendLayout();
            this.tbpCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinimumSearchTime)).BeginInit();
            this.tbpNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(387, 306);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(468, 306);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbcSettings
            // 
            this.tbcSettings.Controls.Add(this.tbpCommon);
            this.tbcSettings.Controls.Add(this.tbpNetwork);
            this.tbcSettings.Location = new System.Drawing.Point(12, 12);
            this.tbcSettings.Name = "tbcSettings";
            this.tbcSettings.SelectedIndex = 0;
            this.tbcSettings.Size = new System.Drawing.Size(531, 288);
            this.tbcSettings.TabIndex = 2;
            // 
            // tbpCommon
            // 
            this.tbpCommon.Controls.Add(this.label1);
            this.tbpCommon.Controls.Add(this.nudMinimumSearchTime);
            this.tbpCommon.Location = new System.Drawing.Point(4, 22);
            this.tbpCommon.Name = "tbpCommon";
            this.tbpCommon.Padding = new System.Windows.Forms.Padding(3);
            this.tbpCommon.Size = new System.Drawing.Size(523, 262);
            this.tbpCommon.TabIndex = 1;
            this.tbpCommon.Text = "Common";
            this.tbpCommon.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Minimum seconds to search:";
            // 
            // nudMinimumSearchTime
            // 
            this.nudMinimumSearchTime.Location = new System.Drawing.Point(27, 47);
            this.nudMinimumSearchTime.Maximum = new decimal(new int[] {
                300,
                0,
                0,
                0});
            this.nudMinimumSearchTime.Minimum = new decimal(new int[] {
                5,
                0,
                0,
                0});
            this.nudMinimumSearchTime.Name = "nudMinimumSearchTime";
            this.nudMinimumSearchTime.Size = new System.Drawing.Size(92, 20);
            this.nudMinimumSearchTime.TabIndex = 0;
            this.nudMinimumSearchTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMinimumSearchTime.Value = new decimal(new int[] {
                5,
                0,
                0,
                0});
            // 
            // tbpNetwork
            // 
            this.tbpNetwork.Controls.Add(this.lblSearchMask);
            this.tbpNetwork.Controls.Add(this.ipbSearchMask);
            this.tbpNetwork.Location = new System.Drawing.Point(4, 22);
            this.tbpNetwork.Name = "tbpNetwork";
            this.tbpNetwork.Padding = new System.Windows.Forms.Padding(3);
            this.tbpNetwork.Size = new System.Drawing.Size(523, 262);
            this.tbpNetwork.TabIndex = 0;
            this.tbpNetwork.Text = "Network";
            this.tbpNetwork.UseVisualStyleBackColor = true;
            // 
            // lblSearchMask
            // 
            this.lblSearchMask.AutoSize = true;
            this.lblSearchMask.Location = new System.Drawing.Point(17, 26);
            this.lblSearchMask.Name = "lblSearchMask";
            this.lblSearchMask.Size = new System.Drawing.Size(70, 13);
            this.lblSearchMask.TabIndex = 1;
            this.lblSearchMask.Text = "SearchMask:";
            // 
            // ipbSearchMask
            // 
            this.ipbSearchMask.Location = new System.Drawing.Point(93, 24);
            this.ipbSearchMask.MaximumSize = new System.Drawing.Size(150, 20);
            this.ipbSearchMask.MinimumSize = new System.Drawing.Size(150, 20);
            this.ipbSearchMask.Name = "ipbSearchMask";
            this.ipbSearchMask.Size = new System.Drawing.Size(150, 20);
            this.ipbSearchMask.TabIndex = 0;
            this.ipbSearchMask.Value = System.Net.IPAddress.Any;
            // 
            // SettingsBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 341);
            this.Controls.Add(this.tbcSettings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "SettingsBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Settings";
            this.tbcSettings.ResumeLayout(false);
            this.tbpCommon.ResumeLayout(false);
            this.tbpCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinimumSearchTime)).EndInit();
            this.tbpNetwork.ResumeLayout(false);
            this.tbpNetwork.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tbcSettings;
        private System.Windows.Forms.TabPage tbpNetwork;
        private System.Windows.Forms.Label lblSearchMask;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.IPBox ipbSearchMask;
        private System.Windows.Forms.TabPage tbpCommon;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudMinimumSearchTime;
    }
}
