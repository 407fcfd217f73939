/*
 * Drives the Configurator program through a ProgramSession against a DeviceStandIn and checks two
 * things: the requests the device received and what the controls show afterwards. Start opens a
 * session that connects at once and blocks until the connection state is OnDemand with no pending
 * work, which the tests treat as the device being released. ClickAndWait repeats that wait after
 * each button. AfterConnect cuts the device's received log after the last DEV_INFO? request, so
 * assertions see only the traffic of the latest action. Control values are read and written
 * through Gui.Run, and result dialogs are answered with Gui.Answer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Stubs;
using Jalvanor.Utils.Configurator;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The Configurator (MainGUI with its MainControl, as Program joins them) against the stand-in:
    /// every action reconnects on demand, talks to the device and releases it again.
    /// </summary>
    public class ConfiguratorTests
    {
        #region Helpers
        /// <summary>
        /// Limit handed to Gui.WaitUntil and Gui.Answer for every wait in this class; a wait that
        /// runs past it fails the test.
        /// </summary>
        private const int Timeout = 30000;

        /// <summary>
        /// Starts the program connected to the device and waits until the connect reads are done and the device is released.
        /// </summary>
        private static ProgramSession Start(DeviceStandIn Device = null)
        {
            // The true argument makes the session connect right away, and waiting for OnDemand
            // ensures the connect reads have finished before a test looks at Received or at the
            // controls.
            ProgramSession session = new ProgramSession(() => new MainControl(), true, Device);
            WaitState(session, CommunicationManager.ConnectionStates.OnDemand);
            return session;
        }

        private static void WaitState(ProgramSession Session, CommunicationManager.ConnectionStates State)
        {
            // IsBusy must also be false, so the test does not go on while the communication layer
            // still reports work in progress; the state name is passed as the wait's description.
            Gui.WaitUntil(() => Session.Communication.ConnectionState == State && !Session.Communication.IsBusy, State.ToString(), Timeout);
        }

        private static T Get<T>(ProgramSession Session, string Name)
        {
            return Session.Control<T>(Name);
        }

        private static string Text(ProgramSession Session, string Name)
        {
            Control control = Get<Control>(Session, Name);
            // The control is looked up first and its Text is then read inside Gui.Run, which hands
            // back the value the lambda returned.
            return Gui.Run(() => control.Text);
        }

        /// <summary>
        /// Clicks a button of the Configurator and waits until the device is released again.
        /// </summary>
        private static void ClickAndWait(ProgramSession Session, string ButtonText)
        {
            // The click alone does not wait for the device work it starts, so the state wait
            // afterwards makes the next assertion see the finished result.
            Gui.ClickButton(Session.Shell, ButtonText);
            WaitState(Session, CommunicationManager.ConnectionStates.OnDemand);
        }

        /// <summary>
        /// The requests the stand-in received after the (last) connect sequence.
        /// </summary>
        private static List<string> AfterConnect(ProgramSession Session)
        {
            // The list is taken as Received returns it, and GetRange below copies the tail into a
            // new list.
            List<string> received = Session.Device.Received;
            // LastIndexOf returns -1 when no DEV_INFO? was received, so first becomes 0 and the
            // whole log is returned; for a log of REMOTE?, DEV_INFO?, DATE? first is 2 and the
            // result holds only DATE?.
            int first = received.LastIndexOf("DEV_INFO?") + 1;
            return received.GetRange(first, received.Count - first);
        }

        private static DateTime ShownTime(ProgramSession Session, string Name)
        {
            // Parsing uses the current culture, so the displayed text must be in that culture's
            // format, or DateTime.Parse throws a FormatException and the test fails.
            return DateTime.Parse(Text(Session, Name), CultureInfo.CurrentCulture);
        }
        #endregion

        #region Jobs
        [Fact]
        public void ConnectFillsInClockAndNetworkSettingsThenReleasesTheDevice()
        {
            using (ProgramSession session = Start())
            {
                // The connect sequence continues after DEV_INFO? with the two clock reads, then
                // the two network queries, and ends with REMOTE OFF, the release that Start waited
                // for.
                Assert.Equal(new[] { "DATE?", "TIME?", "IP_CONFIG_ALL?", "IP_SERVER? REMOTE", "REMOTE OFF" }, AfterConnect(session));
                Assert.Equal(new DateTime(2025, 6, 15), ShownTime(session, "txbDateTimeDevice").Date);
                // The PC time field must fall within the last two minutes, which allows for a slow
                // connect without pinning an exact time.
                Assert.InRange(ShownTime(session, "txbDateTimePC"), DateTime.Now.AddMinutes(-2), DateTime.Now);
                Assert.Equal("SRA-3006-A0042", Text(session, "txbHostname"));
                Assert.Equal("00:0A:3C:00:00:42", Text(session, "txbMac"));
                Assert.True(Gui.Run(() => Get<RadioButton>(session, "rdbDHCPOff").Checked));
                Assert.Equal("127.0.0.1", Text(session, "ipbIPAddress"));
                Assert.Equal("255.0.0.0", Text(session, "ipbSubnetMask"));
                Assert.Equal("127.0.0.254", Text(session, "ipbGateway"));
                // The port field must show the port DeviceStandIn listens on, so it is compared
                // with Device.Port and not with a fixed number.
                Assert.Equal(session.Device.Port.ToString(), Text(session, "ibxPort"));
                Assert.True(Gui.Run(() => Get<Panel>(session, "pnlIPConfig").Enabled));
            }
        }

        [Fact]
        public void ResetConnectionDropsTheOnDemandConnection()
        {
            using (ProgramSession session = Start())
            {
                // While the connection is on demand, the disconnect item carries the text Reset
                // Connection.
                ToolStripMenuItem reset = session.ShellMenu("toolStripMenuItemDisconnect");
                Assert.Equal("Reset Connection", Gui.Run(() => reset.Text));

                session.Click(reset);

                // After the reset the session must reach NotConnected; the configurator tabs are
                // then disabled and connecting over TCP/IP is offered again.
                WaitState(session, CommunicationManager.ConnectionStates.NotConnected);
                Assert.False(Gui.Run(() => Get<TabControl>(session, "tbcConfigurator").Enabled));
                Assert.True(Gui.Run(() => session.ShellMenu("toolStripMenuItemConnectTCPIP").Enabled));
            }
        }

        [Fact]
        public void GetFromDeviceReconnectsAndReadsTheNetworkSettingsAgain()
        {
            using (ProgramSession session = Start())
            {
                Gui.Run(() =>
                {
                    // The address and port are overwritten with other values first, so the checks
                    // below only pass if the device values were really read back.
                    Get<IPBox>(session, "ipbIPAddress").Text = "10.1.2.3";
                    Get<IntegerBox>(session, "ibxPort").Text = "1";
                });
                // The log is cleared so that the whole reconnect, not just the tail after
                // DEV_INFO?, can be compared.
                session.Device.ClearReceived();

                ClickAndWait(session, "Get from device");

                // REMOTE? and REMOTE ON take the device, RETURN_CODE_LIST? and DEV_INFO? follow,
                // then only the network queries; the clock is not read again, and REMOTE OFF
                // releases the device.
                Assert.Equal(new[] { "REMOTE?", "REMOTE ON", "RETURN_CODE_LIST?", "DEV_INFO?", "IP_CONFIG_ALL?", "IP_SERVER? REMOTE", "REMOTE OFF" }, session.Device.Received);
                Assert.Equal("127.0.0.1", Text(session, "ipbIPAddress"));
                Assert.Equal(session.Device.Port.ToString(), Text(session, "ibxPort"));
            }
        }

        [Fact]
        public void SetToDeviceWritesAddressesAndPortAndRenewsWithAnEmptyGateway()
        {
            using (ProgramSession session = Start())
            {
                Gui.Run(() =>
                {
                    Get<IPBox>(session, "ipbIPAddress").Text = "10.0.0.7";
                    Get<IPBox>(session, "ipbSubnetMask").Text = "255.255.0.0";
                    // An empty gateway must still be sent, as an empty quoted string in IP_CONFIG.
                    Get<IPBox>(session, "ipbGateway").Text = string.Empty;
                    Get<IntegerBox>(session, "ibxPort").Text = "4711";
                });

                // A result dialog titled IP configuration follows, so the click is followed by
                // Gui.Answer and not by ClickAndWait's state wait.
                Gui.ClickButton(session.Shell, "Set to device");

                Assert.Contains("IP configuration written successfully.", Gui.Answer("IP configuration", "OK", Timeout));
                // IP_CONFIG carries OFF, then address, mask and gateway in that order; the port
                // goes into IP_SERVER REMOTE with the trailing fields 1,DYN,0, and IP_CONFIG_RENEW
                // ends the write.
                Assert.Equal(new[] { "IP_CONFIG OFF,\"10.0.0.7\",\"255.255.0.0\",\"\"", "IP_SERVER REMOTE,4711,1,DYN,0", "IP_CONFIG_RENEW" }, AfterConnect(session));
                // After the renew the session must end NotConnected rather than OnDemand.
                WaitState(session, CommunicationManager.ConnectionStates.NotConnected);
            }
        }

        [Fact]
        public void SetToDefaultFillsInTheDefaultsLocally()
        {
            using (ProgramSession session = Start())
            {
                // DHCP is switched on first, so the checks also show that Set to default turns it
                // off again.
                Gui.Run(() => Get<RadioButton>(session, "rdbDHCPOn").PerformClick());
                session.Device.ClearReceived();

                ClickAndWait(session, "Set to default");

                Assert.True(Gui.Run(() => Get<RadioButton>(session, "rdbDHCPOff").Checked));
                Assert.Equal("192.168.128.128", Text(session, "ipbIPAddress"));
                Assert.Equal("255.255.255.0", Text(session, "ipbSubnetMask"));
                Assert.Equal(string.Empty, Text(session, "ipbGateway"));
                Assert.Equal("55555", Text(session, "ibxPort"));
                // An empty log shows that Set to default only changes the controls and sends
                // nothing, although ClickAndWait still waits for OnDemand.
                Assert.Empty(session.Device.Received);
            }
        }

        [Fact]
        public void DhcpSwitchHidesTheAddressFieldsAndSetToDeviceSendsDhcpOn()
        {
            using (ProgramSession session = Start())
            {
                string[] fields = { "ipbIPAddress", "ipbSubnetMask", "ipbGateway", "ibxPort" };

                Gui.Run(() => Get<RadioButton>(session, "rdbDHCPOn").PerformClick());
                // DHCP on must hide all four address and port fields, and DHCP off must show them
                // again.
                Assert.All(fields, f => Assert.False(Gui.Run(() => Get<Control>(session, f).Visible)));
                Gui.Run(() => Get<RadioButton>(session, "rdbDHCPOff").PerformClick());
                Assert.All(fields, f => Assert.True(Gui.Run(() => Get<Control>(session, f).Visible)));

                Gui.Run(() => Get<RadioButton>(session, "rdbDHCPOn").PerformClick());
                Gui.ClickButton(session.Shell, "Set to device");
                Gui.Answer("IP configuration", "OK", Timeout);
                // With DHCP on, the fields still hold the values read at connect, and the first
                // request sends them with ON in place of OFF.
                Assert.Equal("IP_CONFIG ON,\"127.0.0.1\",\"255.0.0.0\",\"127.0.0.254\"", AfterConnect(session)[0]);
            }
        }

        [Fact]
        public void DateTimeTabAndGetDateAndTimeReadTheDeviceClock()
        {
            using (ProgramSession session = Start())
            {
                session.Device.ClearReceived();
                // Selecting the second tab starts a clock read by itself, with no button; clearing
                // the log first leaves only DATE?, TIME? and the release after the reconnect.
                Gui.Run(() => Get<TabControl>(session, "tbcConfigurator").SelectedIndex = 1);
                WaitState(session, CommunicationManager.ConnectionStates.OnDemand);
                Assert.Equal(new[] { "DATE?", "TIME?", "REMOTE OFF" }, AfterConnect(session));

                // The device time field is emptied, so the final assertion proves the button
                // filled it in again.
                Gui.Run(() => Get<TextBox>(session, "txbDateTimeDevice").Text = string.Empty);
                session.Device.ClearReceived();
                ClickAndWait(session, "Get date and time");

                Assert.Equal(new[] { "DATE?", "TIME?", "REMOTE OFF" }, AfterConnect(session));
                Assert.Equal(new DateTime(2025, 6, 15), ShownTime(session, "txbDateTimeDevice").Date);
            }
        }

        [Fact]
        public void SynchronizeDeviceClockSetsThePcTimeAndShowsIt()
        {
            using (ProgramSession session = Start())
            {
                Gui.Run(() => Get<TabControl>(session, "tbcConfigurator").SelectedIndex = 1);
                WaitState(session, CommunicationManager.ConnectionStates.OnDemand);
                // Taken just before the click, this is the PC time that the DATE command and the
                // shown device time are compared with.
                DateTime before = DateTime.Now;

                Gui.ClickButton(session.Shell, "Synchronize device clock");

                Assert.Contains("successfully synchronized", Gui.Answer("Date/Time", "OK", Timeout));
                WaitState(session, CommunicationManager.ConnectionStates.OnDemand);
                List<string> sent = AfterConnect(session);
                // The DATE command carries the PC date as two-digit day, month and year separated
                // by dots, formatted with the invariant culture.
                Assert.Equal("DATE " + before.ToString("dd.MM.yy", CultureInfo.InvariantCulture), sent[0]);
                Assert.StartsWith("TIME ", sent[1]);
                // The shown device time must lie between two seconds before the click and two
                // seconds after now, covering the write and the read-back.
                Assert.InRange(ShownTime(session, "txbDateTimeDevice"), before.AddSeconds(-2), DateTime.Now.AddSeconds(2));
            }
        }

        [Fact]
        public void CloseEndsTheProgram()
        {
            using (ProgramSession session = Start())
            {
                Gui.ClickButton(session.Shell, "Close");

                // The shell counts as closed once it is disposed or hidden.
                Gui.WaitUntil(() => session.Shell.IsDisposed || !session.Shell.Visible, "shell closed", Timeout);
            }
        }

        [Fact]
        public void ExitSavesTheConnectionTheDialogOffersAtTheNextStart()
        {
            int port;
            // false starts the session without connecting, so the connection is made through the
            // Connect TCP/IP dialog.
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false))
            {
                port = session.Device.Port;
                session.Click(session.ShellMenu("toolStripMenuItemConnectTCPIP"));
                Form dialog = Gui.WaitForForm("Connect TCP/IP");
                Gui.Run(() =>
                {
                    // The dialog gets the loopback address and the DeviceStandIn port, which the
                    // second session's dialog must offer again.
                    Gui.Find<IPBox>(dialog, "ipbAddress").Value = System.Net.IPAddress.Loopback;
                    Gui.Find<NumericUpDown>(dialog, "nudPort").Value = port;
                });
                Gui.ClickButton(dialog, "OK");
                WaitState(session, CommunicationManager.ConnectionStates.OnDemand);

                session.Click(session.ShellMenu("toolStripMenuItemExit"));
                // The first session must have closed its shell after Exit before the second
                // session starts.
                Gui.WaitUntil(() => session.Shell.IsDisposed || !session.Shell.Visible, "shell closed", Timeout);
            }
            // The second session gets null for the device and true as its fourth argument; it only
            // opens the dialog, checks it and cancels without connecting.
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false, null, true))
            {
                session.Click(session.ShellMenu("toolStripMenuItemConnectTCPIP"));
                Form dialog = Gui.WaitForForm("Connect TCP/IP");

                Assert.Equal("127.0.0.1", Gui.Run(() => Gui.Find<IPBox>(dialog, "ipbAddress").Value.ToString()));
                Assert.Equal(port, Gui.Run(() => (int)Gui.Find<NumericUpDown>(dialog, "nudPort").Value));
                Gui.ClickButton(dialog, "Cancel");
            }
        }
        #endregion

        #region Rules and error paths
        [Theory]
        [InlineData("IP_CONFIG_ALL?")]
        [InlineData("IP_SERVER?")]
        public void CommandErrorOnTheNetworkQueriesShowsNotSupportedAndReleasesTheDevice(string Query)
        {
            DeviceStandIn device = new DeviceStandIn();
            // The return code is set before Start(0) and before the session exists, so it is
            // already in place for the connect reads.
            device.SetReturnCode(Query, 401);
            device.Start(0);
            using (ProgramSession session = Start(device))
            {
                Assert.True(Gui.Run(() => Get<Label>(session, "lblIpConfigNotSupported").Visible));
                // The last request must be REMOTE OFF, so the device is released even after the
                // query failed.
                Assert.Equal("REMOTE OFF", device.Received[device.Received.Count - 1]);
            }
        }

        [Fact]
        public void OtherErrorOnTheNetworkQueryDropsTheConnection()
        {
            DeviceStandIn device = new DeviceStandIn();
            // Return code 405 on IP_CONFIG_ALL? must not show the not-supported label; instead the
            // connection drops to NotConnected and the tabs are disabled.
            device.SetReturnCode("IP_CONFIG_ALL?", 405);
            device.Start(0);
            // The Start helper is not used, because it waits for OnDemand, a state this session
            // never settles in.
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                WaitState(session, CommunicationManager.ConnectionStates.NotConnected);
                Assert.False(Gui.Run(() => Get<Label>(session, "lblIpConfigNotSupported").Visible));
                Assert.False(Gui.Run(() => Get<TabControl>(session, "tbcConfigurator").Enabled));
            }
        }

        [Fact]
        public void SetToDeviceRefusesAnInvalidGateway()
        {
            using (ProgramSession session = Start())
            {
                // The last octet 256 is outside 0 to 255, so the check rejects it with a Def.
                // Gateway dialog, and the empty log shows no request reached the device.
                Gui.Run(() => Get<IPBox>(session, "ipbGateway").Text = "10.0.0.256");
                session.Device.ClearReceived();

                Gui.ClickButton(session.Shell, "Set to device");

                Assert.Contains("The given address seems to be invalid!", Gui.Answer("Def. Gateway", "OK", Timeout));
                Assert.Empty(session.Device.Received);
            }
        }

        [Theory]
        [InlineData("IP_CONFIG", 0, "Set to device", "IP configuration", "Error on writing IP configuration.")]
        [InlineData("TIME", 1, "Synchronize device clock", "Date/Time", "Error while setting device time.")]
        public void WriteErrorIsReportedAndDropsTheConnection(string Command, int Tab, string ButtonText, string Title, string Message)
        {
            DeviceStandIn device = new DeviceStandIn();
            // In both cases the write command gets 402; the tab holding the button is selected and
            // its reads finish, then the click must show the given error text and leave the
            // session NotConnected.
            device.SetReturnCode(Command, 402);
            device.Start(0);
            using (ProgramSession session = Start(device))
            {
                Gui.Run(() => Get<TabControl>(session, "tbcConfigurator").SelectedIndex = Tab);
                WaitState(session, CommunicationManager.ConnectionStates.OnDemand);

                Gui.ClickButton(session.Shell, ButtonText);

                Assert.Contains(Message, Gui.Answer(Title, "OK", Timeout));
                WaitState(session, CommunicationManager.ConnectionStates.NotConnected);
            }
        }

        [Fact]
        public void PortFieldTakesDigitsUpToItsMaximumOnly()
        {
            using (ProgramSession session = Start())
            {
                IntegerBox port = Get<IntegerBox>(session, "ibxPort");
                // A valid value is set first, and each refused text must then leave both Text and
                // Value at 4711.
                Gui.Run(() => port.Text = "4711");

                // A letter, a minus sign and a six-digit number are each refused; the last shows
                // that the box keeps a maximum below 100000.
                foreach (string refused in new[] { "47a1", "-1", "100000" })
                {
                    Gui.Run(() => port.Text = refused);
                    Assert.Equal("4711", Gui.Run(() => port.Text));
                    Assert.Equal(4711, Gui.Run(() => port.Value));
                }
            }
        }
        #endregion
    }
}
