/*
 * Lets the user pick or type the name of a serial port in a modal dialog. The static Show builds
 * the form with the last used name, runs it modally, copies the outcome into a Result and disposes
 * the form, so callers only ever see the Result. The port name is returned even when the dialog
 * was cancelled, so callers must check DialogResult first.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell.Dialogs
{
	#region Using directives

	using System;
	using System.IO.Ports;
	using System.Windows.Forms;

	#endregion

	/// <summary>
	/// Dialog to select the serial port the device is connected to.
	/// </summary>
	public class SerialPortOptions : System.Windows.Forms.Form
	{
		#region Result

		/// <summary>
		/// Outcome of the dialog.
		/// </summary>
		public class Result
		{
			private DialogResult m_DialogResult = DialogResult.Cancel;
			private string m_SelectedPortName = string.Empty;

			/// <summary>
			/// Creates the outcome of the dialog.
			/// </summary>
			public Result(DialogResult DialogResult, string SelectedPortName)
			{
				m_DialogResult = DialogResult;
				m_SelectedPortName = SelectedPortName;
			}

			/// <summary>
			/// Gets how the dialog was closed.
			/// </summary>
			public DialogResult DialogResult
			{
				get { return m_DialogResult; }
			}

			/// <summary>
			/// Gets the name of the selected (or typed) port.
			/// </summary>
			public string SelectedPortName
			{
				get { return m_SelectedPortName; }
			}
		}

		#endregion

		#region Constructors

		private SerialPortOptions(string LastPortName)
		{
			InitializeComponent();
			// Preset to Cancel so that any way of closing other than the OK button reports Cancel.
			this.DialogResult = DialogResult.Cancel;

			foreach (string portName in SerialPort.GetPortNames())
			{
				cbxPortName.Items.Add(portName);
			}
			// A last port that the system no longer lists is still added, because setting
			// SelectedItem below only takes effect for an item that is in the list.
			if (!string.IsNullOrEmpty(LastPortName) && !cbxPortName.Items.Contains(LastPortName))
			{
				cbxPortName.Items.Add(LastPortName);
			}
			if (!string.IsNullOrEmpty(LastPortName))
			{
				cbxPortName.SelectedItem = LastPortName;
			}
			else if (cbxPortName.Items.Count > 0)
			{
				cbxPortName.SelectedIndex = 0;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="owner">Owner window.</param>
		/// <param name="LastPortName">The port used last time; preselected.</param>
		public static Result Show(IWin32Window owner, string LastPortName)
		{
			SerialPortOptions dlg = new SerialPortOptions(LastPortName);
			dlg.ShowDialog(owner);
			// Read before Dispose. Text is used rather than SelectedItem so a typed name that is
			// not in the list also counts; it is trimmed, so " COM3 " becomes "COM3".
			Result result = new Result(dlg.DialogResult, dlg.cbxPortName.Text.Trim());
			dlg.Dispose();
			return result;
		}
		#endregion

		#region Event Handlers

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region Windows Forms Designer generated code

		private System.Windows.Forms.Label lblPortName;
		private System.Windows.Forms.ComboBox cbxPortName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Enter and Escape run the OK and Cancel handlers through AcceptButton and CancelButton.
		/// The combo box uses DropDown style, so a name can be typed as well as picked.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblPortName = new System.Windows.Forms.Label();
			this.cbxPortName = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPortName
			// 
			this.lblPortName.AutoSize = true;
			this.lblPortName.Location = new System.Drawing.Point(12, 15);
			this.lblPortName.Name = "lblPortName";
			this.lblPortName.Text = "Serial port:";
			// 
			// cbxPortName
			// 
			this.cbxPortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.cbxPortName.Location = new System.Drawing.Point(90, 12);
			this.cbxPortName.Name = "cbxPortName";
			this.cbxPortName.Size = new System.Drawing.Size(160, 21);
			this.cbxPortName.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(94, 48);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(175, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SerialPortOptions
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 83);
			this.Controls.Add(this.lblPortName);
			this.Controls.Add(this.cbxPortName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SerialPortOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connect serial";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Forms Designer generated code
	}
}
