namespace Jalvanor.Demos.Scope
{
	partial class uiSetFrequency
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
