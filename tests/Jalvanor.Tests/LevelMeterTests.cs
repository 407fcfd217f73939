/*
 * Drives the LevelMeter program's MainControl through its window and checks both what the window
 * shows and which requests the device receives. Each test opens a ProgramSession, either through
 * StartAndWaitForValues or with a device set up beforehand, and disposes it at the end of its
 * using block. UI objects are read through Gui.Run or inside Gui.WaitUntil conditions, which run
 * on Gui's UI thread, and private fields are reached with Gui.Field. Requests are checked by exact
 * match against Received, so a waited-for string must equal a whole request.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Jalvanor.Demos.LevelMeter;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Features.Lnb;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The LevelMeter's jobs, through MainGUI and its MainControl as Program joins them.
    /// </summary>
    public class LevelMeterTests
    {
        /// <summary>
        /// Opens a session, waits for the connection and then polls until the first table row ends
        /// in " dBm", so callers start with at least one measured value on screen.
        /// </summary>
        private static ProgramSession StartAndWaitForValues()
        {
            ProgramSession session = new ProgramSession(() => new MainControl());
            session.WaitConnected();
            // WaitUntil evaluates the condition on the UI thread, so RowValue's reflection reads
            // happen there; before any row exists RowValue yields an empty string, which keeps the
            // condition false instead of throwing.
            Gui.WaitUntil(() => RowValue(session, 0).EndsWith(" dBm"), "level values");
            return session;
        }

        /// <summary>
        /// Reads the private m_Rows list of the "vData" DataView and returns the text of that row's
        /// Value TextPoint; with fewer rows than Row + 1, for example Row 0 and an empty list, it
        /// returns "".
        /// </summary>
        private static string RowValue(ProgramSession Session, int Row)
        {
            IList rows = Gui.Field<IList>(Gui.Field<DataView>(Session.MainControl, "vData"), "m_Rows");
            return (rows.Count > Row) ? Gui.Field<TextPoint>(rows[Row], "Value").Text : string.Empty;
        }

        private static void Select(ProgramSession Session, string ComboName, int Index)
        {
            // Sets the drop-down by position; the tests below tie index 3 of tscbRBW to 30 kHz and
            // index 4 of tscbAvgValue to 6 s through the requests they await.
            Gui.Run(() => Session.Control<ToolStripComboBox>(ComboName).SelectedIndex = Index);
        }

        [Fact]
        public void ConnectSetsLevelModeAndDbmAndReadsEveryFeature()
        {
            Jalvanor.Stubs.DeviceStandIn device = new Jalvanor.Stubs.DeviceStandIn();
            device.Start(0);
            // The device begins in another mode and unit, so the later assertions show that the
            // program switched them to LEVEL and dBm itself.
            device.Answer("MODE SCOPE");
            device.Answer("UNIT dBuV");
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                session.WaitConnected();
                // The first "LEVEL? ALL" is taken as the point by which every set-up query is
                // expected in Received; the loop then asserts them without waiting.
                Gui.WaitUntil(() => session.Device.Received.Contains("LEVEL? ALL"), "measurement");

                Assert.Equal("LEVEL", device.Mode);
                Assert.Equal("dBm", device.Unit);
                foreach (string query in new[] { "RBW_LIST?", "LEVEL_CONFIG?", "LEVEL_AVG_CONFIG?", "LNB_CTRL?", "DEMOD_MODE?", "AUDIO_VOLUME?", "ANT_HANDLE_PREAMP?" })
                {
                    Assert.Contains(query, device.Received);
                }
                TabControl tabs = session.Control<TabControl>("tbcDisplay");
                // AllText gathers the Text of every control below the tab control, so this passes
                // when any tab or child shows "LNB".
                Assert.Contains("LNB", Gui.Run(() => Gui.AllText(tabs)));
            }
        }

        [Fact]
        public void LevelDisplayShowsEveryResultTypeAndKeepsUpdating()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                Display counters = session.Control<Display>("dspProperties03");
                // This value changes from one sweep to the next; capturing it and waiting for a
                // different one shows the display keeps updating.
                string first = Gui.Run(() => counters.Value02Text);
                Gui.WaitUntil(() => counters.Value02Text != first, "next sweep");

                IList rows = Gui.Run(() => Gui.Field<IList>(session.Control<DataView>("vData"), "m_Rows"));
                // Six rows are expected, one per result type, with MAX_AVG last at index 5.
                Assert.Equal(6, rows.Count);
                Assert.Equal("MAX_AVG", Gui.Field<string>(rows[5], "Name"));
                // The first row must be a negative level with two decimals, for example "-41.27
                // dBm".
                Assert.Matches(@"^-\d+\.\d\d dBm$", RowValue(session, 0));
            }
        }

        [Fact]
        public void GeneralTabShowsTheSettingsAndTheUpdateRate()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                Display first = session.Control<Display>("dspProperties01");
                Display second = session.Control<Display>("dspProperties02");
                Display third = session.Control<Display>("dspProperties03");
                FrameMeter rate = session.Control<FrameMeter>("fmrFramesPerSecond");
                // The displays fill after the first values arrive, so the test waits for a
                // positive frame rate and a non-empty update interval before comparing texts.
                Gui.WaitUntil(() => rate.Value > 0 && third.Value01Text.Length > 0, "update rate");

                // These are the device's starting settings: 935 200 000 Hz shown as "935.20 MHz"
                // and a -10 dBm reference level, the same values found in the Level_CONFIG request
                // of the RBW test.
                Assert.Equal("935.20 MHz", Gui.Run(() => first.Value01Text));
                Assert.Equal("-10 dBm", Gui.Run(() => first.Value02Text));
                Assert.Equal("1 s", Gui.Run(() => first.Value04Text));
                Assert.Equal("ALL", Gui.Run(() => second.Value01Text));
                Assert.Equal("100 kHz", Gui.Run(() => second.Value02Text));
                Assert.Equal("50.00 ms", Gui.Run(() => third.Value01Text));
            }
        }

        [Fact]
        public void FcentDialogSetsTheCenterFrequency()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                session.Click(session.Control<ToolStripButton>("tsbFcent"));
                // WaitForForm polls for a visible form whose title contains the text, so it works
                // whether the dialog opens before or after session.Click returns.
                Form dialog = Gui.WaitForForm("Center frequency");
                Gui.Run(() =>
                {
                    FrequencyInput input = Gui.Find<FrequencyInput>(dialog, null);
                    // 100500 in kHz is 100.5 MHz, i.e. 100.5e6 Hz, the value the device must
                    // receive and the display must show as "100.50 MHz".
                    Gui.Find<TextBox>(input, "txbFrequency").Text = "100500";
                    Gui.Find<ComboBox>(input, "cbxUnits").SelectedItem = "kHz";
                });
                // ClickButton posts the click and returns at once, so the test thread is not held
                // while the modal dialog closes.
                Gui.ClickButton(dialog, "OK");

                Gui.WaitUntil(() => session.Device.LevelFcent == 100.5e6, "device tuned");
                Gui.WaitUntil(() => session.Control<Display>("dspProperties01").Value01Text == "100.50 MHz", "shown");
            }
        }

        [Fact]
        public void RbwVbwReferenceLevelAndAveragingDropDownsSetTheDevice()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                Select(session, "tscbRBW", 3);
                // After RBW index 3 only the second field becomes 30000; the other fields keep
                // OFF, 0 and -10, so an exact match is possible.
                Gui.WaitUntil(() => session.Device.Received.Contains("Level_CONFIG 935200000,30000,OFF,0,-10"), "RBW 30 kHz");
                Gui.WaitUntil(() => session.Control<Display>("dspProperties02").Value02Text == "30 kHz", "RBW shown");

                Select(session, "tscbVBW", 3);
                // Only the prefix is fixed, since the trailing reference-level field is checked in
                // the next step.
                Gui.WaitUntil(() => session.Device.Received.Exists(r => r.StartsWith("Level_CONFIG 935200000,30000,ON,1000,")), "VBW 1 kHz");

                Select(session, "tscbReferenceLevel", 6);
                Gui.WaitUntil(() => session.Device.Received.Exists(r => r.StartsWith("Level_CONFIG") && r.EndsWith(",20")), "RL 20 dBm");

                Select(session, "tscbAvgValue", 4);
                Gui.WaitUntil(() => session.Device.Received.Contains("Level_AVG_CONFIG 6"), "AVG 6 s");
                Gui.WaitUntil(() => session.Control<Display>("dspProperties01").Value04Text == "6 s", "AVG shown");
            }
        }

        [Fact]
        public void ResetMinMaxAndResetAllAreSent()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                // PerformClick runs inside Gui.Run, so the click handler has finished on the UI
                // thread before the wait starts.
                Gui.Run(() => session.Control<ToolStripMenuItem>("tsmiResetMinMax").PerformClick());
                Gui.WaitUntil(() => session.Device.Received.Contains("RESULTTYPE_RESET_MIN_MAX"), "reset min/max");

                Gui.Run(() => session.Control<ToolStripMenuItem>("tsmiResetAll").PerformClick());
                // Contains compares whole strings, so the earlier "RESULTTYPE_RESET_MIN_MAX" entry
                // cannot satisfy this wait.
                Gui.WaitUntil(() => session.Device.Received.Contains("RESULTTYPE_RESET"), "reset all");
                Assert.Equal(CommunicationManager.ConnectionStates.Connected, session.State);
            }
        }

        [Fact]
        public void ChartOffPausesTheChartAndChartOnResumesIt()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                ToolStripButton button = session.Control<ToolStripButton>("tsbGraphicalUpdate");
                DataView chart = session.Control<DataView>("vData");
                Display counters = session.Control<Display>("dspProperties03");

                Gui.Run(() => button.PerformClick());
                Assert.Equal("Chart On", Gui.Run(() => button.Text));
                Assert.Equal("[Chart update paused]", Gui.Run(() => chart.InfoLabelText));
                string paused = RowValue(session, 0);
                string counter = Gui.Run(() => counters.Value02Text);
                // The counter changing proves measurements go on while the chart is paused; Pause
                // then sleeps and runs an empty action on the UI thread so queued updates are
                // processed before the row is compared.
                Gui.WaitUntil(() => counters.Value02Text != counter, "measurement goes on");
                Gui.Pause(300);
                Assert.Equal(paused, RowValue(session, 0));

                Gui.Run(() => button.PerformClick());
                Assert.Equal("Chart Off", Gui.Run(() => button.Text));
                Gui.WaitUntil(() => RowValue(session, 0) != paused, "chart updated again");
            }
        }

        [Fact]
        public void ErrorReturnCodeIsShownWithItsMessageAndTheConnectionClosed()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                // From now on LEVEL? requests are answered with return code 422, which the program
                // is expected to report in a dialog titled "Communication".
                session.Device.SetReturnCode("LEVEL?", 422);

                // Answer returns the title plus the texts of the dialog's controls, including a
                // private msgbox_text field when the form has one, then clicks OK and waits for it
                // to close.
                string message = Gui.Answer("Communication", "OK");

                Assert.Contains("Error while communication", message);
                Assert.Contains("Low battery!", message);
                Gui.WaitUntil(() => session.State == CommunicationManager.ConnectionStates.NotConnected, "connection closed");
            }
        }

        [Fact]
        public void LnbDialogSwitchesTheLnbAndTheTabShowsIt()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                ToolStrip menu = session.Control<ToolStrip>("tsMenu");
                // Clearing Received limits the later checks, including the final DoesNotContain,
                // to requests caused from here on.
                session.Device.ClearReceived();
                // Items[name] yields null when no item has that name, and then the top-level item
                // titled "LNB..." is used instead.
                session.Click(Gui.Run(() => menu.Items["tsbLnb"] ?? FindItem(menu, "LNB...")));
                Form dialog = Gui.WaitForForm("LNB");
                Gui.Run(() =>
                {
                    // The parent of the first button is taken as the button panel; each option's
                    // bottom-left corner, converted to dialog client coordinates, must not lie
                    // below that panel's top. A failing assertion here is rethrown by Gui.Run
                    // wrapped in a TargetInvocationException.
                    Control buttons = Gui.Find<Button>(dialog, null).Parent;
                    foreach (string name in new[] { "rdbLnbOn", "rdbLnbHorizontal", "rdbLnbHighBand", "rdbVoltageCorrectionOn" })
                    {
                        RadioButton option = Gui.Find<RadioButton>(dialog, name);
                        Assert.True(dialog.PointToClient(option.PointToScreen(new Point(0, option.Height))).Y <= buttons.Top, name + " lies under the buttons");
                        option.Checked = true;
                    }
                });
                Gui.ClickButton(dialog, "OK");

                // Polarisation and band are checked without waiting once the voltage-correction
                // request has arrived, so they are expected in Received by then.
                Gui.WaitUntil(() => session.Device.Received.Contains("LNB_CTRL_VOLTAGE_CORRECTION ON"), "LNB settings sent");
                Assert.Contains("LNB_CTRL_POL HORIZONTAL", session.Device.Received);
                Assert.Contains("LNB_CTRL_BAND HIGH", session.Device.Received);
                Display tab = Gui.Run(() => Gui.Field<Display>(session.Control<LnbFeature>("m_LnbFeature"), "dspLnb01"));
                // The four values are concatenated, so "On", "Horizontal", "High" and "On" must
                // appear in this order.
                Gui.WaitUntil(() => tab.Value01Text + tab.Value02Text + tab.Value03Text + tab.Value04Text == "OnHorizontalHighOn", "LNB tab shows the settings");

                session.Click(Gui.Run(() => menu.Items["tsbLnb"] ?? FindItem(menu, "LNB...")));
                dialog = Gui.WaitForForm("LNB");
                Gui.Run(() => Gui.Find<RadioButton>(dialog, "rdbLnbOff").Checked = true);
                Gui.ClickButton(dialog, "OK");
                Gui.WaitUntil(() => !session.Device.LnbOn && tab.Value01Text == "Off", "LNB tab shows power off");
                Gui.WaitUntil(() => session.Device.Received.Contains("LEVEL? ALL"), "measurement goes on");
                // The trailing space matches only requests that set demodulation or preamp, not
                // the "DEMOD_MODE?" or "ANT_HANDLE_PREAMP?" queries, so the LNB change must not
                // resend those settings.
                Assert.DoesNotContain(session.Device.Received, r => r.StartsWith("DEMOD_MODE ") || r.StartsWith("ANT_HANDLE_PREAMP "));
            }
        }

        [Fact]
        public void AudioDemodDialogSetsTheDemodulation()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                ToolStrip menu = session.Control<ToolStrip>("tsMenu");
                session.Click(Gui.Run(() => FindItem(menu, "Audio/Demod...")));
                Form dialog = Gui.WaitForForm("Audio/Demod");
                Gui.Run(() => Gui.Find<ComboBox>(dialog, "cbxDemodMode").SelectedItem = "FM");
                Gui.ClickButton(dialog, "Close");

                Gui.WaitUntil(() => session.Device.DemodMode == "FM", "demodulation FM");
                TabControl tabs = session.Control<TabControl>("tbcDisplay");
                Gui.WaitUntil(() => Gui.AllText(tabs).Contains("FM"), "Audio/Demod tab shows the mode");
            }
        }

        [Fact]
        public void SavedConfigurationHoldsTheDevicesMuteState()
        {
            // The fixed path is deleted first, so the existence check after saving can only pass
            // on a freshly written file; File.Delete does not throw when the file is absent.
            string file = Path.Combine(Path.GetTempPath(), "jalvanor-tests-mute.xml");
            File.Delete(file);
            Jalvanor.Stubs.DeviceStandIn device = new Jalvanor.Stubs.DeviceStandIn();
            device.Start(0);
            // The device reports audio as muted, so the saved file must take the mute state from
            // the device.
            device.Answer("AUDIO_MUTE ON");
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                session.WaitConnected();
                Gui.WaitUntil(() => device.Received.Contains("LEVEL? ALL"), "configuration read");
                session.Click(session.ShellMenu("tsmiSaveConfiguration"));
                Gui.AnswerFileDialog("Save user configuration", file);

                // A non-zero length is required too, since the file may exist before its content
                // is written.
                Gui.WaitUntil(() => File.Exists(file) && new FileInfo(file).Length > 0, "configuration saved");
                Assert.Contains("<IsMuted>true</IsMuted>", File.ReadAllText(file));
            }
        }

        [Fact]
        public void PreampDialogSwitchesThePreampAndTheTabShowsIt()
        {
            using (ProgramSession session = StartAndWaitForValues())
            {
                ToolStrip menu = session.Control<ToolStrip>("tsMenu");
                session.Click(Gui.Run(() => FindItem(menu, "Preamp...")));
                Form dialog = Gui.WaitForForm("Preamp");
                Gui.Run(() => Gui.Find<RadioButton>(dialog, "rdbPreamplifierOn").Checked = true);
                Gui.ClickButton(dialog, "OK");

                Gui.WaitUntil(() => session.Device.Preamp == "ON", "preamp on");
                TabControl tabs = session.Control<TabControl>("tbcDisplay");
                Gui.WaitUntil(() => Gui.AllText(tabs).Contains("Preamp"), "Preamp tab");
            }
        }

        [Fact]
        public void UnpluggedAntennaHandleIsShownInThePreampDialog()
        {
            Jalvanor.Stubs.DeviceStandIn device = new Jalvanor.Stubs.DeviceStandIn();
            device.Start(0);
            // The device reports the antenna handle as unplugged from the start; the Preamp dialog
            // must then show its not-available label.
            device.Preamp = "UNPLUGGED";
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                session.WaitConnected();
                Gui.WaitUntil(() => device.Received.Contains("LEVEL? ALL"), "measurement");
                session.Click(Gui.Run(() => FindItem(session.Control<ToolStrip>("tsMenu"), "Preamp...")));
                Form dialog = Gui.WaitForForm("Preamp");

                Assert.True(Gui.Run(() => Gui.Find<Label>(dialog, "lbl_Not_available").Visible));
                Gui.ClickButton(dialog, "Cancel");
            }
        }

        /// <summary>
        /// Searches only the strip's top-level items for an exact text match and returns null when
        /// none matches.
        /// </summary>
        private static ToolStripItem FindItem(ToolStrip Strip, string Text)
        {
            foreach (ToolStripItem item in Strip.Items)
            {
                if (item.Text == Text)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
