namespace Jalvanor.Demos_Utils.Framework.Communication.Widgets
{
    partial class SelftestMsgBox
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelftestMsgBox));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnIgnore = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.imlSymbols = new System.Windows.Forms.ImageList(this.components);
            this.lsvDetails = new System.Windows.Forms.ListView();
            this.grbInfo = new System.Windows.Forms.GroupBox();
            this.grbInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(407, 339);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnIgnore
            // 
            this.btnIgnore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnIgnore.Location = new System.Drawing.Point(326, 339);
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Size = new System.Drawing.Size(75, 23);
            this.btnIgnore.TabIndex = 3;
            this.btnIgnore.Text = "Ignore";
            this.btnIgnore.UseVisualStyleBackColor = true;
            this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCopy.Location = new System.Drawing.Point(12, 339);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.TabIndex = 1;
            this.btnCopy.Text = "&Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMsg.Location = new System.Drawing.Point(3, 16);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Padding = new System.Windows.Forms.Padding(2, 2, 5, 5);
            this.lblMsg.Size = new System.Drawing.Size(467, 49);
            this.lblMsg.TabIndex = 5;
            this.lblMsg.Text = "Press 'Ignore' to  continue or 'Cancel' to close communication.\r\nWith 'Copy' you can copy the details to the clipboard.";
            // 
            // imlSymbols
            // 
            this.imlSymbols.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSymbols.ImageStream")));
            this.imlSymbols.TransparentColor = System.Drawing.Color.Transparent;
            this.imlSymbols.Images.SetKeyName(0, "Failed.png");
            this.imlSymbols.Images.SetKeyName(1, "OK.png");
            // 
            // lsvDetails
            // 
            this.lsvDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvDetails.CausesValidation = false;
            this.lsvDetails.FullRowSelect = true;
            this.lsvDetails.GridLines = true;
            this.lsvDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvDetails.HideSelection = false;
            this.lsvDetails.Location = new System.Drawing.Point(9, 86);
            this.lsvDetails.Name = "lsvDetails";
            this.lsvDetails.OwnerDraw = true;
            this.lsvDetails.ShowGroups = false;
            this.lsvDetails.Size = new System.Drawing.Size(473, 228);
            this.lsvDetails.TabIndex = 0;
            this.lsvDetails.UseCompatibleStateImageBehavior = false;
            this.lsvDetails.View = System.Windows.Forms.View.Details;
            this.lsvDetails.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lsvDetails_DrawColumnHeader);
            this.lsvDetails.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lsvDetails_MouseMove);
            this.lsvDetails.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lsvDetails_DrawSubItem);
            // 
            // grbInfo
            // 
            this.grbInfo.Controls.Add(this.lblMsg);
            this.grbInfo.Location = new System.Drawing.Point(9, 12);
            this.grbInfo.Name = "grbInfo";
            this.grbInfo.Size = new System.Drawing.Size(473, 68);
            this.grbInfo.TabIndex = 7;
            this.grbInfo.TabStop = false;
            this.grbInfo.Text = "Info";
            // 
            // SelftestMsgBox
            // 
            this.AcceptButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(494, 374);
            this.Controls.Add(this.grbInfo);
            this.Controls.Add(this.lsvDetails);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnIgnore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelftestMsgBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Selftest Diagnosis  Details";
            this.grbInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnIgnore;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.ImageList imlSymbols;
        private System.Windows.Forms.ListView lsvDetails;
        private System.Windows.Forms.GroupBox grbInfo;
    }
}
