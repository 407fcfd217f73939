/*
 * Hosts a pluggable main control in a window with File, Communication and Extras menus and a
 * status bar, and sends connection requests from menus or command-line arguments to one
 * CommunicationManager, whose ConnectionStateChanged event updates the status bar and menus after
 * each attempt. The constructor wires the control to the shell and the manager, then loads a
 * per-application XML file from the shell assembly's folder; closing the form writes that file
 * back. Two configuration objects are kept in step: the application configuration, saved
 * automatically, and the user configuration, loaded and saved through file dialogs, with each
 * setter copying connection and log settings across. Closing works as a small state machine: a
 * busy manager defers the close through m_PendingFormClosing until ClosePending is called, and an
 * open connection is disconnected first, with m_MustCloseForm telling the NotConnected state
 * handler to finish the close.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Net;
	using System.Windows.Forms;
	using System.Xml;
	using System.Reflection;
	using Jalvanor.Demos_Utils.Framework.Communication;
	using Jalvanor.Demos_Utils.Framework.Communication.Commands;
	using Jalvanor.Demos_Utils.Framework.ToolBox;
	using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
	using Jalvanor.Demos_Utils.Framework.Shell.Dialogs;

	/// <summary>
	/// Shell form that hosts the main control and manages the device connection.
	/// </summary>
	public partial class MainGUI : System.Windows.Forms.Form
	{
		#region Fields (19) 

		/// <summary>
		/// Starts true, so setting IsSizeable to true returns early and leaves the designer's
		/// border style alone; only a change to false alters the frame.
		/// </summary>
		private bool m_IsSizeable = true;
		private Communication.CommunicationManager m_CommManager;
		/// <summary>
		/// Set when a close was deferred because the manager was busy. While it is set, another
		/// close attempt asks the user to wait or close anyway instead of deferring again;
		/// ClosePending clears it.
		/// </summary>
		private bool m_PendingFormClosing;
		/// <summary>
		/// Set when closing started a disconnect. The NotConnected branch of
		/// m_CommManager_ConnectionStateChanged clears it and calls Close again to finish the
		/// close.
		/// </summary>
		private bool m_MustCloseForm;
		private bool m_Fullscreen;
		/// <summary>
		/// May be null; the uses below check for null before touching it.
		/// </summary>
		private IShellControlBase m_MainControl;
		/// <summary>
		/// Saved to and loaded from the ".confxml" file; its setter pushes log settings to the
		/// manager and copies settings into the user configuration.
		/// </summary>
		private ApplConfiguration m_ShellApplConfiguration;
		/// <summary>
		/// Loaded and saved through the File menu's configuration items; its setter copies its
		/// settings back into the application configuration.
		/// </summary>
		private UserConfiguration m_ShellUserConfiguration;
		/// <summary>
		/// Only the four-argument constructor assigns this; with the three-argument constructor it
		/// stays null and MainGUI_Load connects nothing.
		/// </summary>
		private string[] ProgramArgs;

		#endregion Fields 

		#region Constructors (2) 

		/// <summary>
		/// Chains to the main constructor first, so ProgramArgs is set after the configuration has
		/// loaded but before the Load event, where MainGUI_Load reads it.
		/// </summary>
		public MainGUI(string[] ProgramArgs, IShellControlBase ontrol, bool TopMost, bool InterceptUnhandledExceptions)
			: this(ontrol, TopMost, InterceptUnhandledExceptions)
		{
			this.ProgramArgs = ProgramArgs;
		}

		/// <summary>
		/// Application domain whose UnhandledException event is hooked when the constructor is
		/// asked to intercept exceptions.
		/// </summary>
		private AppDomain currentDomain = AppDomain.CurrentDomain;

		/// <summary>
		/// Order matters: InitializeComponent creates the menu and status controls that everything
		/// below resizes or edits, and the manager must exist before the configuration is loaded.
		/// </summary>
		public MainGUI(IShellControlBase MainControl, bool TopMost, bool InterceptUnhandledExceptions)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Created before LoadApplConfiguration so that UpdateShellApplConfiguration, called
			// through the ShellApplConfiguration setter, can push log settings into it.
			m_CommManager = new CommunicationManager();

			//
			// Force Toolstrip Control to KeyUp/KeyDown/KeyPress Events
			//
			KeyPreview = true;

			if (!DesignMode)
			{
				this.TopMost = TopMost;

				// Assigned before SetTitle, because SetTitle reads ClientVersion, which in turn
				// reads m_MainControl; otherwise the title would carry an empty version.
				m_MainControl = MainControl;
				if (m_MainControl != null)
				{
					SetTitle(MainControl);
					// Subscribed before any connect call can happen, so the first state change
					// already reaches the status bar.
					m_CommManager.ConnectionStateChanged +=
						new ConnectionStateChangedEventHandler(m_CommManager_ConnectionStateChanged);
					m_CommManager.RemoteOnDemand = m_MainControl.RemoteOnDemand;

					// assign main form reference
					//
					m_MainControl.Shell = this;
					// The control receives the same manager instance the shell uses, so both see
					// one connection.
					m_MainControl.CommunicationManager = m_CommManager;
					// Window size adds room for the menu, the status strip and the frame. For
					// example, a control of 800 by 600 with a 24-pixel menu and a 22-pixel status
					// strip gives 810 by 676.
					Size = new System.Drawing.Size(m_MainControl.Size.Width + 10, m_MainControl.Size.Height + menuStrip.Height + statusStrip.Height + 30);
					MinimumSize = new System.Drawing.Size(m_MainControl.MinimumSize.Width + 10, m_MainControl.MinimumSize.Height + menuStrip.Height + statusStrip.Height + 30);
					panelControl.BackColor = m_MainControl.ShellBackColor;
					// The cast needs the control to derive from Control; otherwise it throws an
					// InvalidCastException here.
					panelControl.Controls.Add((Control)m_MainControl);
					m_MainControl.Dock = DockStyle.Fill;
					// Copies the control's preference; a false value switches the form to a fixed
					// frame without a maximize box.
					IsSizeable = m_MainControl.IsSizeable;

					// Communication menue
					//
					InitializeCommunicationMenue();

					// Config file menu items
					//
					if (m_MainControl.UserConfigurationDataType != null)
					{
						// A non-null user data type marks the control as supporting user
						// configuration files, so the Load and Save configuration items are shown
						// and its current user data is reset.
						ShowConfigFileItems = true;

						// Reset custom configuration
						//
						m_MainControl.UserConfigurationData = null;
					}
					else
					{
						ShowConfigFileItems = false;
					}

					// Sets ShellApplConfiguration on every path that does not throw; the setter in
					// turn creates a user configuration if none exists yet.
					LoadApplConfiguration();
				}
				else
				{
					// With no control there is no client name to build a file path from, so a
					// default configuration from Initialize is used instead.
					ShellApplConfiguration = null;
				}

				// Replaces any existing user configuration with a fresh one that copies only the
				// four log settings from the application configuration; the last IP, TCP port and
				// serial port stay at their Initialize values.
				ShellUserConfiguration = null;

				// Intercept unhandled exceptions
				//
				if (InterceptUnhandledExceptions)
				{
					// Both handlers are attached only when the caller asks for them: this one for
					// exceptions from any thread, the next for exceptions on the UI thread.
					currentDomain.UnhandledException += new UnhandledExceptionEventHandler(currentDomain_UnhandledException);
					Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
				}
			}
		}

		#endregion Constructors 

		#region Properties (9) 

		/// <summary>
		/// Indicates whether showing the form in fullscreen mode or not.
		/// 
		/// The Fullscreen mode can be leaved by pressing the escape key.
		/// 
		/// If the Main Control supports Fullscreen ( see IShellControlBase.AllowFullscreen ) 
		/// the IShellControlBase.OnFullscreenChanged method will be invoked. 
		/// </summary>
		public bool Fullscreen
		{
			get
			{
				return m_Fullscreen;
			}
			set
			{
				// When the control forbids fullscreen, the requested value is ignored. If the form
				// is currently fullscreen, the menu, status strip and frame come back, but
				// OnFullscreenChanged is not called.
				if ((m_MainControl != null) && (m_MainControl.AllowFullscreen == false))
				{
					// Fullscreen not supported for main control
					//
					if (m_Fullscreen)
					{
						// Leave fullscreen
						//
						menuStrip.Visible = true;
						statusStrip.Visible = true;
						FormBorderStyle = FormBorderStyle.Sizable;
						m_Fullscreen = false;
					}

					return;
				}

				// Returning on an unchanged value keeps the info box and OnFullscreenChanged from
				// repeating, for example when Esc is pressed while the window is already normal.
				if (m_Fullscreen == value)
				{
					return;
				}

				m_Fullscreen = value;

				if (m_Fullscreen)
				{
					menuStrip.Visible = false;
					statusStrip.Visible = false;
					// Removing the border before maximizing lets the maximized window cover the
					// whole screen without a title bar.
					FormBorderStyle = FormBorderStyle.None;
					WindowState = FormWindowState.Maximized;
					MessageBox.Show(this,
						"Press the escape key (Esc) on your PC-Keyboard, to leave fullscreen mode.",
						"Fullscreen Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					menuStrip.Visible = true;
					statusStrip.Visible = true;
					FormBorderStyle = FormBorderStyle.Sizable;
				}

				if (m_MainControl != null)
				{
					// Called after the bars and frame have changed, so the control sees the final
					// layout.
					m_MainControl.OnFullscreenChanged(m_Fullscreen);
				}
			}
		}

		/// <summary>
		/// If the Main Control supports config-files, the Load/Save configuration
		/// menu items will be shown.
		/// </summary>
		private bool ShowConfigFileItems
		{
			set
			{
				// Write-only: toggles the separator and both configuration items together.
				tsmiConfigFileSeparator.Visible = value;
				tsmiLoadConfiguration.Visible = value;
				tsmiSaveConfiguration.Visible = value;
			}
		}

		/// <summary>
		/// Gets the version of this assembly
		/// </summary>
		public string Version
		{
			get
			{
				// Reads the version of the assembly that declares this form's runtime type and
				// formats it through JalvanorVersion.
				Version ver = GetType().Assembly.GetName().Version;
				return new Jalvanor.Demos_Utils.Framework.DataTypes.JalvanorVersion(ver).ToString();
			}
		}

		/// <summary>
		/// Gets the client name.
		/// </summary>
		public string ClientName
		{
			get
			{
				string ret = "";
				if (m_MainControl != null)
				{
					// The assembly's simple name is the base name of the ".confxml" file and is
					// compared with the ShellClientName attribute when loading.
					ret = m_MainControl.GetType().Assembly.GetName().Name;
				}
				return ret;
			}
		}

		/// <summary>
		/// Gets the version of the client
		/// </summary>
		public string ClientVersion
		{
			get
			{
				if (m_MainControl != null)
				{
					// Formatted the same way as Version, so the two can be compared by
					// CheckVersions against file attributes.
					Version ver = m_MainControl.GetType().Assembly.GetName().Version;
					return new Jalvanor.Demos_Utils.Framework.DataTypes.JalvanorVersion(ver).ToString();
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the ShellApplConfiguration.
		/// When setting to null, a new reference is created.
		/// 
		/// If you want to clear the ShellApplConfiguration, you 
		/// need to call ShellApplConfiguration.Initialize();
		/// </summary>
		public ApplConfiguration ShellApplConfiguration
		{
			get
			{
				return m_ShellApplConfiguration;
			}
			set
			{
				// A non-null value is stored as given, so later edits to the caller's object also
				// reach the shell.
				if (value != null)
				{
					m_ShellApplConfiguration = value;
				}
				else
				{
					// Null yields a new, initialized configuration instead of a null field.
					m_ShellApplConfiguration = new ApplConfiguration();
					m_ShellApplConfiguration.Initialize();
				}

				// Runs after either branch, so the manager's log settings and the user
				// configuration follow the new object at once.
				UpdateShellApplConfiguration();
			}
		}

		/// <summary>
		/// Gets or sets the ShellUserConfiguration.
		/// When setting to null, a new reference is created and
		/// the ShellApplConfiguration properties are loaded
		/// into the new ShellUserConfiguration.
		/// </summary>
		public UserConfiguration ShellUserConfiguration
		{
			get
			{
				return m_ShellUserConfiguration;
			}
			set
			{
				if (value != null)
				{
					// A supplied configuration wins: its seven settings are copied into the
					// application configuration, but they are not pushed to the manager here.
					m_ShellUserConfiguration = value;
					UpdateShellUserConfiguration();
				}
				else
				{
					// This branch does not call UpdateShellUserConfiguration, so
					// UpdateShellApplConfiguration can set this property to null without the two
					// updates calling each other in a loop.
					m_ShellUserConfiguration = new UserConfiguration();
					m_ShellUserConfiguration.Initialize();
					if (m_ShellApplConfiguration != null)
					{
						// Only the log settings are inherited; connection targets keep their
						// Initialize values.
						m_ShellUserConfiguration.ShowRawLogData = m_ShellApplConfiguration.ShowRawLogData;
						m_ShellUserConfiguration.ShowAllLogLines = m_ShellApplConfiguration.ShowAllLogLines;
						m_ShellUserConfiguration.ShowLastLogLine = m_ShellApplConfiguration.ShowLastLogLine;
						m_ShellUserConfiguration.NumberOfLogLines = m_ShellApplConfiguration.NumberOfLogLines;
					}
				}
			}
		}

		// <summary>
		// Gets or sets a value indicating whether the shell is resizable or not.
		// </summary>
		// <value><c>true</c> if sizeable; otherwise, <c>false</c>.</value>
		protected bool IsSizeable
		{
			get { return m_IsSizeable; }
			set
			{
				// Returning on an unchanged value avoids resetting the frame and its boxes again.
				if (m_IsSizeable == value) { return; }
				m_IsSizeable = value;

				if (m_IsSizeable)
				{
					FormBorderStyle = FormBorderStyle.Sizable;
					MinimizeBox = true;
					MaximizeBox = true;
				}
				else
				{
					// Fixed3D stops the user from resizing; minimizing stays allowed and
					// maximizing is turned off.
					FormBorderStyle = FormBorderStyle.Fixed3D;
					MinimizeBox = true;
					MaximizeBox = false;
				}
			}
		}
		#endregion Properties 

		#region Methods (35) 

		// Public Methods (3) 

		public void ClosePending()
		{
			// Clearing the flag first makes the FormClosing that follows skip the wait-or-close
			// prompt and check IsBusy again instead.
			m_PendingFormClosing = false;
			Close();
		}

		public void SendSetShutdownCommand()
		{
			ShutdownSetCommand cmd = new ShutdownSetCommand();
			// The handler closes the connection once the command completes.
			cmd.ResponseHandler = ShutdownSet_Handler;
			m_CommManager.SendCommand(cmd);
		}

		// Private Methods (32) 

		private void ClearStatusBar()
		{
			toolStripLabelMsg.Text = string.Empty;
			// Placeholders shown while there is no connection; ShowConnected replaces them.
			tsslConnectionType.Text = "Conn.: - ";
			tsslDeviceName.Text = "Device: - ";
			tsslFWVersion.Text = "Firmware: - ";
		}

		private void SetTitle(IShellControlBase ontrol)
		{
			// The title falls back to "Shell" with the shell's own version when there is no
			// control. With a control whose assembly title is "Analyzer" and version string "1.2",
			// the result is "Analyzer (V1.2)".
			string title = "Shell";
			string version = string.Empty;

			if (ontrol != null)
			{
				Assembly ass = ontrol.GetType().Assembly;
				object[] aa = ass.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				// Exactly one title attribute with a non-empty title is used; zero or several
				// attributes, or an empty title, fall back to the assembly's simple name.
				if (aa.Length == 1)
				{
					AssemblyTitleAttribute attr = aa[0] as AssemblyTitleAttribute;
					if ((attr != null) && (!string.IsNullOrEmpty(attr.Title)))
					{
						title = attr.Title;
					}
					else
					{
						title = ass.GetName().Name;
					}
				}
				else
				{
					title = ass.GetName().Name;
				}
				version = ClientVersion;
			}
			else
			{
				version = Version;
			}
			title += " (V";
			title = title + version + ")";
			Text = title;
		}

		private void ShowWaitingEndTransmission()
		{
			// Menu and panel stay disabled until the NotConnected branch of
			// m_CommManager_ConnectionStateChanged enables them again.
			toolStripLabelMsg.Text = "Waiting for end of transmission";
			this.menuStrip.Enabled = false;
			this.panelControl.Enabled = false;
		}

		private void ShowConnected()
		{
			// Connect items are disabled and Disconnect and Shutdown enabled; FormClosing treats
			// an enabled Disconnect item as the sign that a connection is open.
			toolStripMenuItemConnectSerial.Enabled = false;
			toolStripMenuItemConnectTCPIP.Enabled = false;
			toolStripMenuItemDisconnect.Enabled = true;
			toolStripMenuItemshutDown.Enabled = true;

			toolStripLabelMsg.Text = string.Empty;
			// Texts are read from the manager at the time of the state change, so they show the
			// device that just connected.
			tsslConnectionType.Text = "Comm.: " + m_CommManager.ConnectionType.ToString() + " ";
			tsslDeviceName.Text = "Device: " + m_CommManager.ProductName + " " + m_CommManager.SerialNo + " ";
			tsslFWVersion.Text = "FW: " + m_CommManager.FirmwareVersionRaw + " ";

			// The key names match those the designer gave the image list: "Connected",
			// "Disconnected" and "OnDemand".
			tsslConnectionState.Image = imlIcons.Images["Connected"];
			tsslConnectionState.ForeColor = Color.MediumSeaGreen;
		}

		private void ShowDisconnected()
		{
			toolStripMenuItemConnectSerial.Enabled = true;
			toolStripMenuItemConnectTCPIP.Enabled = true;
			// Disabling Disconnect makes FormClosing close at once instead of starting a
			// disconnect.
			toolStripMenuItemDisconnect.Enabled = false;
			toolStripMenuItemshutDown.Enabled = false;
			ClearStatusBar();
			toolStripLabelMsg.Text = "Please connect to device";
		}

		private void ShowConnectionRefused()
		{
			// The connect items stay as they were; the error text replaces the status fields.
			ClearStatusBar();
			toolStripLabelMsg.Text = "Connection was refused";
		}

		private void ShowUnreachable()
		{
			ClearStatusBar();
			toolStripLabelMsg.Text = "Port is unreachable";
		}

		private void ShowPortInUse()
		{
			ClearStatusBar();
			toolStripLabelMsg.Text = "Port is already is use";
		}

		private void ShowPortOpenError()
		{
			ClearStatusBar();
			toolStripLabelMsg.Text = "Port cannot be opened";
		}

		private void ShowNoDevice()
		{
			toolStripMenuItemConnectSerial.Enabled = true;
			toolStripMenuItemConnectTCPIP.Enabled = true;
			ClearStatusBar();
			toolStripLabelMsg.Text = "No device found";
		}

		private void InitializeCommunicationMenue()
		{
			if (m_MainControl == null)
			{
				toolStripMenuItemCommunication.Enabled = false;
				return;
			}

			// On-demand controls open the link only when needed, so the menu wording changes from
			// connect and disconnect to establish and reset.
			if (m_MainControl.IsOnDemandConnection)
			{
				toolStripMenuItemConnectSerial.Text = "Establish Serial Connection...";
				toolStripMenuItemConnectTCPIP.Text = "Establish TCP/IP Connection...";
				toolStripMenuItemDisconnect.Text = "Reset Connection";
			}
			else
			{
				toolStripMenuItemConnectSerial.Text = "Connect Serial...";
				toolStripMenuItemConnectTCPIP.Text = "Connect TCP/IP...";
				toolStripMenuItemDisconnect.Text = "Disconnect";
			}

			// Enable/Disable menues
			//
			toolStripMenuItemConnectSerial.Visible = m_MainControl.ConnectSerialVisible;
			// Visibility comes from the control, so a control can hide one of the two transports;
			// the menu itself is enabled either way.
			toolStripMenuItemConnectTCPIP.Visible = m_MainControl.ConnectTCPIPVisible;
			toolStripMenuItemCommunication.Enabled = true;
		}

		private void UpdateShellApplConfiguration()
		{
			// Nothing is pushed until an application configuration exists.
			if (m_ShellApplConfiguration == null)
			{
				return;
			}

			// Update comm-manager settings
			//
			if (m_CommManager != null)
			{
				// The four log settings decide how the manager writes its log.
				m_CommManager.ShowRawLogData = m_ShellApplConfiguration.ShowRawLogData;
				m_CommManager.ShowAllLogLines = m_ShellApplConfiguration.ShowAllLogLines;
				m_CommManager.ShowLastLogLine = m_ShellApplConfiguration.ShowLastLogLine;
				m_CommManager.NumberOfLogLines = m_ShellApplConfiguration.NumberOfLogLines;
			}

			// Update user-configuration settings
			//
			if (m_ShellUserConfiguration != null)
			{
				// All seven settings, connection targets and log options alike, are copied into
				// the existing user configuration.
				m_ShellUserConfiguration.LastIP = m_ShellApplConfiguration.LastIP;
				m_ShellUserConfiguration.LastTcpIpPort = m_ShellApplConfiguration.LastTcpIpPort;
				m_ShellUserConfiguration.LastSerialPort = m_ShellApplConfiguration.LastSerialPort;
				m_ShellUserConfiguration.ShowRawLogData = m_ShellApplConfiguration.ShowRawLogData;
				m_ShellUserConfiguration.ShowAllLogLines = m_ShellApplConfiguration.ShowAllLogLines;
				m_ShellUserConfiguration.ShowLastLogLine = m_ShellApplConfiguration.ShowLastLogLine;
				m_ShellUserConfiguration.NumberOfLogLines = m_ShellApplConfiguration.NumberOfLogLines;
			}
			else
			{
				// Create ShellUserConfig from ShellApplConfig.
				//
				this.ShellUserConfiguration = null;
			}
		}

		private void UpdateShellUserConfiguration()
		{
			// Both objects must exist; otherwise the copy is skipped.
			if ((m_ShellUserConfiguration == null) || (m_ShellApplConfiguration == null))
			{
				return;
			}

			// Mirror of UpdateShellApplConfiguration's copy, in the other direction: a loaded user
			// configuration overwrites the application values saved at close.
			m_ShellApplConfiguration.LastIP = m_ShellUserConfiguration.LastIP;
			m_ShellApplConfiguration.LastTcpIpPort = m_ShellUserConfiguration.LastTcpIpPort;
			m_ShellApplConfiguration.LastSerialPort = m_ShellUserConfiguration.LastSerialPort;
			m_ShellApplConfiguration.ShowRawLogData = m_ShellUserConfiguration.ShowRawLogData;
			m_ShellApplConfiguration.ShowAllLogLines = m_ShellUserConfiguration.ShowAllLogLines;
			m_ShellApplConfiguration.ShowLastLogLine = m_ShellUserConfiguration.ShowLastLogLine;
			m_ShellApplConfiguration.NumberOfLogLines = m_ShellUserConfiguration.NumberOfLogLines;
		}

		private void m_CommManager_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
		{
			// Defaults to a grey message and the disconnected icon; the Connected and OnDemand
			// branches below override the icon.
			toolStripLabelMsg.ForeColor = Color.Gray;
			tsslConnectionState.Image = imlIcons.Images["Disconnected"];
			tsslConnectionState.ForeColor = Color.DarkGray;

			switch (e.NewState)
			{
				case CommunicationManager.ConnectionStates.NotConnected:
					// Re-enables the menu and panel that ShowWaitingEndTransmission disabled while
					// a deferred close or disconnect waited.
					menuStrip.Enabled = true;
					panelControl.Enabled = true;
					toolStripMenuItemConnectSerial.Enabled = true;
					toolStripMenuItemConnectTCPIP.Enabled = true;
					toolStripMenuItemDisconnect.Enabled = false;
					toolStripMenuItemshutDown.Enabled = false;
					toolStripLabelMsg.ForeColor = Color.Red;
					ClearStatusBar();

					// An error code not listed here leaves the message empty, as set by
					// ClearStatusBar.
					switch (e.ErrorCode)
					{
						case CommunicationManager.ErrorCode.NoError:
							toolStripLabelMsg.Text = "Please connect to device";
							break;
						case CommunicationManager.ErrorCode.ErrorConnectionRefused:
							toolStripLabelMsg.Text = "Connection was refused";
							break;
						case CommunicationManager.ErrorCode.ErrorUnreachable:
							toolStripLabelMsg.Text = "Port is unreachable";
							break;
						case CommunicationManager.ErrorCode.ErrorPortInUse:
							toolStripLabelMsg.Text = "Port is already is use";
							break;
						case CommunicationManager.ErrorCode.ErrorPortOpenError:
							toolStripLabelMsg.Text = "Port cannot be opened";
							break;
						case CommunicationManager.ErrorCode.ErrorNoDeviceFound:
							toolStripLabelMsg.Text = "No device found";
							break;
					}

					// Disconnect was already disabled above, so the FormClosing raised by this
					// Close takes the StopLog path and lets the form close.
					if (m_MustCloseForm == true)
					{
						// Disconnect complete
						// close form
						//
						m_MustCloseForm = false;
						Close();
					}
					break;
				case CommunicationManager.ConnectionStates.Connecting:
					toolStripLabelMsg.Text = "Connecting to device...";
					break;
				case CommunicationManager.ConnectionStates.Connected:
					ShowConnected();
					break;
				case CommunicationManager.ConnectionStates.ReConnected:
					ShowConnected();
					break;
				case CommunicationManager.ConnectionStates.OnDemand:
					toolStripLabelMsg.Text = "";
					// On-demand shows a blue icon with no message; the status fields keep their
					// earlier texts.
					tsslConnectionState.Image = imlIcons.Images["OnDemand"];
					tsslConnectionState.ForeColor = Color.RoyalBlue;
					break;
				case CommunicationManager.ConnectionStates.Closing:
					toolStripLabelMsg.Text = "Disconnecting from device...";
					break;
			}

			// Repaints the form so the new icon and texts appear.
			Invalidate();
		}

		/// <summary>
		/// Closes the connection when the shutdown command's response handler runs; the manager's
		/// Close ends the session.
		/// </summary>
		private void ShutdownSet_Handler(ShutdownSetCommand Command)
		{
			// We only close in any case because we do not know if this command was answered!
			//
			m_CommManager.Close();    // Send CommClose-Cmd and close
		}

		private void MainGUI_Load(object sender, System.EventArgs e)
		{
			tsslFWVersion.Text = string.Empty;
			// Starts from the disconnected look; a command-line connect below replaces the message
			// with "Connecting...".
			ShowDisconnected();

			// Force shell-style to be applied to main control
			//
			PerformLayout();

			// Connect if args are passed
			//
			bool sendRemoteOn = false;
			try
			{
				if (ProgramArgs != null)
				{
					// Two or more arguments mean TCP/IP: an IP address and a port such as 5000. If
					// either fails to parse, nothing happens and there is no fall-back to serial.
					if (ProgramArgs.Length > 1)
					{
						IPAddress ipAddr = null;
						int port = 0;
						if (IPAddress.TryParse(ProgramArgs[0], out ipAddr) &&
							int.TryParse(ProgramArgs[1], out port)
							)
						{
							// The target is stored in the application configuration, so it is
							// written to the ".confxml" file on close and offered as the default
							// next time.
							if (m_ShellApplConfiguration != null)
							{
								m_ShellApplConfiguration.LastIP = ipAddr.ToString();
								m_ShellApplConfiguration.LastTcpIpPort = port;
								if (m_ShellUserConfiguration != null)
								{
									m_ShellUserConfiguration.LastSerialPort = m_ShellApplConfiguration.LastSerialPort;
									m_ShellUserConfiguration.LastIP = ipAddr.ToString();
									m_ShellUserConfiguration.LastTcpIpPort = port;
								}
							}

							// Ckeck if the main control overrides the default setting of sending the "device on" command
							//
							sendRemoteOn = (m_MainControl != null) ? m_MainControl.SendRemoteOn : false;
							// Some errors are reported at once; success and other codes wait for
							// ConnectionStateChanged to report the final state.
							CommunicationManager.ErrorCode errorCode = m_CommManager.ConnectTCPIP(ipAddr, port, sendRemoteOn);

							if (errorCode == CommunicationManager.ErrorCode.ErrorPortOpenError)
							{
								ShowPortOpenError();
							}
							else if (errorCode == CommunicationManager.ErrorCode.ErrorConnectionRefused)
							{
								ShowConnectionRefused();
							}
							else if (errorCode == CommunicationManager.ErrorCode.ErrorUnreachable)
							{
								ShowUnreachable();
							}
							else
							{
								// Connect items are disabled while connecting; the state handler
								// enables them again if the attempt ends in NotConnected.
								toolStripMenuItemConnectSerial.Enabled = false;
								toolStripMenuItemConnectTCPIP.Enabled = false;
								toolStripLabelMsg.Text = "Connecting...";
							}
						}
					}
					else if (ProgramArgs.Length > 0)
					{
						// A single argument is taken as a serial port name, such as "COM3".
						if (m_ShellApplConfiguration != null)
						{
							m_ShellApplConfiguration.LastSerialPort = ProgramArgs[0];
							if (m_ShellUserConfiguration != null)
							{
								m_ShellUserConfiguration.LastSerialPort = ProgramArgs[0];
								m_ShellUserConfiguration.LastIP = m_ShellApplConfiguration.LastIP;
								m_ShellUserConfiguration.LastTcpIpPort = m_ShellApplConfiguration.LastTcpIpPort;
							}
						}

						// Ckeck if the main control overrides the default setting of sending the "device on" command
						//
						sendRemoteOn = (m_MainControl != null) ? m_MainControl.SendRemoteOn : false;
						// ErrorPortInUse and ErrorPortOpenError are shown at once; any other code
						// waits for the state handler.
						CommunicationManager.ErrorCode errorCode = m_CommManager.ConnectSerial(ProgramArgs[0], sendRemoteOn);

						if (errorCode == CommunicationManager.ErrorCode.ErrorPortInUse)
						{
							ShowPortInUse();
						}
						else if (errorCode == CommunicationManager.ErrorCode.ErrorPortOpenError)
						{
							ShowPortOpenError();
						}
						else
						{
							toolStripMenuItemConnectSerial.Enabled = false;
							toolStripMenuItemConnectTCPIP.Enabled = false;
							toolStripLabelMsg.Text = "Connecting...";
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Possible paths: a close already pending asks the user; a busy manager defers the close;
		/// an open connection disconnects first and closes from the state handler; otherwise
		/// logging stops and the form closes. The application configuration is saved only when the
		/// close goes ahead.
		/// </summary>
		private void MainGUI_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Ask the user whether to wait when closing is already pending
			//
			if (m_PendingFormClosing || m_MustCloseForm)
			{
				// OK keeps the form open and waiting; Cancel aborts the transfer and closes with
				// no disconnect.
				DialogResult tResult = MessageBox.Show(this,
					"Connection closing!\r\nPlease click OK to wait until transmission is completed or cancel to close anyway.",
					"Connection", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
				if (tResult == DialogResult.OK)
				{
					// Return when user want to wait for end of transmission
					//
					e.Cancel = true;
					return;
				}
				else
				{
					// Close anyway!
					//
					m_CommManager.AbortCommunication();
					// Closing anyway still saves the configuration, since this path returns before
					// the save at the end.
					e.Cancel = false;

					SaveApplConfiguration();
					return;
				}
			}

			// A busy manager defers the close: the UI is locked and the control is told to check
			// the close state again.
			if (m_CommManager.IsBusy)
			{
				ShowWaitingEndTransmission();
				m_PendingFormClosing = true;

				if (m_MainControl != null)
				{
					// Force shell to check again for close state
					//
					m_MainControl.PendingFormClosing = true;
				}

				e.Cancel = true;
			}
			else
			{
				// Disconnect is enabled only while ShowConnected's state holds, so it is used here
				// to tell whether a connection is open.
				if (toolStripMenuItemDisconnect.Enabled)
				{
					// Cancel the form-close because the Form
					// will be closed after the disconnect went successfully
					//
					m_MustCloseForm = true;
					if (m_MainControl != null)
					{
						// The control decides whether the device gets a remote-off command before
						// the link closes.
						m_CommManager.Disconnect(m_MainControl.SendRemoteOff);
					}
					else
					{
						m_CommManager.Disconnect(false);
					}

					// A disconnect that completed at once (on-demand) has reset m_MustCloseForm: close now
					e.Cancel = m_MustCloseForm;
				}
				else
				{
					// Stops the log file, if one is running, before the form goes away.
					m_CommManager.StopLog();
					e.Cancel = false;
				}
			}

			// Save appl-config on form-closing
			//
			if (e.Cancel == false)
			{
				// Runs only when nothing cancelled the close, so a deferred close saves once, on
				// the final attempt.
				SaveApplConfiguration();
			}
		}

		/// <summary>
		/// Returns true when the versions match, or when they differ and the user agrees to
		/// continue. Without a prompt a mismatch returns false, and an unparsable string returns
		/// false with a warning.
		/// </summary>
		private bool CheckVersions(string AssemblyVersion, string FileVersion, string ModuleName, bool ShowMsg)
		{
			bool ret = false;
			int result = 1;
			try
			{
				// A string JalvanorVersion cannot parse throws here and reaches the catch.
				DataTypes.JalvanorVersion AssemblyVer = new DataTypes.JalvanorVersion(AssemblyVersion);
				DataTypes.JalvanorVersion FileVer = new DataTypes.JalvanorVersion(FileVersion);
				// A negative result means the running version is older than the file's version;
				// positive means it is newer. For example, running "2.1" against a file written by
				// "2.0" gives a positive result and the "newer" question.
				result = AssemblyVer.CompareTo(FileVer);
				ret = result == 0 ? true : false;
				if (ShowMsg == true && !ret)
				{
					if (result < 0)
					{
						// Current version is older then configuration file version
						//
						if (MessageBox.Show(this, "Current " + ModuleName + " version is older then configuration file version\r\nDo you like to continue loading configuration anyway.",
							"Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							ret = true;
						}
					}
					else if (result > 0)
					{
						// Current version is newer then configuration file version
						//
						if (MessageBox.Show(this, "Current " + ModuleName + " version is newer then configuration file version\r\nDo you like to continue loading configuration anyway.",
							"Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							ret = true;
						}
					}
				}
			}
			catch (Exception)
			{
				// Parse failures count as a mismatch, so the caller discards the file.
				ret = false;
				if (ShowMsg)
				{
					MessageBox.Show(this, "Not able to parse " + ModuleName + " version string from file.",
									"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			return ret;
		}

		/// <summary>
		/// Loads "&lt;client name&gt;.confxml" from the shell assembly's folder. A name or version
		/// mismatch, or a missing file, falls back to defaults for both configurations; a matching
		/// file fills the shell part and, if the control has a data type, the custom part.
		/// </summary>
		private void LoadApplConfiguration()
		{
			Exception ex = null;
			string ClientName = this.ClientName;
			string ClientVersion = this.ClientVersion;

			FileInfo fi = new FileInfo(GetType().Assembly.Location);
			// For a client named "Analyzer" the file is "Analyzer.confxml" in the folder holding
			// the shell assembly.
			string configFile = Path.Combine(fi.DirectoryName, ClientName + ".confxml");
			if (File.Exists(configFile))
			{
				XmlTextReader txtReader = new XmlTextReader(configFile);
				XmlDocument xmlDoc = new XmlDocument();
				try
				{
					txtReader.WhitespaceHandling = WhitespaceHandling.None;
					// With no resolver, the reader does not fetch external resources named in the
					// file.
					txtReader.XmlResolver = null;
					xmlDoc.Load(txtReader);

					XmlElement root = xmlDoc.DocumentElement;
					string shellVer = root.GetAttribute("ShellVersion");
					string shellClientName = root.GetAttribute("ShellClientName");
					string shellClientVer = root.GetAttribute("ShellClientVersion");

					// A file written for another client is rejected and both configurations are
					// reset, so its settings are not applied.
					if (ClientName != shellClientName)
					{
						MessageBox.Show(this, "The configuration file: \r\n " + configFile + " (" + shellClientName + ")\r\ndoes not belong to this application (" + ClientName + ")",
										"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						ShellApplConfiguration = null;
						if ((m_MainControl != null) && (m_MainControl.ApplConfigurationDataType != null))
						{
							m_MainControl.ApplConfigurationData = null;
						}

						return;
					}

					// The shell version is checked first, then the client version; declining
					// either check resets both configurations.
					if (!CheckVersions(this.Version, shellVer, "'Jalvanor Shell'", true))
					{
						ShellApplConfiguration = null;
						if ((m_MainControl != null) && (m_MainControl.ApplConfigurationDataType != null))
						{
							m_MainControl.ApplConfigurationData = null;
						}

						return;
					}

					if (!CheckVersions(ClientVersion, shellClientVer, "'Jalvanor Shell Client'", true))
					{
						ShellApplConfiguration = null;
						if ((m_MainControl != null) && (m_MainControl.ApplConfigurationDataType != null))
						{
							m_MainControl.ApplConfigurationData = null;
						}

						return;
					}

					// Read shell-configuration
					//
					XmlNode node = xmlDoc.SelectSingleNode("/configuration/ShellConfiguration");
					// A missing or unparsable shell section falls back to defaults through the
					// null setter; any parse error reported through ex is shown in the finally
					// block.
					if (node != null)
					{
						ApplConfiguration tObj;
						if (Base.TryParseXmlStringToObject<ApplConfiguration>(node.InnerXml, out tObj, ref ex))
						{
							ShellApplConfiguration = tObj;
						}
						else
						{
							ShellApplConfiguration = null;
						}
					}
					else
					{
						ShellApplConfiguration = null;
					}

					// Read custom configuration
					//
					if ((m_MainControl != null) && (m_MainControl.ApplConfigurationDataType != null))
					{
						node = xmlDoc.SelectSingleNode("/configuration/CustomConfiguration");
						if (node != null)
						{
							object tObj;
							// The custom section is parsed into the control's own application data
							// type.
							if (Base.TryParseXmlStringToObject(node.InnerXml, out tObj, m_MainControl.ApplConfigurationDataType, ref ex))
							{
								m_MainControl.ApplConfigurationData = tObj;
							}
							else
							{
								m_MainControl.ApplConfigurationData = null;
							}
						}
						else
						{
							m_MainControl.ApplConfigurationData = null;
						}
					}
				}
				catch (System.Exception e)
				{
					ex = e;
				}
				finally
				{
					xmlDoc = null;
					// The finally block also runs on the early returns above, so the reader is
					// closed on every path.
					txtReader.Close();

					// Display error messages if unhandled exception occures
					//
					if (ex != null)
					{
						// Shows one message: the last error from parsing or from an exception,
						// whichever set ex last.
						MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				// No file yet: defaults are used, and the file is created by SaveApplConfiguration
				// on close.
				ShellApplConfiguration = null;
				if ((m_MainControl != null) && (m_MainControl.ApplConfigurationDataType != null))
				{
					m_MainControl.ApplConfigurationData = null;
				}
			}
		}

		/// <summary>
		/// Writes the layout LoadApplConfiguration reads: a "configuration" root with the shell
		/// version, client name and client version as attributes, then ShellConfiguration and, if
		/// present, CustomConfiguration.
		/// </summary>
		private void SaveApplConfiguration()
		{
			Exception ex = null;
			string ClientName = this.ClientName;
			string ClientVersion = this.ClientVersion;

			// Without a client name the file would be named ".confxml", so saving stops with an
			// error instead.
			if (string.IsNullOrEmpty(ClientName))
			{
				MessageBox.Show(this, "No shell client registered!",
								"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			FileInfo fi = new FileInfo(GetType().Assembly.Location);
			string configFile = Path.Combine(fi.DirectoryName, ClientName + ".confxml");

			try
			{
				// Overwrites the file each time it is saved.
				using (XmlTextWriter txtWriter = new XmlTextWriter(configFile, System.Text.Encoding.UTF8))
				{
					txtWriter.Formatting = Formatting.Indented;
					txtWriter.WriteStartDocument(true);
					txtWriter.WriteComment("This file contains configuration properties for the JALVANOR application: '" + ClientName + "'.");

					// Element and attribute names must stay in step with the XPath and
					// GetAttribute calls in LoadApplConfiguration.
					txtWriter.WriteStartElement("configuration");
					txtWriter.WriteAttributeString("ShellVersion", this.Version);
					txtWriter.WriteAttributeString("ShellClientName", ClientName);
					txtWriter.WriteAttributeString("ShellClientVersion", ClientVersion);

					// Write shell-configuration
					if (ShellApplConfiguration != null)
					{
						// Serializer errors are reported through ex and shown in the finally
						// block.
						txtWriter.WriteStartElement("ShellConfiguration");
						Base.TryWriteObjectToXmlTxtWriter(txtWriter, ShellApplConfiguration, ref ex);
						txtWriter.WriteEndElement();
					}

					// Write custom configuration
					if ((m_MainControl != null) && (m_MainControl.ApplConfigurationData != null))
					{
						txtWriter.WriteStartElement("CustomConfiguration");
						Base.TryWriteObjectToXmlTxtWriter(txtWriter, m_MainControl.ApplConfigurationData, ref ex);
						txtWriter.WriteEndElement();
					}

					txtWriter.WriteEndElement();
					txtWriter.Flush();
					txtWriter.Close();
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Display error messages if unhandled exception occures
				//
				if (ex != null)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Loads a user-chosen file whose root is "UserConfiguration". Unlike
		/// LoadApplConfiguration, a name or version mismatch just returns and keeps the current
		/// settings.
		/// </summary>
		private void LoadUserConfiguration()
		{
			Exception ex = null;
			string ClientName = this.ClientName;
			string ClientVersion = this.ClientVersion;

			// An empty or null result means the dialog was cancelled.
			string configFile = Base.GetFileToOpen("Load user configuration.",
													"XML-files (*.xml)|*.xml");
			if (string.IsNullOrEmpty(configFile))
			{
				// No file selected
				//
				return;
			}

			if (File.Exists(configFile))
			{
				XmlTextReader txtReader = new XmlTextReader(configFile);
				XmlDocument xmlDoc = new XmlDocument();
				try
				{
					txtReader.WhitespaceHandling = WhitespaceHandling.None;
					txtReader.XmlResolver = null;
					xmlDoc.Load(txtReader);

					XmlElement root = xmlDoc.DocumentElement;
					string shellVer = root.GetAttribute("ShellVersion");
					string shellClientName = root.GetAttribute("ShellClientName");
					string shellClientVer = root.GetAttribute("ShellClientVersion");

					if (ClientName != shellClientName)
					{
						MessageBox.Show(this, "The configuration file: \r\n " + configFile + " (" + shellClientName + ")\r\ndoes not belong to this application (" + ClientName + ")",
										"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Returning here leaves both configurations and the control's data
						// unchanged.
						return;
					}

					if (!CheckVersions(this.Version, shellVer, "'Jalvanor Shell'", true))
					{
						return;
					}

					if (!CheckVersions(ClientVersion, shellClientVer, "'Jalvanor Shell Client'", true))
					{
						return;
					}

					// Read shell-configuration
					//
					XmlNode node = xmlDoc.SelectSingleNode("/UserConfiguration/ShellConfiguration");
					// A parsed section goes through the ShellUserConfiguration setter, which
					// copies it into the application configuration; a missing section resets user
					// settings to defaults.
					if (node != null)
					{
						UserConfiguration tObj;
						if (Base.TryParseXmlStringToObject<UserConfiguration>(node.InnerXml, out tObj, ref ex))
						{
							ShellUserConfiguration = tObj;
						}
						else
						{
							ShellUserConfiguration = null;
						}
					}
					else
					{
						ShellUserConfiguration = null;
					}

					// Read custom configuration
					//
					if (m_MainControl != null)
					{
						// Read custom feature configuration
						//
						ShellControlTabLayout tabControl = m_MainControl as ShellControlTabLayout;
						// Only tab-layout controls have a feature section, which they read
						// themselves from the XML node.
						if (tabControl != null)
						{
							node = xmlDoc.SelectSingleNode("/UserConfiguration/CustomFeatureConfiguration");
							if (node != null)
							{
								tabControl.TryReadXmlUserConfig(node, ref ex);
							}
						}

						// Read custom configuration
						//
						if (m_MainControl.UserConfigurationDataType !=
						   null)
						{
							// The custom section is parsed into the control's own user data type;
							// a missing section clears that data.
							node = xmlDoc.SelectSingleNode("/UserConfiguration/CustomConfiguration");
							if (node != null)
							{
								object tObj;
								if (Base.TryParseXmlStringToObject(node.InnerXml, out tObj, m_MainControl.UserConfigurationDataType, ref ex))
								{
									m_MainControl.UserConfigurationData = tObj;
								}
								else
								{
									m_MainControl.UserConfigurationData = null;
								}
							}
							else
							{
								m_MainControl.UserConfigurationData = null;
							}
						}
					}
				}
				catch (System.Exception e)
				{
					ex = e;
				}
				finally
				{
					xmlDoc = null;
					txtReader.Close();

					// Display error messages if unhandled exception occures
					//
					if (ex != null)
					{
						MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				// A path from the dialog that no longer exists is reported instead of being
				// loaded.
				MessageBox.Show(this, "File: '" + configFile + "' does not exist!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Writes a file that LoadUserConfiguration accepts: a "UserConfiguration" root with the
		/// same three attributes, then the shell, custom and feature sections.
		/// </summary>
		private void SaveUserConfiguration()
		{
			Exception ex = null;
			string ClientName = this.ClientName;
			string ClientVersion = this.ClientVersion;

			// For a client named "Analyzer" the dialog suggests "Analyzer_UserConfig.xml".
			string configFile = Base.GetFileToSave("Save user configuration.",
													ClientName + "_UserConfig.xml",
													"XML-files (*.xml)|*.xml");
			if (string.IsNullOrEmpty(configFile))
			{
				// No file selected
				//
				return;
			}

			// Checked after the dialog, so a user with no registered client first picks a file and
			// then gets the error.
			if (string.IsNullOrEmpty(ClientName))
			{
				MessageBox.Show(this, "No shell client registered!",
								"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try
			{
				using (XmlTextWriter txtWriter = new XmlTextWriter(configFile, System.Text.Encoding.UTF8))
				{
					txtWriter.Formatting = Formatting.Indented;
					txtWriter.WriteStartDocument(true);
					txtWriter.WriteComment("This file contains a set of user defined parameters for the JALVANOR application: '" + ClientName + "'.");

					// Root and section names must match the XPaths in LoadUserConfiguration.
					txtWriter.WriteStartElement("UserConfiguration");
					txtWriter.WriteAttributeString("ShellVersion", this.Version);
					txtWriter.WriteAttributeString("ShellClientName", ClientName);
					txtWriter.WriteAttributeString("ShellClientVersion", ClientVersion);

					// Write shell-configuration
					if (m_ShellUserConfiguration != null)
					{
						txtWriter.WriteStartElement("ShellConfiguration");
						Base.TryWriteObjectToXmlTxtWriter(txtWriter, this.ShellUserConfiguration, ref ex);
						txtWriter.WriteEndElement();
					}

					// Write custom configuration
					//
					if (m_MainControl != null)
					{
						// Write configuration
						if (m_MainControl.UserConfigurationData != null)
						{
							txtWriter.WriteStartElement("CustomConfiguration");
							Base.TryWriteObjectToXmlTxtWriter(txtWriter, m_MainControl.UserConfigurationData, ref ex);
							txtWriter.WriteEndElement();

						}

						// Write custom features configuration
						//
						ShellControlTabLayout tabControl = m_MainControl as ShellControlTabLayout;
						if (tabControl != null)
						{
							// The feature section is written for tab-layout controls even when
							// they add no content to it.
							txtWriter.WriteStartElement("CustomFeatureConfiguration");
							tabControl.TryWriteXmlUserConfig(txtWriter, ref ex);
							txtWriter.WriteEndElement();
						}
					}

					txtWriter.WriteEndElement();
					txtWriter.Flush();
					txtWriter.Close();
				}
			}
			catch (System.Exception exc)
			{
				ex = exc;
			}
			finally
			{
				// Display error messages if unhandled exception occures
				//
				if (ex != null)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		// show a Exception catch be the EventHandler("currentDomain.UnhandledException")
		//
		private void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject can be a non-Exception object; such cases are ignored.
			Exception ex = e.ExceptionObject as Exception;
			if (ex != null)
			{
				if (MessageBox.Show(ex.Message + "\r\nIt is strongly recommended to close the application!\r\nClose application?", "Critical Error!",
					MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
				{
					Application.Exit();
				}
			}
		}

		// show a Exception catch be the EventHandler("Application.ThreadException")
		//
		private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			Exception ex = e.Exception;
			if (ex != null)
			{
				// Returning without Exit lets the message loop carry on after the exception.
				if (MessageBox.Show(ex.Message + "\r\nIt is strongly recommended to close the application!\r\nClose application?", "Critical Error!",
					MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
				{
					Application.Exit();
				}
			}
		}

		private void toolStripMenuItemStartLog_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.CheckPathExists = true;
			dialog.CreatePrompt = false;
			dialog.OverwritePrompt = true;
			dialog.DefaultExt = ".log";
			dialog.AddExtension = true;
			// Default name combines the client name with Base.TimeStamp, for example
			// "Analyzer_<timestamp>.log".
			dialog.FileName = ClientName + "_" + Base.TimeStamp() + ".log";

			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				// Start and stop are toggled so only one log action is offered at a time.
				m_CommManager.StartLog(dialog.FileName);
				toolStripMenuItemStartLog.Enabled = false;
				toolStripMenuItemStopLog.Enabled = true;
			}
		}

		private void toolStripMenuItemStopLog_Click(object sender, System.EventArgs e)
		{
			// Restores the menu so a new log can be started.
			m_CommManager.StopLog();
			toolStripMenuItemStartLog.Enabled = true;
			toolStripMenuItemStopLog.Enabled = false;
		}

		private void tsmiLoadConfiguration_Click(object sender, System.EventArgs e)
		{
			LoadUserConfiguration();
		}

		private void tsmiSaveConfiguration_Click(object sender, System.EventArgs e)
		{
			SaveUserConfiguration();
		}

		private void toolStripMenuItemExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void toolStripMenuItemConnectSerial_Click(object sender, System.EventArgs e)
		{
			// Preselects the last serial port stored in the application configuration.
			string lastPortName = string.Empty;
			if (m_ShellApplConfiguration != null)
			{
				lastPortName = m_ShellApplConfiguration.LastSerialPort;
			}
			SerialPortOptions.Result result = SerialPortOptions.Show(this, lastPortName);
			// Cancelling, or confirming with no port selected, does nothing.
			if ((result.DialogResult == DialogResult.OK) &&
				(!string.IsNullOrEmpty(result.SelectedPortName))
				)
			{
				// The chosen port is stored before the attempt, so it is kept even when the
				// connect fails.
				if (m_ShellApplConfiguration != null)
				{
					m_ShellApplConfiguration.LastSerialPort = result.SelectedPortName;
					if (m_ShellUserConfiguration != null)
					{
						m_ShellUserConfiguration.LastSerialPort = result.SelectedPortName;
						m_ShellUserConfiguration.LastIP = m_ShellApplConfiguration.LastIP;
						m_ShellUserConfiguration.LastTcpIpPort = m_ShellApplConfiguration.LastTcpIpPort;
					}
				}

				// Ckeck if the main control overrides the default setting of sending the "device on" command
				//
				bool sendRemoteOn = (m_MainControl != null) ? m_MainControl.SendRemoteOn : false;
				// Errors known at once are shown here; the final result arrives through
				// ConnectionStateChanged.
				CommunicationManager.ErrorCode errorCode = m_CommManager.ConnectSerial(result.SelectedPortName, sendRemoteOn);
				if (errorCode == CommunicationManager.ErrorCode.ErrorPortInUse)
				{
					ShowPortInUse();
				}
				else if (errorCode == CommunicationManager.ErrorCode.ErrorPortOpenError)
				{
					ShowPortOpenError();
				}
				else
				{
					toolStripMenuItemConnectSerial.Enabled = false;
					toolStripMenuItemConnectTCPIP.Enabled = false;
					toolStripLabelMsg.Text = "Connecting...";
				}
			}
		}

		private void toolStripMenuItemConnectTCPIP_Click(object sender, System.EventArgs e)
		{
			IPAddress lastIp = IPAddress.Parse("0");
			// Port used when there is no application configuration to take the last port from.
			int lastTcpIpPort = 55555;
			if (m_ShellApplConfiguration != null)
			{
				lastIp = IPAddress.Parse(m_ShellApplConfiguration.LastIP);
				lastTcpIpPort = m_ShellApplConfiguration.LastTcpIpPort;
			}
			// The dialog starts from the last IP and port.
			TcpIpOptions.Result result = TcpIpOptions.Show(this, lastIp, lastTcpIpPort);
			if (result.DialogResult == DialogResult.OK)
			{
				if (m_ShellApplConfiguration != null)
				{
					m_ShellApplConfiguration.LastIP = result.SelectedIP.ToString();
					m_ShellApplConfiguration.LastTcpIpPort = result.SelectedPort;

					if (m_ShellUserConfiguration != null)
					{
						m_ShellUserConfiguration.LastSerialPort = m_ShellApplConfiguration.LastSerialPort;
						m_ShellUserConfiguration.LastIP = result.SelectedIP.ToString();
						m_ShellUserConfiguration.LastTcpIpPort = result.SelectedPort;
					}
				}

				// Ckeck if the main control overrides the default setting of sending the "device on" command
				//
				bool sendRemoteOn = (m_MainControl != null) ? m_MainControl.SendRemoteOn : false;
				// Unlike the serial path, this checks for refusal and unreachability, and not for
				// a port in use.
				CommunicationManager.ErrorCode errorCode = m_CommManager.ConnectTCPIP(result.SelectedIP, result.SelectedPort, sendRemoteOn);

				if (errorCode == CommunicationManager.ErrorCode.ErrorPortOpenError)
				{
					ShowPortOpenError();
				}
				else if (errorCode == CommunicationManager.ErrorCode.ErrorConnectionRefused)
				{
					ShowConnectionRefused();
				}
				else if (errorCode == CommunicationManager.ErrorCode.ErrorUnreachable)
				{
					ShowUnreachable();
				}
				else
				{
					toolStripMenuItemConnectSerial.Enabled = false;
					toolStripMenuItemConnectTCPIP.Enabled = false;
					toolStripLabelMsg.Text = "Connecting...";
				}
			}
		}

		private void toolStripMenuItemDisconnect_Click(object sender, System.EventArgs e)
		{
			// A busy manager defers the disconnect: the UI is locked and the control is given a
			// pending request to act on later.
			if (m_CommManager.IsBusy)
			{
				ShowWaitingEndTransmission();
				if (m_MainControl != null)
				{
					m_MainControl.PendingDisconnect = true;
				}
			}
			else
			{
				if (m_MainControl != null)
				{
					// The control decides whether to send the remote-off command before the link
					// closes.
					m_CommManager.Disconnect(m_MainControl.SendRemoteOff);
				}
				else
				{
					m_CommManager.Disconnect(false);
				}
			}
		}

		private void toolStripMenuItemshutDown_Click(object sender, System.EventArgs e)
		{
			// The Dialog-Flow is:
			// 1. Display Msg
			//    No  -> do nothing
			//    Yes -> go to 2.)
			// 2. Check if busy
			//    No -> Send shutdown command, close connection
			//    Yes -> Raise pending request on the main control
			// 

			// Display message
			//
			if (MessageBox.Show(this, "Attention!\r\n\r\nAfter Shutdown the device can’t be enabled remotely and has to be turned on by the power switch.\r\nDo you really want to shutdown device?", "Shutdown device?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			// Wait until no queued answer is received 
			//
			if (m_CommManager.IsBusy)
			{
				// The shutdown is deferred and the control is left to send it later; with no
				// control it is dropped.
				if (m_MainControl != null)
				{
					m_MainControl.PendingShutdown = true;
				}
			}
			else
			{
				// Sends the shutdown command; its response handler then closes the connection.
				SendSetShutdownCommand();
			}
		}

		private void tsmiOptions_Click(object sender, EventArgs e)
		{
			// The dialog gets the same object the shell holds; only on OK are its values pushed to
			// the manager and the user configuration.
			if (frmOptions.Show(this, m_ShellApplConfiguration) == DialogResult.OK)
			{
				UpdateShellApplConfiguration();
			}
		}

		private void MainGUI_Deactivate(object sender, EventArgs e)
		{
		}

		#region Key Events
		/// <summary>
		/// Use to implement fullscreen handling.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyPreview lets the form see these keys before the focused control: Ctrl+F enters
			// fullscreen and Esc leaves it.
			if (e.Control && (e.KeyCode == Keys.F))
			{
				Fullscreen = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				Fullscreen = false;
			}

			if (m_MainControl != null)
			{
				// The key is passed to the control even after it toggled fullscreen.
				m_MainControl.OnShellKeyDown(e);
			}

			// Calling the base raises the form's KeyDown event for any other listeners.
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (m_MainControl != null)
			{
				// Key presses are forwarded in the same way, without any shell handling.
				m_MainControl.OnShellKeyPress(e);
			}

			base.OnKeyPress(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (m_MainControl != null)
			{
				m_MainControl.OnShellKeyUp(e);
			}

			base.OnKeyUp(e);
		}
		#endregion

		#region Shown
		/// <summary>
		/// Handles the event when the Form is first shown
		/// 
		/// Forwards the event to the main control
		/// </summary>
		/// <param name="e"></param>
		private void MainGUI_Shown(object sender, EventArgs e)
		{
			// Lets the control run start-up work once the window is visible.
			if (m_MainControl != null)
			{
				m_MainControl.OnFirstShown();
			}
		}
		#endregion

		#endregion Methods 
	}
}
