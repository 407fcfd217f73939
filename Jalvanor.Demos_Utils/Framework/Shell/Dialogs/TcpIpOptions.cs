/*
 * Asks for the device's IP address and TCP port in a modal dialog. The static Show builds the form
 * from the last used values, runs it modally, copies the outcome into a Result and then disposes
 * the form. The port field only takes 1 to 65535, and OK will not close the dialog while the
 * address box's Value is null.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell.Dialogs
{
	#region Using directives

	using System;
	using System.Net;
	using System.Windows.Forms;
	using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

	#endregion

	/// <summary>
	/// Dialog to enter the IP address and port of the device.
	/// </summary>
	public class TcpIpOptions : System.Windows.Forms.Form
	{
		#region Result

		/// <summary>
		/// Outcome of the dialog.
		/// </summary>
		public class Result
		{
			private DialogResult m_DialogResult = DialogResult.Cancel;
			private IPAddress m_SelectedIP;
			private int m_SelectedPort;

			/// <summary>
			/// Creates the outcome of the dialog.
			/// </summary>
			public Result(DialogResult DialogResult, IPAddress SelectedIP, int SelectedPort)
			{
				m_DialogResult = DialogResult;
				m_SelectedIP = SelectedIP;
				m_SelectedPort = SelectedPort;
			}

			/// <summary>
			/// Gets how the dialog was closed.
			/// </summary>
			public DialogResult DialogResult
			{
				get { return m_DialogResult; }
			}

			/// <summary>
			/// Gets the entered IP address.
			/// </summary>
			public IPAddress SelectedIP
			{
				get { return m_SelectedIP; }
			}

			/// <summary>
			/// Gets the entered TCP port.
			/// </summary>
			public int SelectedPort
			{
				get { return m_SelectedPort; }
			}
		}

		#endregion

		#region Constructors

		private TcpIpOptions(IPAddress LastIp, int LastPort)
		{
			InitializeComponent();
			this.DialogResult = DialogResult.Cancel;
			ipbAddress.Value = LastIp;
			// Clamps the last port into the field's range, because a NumericUpDown throws
			// ArgumentOutOfRangeException when its Value is set outside Minimum..Maximum. For
			// example, 0 becomes 1 and 70000 becomes 65535.
			nudPort.Value = Math.Max(nudPort.Minimum, Math.Min(nudPort.Maximum, LastPort));
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="owner">Owner window.</param>
		/// <param name="LastIp">The address used last time.</param>
		/// <param name="LastPort">The port used last time.</param>
		public static Result Show(IWin32Window owner, IPAddress LastIp, int LastPort)
		{
			TcpIpOptions dlg = new TcpIpOptions(LastIp, LastPort);
			dlg.ShowDialog(owner);
			// Read before Dispose. On Cancel the address may be null and the port is whatever the
			// field shows, so callers check DialogResult first. Because the field is limited to
			// 1..65535, Convert.ToInt32 cannot overflow here.
			Result result = new Result(dlg.DialogResult, dlg.ipbAddress.Value, Convert.ToInt32(dlg.nudPort.Value));
			dlg.Dispose();
			return result;
		}
		#endregion

		#region Event Handlers

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Enter also arrives here through AcceptButton. When the check fails, the message is
			// shown and the dialog stays open with DialogResult still Cancel.
			if (ipbAddress.Value == null)
			{
				MessageBox.Show(this, "Please enter a valid IP address.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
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

		private System.Windows.Forms.Label lblAddress;
		private IPBox ipbAddress;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.NumericUpDown nudPort;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// The port range is set before the default of 55555, and BeginInit and EndInit wrap these
		/// settings so the field checks the value only once initialization ends.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblAddress = new System.Windows.Forms.Label();
			this.ipbAddress = new IPBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.nudPort = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
			this.SuspendLayout();
			// 
			// lblAddress
			// 
			this.lblAddress.AutoSize = true;
			this.lblAddress.Location = new System.Drawing.Point(12, 15);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Text = "IP address:";
			// 
			// ipbAddress
			// 
			this.ipbAddress.Location = new System.Drawing.Point(90, 12);
			this.ipbAddress.Name = "ipbAddress";
			this.ipbAddress.Size = new System.Drawing.Size(160, 20);
			this.ipbAddress.TabIndex = 0;
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(12, 43);
			this.lblPort.Name = "lblPort";
			this.lblPort.Text = "Port:";
			// 
			// nudPort
			// 
			this.nudPort.Location = new System.Drawing.Point(90, 40);
			this.nudPort.Maximum = new decimal(65535);
			this.nudPort.Minimum = new decimal(1);
			this.nudPort.Name = "nudPort";
			this.nudPort.Size = new System.Drawing.Size(80, 20);
			this.nudPort.TabIndex = 1;
			this.nudPort.Value = new decimal(55555);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(94, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(175, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// TcpIpOptions
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 111);
			this.Controls.Add(this.lblAddress);
			this.Controls.Add(this.ipbAddress);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.nudPort);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TcpIpOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connect TCP/IP";
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Forms Designer generated code
	}
}
