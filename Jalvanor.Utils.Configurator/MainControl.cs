/*
 * Drives a device configuration panel with two jobs: reading and writing the device's IP settings,
 * and reading and setting its clock. Every device exchange is a chain of commands sent through
 * m_CommManager, where each response handler checks the result and sends the next command. On a
 * clean connect the chain reads the date, then the time, then the IP configuration, then the
 * server port. It ends either with DisconnectAndConnectOnDemand or with Close on error.
 * m_LastIPConfigAllGet and m_LastIPServerGet hold the last read results, and the write chains
 * build their commands from them, so a read must come before a write.
 */
using System;
using System.Net;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

using Jalvanor.Demos_Utils.Framework.Shell;

#pragma warning disable SA1600 // Elements should be documented
namespace Jalvanor.Utils.Configurator
{
    public partial class MainControl : IShellControlBase
    {
        private bool m_PendingFormClosing;
        private bool m_PendingDisconnect;
        private bool m_PendingShutdown;
        /// <summary>
        /// German culture, used only to parse the joined device date and time string. The date part
        /// is therefore read in day.month.year order.
        /// </summary>
        private IFormatProvider m_Culture = new CultureInfo("de-DE", true);
        /// <summary>
        /// Built in two steps. The date handler stores the date, then the time handler appends a
        /// space and the time before parsing. The time handler must not run without a fresh date
        /// first.
        /// </summary>
        private string m_LastDeviceDateTime = "";

        #region Constructor
        //  ----------------------------------------------------------------------------------------------------

        public MainControl()
        {
            this.InitializeComponent();

            this.ibxPort.Value = 55555;

            this.ipbSubnetMask.Value = System.Net.IPAddress.Parse("255.255.255.0");
            this.ipbGateway.IsEmpty = true;
        }

        #endregion

        #region Privates
        //  ----------------------------------------------------------------------------------------------------

        /// <summary> The random number to avoid flooding </summary>
        private Random m_Random = new Random();

        #endregion

        #region Properties
        //  ----------------------------------------------------------------------------------------------------

        public override bool RemoteOnDemand
        {
            // Reports true unconditionally to the shell base class.
            get
            {
                return true;
            }
        }

        public override bool IsOnDemandConnection
        {
            get
            {
                // Reports true unconditionally to the shell base class.
                return true;
            }
        }

        public override bool PendingDisconnect
        {
            set
            {
                // Only a true value acts. Assigning false does nothing and stores nothing.
                if (value)
                {
                    // Waits a random 10 to 49 milliseconds before disconnecting, because the upper
                    // bound of Random.Next is exclusive.
                    System.Threading.Thread.Sleep(m_Random.Next(10, 50));

                    // Passes SendRemoteOff to the disconnect call.
                    m_CommManager.Disconnect(this.SendRemoteOff);
                }
            }
        }

        public override bool PendingShutdown
        {
            set
            {
                // Stored only. The shown code never reads this field back.
                this.m_PendingShutdown = value;
            }
        }

        public override bool PendingFormClosing
        {
            set
            {
                this.m_PendingFormClosing = value;
            }
        }
        #endregion

        #region Controlling and Helpers
        //  ----------------------------------------------------------------------------------------------------

