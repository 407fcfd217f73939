/*
 * Modal options dialog that edits the logging settings of an ApplConfiguration object in place.
 * Callers use a static Show overload, which builds the form, may select a start tab, shows it
 * modally if it has not been disposed, then disposes it and returns its DialogResult. The
 * constructor loads the settings into the controls through Initialize. OK writes them back and
 * returns OK, or Abort if writing throws; any other exit leaves the object unchanged and returns
 * Cancel.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell.Dialogs
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	#endregion

	/// <summary>
	/// Options dialog.
	/// </summary>
	public class frmOptions : System.Windows.Forms.Form
	{
		#region Private Member Variables

		/// <summary>
		/// Caller's configuration object, edited directly rather than through a copy; read by
		/// Initialize and written only by btnOK_Click.
		/// </summary>
		private ApplConfiguration m_ConfigurationData;
		#endregion

		#region Constructors

		private frmOptions()
		{
			InitializeComponent();
			// Default result, so every exit except a successful OK reports Cancel.
			this.DialogResult = DialogResult.Cancel;
			
			if ( this.DesignMode == false )
			{
				MessageBox.Show(this, "No data to show!", "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		private frmOptions(ApplConfiguration ConfigurationData)
		{
			InitializeComponent();
			this.DialogResult = DialogResult.Cancel;
			
			if ( this.DesignMode == false )
			{
				// A null argument shows the error instead of loading controls, so
				// m_ConfigurationData stays null.
				if ( ConfigurationData == null )
				{
					MessageBox.Show(this, "No data to show!", "Error", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					Close();
				}
				else			
				{
					m_ConfigurationData = ConfigurationData;
					Initialize();
				}
			}
		}
		#endregion;
		#region Public Methods

		public static DialogResult Show(IWin32Window owner, 
			ApplConfiguration ConfigurationData)
		{
			frmOptions dlg = new frmOptions(ConfigurationData);
			if ( dlg.IsDisposed == false )
			{
				dlg.ShowDialog(owner);
			}
			DialogResult dlgResult = dlg.DialogResult;
			dlg.Dispose();
			return dlgResult;
		}

		public static DialogResult Show(IWin32Window owner, 
			ApplConfiguration ConfigurationData, string StartTabName)
		{
			frmOptions dlg = new frmOptions(ConfigurationData);
			// ContainsKey matches the tab's Name (e.g. "tbpLogging"), not its caption "Logfile";
			// an unknown name falls back to the first tab.
			if ( dlg.tbcOptions.TabPages.ContainsKey(StartTabName) )
			{
				dlg.tbcOptions.SelectTab(StartTabName);
			}
			else if ( dlg.tbcOptions.TabCount > 0 )
			{
				dlg.tbcOptions.SelectTab(0);
			}
			if ( dlg.IsDisposed == false )
			{
				dlg.ShowDialog(owner);
			}
			DialogResult dlgResult = dlg.DialogResult;
			dlg.Dispose();
			return dlgResult;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Copies the settings into the controls; the event handlers then keep the enabled states
		/// in step with the checkboxes.
		/// </summary>
		private void Initialize()
		{
			if ( m_ConfigurationData == null )
				return;
			
			decimal tempNumberOfLines = 1;

			ckbShowRawData.Checked = m_ConfigurationData.ShowRawLogData;
			// Set directly because assigning an unchanged Checked value raises no CheckedChanged
			// event.
			grbDetailedView.Enabled = !m_ConfigurationData.ShowRawLogData;
			// Setting this to true raises ckbShowAll_CheckedChanged, which disables the line-count
			// box.
			ckbShowAll.Checked = m_ConfigurationData.ShowAllLogLines;
			ckbShowLastLine.Checked = m_ConfigurationData.ShowLastLogLine;
			
			
			tempNumberOfLines = Convert.ToDecimal(m_ConfigurationData.NumberOfLogLines);
			
			// Clamped because assigning a Value outside Minimum..Maximum throws; e.g. 0 becomes 1,
			// and 500 becomes 100 with the default Maximum.
			if ( tempNumberOfLines < 1 )
				tempNumberOfLines = 1;
			if ( tempNumberOfLines > nudNumberOfLines.Maximum )
				tempNumberOfLines = nudNumberOfLines.Maximum;
			
			nudNumberOfLines.Value = tempNumberOfLines;
		}
		#endregion
 
		#region Event Handlers

		private void ckbShowRawData_CheckedChanged(object sender, System.EventArgs e)
		{
			grbDetailedView.Enabled = !ckbShowRawData.Checked;
		}

		private void ckbShowAll_CheckedChanged(object sender, System.EventArgs e)
		{
			nudNumberOfLines.Enabled = !ckbShowAll.Checked;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			#region Standard Values
			// If one assignment throws, the fields assigned before it keep their new values while
			// the result is Abort.
			try
			{
				m_ConfigurationData.ShowRawLogData = ckbShowRawData.Checked;
				m_ConfigurationData.ShowAllLogLines = ckbShowAll.Checked;
				m_ConfigurationData.ShowLastLogLine = ckbShowLastLine.Checked;
				m_ConfigurationData.NumberOfLogLines = Convert.ToInt32(nudNumberOfLines.Value);

				this.DialogResult = DialogResult.OK;
			}
			catch ( Exception )
			{
				this.DialogResult = DialogResult.Abort;
			}
			#endregion
			// Ends ShowDialog; Show then reads the DialogResult set above.
			Close();
		}

		private void frmOptions_FormClosing(object sender, FormClosingEventArgs e)
		{
		}


		#endregion

		#region Cleanup
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer components container.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Forms Designer generated code

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabControl tbcOptions;
		private System.Windows.Forms.TabPage tbpLogging;
		private System.Windows.Forms.GroupBox grbDetailedView;
		private System.Windows.Forms.CheckBox ckbShowLastLine;
		private System.Windows.Forms.CheckBox ckbShowAll;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Only Minimum is set here, so Maximum keeps the control's default of 100.
		/// </summary>
		private System.Windows.Forms.NumericUpDown nudNumberOfLines;
		private System.Windows.Forms.CheckBox ckbShowRawData;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbcOptions = new System.Windows.Forms.TabControl();
            this.tbpLogging = new System.Windows.Forms.TabPage();
            this.ckbShowRawData = new System.Windows.Forms.CheckBox();
            this.grbDetailedView = new System.Windows.Forms.GroupBox();
            this.ckbShowLastLine = new System.Windows.Forms.CheckBox();
            this.ckbShowAll = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudNumberOfLines = new System.Windows.Forms.NumericUpDown();
            this.tbcOptions.SuspendLayout();
            this.tbpLogging.SuspendLayout();
            this.grbDetailedView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfLines)).BeginInit();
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
            // tbcOptions
            // 
            this.tbcOptions.Controls.Add(this.tbpLogging);
            this.tbcOptions.Location = new System.Drawing.Point(12, 12);
            this.tbcOptions.Name = "tbcOptions";
            this.tbcOptions.SelectedIndex = 0;
            this.tbcOptions.Size = new System.Drawing.Size(531, 288);
            this.tbcOptions.TabIndex = 2;
            // 
            // tbpLogging
            // 
            this.tbpLogging.Controls.Add(this.ckbShowRawData);
            this.tbpLogging.Controls.Add(this.grbDetailedView);
            this.tbpLogging.Location = new System.Drawing.Point(4, 22);
            this.tbpLogging.Name = "tbpLogging";
            this.tbpLogging.Padding = new System.Windows.Forms.Padding(3);
            this.tbpLogging.Size = new System.Drawing.Size(523, 262);
            this.tbpLogging.TabIndex = 0;
            this.tbpLogging.Text = "Logfile";
            this.tbpLogging.UseVisualStyleBackColor = true;
            // 
            // ckbShowRawData
            // 
            this.ckbShowRawData.AutoSize = true;
            this.ckbShowRawData.Location = new System.Drawing.Point(11, 23);
            this.ckbShowRawData.Name = "ckbShowRawData";
            this.ckbShowRawData.Size = new System.Drawing.Size(194, 17);
            this.ckbShowRawData.TabIndex = 5;
            this.ckbShowRawData.Text = "Log unfiltered ASCII communication";
            this.ckbShowRawData.UseVisualStyleBackColor = true;
            this.ckbShowRawData.CheckedChanged += new System.EventHandler(this.ckbShowRawData_CheckedChanged);
            // 
            // grbDetailedView
            // 
            this.grbDetailedView.Controls.Add(this.ckbShowLastLine);
            this.grbDetailedView.Controls.Add(this.ckbShowAll);
            this.grbDetailedView.Controls.Add(this.label1);
            this.grbDetailedView.Controls.Add(this.nudNumberOfLines);
            this.grbDetailedView.Enabled = false;
            this.grbDetailedView.Location = new System.Drawing.Point(11, 54);
            this.grbDetailedView.Name = "grbDetailedView";
            this.grbDetailedView.Size = new System.Drawing.Size(310, 136);
            this.grbDetailedView.TabIndex = 1;
            this.grbDetailedView.TabStop = false;
            this.grbDetailedView.Text = "Detailed View";
            // 
            // ckbShowLastLine
            // 
            this.ckbShowLastLine.AutoSize = true;
            this.ckbShowLastLine.Location = new System.Drawing.Point(9, 58);
            this.ckbShowLastLine.Name = "ckbShowLastLine";
            this.ckbShowLastLine.Size = new System.Drawing.Size(91, 17);
            this.ckbShowLastLine.TabIndex = 3;
            this.ckbShowLastLine.Text = "Show last line";
            this.ckbShowLastLine.UseVisualStyleBackColor = true;
            // 
            // ckbShowAll
            // 
            this.ckbShowAll.AutoSize = true;
            this.ckbShowAll.Location = new System.Drawing.Point(223, 26);
            this.ckbShowAll.Name = "ckbShowAll";
            this.ckbShowAll.Size = new System.Drawing.Size(66, 17);
            this.ckbShowAll.TabIndex = 2;
            this.ckbShowAll.Text = "Show all";
            this.ckbShowAll.UseVisualStyleBackColor = true;
            this.ckbShowAll.CheckedChanged += new System.EventHandler(this.ckbShowAll_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Number of lines:";
            // 
            // nudNumberOfLines
            // 
            this.nudNumberOfLines.Location = new System.Drawing.Point(115, 24);
            this.nudNumberOfLines.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumberOfLines.Name = "nudNumberOfLines";
            this.nudNumberOfLines.Size = new System.Drawing.Size(51, 20);
            this.nudNumberOfLines.TabIndex = 0;
            this.nudNumberOfLines.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // frmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 341);
            this.Controls.Add(this.tbcOptions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "frmOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOptions_FormClosing);
            this.tbcOptions.ResumeLayout(false);
            this.tbpLogging.ResumeLayout(false);
            this.tbpLogging.PerformLayout();
            this.grbDetailedView.ResumeLayout(false);
            this.grbDetailedView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfLines)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion Windows Forms Designer generated code
	}
}
