    namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
    {
        partial class Display
        {
            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.Label lblDValue02;
            private System.Windows.Forms.Label lblValue02;
            private System.Windows.Forms.Label lblDValue04;
            private System.Windows.Forms.Label lblValue04;
            private System.Windows.Forms.Label lblDValue01;
            private System.Windows.Forms.Label lblValue01;
            private System.Windows.Forms.Label lblDValue03;
            private System.Windows.Forms.Label lblValue03;

            protected override void Dispose(bool disposing)
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }

            #region Windows Forms Designer generated code

            private void InitializeComponent()
            {
                this.lblDValue02 = new System.Windows.Forms.Label();
                this.lblValue02 = new System.Windows.Forms.Label();
                this.lblDValue04 = new System.Windows.Forms.Label();
                this.lblValue04 = new System.Windows.Forms.Label();
                this.lblDValue01 = new System.Windows.Forms.Label();
                this.lblValue01 = new System.Windows.Forms.Label();
                this.lblDValue03 = new System.Windows.Forms.Label();
                this.lblValue03 = new System.Windows.Forms.Label();
                this.SuspendLayout();
                // 
                // lblDValue02
                // 
                this.lblDValue02.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
                this.lblDValue02.BackColor = System.Drawing.Color.Gainsboro;
                this.lblDValue02.ForeColor = System.Drawing.Color.Black;
                this.lblDValue02.Location = new System.Drawing.Point(4, 24);
                this.lblDValue02.Name = "lblDValue02";
                this.lblDValue02.Size = new System.Drawing.Size(110, 16);
                this.lblDValue02.TabIndex = 57;
                this.lblDValue02.Text = "Value02:";
                this.lblDValue02.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lblValue02
                // 
                this.lblValue02.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lblValue02.BackColor = System.Drawing.Color.White;
                this.lblValue02.Location = new System.Drawing.Point(117, 24);
                this.lblValue02.Name = "lblValue02";
                this.lblValue02.Size = new System.Drawing.Size(128, 16);
                this.lblValue02.TabIndex = 58;
                this.lblValue02.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lblDValue04
                // 
                this.lblDValue04.BackColor = System.Drawing.Color.Gainsboro;
                this.lblDValue04.ForeColor = System.Drawing.Color.Black;
                this.lblDValue04.Location = new System.Drawing.Point(4, 64);
                this.lblDValue04.Name = "lblDValue04";
                this.lblDValue04.Size = new System.Drawing.Size(110, 16);
                this.lblDValue04.TabIndex = 55;
                this.lblDValue04.Text = "Value04:";
                this.lblDValue04.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lblValue04
                // 
                this.lblValue04.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lblValue04.BackColor = System.Drawing.Color.White;
                this.lblValue04.Location = new System.Drawing.Point(117, 64);
                this.lblValue04.Name = "lblValue04";
                this.lblValue04.Size = new System.Drawing.Size(128, 16);
                this.lblValue04.TabIndex = 56;
                this.lblValue04.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lblDValue01
                // 
                this.lblDValue01.BackColor = System.Drawing.Color.Gainsboro;
                this.lblDValue01.ForeColor = System.Drawing.Color.Black;
                this.lblDValue01.Location = new System.Drawing.Point(4, 4);
                this.lblDValue01.Name = "lblDValue01";
                this.lblDValue01.Size = new System.Drawing.Size(110, 16);
                this.lblDValue01.TabIndex = 52;
                this.lblDValue01.Text = "Value01:";
                this.lblDValue01.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lblValue01
                // 
                this.lblValue01.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lblValue01.BackColor = System.Drawing.Color.White;
                this.lblValue01.Location = new System.Drawing.Point(117, 4);
                this.lblValue01.Name = "lblValue01";
                this.lblValue01.Size = new System.Drawing.Size(128, 16);
                this.lblValue01.TabIndex = 53;
                this.lblValue01.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lblDValue03
                // 
                this.lblDValue03.BackColor = System.Drawing.Color.Gainsboro;
                this.lblDValue03.ForeColor = System.Drawing.Color.Black;
                this.lblDValue03.Location = new System.Drawing.Point(4, 44);
                this.lblDValue03.Name = "lblDValue03";
                this.lblDValue03.Size = new System.Drawing.Size(110, 16);
                this.lblDValue03.TabIndex = 51;
                this.lblDValue03.Text = "Value03:";
                this.lblDValue03.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lblValue03
                // 
                this.lblValue03.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.lblValue03.BackColor = System.Drawing.Color.White;
                this.lblValue03.Location = new System.Drawing.Point(117, 44);
                this.lblValue03.Name = "lblValue03";
                this.lblValue03.Size = new System.Drawing.Size(128, 16);
                this.lblValue03.TabIndex = 54;
                this.lblValue03.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // Display
                // 
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
                this.BackColor = System.Drawing.Color.Gainsboro;
                this.Controls.Add(this.lblDValue02);
                this.Controls.Add(this.lblValue02);
                this.Controls.Add(this.lblDValue04);
                this.Controls.Add(this.lblValue04);
                this.Controls.Add(this.lblDValue01);
                this.Controls.Add(this.lblValue01);
                this.Controls.Add(this.lblDValue03);
                this.Controls.Add(this.lblValue03);
                this.DoubleBuffered = true;
                this.Margin = new System.Windows.Forms.Padding(4);
                this.Name = "Display";
                this.Size = new System.Drawing.Size(250, 85);
                this.ResumeLayout(false);
            }

            #endregion
        }
    }
