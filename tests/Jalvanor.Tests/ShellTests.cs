/*
 * Runs the shell's jobs through ProgramSession with the LevelMeter main control plugged in:
 * connecting from arguments, through the TCP/IP and serial dialogs and after a failed selftest,
 * then disconnect, close, shutdown, logging, options, settings and user configuration files, and
 * fullscreen. Sessions created with false as the second argument start unconnected, so those tests
 * connect by dialog or need no device; the others call WaitConnected first. Dialogs and message
 * boxes are found by their titles and answered with the Gui helpers while the program keeps
 * running, and files go to the temp folder through TempFile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Jalvanor.Demos.LevelMeter;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Widgets;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.Shell.Dialogs;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Stubs;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The shell's jobs (MainGUI), run with the LevelMeter main control as its Program joins them.
    /// </summary>
    public class ShellTests
    {
        /// <summary>
        /// Deletes any leftover from an earlier run so that a wait on File.Exists cannot be met by
        /// an old file; File.Delete does nothing when the file is absent.
        /// </summary>
        private static string TempFile(string Name)
        {
            string path = Path.Combine(Path.GetTempPath(), "jalvanor-tests-" + Name);
            File.Delete(path);
            return path;
        }

        [Fact]
        public void ConnectFromTheArgumentsShowsTheDeviceInTheStatusBar()
        {
            // Without further arguments the session connects to its own device; the FW text is
            // waited for first, and then the exact status fields are compared.
            using (ProgramSession session = new ProgramSession(() => new MainControl()))
            {
                session.WaitConnected();
                Gui.WaitUntil(() => session.StatusText.Contains("FW:"), "status bar");

                Assert.Contains("Device: Jalvanor SRA-3006 LNB A-0042", session.StatusText);
                Assert.Contains("FW: V2.1.0 build 130", session.StatusText);
                Assert.Contains("Comm.: TcpIp", session.StatusText);
                // The TCP/IP connect item must be disabled while connected.
                Assert.False(Gui.Run(() => session.ShellMenu("toolStripMenuItemConnectTCPIP").Enabled));
            }
        }

        [Fact]
        public void ConnectTcpIpFromTheMenuDialog()
        {
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false))
            {
                Assert.Contains("Please connect to device", session.StatusText);

                session.Click(session.ShellMenu("toolStripMenuItemConnectTCPIP"));
                Form dialog = Gui.WaitForForm("Connect TCP/IP");
                Gui.Run(() =>
                {
                    // Loopback and the device's port point the dialog at the session's device;
                    // after connecting, both must be kept as the last-used address in the shell
                    // configuration.
                    Gui.Find<IPBox>(dialog, "ipbAddress").Value = IPAddress.Loopback;
                    Gui.Find<NumericUpDown>(dialog, "nudPort").Value = session.Device.Port;
                });
                Gui.ClickButton(dialog, "OK");

                session.WaitConnected();
                Assert.Equal("127.0.0.1", Gui.Run(() => session.Shell.ShellApplConfiguration.LastIP));
                Assert.Equal(session.Device.Port, Gui.Run(() => session.Shell.ShellApplConfiguration.LastTcpIpPort));
            }
        }

        [Fact]
        public void ConnectSerialToAPseudoTerminalEndsInPortCannotBeOpened()
        {
            string link = TempFile("serial");
            // socat makes a linked pair of pseudo-terminals, with one end at the temp path;
            // Process.Start throws if socat cannot be started. Opening that path as a serial port
            // must be reported, and the program must stay unconnected with the serial item
            // enabled.
            using (Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + " pty,raw,echo=0") { UseShellExecute = false }))
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false))
            {
                try
                {
                    // The link appears only once socat has created it, so the dialog is used only
                    // after that.
                    Gui.WaitUntil(() => File.Exists(link), "pseudo-terminal");
                    session.Click(session.ShellMenu("toolStripMenuItemConnectSerial"));
                    Form dialog = Gui.WaitForForm("Connect serial");
                    Gui.Run(() => Gui.Find<ComboBox>(dialog, "cbxPortName").Text = link);
                    Gui.ClickButton(dialog, "OK");

                    Gui.WaitUntil(() => session.StatusText.Contains("Port cannot be opened"), "serial open error");
                    Assert.Equal(CommunicationManager.ConnectionStates.NotConnected, session.State);
                    Assert.True(Gui.Run(() => session.ShellMenu("toolStripMenuItemConnectSerial").Enabled));
                }
                finally
                {
                    // Killed in finally so that no socat process outlives the test.
                    socat.Kill();
                }
            }
        }

        [Fact]
        public void FailedSelftestShowsItsDetailsCancelEndsInNoDeviceAndIgnoreConnects()
        {
            DeviceStandIn device = new DeviceStandIn();
            // The failure flag is set before the device starts, so the first connect already meets
            // the failed selftest.
            device.SelftestFailed = true;
            device.Start(0);
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                // Yes opens the details, and Cancel there must give up the connection with "No
                // device found".
                Gui.Answer("Problems while device selftest diagnosis", "Yes");
                Gui.ClickButton(SelftestDetailsWithFailedSynthesizer(), "Cancel");
                Gui.WaitUntil(() => session.StatusText.Contains("No device found"), "no device found");

                // The second attempt goes through the TCP/IP dialog to the same device; Ignore
                // accepts the failed selftest, and the program must then connect and start
                // measuring with LEVEL? ALL.
                session.Click(session.ShellMenu("toolStripMenuItemConnectTCPIP"));
                Form connect = Gui.WaitForForm("Connect TCP/IP");
                Gui.Run(() => Gui.Find<NumericUpDown>(connect, "nudPort").Value = device.Port);
                Gui.ClickButton(connect, "OK");
                Gui.Answer("Problems while device selftest diagnosis", "Yes");
                Gui.ClickButton(SelftestDetailsWithFailedSynthesizer(), "Ignore");

                session.WaitConnected();
                Gui.WaitUntil(() => device.Received.Contains("LEVEL? ALL"), "measurement");
            }
        }

        private static Form SelftestDetailsWithFailedSynthesizer()
        {
            // Exactly one item in the details list must have failed, and it must be the
            // synthesizer; Single throws when there are none or several.
            Form details = Gui.WaitForForm("Device Selftest Diagnosis");
            ListView tests = Gui.Run(() => Gui.Find<ListView>(details, "lsvDetails"));
            Assert.Equal("Synthesizer", Gui.Run(() => tests.Items.Cast<SelftestMsgBox.DetailsItem>().Single(i => !i.Data.State).Data.Name));
            return details;
        }

        [Fact]
        public void DisconnectSwitchesRemoteOffAndClosesTheConnection()
        {
            using (ProgramSession session = new ProgramSession(() => new MainControl()))
            {
                session.WaitConnected();
                Gui.WaitUntil(() => session.Device.Received.Contains("LEVEL? ALL"), "polling");

                // Disconnect must send REMOTE OFF, take the device out of remote and return the
                // status bar to the connect prompt.
                session.Click(session.ShellMenu("toolStripMenuItemDisconnect"));

                Gui.WaitUntil(() => session.State == CommunicationManager.ConnectionStates.NotConnected, "disconnected");
                Assert.Contains("REMOTE OFF", session.Device.Received);
                Assert.False(session.Device.RemoteOn);
                Assert.Contains("Please connect to device", session.StatusText);
            }
        }

        [Fact]
        public void CloseWhileConnectedSwitchesRemoteOffAndSavesTheSettings()
        {
            using (ProgramSession session = new ProgramSession(() => new MainControl()))
            {
                session.WaitConnected();

                // Close is posted rather than run, so the test does not block on it and can wait
                // for the shell to close.
                Gui.Post(() => session.Shell.Close());

                Gui.WaitUntil(() => session.Shell.IsDisposed || !session.Shell.Visible, "shell closed");
                Assert.Contains("REMOTE OFF", session.Device.Received);
                // The settings file must hold the port used in this run, which shows it was
                // written on close.
                Assert.Contains("<LastTcpIpPort>" + session.Device.Port + "<", File.ReadAllText(ProgramSession.SettingsFile(typeof(MainControl))));
            }
        }

        [Fact]
        public void ShutDownAsksAndSendsPowerOff()
        {
            using (ProgramSession session = new ProgramSession(() => new MainControl()))
            {
                session.WaitConnected();

                // Answering No must leave POWER_OFF unsent; answering Yes sends it and closes the
                // connection.
                session.Click(session.ShellMenu("toolStripMenuItemshutDown"));
                Gui.Answer("Shutdown device?", "No");
                Assert.DoesNotContain("POWER_OFF", session.Device.Received);

                session.Click(session.ShellMenu("toolStripMenuItemshutDown"));
                Gui.Answer("Shutdown device?", "Yes");

                Gui.WaitUntil(() => session.State == CommunicationManager.ConnectionStates.NotConnected, "closed after shutdown");
                Assert.Contains("POWER_OFF", session.Device.Received);
            }
        }

        [Fact]
        public void LogFileHoldsTheSentAndReceivedLines()
        {
            // Logging runs for one second so that some traffic is written, and the file is read
            // only after the session has been disposed.
            string log = TempFile("shell.log");
            using (ProgramSession session = new ProgramSession(() => new MainControl()))
            {
                session.WaitConnected();

                session.Click(session.ShellMenu("toolStripMenuItemStartLog"));
                Gui.AnswerFileDialog("Save", log);
                Gui.WaitUntil(() => session.ShellMenu("toolStripMenuItemStopLog").Enabled, "log started");
                Gui.Pause(1000);
                session.Click(session.ShellMenu("toolStripMenuItemStopLog"));
                Gui.WaitUntil(() => session.ShellMenu("toolStripMenuItemStartLog").Enabled, "log stopped");
            }

            string text = File.ReadAllText(log);
            // Only markers are checked: the two arrow prefixes, a polled command and a reply
            // fragment.
            Assert.Contains("<- ", text);
            Assert.Contains("SWEEP_STATE?;", text);
            Assert.Contains("-> ", text);
            Assert.Contains(",0;", text);
        }

        [Fact]
        public void OptionsDialogChangesTheLogSettings()
        {
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false))
            {
                // OK in the options dialog must carry ShowRawLogData to both the shell
                // configuration and the communication object.
                session.Click(session.ShellMenu("tsmiOptions"));
                Form dialog = Gui.WaitForForm("Options");
                Gui.Run(() => Gui.Find<CheckBox>(dialog, "ckbShowRawData").Checked = true);
                Gui.ClickButton(dialog, "OK");
                Gui.WaitUntil(() => dialog.IsDisposed, "options closed");

                Assert.True(Gui.Run(() => session.Shell.ShellApplConfiguration.ShowRawLogData));
                Assert.True(Gui.Run(() => session.Communication.ShowRawLogData));
            }

            DialogResult withoutData = DialogResult.None;
            // frmOptions.Show without data must show an error box and return Cancel; it is posted
            // so the test can answer the box while it is running.
            Gui.Post(() => withoutData = frmOptions.Show(null, null));
            Assert.Contains("No data to show!", Gui.Answer("Error", "OK"));
            Gui.WaitUntil(() => withoutData == DialogResult.Cancel, "Options without data to return Cancel");
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndReadAtTheNextStart()
        {
            using (ProgramSession session = new ProgramSession(() => new MainControl()))
            {
                session.WaitConnected();
                // The changed value is saved when the session is disposed.
                Gui.Run(() => session.Shell.ShellApplConfiguration.NumberOfLogLines = 7);
            }

            Assert.True(File.Exists(ProgramSession.SettingsFile(typeof(MainControl))));
            // The second session starts unconnected on the saved file and must read back 7, the
            // last IP and the main control's MaxUpdateRate of 5, with no error form open.
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false, null, true))
            {
                Assert.Equal(7, Gui.Run(() => session.Shell.ShellApplConfiguration.NumberOfLogLines));
                Assert.Equal("127.0.0.1", Gui.Run(() => session.Shell.ShellApplConfiguration.LastIP));
                Assert.Equal(5, ((Jalvanor.Demos.LevelMeter.ApplConfiguration)Gui.Run(() => session.MainControl.ApplConfigurationData)).MaxUpdateRate);
                Assert.DoesNotContain("Error", Gui.OpenFormsText());
            }
        }

        [Fact]
        public void UserConfigurationIsSavedAndLoadingSendsItToTheDevice()
        {
            string file = TempFile("userconfig.xml");
            using (ProgramSession session = new ProgramSession(() => new MainControl()))
            {
                session.WaitConnected();
                // Waiting for LEVEL? ALL makes sure the main control holds device values before
                // they are saved.
                Gui.WaitUntil(() => session.Device.Received.Contains("LEVEL? ALL"), "configuration read");

                session.Click(session.ShellMenu("tsmiSaveConfiguration"));
                Gui.AnswerFileDialog("Save user configuration", file);
                Gui.WaitUntil(() => File.Exists(file) && new FileInfo(file).Length > 0, "configuration saved");
                string saved = File.ReadAllText(file);
                Assert.Contains("<LevelMeterFeature>", saved);
                // The saved frequency is rewritten in the file so that loading it must change the
                // device; the log is cleared first so the check sees only commands sent by the
                // load.
                File.WriteAllText(file, saved.Replace("935200000", "100500000"));

                session.Device.ClearReceived();
                session.Click(session.ShellMenu("tsmiLoadConfiguration"));
                Gui.AnswerFileDialog("Load user configuration", file);

                Gui.WaitUntil(() => session.Device.Received.Exists(r => r.StartsWith("Level_CONFIG 100500000,")), "configuration sent");
                // Both the Level_CONFIG command and the device's frequency must change to 100.5
                // MHz.
                Gui.WaitUntil(() => session.Device.LevelFcent == 100.5e6, "device changed");
            }
        }

        [Fact]
        public void FullscreenByCtrlFAndBackByEscWhereTheMainControlAllowsIt()
        {
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false))
            {
                MenuStrip menu = Gui.Run(() => Gui.Field<MenuStrip>(session.Shell, "menuStrip"));

                // With AllowFullscreen off, Ctrl+F must do nothing; the 300 pause gives the key
                // handling time to act before the check.
                Gui.PressKey(session.Shell, Keys.Control | Keys.F);
                Gui.Pause(300);
                Assert.False(Gui.Run(() => session.Shell.Fullscreen));

                Gui.Run(() => ((Jalvanor.Demos.LevelMeter.ApplConfiguration)session.MainControl.ApplConfigurationData).AllowFullscreen = true);
                // Once fullscreen is allowed, Ctrl+F shows an info box on how to leave it and
                // hides the menu; Esc then restores both.
                Gui.PressKey(session.Shell, Keys.Control | Keys.F);
                Assert.Contains("leave fullscreen", Gui.Answer("Fullscreen Info", "OK"));
                Assert.True(Gui.Run(() => session.Shell.Fullscreen && !menu.Visible));

                Gui.PressKey(session.Shell, Keys.Escape);
                Gui.WaitUntil(() => !session.Shell.Fullscreen && menu.Visible, "fullscreen left");
            }
        }
    }
}
