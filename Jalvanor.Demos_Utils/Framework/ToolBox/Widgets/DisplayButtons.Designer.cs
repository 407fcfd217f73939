    namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
    {
        partial class DisplayButtons
        {
            private System.ComponentModel.IContainer components = null;
            private System.Windows.Forms.Label lblValue02;
            private System.Windows.Forms.Label lblValue04;
            private System.Windows.Forms.Label lblValue01;
            private System.Windows.Forms.Label lblValue03;
            private System.Windows.Forms.Button btnDValue01;
            private System.Windows.Forms.Button btnDValue02;
            private System.Windows.Forms.Button btnDValue03;
            private System.Windows.Forms.Button btnDValue04;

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
                this.lblValue02 = new System.Windows.Forms.Label();
                this.lblValue04 = new System.Windows.Forms.Label();
                this.lblValue01 = new System.Windows.Forms.Label();
                this.lblValue03 = new System.Windows.Forms.Label();
                this.btnDValue01 = new System.Windows.Forms.Button();
                this.btnDValue02 = new System.Windows.Forms.Button();
                this.btnDValue03 = new System.Windows.Forms.Button();
                this.btnDValue04 = new System.Windows.Forms.Button();
                this.SuspendLayout();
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
                // btnDValue01
                // 
                this.btnDValue01.Enabled = false;
                this.btnDValue01.FlatAppearance.BorderSize = 0;
                this.btnDValue01.Location = new System.Drawing.Point(4, 2);
                this.btnDValue01.Name = "btnDValue01";
                this.btnDValue01.Size = new System.Drawing.Size(110, 20);
                this.btnDValue01.TabIndex = 59;
                this.btnDValue01.Text = "Value01:";
                this.btnDValue01.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.btnDValue01.UseVisualStyleBackColor = true;
                this.btnDValue01.Click += new System.EventHandler(this.btnDValue01_Click);
                // 
                // btnDValue02
                // 
                this.btnDValue02.FlatAppearance.BorderSize = 0;
                this.btnDValue02.Location = new System.Drawing.Point(4, 22);
                this.btnDValue02.Name = "btnDValue02";
                this.btnDValue02.Size = new System.Drawing.Size(110, 20);
                this.btnDValue02.TabIndex = 60;
                this.btnDValue02.Text = "Value02:";
                this.btnDValue02.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.btnDValue02.UseVisualStyleBackColor = true;
                this.btnDValue02.Click += new System.EventHandler(this.btnDValue02_Click);
                // 
                // btnDValue03
                // 
                this.btnDValue03.FlatAppearance.BorderSize = 0;
                this.btnDValue03.Location = new System.Drawing.Point(4, 42);
                this.btnDValue03.Name = "btnDValue03";
                this.btnDValue03.Size = new System.Drawing.Size(110, 20);
                this.btnDValue03.TabIndex = 61;
                this.btnDValue03.Text = "Value03:";
                this.btnDValue03.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.btnDValue03.UseVisualStyleBackColor = true;
                this.btnDValue03.Click += new System.EventHandler(this.btnDValue03_Click);
                // 
                // btnDValue04
                // 
                this.btnDValue04.FlatAppearance.BorderSize = 0;
                this.btnDValue04.Location = new System.Drawing.Point(4, 62);
                this.btnDValue04.Name = "btnDValue04";
                this.btnDValue04.Size = new System.Drawing.Size(110, 20);
                this.btnDValue04.TabIndex = 62;
                this.btnDValue04.Text = "Value04:";
                this.btnDValue04.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.btnDValue04.UseVisualStyleBackColor = true;
                this.btnDValue04.Click += new System.EventHandler(this.btnDValue04_Click);
                // 
                // DisplayButtons
                // 
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
                this.BackColor = System.Drawing.Color.Gainsboro;
                this.Controls.Add(this.btnDValue04);
                this.Controls.Add(this.btnDValue03);
                this.Controls.Add(this.btnDValue02);
                this.Controls.Add(this.btnDValue01);
                this.Controls.Add(this.lblValue02);
                this.Controls.Add(this.lblValue04);
                this.Controls.Add(this.lblValue01);
                this.Controls.Add(this.lblValue03);
                this.DoubleBuffered = true;
                this.Margin = new System.Windows.Forms.Padding(4);
                this.Name = "DisplayButtons";
                this.Size = new System.Drawing.Size(250, 85);
                this.ResumeLayout(false);
            }

            #endregion
        }
    }
