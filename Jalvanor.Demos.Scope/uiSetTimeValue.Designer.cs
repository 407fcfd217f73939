namespace Jalvanor.Demos.Scope
{
	partial class uiSetTimeValue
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
			this.lblTime = new System.Windows.Forms.Label();
			this.tviTime = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.TimeValueInput();
			this.SuspendLayout();
			// 
			// lblTime
			// 
			this.lblTime.AutoSize = true;
			this.lblTime.Location = new System.Drawing.Point(3, 18);
			this.lblTime.Name = "lblTime";
			this.lblTime.Size = new System.Drawing.Size(91, 13);
			this.lblTime.TabIndex = 2;
			this.lblTime.Text = "Center Frequency";
			// 
			// tviTime
			// 
			this.tviTime.Location = new System.Drawing.Point(100, 15);
			this.tviTime.Name = "tviTime";
			this.tviTime.Size = new System.Drawing.Size(227, 21);
			this.tviTime.TabIndex = 3;
			this.tviTime.Value = 0;
			this.tviTime.EnterKeyPressed += new System.EventHandler(this.tviTime_EnterKeyPressed);
			// 
			// uiSetTimeValue
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tviTime);
			this.Controls.Add(this.lblTime);
			this.Name = "uiSetTimeValue";
			this.Size = new System.Drawing.Size(338, 128);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblTime;
		private Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.TimeValueInput tviTime;

	}
}