        protected override void m_CommManager_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // Reacts to connection changes by gating the whole tab control.
            switch (e.NewState)
            {
                case CommunicationManager.ConnectionStates.Connected:
                    if (e.ErrorCode == CommunicationManager.ErrorCode.NoError)
                    {
                        // Only a first connect without error enables the editing controls and
                        // starts the full read chain through GetDeviceData.
                        tbcConfigurator.Enabled = true;
                        this.ConfigControlsEnabled = true;
                        GetDeviceData();
                    }
                    break;
                case CommunicationManager.ConnectionStates.ReConnected:
                    // After a reconnect to a different device, only a message is shown and nothing
                    // is re-enabled. For the same device, the tab control is re-enabled, but
                    // ConfigControlsEnabled is left as it was and no data is re-read.
                    if (m_CommManager.DeviceChanged == CommunicationManager.TriState.Yes)
                    {
                        MessageBox.Show(m_Shell, "Device changed!", "Connection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        if (e.ErrorCode == CommunicationManager.ErrorCode.NoError)
                        {
                            tbcConfigurator.Enabled = true;
                        }
                    }
                    break;

                case CommunicationManager.ConnectionStates.NotConnected:
                    tbcConfigurator.Enabled = false;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Write-only switch for the DHCP choices, the address group and the four get/set buttons.
        /// It leaves pnlIPConfig alone; that panel is enabled only once the server port has been
        /// read.
        /// </summary>
        private bool ConfigControlsEnabled
        {
            set
            {
                rdbDHCPOn.Enabled = value;
                rdbDHCPOff.Enabled = value;
                grbIPAddress.Enabled = value;
                btnIpSetToDevice.Enabled = value;
                btnIpGetFromDevice.Enabled = value;
                btnDateTimeGetFromDevice.Enabled = value;
                btnDateTimeSetToDevice.Enabled = value;
            }
        }

        /// <summary> Gets data from the connected device </summary>
        private void GetDateTime()
        {
            // Starts the date/time-only read chain: DateGet_Handler, then TimeGet_Handler. That
            // chain never requests the IP configuration. Nothing is sent unless the manager exists
            // and reports ready.
            if (m_CommManager != null && m_CommManager.IsReady)
            {
                var cmd = new DateGetCommand();
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.DateGetCommand>(this.DateGet_Handler);

                m_CommManager.SendCommand(cmd);
            }
        }

        /// <summary> Gets data from the connected device </summary>
        private void GetDeviceData()
        {
            // Starts the full read chain used after connecting. It reads the date, then the time,
            // then the IP configuration, then the server port.
            if (m_CommManager != null && m_CommManager.IsReady)
            {
                var cmd = new DateGetCommand();
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.DateGetCommand>(this.DeviceDateGet_Handler);

                m_CommManager.SendCommand(cmd);
            }
        }

        /// <summary> Gets ipconfig from the connected device </summary>
        private void GetIpConfig()
        {
            if (m_CommManager != null && m_CommManager.IsReady)
            {
                var cmd = new IPConfigAllGetCommand();
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.IPConfigAllGetCommand>(this.IPConfigAllGet_Handler);

                // Hides the not-supported notice before asking, so a notice from an earlier device
                // does not linger when the new device answers.
                lblIpConfigNotSupported.Visible = false;
                m_CommManager.SendCommand(cmd);
            }
        }

        /// <summary> Clears the controls on the invoked form </summary>
        private void ClearControls()
        {
            // Resets every displayed value. The port is set to 0 rather than back to the
            // constructor default.
            rdbDHCPOn.Checked = false;
            rdbDHCPOff.Checked = false;

            ipbIPAddress.Clear();
            ipbSubnetMask.Clear();
            ipbGateway.Clear();

            ibxPort.Value = 0;

            txbHostname.Text = "";
            txbMac.Text = "";
            txbDateTimePC.Text = "";
            txbDateTimeDevice.Text = "";
        }

        #endregion

        #region SCPI Response Handler
        //  ----------------------------------------------------------------------------------------------------

        private void DeviceDateGet_Handler(DateGetCommand Command)
        {
            // Warnings count as success throughout these handlers. Any other error category closes
            // the connection and ends the chain.
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                this.m_LastDeviceDateTime = Command.Date;

                TimeGetCommand cmd = new TimeGetCommand();
                // The response goes to DeviceTimeGet_Handler, which continues into the IP read.
                // TimeGet_Handler would stop after the time instead.
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<TimeGetCommand>(this.DeviceTimeGet_Handler); ;
                m_CommManager.SendCommand(cmd);
            }
            else
                m_CommManager.Close();
        }

        private void DeviceTimeGet_Handler(TimeGetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                this.m_LastDeviceDateTime = this.m_LastDeviceDateTime + " " + Command.Time;

                try
                {
                    // Parses the joined string with the German culture. The results are shown in
                    // the current culture's format, next to the PC's current time taken at the
                    // same moment.
                    DateTime dtt = DateTime.Parse(this.m_LastDeviceDateTime, this.m_Culture);
                    this.txbDateTimeDevice.Text = dtt.ToString();
                    this.txbDateTimePC.Text = DateTime.Now.ToString();
                }
                catch (Exception)
                {
                    // Any parse failure blanks both boxes rather than showing a partial value.
                    this.txbDateTimeDevice.Text = string.Empty;
                    this.txbDateTimePC.Text = string.Empty;
                }
                // Continues the connect chain only after a good time response.
                this.GetIpConfig();
            }
            else
                m_CommManager.Close();
        }

