namespace Jalvanor.Demos.SpectrumMultiView
{
	partial class uiSetFminFmax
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
			this.lblFmin = new System.Windows.Forms.Label();
			this.fiFmin = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrequencyInput();
			this.lblFmax = new System.Windows.Forms.Label();
			this.fiFmax = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrequencyInput();
			this.SuspendLayout();
			// 
			// lblFmin
			// 
			this.lblFmin.AutoSize = true;
			this.lblFmin.Location = new System.Drawing.Point(3, 18);
			this.lblFmin.Name = "lblFmin";
			this.lblFmin.Size = new System.Drawing.Size(80, 13);
			this.lblFmin.TabIndex = 0;
			this.lblFmin.Text = "Start frequency";
			// 
			// fiFmin
			// 
			this.fiFmin.Location = new System.Drawing.Point(100, 15);
			this.fiFmin.Name = "fiFmin";
			this.fiFmin.Size = new System.Drawing.Size(227, 21);
			this.fiFmin.TabIndex = 1;
			this.fiFmin.Value = 0;
			this.fiFmin.EnterKeyPressed += new System.EventHandler(this.fiFrequency_EnterKeyPressed);
			// 
			// lblFmax
			// 
			this.lblFmax.AutoSize = true;
			this.lblFmax.Location = new System.Drawing.Point(3, 50);
			this.lblFmax.Name = "lblFmax";
			this.lblFmax.Size = new System.Drawing.Size(80, 13);
			this.lblFmax.TabIndex = 2;
			this.lblFmax.Text = "Stop frequency";
			// 
			// fiFmax
			// 
			this.fiFmax.Location = new System.Drawing.Point(100, 47);
			this.fiFmax.Name = "fiFmax";
			this.fiFmax.Size = new System.Drawing.Size(227, 21);
			this.fiFmax.TabIndex = 3;
			this.fiFmax.Value = 0;
			this.fiFmax.EnterKeyPressed += new System.EventHandler(this.fiFrequency_EnterKeyPressed);
			// 
			// uiSetFminFmax
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.fiFmax);
			this.Controls.Add(this.lblFmax);
			this.Controls.Add(this.fiFmin);
			this.Controls.Add(this.lblFmin);
			this.Name = "uiSetFminFmax";
			this.Size = new System.Drawing.Size(338, 128);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblFmin;
		private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrequencyInput fiFmin;
		private System.Windows.Forms.Label lblFmax;
		private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.FrequencyInput fiFmax;

	}
}
