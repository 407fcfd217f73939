namespace Jalvanor.Demos_Utils.Framework.Shell
{
    partial class ShellControlTabLayout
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
            this.pnlTopSpacer = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tbpMain = new System.Windows.Forms.TabPage();
            this.tbcDisplay = new System.Windows.Forms.TabControl();
            this.tbpGeneral = new System.Windows.Forms.TabPage();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.tabControl.SuspendLayout();
            this.tbcDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTopSpacer
            // 
            this.pnlTopSpacer.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlTopSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopSpacer.Location = new System.Drawing.Point(0, 30);
            this.pnlTopSpacer.Name = "pnlTopSpacer";
            this.pnlTopSpacer.Size = new System.Drawing.Size(1014, 16);
            this.pnlTopSpacer.TabIndex = 45;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Orange;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(0, 560);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(1014, 16);
            this.lblStatus.TabIndex = 46;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tbpMain);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 46);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1014, 514);
            this.tabControl.TabIndex = 47;
            // 
            // tbpMain
            // 
            this.tbpMain.Location = new System.Drawing.Point(4, 22);
            this.tbpMain.Name = "tbpMain";
            this.tbpMain.Size = new System.Drawing.Size(1006, 488);
            this.tbpMain.TabIndex = 0;
            this.tbpMain.Text = "Chart";
            // 
            // tbcDisplay
            // 
            this.tbcDisplay.Controls.Add(this.tbpGeneral);
            this.tbcDisplay.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbcDisplay.Location = new System.Drawing.Point(0, 576);
            this.tbcDisplay.Margin = new System.Windows.Forms.Padding(0);
            this.tbcDisplay.Name = "tbcDisplay";
            this.tbcDisplay.SelectedIndex = 0;
            this.tbcDisplay.Size = new System.Drawing.Size(1014, 110);
            this.tbcDisplay.TabIndex = 48;
            // 
            // tbpGeneral
            // 
            this.tbpGeneral.BackColor = System.Drawing.Color.Gainsboro;
            this.tbpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tbpGeneral.Name = "tbpGeneral";
            this.tbpGeneral.Size = new System.Drawing.Size(1006, 84);
            this.tbpGeneral.TabIndex = 0;
            this.tbpGeneral.Text = "General";
            // 
            // pnlMenu
            // 
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMenu.Location = new System.Drawing.Point(0, 0);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(1014, 30);
            this.pnlMenu.TabIndex = 49;
            // 
            // ShellControlTabLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pnlTopSpacer);
            this.Controls.Add(this.pnlMenu);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.tbcDisplay);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(1014, 518);
            this.Name = "ShellControlTabLayout";
            this.Size = new System.Drawing.Size(1014, 686);
            this.tabControl.ResumeLayout(false);
            this.tbcDisplay.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.TabControl tabControl;
        public System.Windows.Forms.TabPage tbpMain;
        public System.Windows.Forms.TabControl tbcDisplay;
        public System.Windows.Forms.TabPage tbpGeneral;
        public System.Windows.Forms.Panel pnlMenu;
        private System.Windows.Forms.Label lblStatus;
        public System.Windows.Forms.Panel pnlTopSpacer;




    }
}