        private void DateGet_Handler(DateGetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                this.m_LastDeviceDateTime = Command.Date;

                TimeGetCommand cmd = new TimeGetCommand();
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<TimeGetCommand>(this.TimeGet_Handler); ;
                m_CommManager.SendCommand(cmd);
            }
            else
                m_CommManager.Close();
        }

        private void TimeGet_Handler(TimeGetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                this.m_LastDeviceDateTime = this.m_LastDeviceDateTime + " " + Command.Time;

                try
                {
                    DateTime dtt = DateTime.Parse(this.m_LastDeviceDateTime, this.m_Culture);
                    this.txbDateTimeDevice.Text = dtt.ToString();
                    this.txbDateTimePC.Text = DateTime.Now.ToString();
                }
                catch (Exception)
                {
                    this.txbDateTimeDevice.Text = string.Empty;
                    this.txbDateTimePC.Text = string.Empty;
                }
                // Ends the date/time-only chain by dropping the link until it is needed again.
                m_CommManager.DisconnectAndConnectOnDemand();
            }
            else
                m_CommManager.Close();
        }

        /// <summary>
        /// Last successful IP configuration read. btnIpSetToDevice_Click builds the write command
        /// from it.
        /// </summary>
        private IPConfigAllGetCommand m_LastIPConfigAllGet;

        private void IPConfigAllGet_Handler(IPConfigAllGetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                // Stored before the controls are filled, so a later write starts from exactly what
                // the device reported.
                this.m_LastIPConfigAllGet = Command;

                this.txbHostname.Text = Command.Hostname;
                this.txbMac.Text = Command.Mac;

                // Setting these radios raises rdbDHCPOn_CheckedChanged when the state changes.
                // That handler hides the fields when DHCP is on.
                this.rdbDHCPOn.Checked = Command.DHCP;
                this.rdbDHCPOff.Checked = !Command.DHCP;

                this.ipbIPAddress.Text = Command.IPAddress;
                this.ipbSubnetMask.Text = Command.SubnetMask;

                this.IPParameterReadOnly = Command.DHCP;
                // Runs after the radio change above, so the fields are shown again even with DHCP
                // on. They stay read-only in that case.
                this.IPParameterVisible = true;

                this.ipbGateway.Text = Command.Gateway;

                Program.SelectedIP = Command.IPAddress;

                var cmd = new IPServerGetCommand();
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.IPServerGetCommand>(this.IPServerGet_Handler); ;
                m_CommManager.SendCommand(cmd);

            }
            else
            {
                // A Command-category error is taken as the device not supporting the query. The
                // notice is shown, the panel stays disabled and the link goes back to on-demand
                // instead of closing.
                if (Command.Error.Category == ErrorCategory.Command)
                {
                    this.lblIpConfigNotSupported.Visible = true;
                    this.pnlIPConfig.Enabled = false;
                    m_CommManager.DisconnectAndConnectOnDemand();
                }
                else
                    m_CommManager.Close();
            }
        }

        /// <summary>
        /// Last successful server port read. IPServerSet_Handler builds the port write from it.
        /// </summary>
        private IPServerGetCommand m_LastIPServerGet;

        private void IPServerGet_Handler(IPServerGetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                this.m_LastIPServerGet = Command;

                this.ibxPort.Text = Command.Port.ToString();

                Program.SelectedPort = Command.Port.ToString();

                // The IP panel becomes usable only here, after both the configuration and the port
                // have been read without a command error.
                this.pnlIPConfig.Enabled = true;
                m_CommManager.DisconnectAndConnectOnDemand();
            }
            else
            {
                if (Command.Error.Category == ErrorCategory.Command)
                {
                    this.lblIpConfigNotSupported.Visible = true;
                    this.pnlIPConfig.Enabled = false;
                    m_CommManager.DisconnectAndConnectOnDemand();
                }
                else
                    m_CommManager.Close();
            }
        }

        /// <summary>
        /// Second step of the IP write: after the address is accepted, writes the port. The chain
        /// is IPConfigSet, then IPServerSet, then IpConfigRenew, and any failure shows an error and
        /// closes.
        /// </summary>
        private void IPConfigSet_Handler(IPConfigSetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                Program.SelectedIP = Command.IPAddress;

                // Starts from the last port read, so fields not set here keep the device's
                // reported values.
                var cmd = new IPServerSetCommand(this.m_LastIPServerGet);

                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.IPServerSetCommand>(this.IPServerSet_Handler);

                try
                {
                    // If converting the box value throws, port 1 is sent instead.
                    cmd.Port = Convert.ToUInt32(this.ibxPort.Value);
                }
                catch (Exception)
                {
                    cmd.Port = 1;
                }

                m_CommManager.SendCommand(cmd);
            }
            else
            {
                MessageBox.Show(m_Shell,
                    "Error on writing IP configuration.",
                    "IP configuration",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                m_CommManager.Close();
            }
        }

        private void IPServerSet_Handler(IPServerSetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                // Records the new port as text only after the device accepted it.
                Program.SelectedPort = Command.Port.ToString();

                // Last write step: asks the device to apply the new IP settings.
                var cmd = new IpConfigRenewCommand();
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.IpConfigRenewCommand>(this.IpConfigRenew_Handler);
                m_CommManager.SendCommand(cmd);
            }
            else
            {
                MessageBox.Show(m_Shell,
                    "Error on writing IP configuration.",
                    "IP configuration",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                m_CommManager.Close();
            }
        }

        private void IpConfigRenew_Handler(IpConfigRenewCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                MessageBox.Show(m_Shell,
                    "IP configuration written successfully.",
                    "IP configuration",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                // The connection is closed on success too, not returned to on-demand, because the
                // device's address may just have changed.
                m_CommManager.Close();
            }
            else
            {
                MessageBox.Show(m_Shell,
                    "Error on writing IP configuration.",
                    "IP configuration",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                m_CommManager.Close();
            }
        }

        private void DateSet_Handler(DateSetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                // Second step of the clock sync. The time is taken from the PC clock again at this
                // moment, not copied from the date step.
                var cmd = new TimeSetCommand();

                cmd.dtTime = DateTime.Now;

                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.TimeSetCommand>(this.TimeSet_Handler);
                m_CommManager.SendCommand(cmd);
            }
            else
            {
                MessageBox.Show(m_Shell,
                    "Error while setting device date.",
                    "Date/Time",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                m_CommManager.Close();
            }
        }

        private void TimeSet_Handler(TimeSetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError || Command.Error.Category == ErrorCategory.Warning)
            {
                // Re-reads the clock to refresh the display before confirming. That re-read chain
                // ends the connection on its own, so this branch does not close it.
                GetDateTime();
                MessageBox.Show(m_Shell,
                    "The device clock has been successfully synchronized.",
                    "Date/Time",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(m_Shell,
                    "Error while setting device time.",
                    "Date/Time",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                m_CommManager.Close();
            }
        }

        #endregion

        #region GUI Control Events
        //  ------------------------------------------------------------------------------------------------------------------------

        private void btnSetDefault_Click(object sender, EventArgs e)
        {
            // Selecting DHCP off raises rdbDHCPOn_CheckedChanged if DHCP was on, which makes the
            // address fields editable and visible. The values are only placed in the controls, and
            // nothing is sent to the device.
            rdbDHCPOn.Checked = false;
            rdbDHCPOff.Checked = true;

            ipbIPAddress.Value = System.Net.IPAddress.Parse("192.168.128.128");
            ibxPort.Value = 55555;

            ipbSubnetMask.Value = System.Net.IPAddress.Parse("255.255.255.0");
            ipbGateway.IsEmpty = true;
        }

        private bool m_IPParameterReadOnly;
        /// <summary>
        /// Applies to the address, mask and gateway boxes but not to the port box.
        /// </summary>
        private bool IPParameterReadOnly
        {
            get
            {
                return this.m_IPParameterReadOnly;
            }
            set
            {
                this.m_IPParameterReadOnly = value;
                this.ipbIPAddress.ReadOnly = value;
                this.ipbSubnetMask.ReadOnly = value;
                this.ipbGateway.ReadOnly = value;
            }
        }

        /// <summary>
        /// Also covers the port box, unlike IPParameterReadOnly.
        /// </summary>
        private bool IPParameterVisible
        {
            set
            {
                this.ipbIPAddress.Visible = value;
                this.ipbSubnetMask.Visible = value;
                this.ipbGateway.Visible = value;
                this.ibxPort.Visible = value;
            }
        }

        private void rdbDHCPOn_CheckedChanged(object sender, EventArgs e)
        {
            // With DHCP on, the fields are locked and hidden. IPConfigAllGet_Handler shows them
            // again after a device read.
            this.IPParameterReadOnly = rdbDHCPOn.Checked;
            this.IPParameterVisible = !rdbDHCPOn.Checked;
        }

        private void btnIpGetFromDevice_Click(object sender, EventArgs e)
        {
            // Re-runs only the IP configuration read. Its handler continues into the port read and
            // then returns the link to on-demand.
            if (m_CommManager != null && m_CommManager.IsReady)
            {
                var cmd = new IPConfigAllGetCommand();
                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.IPConfigAllGetCommand>(this.IPConfigAllGet_Handler);

                m_CommManager.SendCommand(cmd);
            }
        }

        private void btnIpSetToDevice_Click(object sender, EventArgs e)
        {
            // A gateway entry the box could not parse blocks the write before anything is sent.
            // The gateway label text is used as the message caption.
            if (this.ipbGateway.LastException != null)
            {
                MessageBox.Show(this, "The given address seems to be invalid!", this.labelGateway.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (m_CommManager != null && m_CommManager.IsReady)
            {
                // Built from the last configuration read, then overwritten below according to the
                // DHCP choice.
                var cmd = new IPConfigSetCommand(this.m_LastIPConfigAllGet);

                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.IPConfigSetCommand>(this.IPConfigSet_Handler);

                if (this.rdbDHCPOff.Checked)
                {
                    cmd.DHCP = false;
                    cmd.IPAddress = ipbIPAddress.Text;
                    cmd.SubnetMask = ipbSubnetMask.Text;
                    cmd.Gateway = ipbGateway.Text;
                }
                else
                {
                    // With DHCP on, only the flag is changed. Address, mask and gateway stay as
                    // taken from the last read.
                    cmd.DHCP = true;
                }

                m_CommManager.SendCommand(cmd);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.m_Shell.Close();
        }

        private void tbcConfigurator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is the Date/Time tab, the second page added to the tab control, so switching
            // to it re-reads the device clock.
            if (tbcConfigurator.SelectedIndex == 1)
            {
                this.GetDateTime();
            }
        }

        private void btnDateTimeGetFromDevice_Click(object sender, EventArgs e)
        {
            this.GetDateTime();
        }

        private void btnDateTimeSetToDevice_Click(object sender, EventArgs e)
        {
            if (m_CommManager != null && m_CommManager.IsReady)
            {
                var cmd = new DateSetCommand();

                // Only the date is sent here. DateSet_Handler sends the time once the date has
                // been accepted.
                cmd.dtDate = DateTime.Now;

                cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<Jalvanor.Demos_Utils.Framework.Communication.Commands.DateSetCommand>(this.DateSet_Handler); ;
                m_CommManager.SendCommand(cmd);
            }
        }

        #endregion

        /// <summary>
        /// Wired to the gateway box's AddressEntryCompleted event in the designer. The body takes
        /// no action.
        /// </summary>
        private void ipbGateway_AddressEntryCompleted(Object sender, EventArgs e)
        {
        }
    }
}
