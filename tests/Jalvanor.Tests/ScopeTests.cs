/*
 * Drives the Scope main control through ProgramSession against a DeviceStandIn device, one test
 * per user job followed by the branches and error paths those jobs rest on. Each test gets a
 * session from Start, which connects and waits until the state display has been polled, then acts
 * on controls and reads them back, mostly through Gui.Run. Private fields such as m_DataLayer,
 * m_LastDataCommand, m_TracePens and gp2dYScale are reached by reflection through Gui.Field, so
 * renaming them in MainControl or ViewGraph breaks these tests. Most checks wait with
 * Gui.WaitUntil and Long because the program applies settings and polls asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jalvanor.Demos.Scope;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Features.Lnb;
using Jalvanor.Demos_Utils.Framework.Features.Preamp;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Stubs;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The Scope program as Program joins it, against the in-process stand-in: one test per job,
    /// then the branches and error paths they rest on.
    /// </summary>
    public class ScopeTests
    {
        /// <summary>
        /// Timeout handed to every Gui.WaitUntil in this class, because each check waits for the
        /// device to be polled and the display or chart to be refreshed.
        /// </summary>
        private const int Long = 30000;

        #region Jobs
        [Fact]
        public void ConnectSwitchesToScopeModeSetsTheUnitOfTheResultTypeAndReadsEveryFeature()
        {
            // The device is created and started here rather than in Start so that an answer can be
            // preset before the program connects; SCOPE_RESULTTYPE IQ makes the program come up
            // showing "I/Q Data", which the last assertion reads back.
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            device.Answer("SCOPE_RESULTTYPE IQ");
            using (ProgramSession session = Start(device))
            {
                Assert.Equal("SCOPE", device.Mode);
                Assert.Equal("V", device.Unit);
                List<string> received = device.Received;
                // Only membership is checked, so the order of the connect commands and any extra
                // commands sent between them do not matter.
                foreach (string command in new string[] { "MODE SCOPE", "UNIT V", "RBW_LIST?", "VBW_LIST?", "RL_LIST?", "SCOPE_CONFIG?",
                    "SCOPE_TRIGGER_LEVEL_LIST?", "SCOPE_TRIGGER_DELAY_LIST?", "SCOPE_TRIGGER_CONFIG?", "LNB_CTRL?", "ANT_HANDLE_PREAMP?" })
                {
                    Assert.Contains(command, received);
                }
                Assert.Equal("I/Q Data", Gui.Run(() => Dsp(session, "dspProperties01").Value03Text));
            }
        }

        [Fact]
        public void GeneralTabShowsTheSettingsAndPollsStateAndRates()
        {
            using (ProgramSession session = Start())
            {
                Display dsp01 = Dsp(session, "dspProperties01");
                Display dsp02 = Dsp(session, "dspProperties02");
                Display dsp03 = Dsp(session, "dspProperties03");
                // Binary is the data mode the program starts in; waiting for it first makes sure
                // the general tab has been filled before the values are compared.
                Gui.WaitUntil(() => dsp01.Value04Text == "Binary", "data comm. mode shown", Long);
                // Reading the run counter and then waiting until it is more than two higher proves
                // that polling continues, not that it happened once; a count of 5, for example,
                // must reach 8.
                int runs = Gui.Run(() => int.Parse(dsp03.Value01Text));
                Gui.WaitUntil(() => int.Parse(dsp03.Value01Text) > runs + 2, "complete runs counting", Long);
                Gui.Run(() =>
                {
                    // The expected texts are the default settings of the DeviceStandIn device as
                    // the general tab formats them, so a change to either the defaults or the
                    // display format changes these strings.
                    Assert.Equal(new string[] { "935.20 MHz", "-10 dBm", "High Resolution Scope" }, new string[] { dsp01.Value01Text, dsp01.Value02Text, dsp01.Value03Text });
                    Assert.Equal(new string[] { "100.00 µs", "100 kHz", "Off", "100.00 ms" }, new string[] { dsp02.Value01Text, dsp02.Value02Text, dsp02.Value03Text, dsp02.Value04Text });
                    Assert.Equal(new string[] { "1000", "idle", "0" }, new string[] { dsp03.Value02Text, dsp03.Value03Text, dsp03.Value04Text });
                    // At the default settings the measurement panel must be green and the
                    // communication panel must not be Gainsboro; the sweep-time test expects the
                    // measurement panel to turn red once the sweep is shortened.
                    Assert.Equal(Color.Green, Gui.Field<Panel>(session.MainControl, "pnlGaplessMeasurement").BackColor);
                    Assert.NotEqual(Color.Gainsboro, Gui.Field<Panel>(session.MainControl, "pnlGaplessCommunication").BackColor);
                    Assert.True(Gui.Field<FrameMeter>(session.MainControl, "fmrFramesPerSecond").Value > 0);
                });
                Assert.Contains("SCOPE_STATE?", session.Device.Received);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ChartShowsTheTracesOfEachResultType(bool Binary)
        {
            using (ProgramSession session = Start())
            {
                // ASCII is reached by one click on the binary toggle, and the wait confirms the
                // switch before any trace is compared.
                if (!Binary)
                {
                    session.Click(session.Control<ToolStripButton>("tsbBinOnOff"));
                    Gui.WaitUntil(() => Dsp(session, "dspProperties01").Value04Text == "ASCII", "ASCII mode", Long);
                }
                // Clearing the log here means the closing command checks see only polls made after
                // the data mode was settled.
                session.Device.ClearReceived();
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                // Each case gives the trace names in drawing order, joined by commas, and the
                // y-axis unit; CONDENSED, for example, must draw MAX, AVG and MIN in that order on
                // a dBm axis.
                var cases = new[]
                {
                    new { Type = ScopeResultTypes.CONDENSED, Traces = "MAX,AVG,MIN", Unit = "dBm" },
                    new { Type = ScopeResultTypes.IQ, Traces = "I,Q", Unit = "V" },
                    new { Type = ScopeResultTypes.I, Traces = "I", Unit = "V" },
                    new { Type = ScopeResultTypes.Q, Traces = "Q", Unit = "V" },
                    new { Type = ScopeResultTypes.ACTUAL, Traces = "ACT", Unit = "dBm" }
                };
                foreach (var c in cases)
                {
                    SelectResultType(session, c.Type);
                    Gui.WaitUntil(() => string.Join(",", Traces(graph).Select(t => t.Name)) == c.Traces, c.Traces + " drawn", Long);
                    Gui.Run(() =>
                    {
                        Assert.Equal(c.Unit, graph.YAxisLabelText);
                        double value = Traces(graph)[0].DataReference.GetData(0);
                        // Only the first point of the first trace is range-checked: within ±0.01
                        // for volt traces and between -50 and -30 for dBm traces, so a value in
                        // the wrong unit, such as -40 on a V axis, fails.
                        Assert.InRange(value, c.Unit == "V" ? -0.01 : -50, c.Unit == "V" ? 0.01 : -30);
                    });
                }
                // Binary mode must poll only SCOPE_BINARY? and ASCII mode only Scope?; the check
                // runs in both directions so that mixed polling also fails.
                Assert.Contains(Binary ? "SCOPE_BINARY?" : "Scope?", session.Device.Received);
                Assert.DoesNotContain(Binary ? "Scope?" : "SCOPE_BINARY?", session.Device.Received);
            }
        }

        [Fact]
        public void FcentSweepTimeAndTimeResolutionDialogsSetTheScope()
        {
            using (ProgramSession session = Start())
            {
                Display dsp02 = Dsp(session, "dspProperties02");
                // The frequency dialog is found by its title and set through its uiSetFrequency
                // control before OK; 100.5e6 Hz must then show as "100.50 MHz" and lead the
                // Scope_CONFIG command that is sent.
                session.Click(session.Control<ToolStripButton>("tsbFcent"));
                Form form = Gui.WaitForForm("Center frequency");
                Gui.Run(() => Gui.Find<uiSetFrequency>(form, null).Fcent = 100.5e6);
                Gui.Answer("Center frequency", "OK");
                Gui.WaitUntil(() => Dsp(session, "dspProperties01").Value01Text == "100.50 MHz", "new Fcent shown", Long);
                // Only the leading frequency field of the command is checked, so the other
                // configuration fields may change without breaking this test.
                Assert.Contains(session.Device.Received, r => r.StartsWith("Scope_CONFIG 100500000,"));

                // A sweep time of 0.01 s shows as "10.00 ms", and the measurement panel turning
                // red is the expected sign that the run is no longer gapless.
                AnswerTime(session, "tsmiSweepTime", "Sweep time", 0.01);
                Gui.WaitUntil(() => dsp02.Value04Text == "10.00 ms", "new sweep time shown", Long);
                Gui.WaitUntil(() => Gui.Field<Panel>(session.MainControl, "pnlGaplessMeasurement").BackColor == Color.Red, "measurement not gapless", Long);

                // Time resolution stays disabled for the default result type and becomes available
                // only after CONDENSED is selected.
                Assert.False(Gui.Run(() => session.Control<ToolStripMenuItem>("tsmiTimeResolution").Enabled));
                SelectResultType(session, ScopeResultTypes.CONDENSED);
                Gui.WaitUntil(() => session.Control<ToolStripMenuItem>("tsmiTimeResolution").Enabled, "time resolution enabled", Long);
                AnswerTime(session, "tsmiTimeResolution", "Time resolution", 0.0005);
                // With a 10 ms sweep and a 500 µs resolution, the point count on the third display
                // becomes 0.01 / 0.0005 = 20.
                Gui.WaitUntil(() => dsp02.Value01Text == "500.00 µs" && Dsp(session, "dspProperties03").Value02Text == "20", "new time resolution used", Long);
            }
        }

        [Fact]
        public void RbwVbwAndReferenceLevelListsSetTheScope()
        {
            using (ProgramSession session = Start())
            {
                Display dsp01 = Dsp(session, "dspProperties01");
                Display dsp02 = Dsp(session, "dspProperties02");
                // Each entry is picked by its shown text through Select, and each wait checks that
                // the device-side value came back into the display.
                Select(session, "tscbRBW", "1 MHz");
                Gui.WaitUntil(() => dsp02.Value02Text == "1 MHz", "RBW shown", Long);
                Select(session, "tscbVBW", "10 kHz");
                Gui.WaitUntil(() => dsp02.Value03Text == "10 kHz", "VBW shown", Long);
                Select(session, "tscbReferenceLevel", "0 dBm");
                Gui.WaitUntil(() => dsp01.Value02Text == "0 dBm", "reference level shown", Long);
                Assert.Contains("SCOPE_CONFIG?", session.Device.Received);
                // The last Scope_CONFIG sent must carry all three choices in device units (1 MHz
                // as 1000000, 10 kHz as 10000, 0 dBm as 0), while the other fields keep the
                // defaults shown by the general tab.
                Assert.Equal("Scope_CONFIG 935201000,1000000,ON,10000,0.1,0.0001,0", session.Device.Received.Last(r => r.StartsWith("Scope_CONFIG")));
                // The result-type list must offer exactly these five display names, in this order.
                Assert.Equal(new string[] { "High Resolution Scope", "Long-Time Scope", "I/Q Data", "I Data", "Q Data" },
                    Gui.Run(() => session.Control<ToolStripComboBox>("tscbResultType").Items.Cast<object>().Select(i => i.ToString()).ToArray()));
            }
        }

        [Fact]
        public void TriggerModeLevelSlopeAndDelaySetTheTriggerAndTheLevelLine()
        {
            using (ProgramSession session = Start())
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                Gui.WaitUntil(() => Traces(graph).Length == 1, "chart drawn", Long);
                // SINGLE mode leaves the trigger waiting for arming, so the arm/break button
                // offers Arm afterwards.
                Select(session, "tscbTriggerMode", "SINGLE");
                Gui.WaitUntil(() => Dsp(session, "dspProperties03").Value03Text == "wait arming", "trigger waits for arming", Long);
                Select(session, "tscbTriggerLevel", "-40 dB (-50 dBm)");
                Select(session, "tscbSlope", "NEGATIV");
                Select(session, "tscbTriggerDelay", "50 % (50 ms)");
                // The trigger configuration is sent as one command built from the four selections;
                // -40, NEGATIV and 50 come from the chosen level, slope and delay entries.
                Gui.WaitUntil(() => session.Device.Received.Contains("SCOPE_TRIGGER_CONFIG SINGLE,-40,NEGATIV,50,01.01.01,00:00:00"), "trigger configuration sent", Long);
                Assert.Equal("Arm", Gui.Run(() => session.Control<ToolStripButton>("tsbArmBreak").Text));

                // The trigger line is a private YGridLine of the graph; it must sit at -50, the
                // absolute dBm value shown in the "-40 dB (-50 dBm)" entry, not at the relative
                // -40.
                YGridLine line = Gui.Run(() => Gui.Field<YGridLine>(graph, "m_TriggerLine"));
                Gui.WaitUntil(() => line.Visible && line.Points[0].Y == -50, "trigger line at -50 dBm", Long);
                // The visibility menu item both hides the line and unchecks itself.
                session.Click(session.Control<ToolStripMenuItem>("tsmiTriggerLevelVisible"));
                Gui.WaitUntil(() => !line.Visible && !session.Control<ToolStripMenuItem>("tsmiTriggerLevelVisible").Checked, "trigger line hidden", Long);

                // a trigger setting the device refuses is reported and ends the connection
                session.Device.SetReturnCode("SCOPE_TRIGGER_CONFIG", 401);
                Select(session, "tscbSlope", "POSITIV");
                // Gui.Answer returns the text of the box, so the error wording is part of what is
                // checked here.
                Assert.Contains("Error while communication", Gui.Answer("Communication", "OK", Long));
                Gui.WaitUntil(() => session.State == CommunicationManager.ConnectionStates.NotConnected, "connection closed", Long);
            }
        }

        [Fact]
        public void ArmAndBreakByButtonAndByCtrlAAndCtrlB()
        {
            using (ProgramSession session = Start())
            {
                // After Start the trigger is running, so the button offers Break; each click flips
                // both the trigger state on the third display and the button text.
                ToolStripButton armBreak = session.Control<ToolStripButton>("tsbArmBreak");
                Display dsp03 = Dsp(session, "dspProperties03");
                Gui.WaitUntil(() => armBreak.Text == "Break" && armBreak.Enabled, "Break offered", Long);
                session.Click(armBreak);
                Gui.WaitUntil(() => dsp03.Value03Text == "wait arming" && armBreak.Text == "Arm" && armBreak.Enabled, "broken by button", Long);
                session.Click(armBreak);
                Gui.WaitUntil(() => dsp03.Value03Text == "idle" && armBreak.Text == "Break", "armed by button", Long);

                // Ctrl+B and Ctrl+A must act like the button; PressKey raises them on the shell's
                // KeyDown.
                PressKey(session, Keys.Control | Keys.B);
                Gui.WaitUntil(() => dsp03.Value03Text == "wait arming", "broken by Ctrl+B", Long);
                PressKey(session, Keys.Control | Keys.A);
                Gui.WaitUntil(() => dsp03.Value03Text == "idle", "armed by Ctrl+A", Long);
                // There are exactly two of each command, one from the button and one from the key,
                // so a key press that also went through another path would show up as an extra
                // count.
                Assert.Equal(2, session.Device.Received.Count(r => r == "SCOPE_TRIGGER_ARM"));
                Assert.Equal(2, session.Device.Received.Count(r => r == "SCOPE_TRIGGER_BREAK"));
            }
        }

        [Fact]
        public void ChartOffPausesTheChartAndChartOnResumesIt()
        {
            using (ProgramSession session = Start())
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                ToolStripButton chart = session.Control<ToolStripButton>("tsbGraphicalUpdate");
                Gui.WaitUntil(() => Traces(graph).Length == 1, "chart drawn", Long);
                // Chart Off pauses drawing: the button then reads Chart On and the graph shows the
                // paused info label.
                session.Click(chart);
                Gui.WaitUntil(() => chart.Text == "Chart On" && graph.InfoLabelText == "[Chart update paused]", "chart paused", Long);
                // The data command the graph holds at pause time is kept so it can be compared by
                // reference later.
                object paused = Gui.Run(() => Gui.Field<object>(graph, "m_LastDataCommand"));
                Display dsp03 = Dsp(session, "dspProperties03");
                int runs = Gui.Run(() => int.Parse(dsp03.Value01Text));
                // While the run counter rises by three or more, the graph must keep the very same
                // command object, which proves that polling continues but the chart is not fed.
                Gui.WaitUntil(() => int.Parse(dsp03.Value01Text) > runs + 2, "polling goes on", Long);
                Assert.Same(paused, Gui.Run(() => Gui.Field<object>(graph, "m_LastDataCommand")));

                session.Click(chart);
                Gui.WaitUntil(() => chart.Text == "Chart Off" && graph.InfoLabelText == string.Empty, "chart resumed", Long);
                // After resuming, a different command object shows that the chart has taken new
                // data.
                Gui.WaitUntil(() => Traces(graph).Length == 1 && Gui.Field<object>(graph, "m_LastDataCommand") != paused, "chart updated", Long);
            }
        }

        [Fact]
        public void BinaryAsciiButtonSwitchesTheDataCommand()
        {
            using (ProgramSession session = Start())
            {
                ToolStripButton button = session.Control<ToolStripButton>("tsbBinOnOff");
                Display dsp01 = Dsp(session, "dspProperties01");
                Gui.WaitUntil(() => dsp01.Value04Text == "Binary" && button.Text == "ASCII", "binary mode", Long);
                // The button text names the mode a click switches to, so it reads ASCII while
                // binary is in use.
                Assert.Contains("FORMAT_BINARY SWAPPED", session.Device.Received);
                session.Click(button);
                Gui.WaitUntil(() => dsp01.Value04Text == "ASCII" && button.Text == "Binary", "ASCII mode", Long);
                // Clearing the log before each wait proves that the polled data command really
                // changed, rather than finding an old poll still in the log.
                session.Device.ClearReceived();
                Gui.WaitUntil(() => session.Device.Received.Contains("Scope?"), "Scope? polled", Long);
                session.Click(button);
                Gui.WaitUntil(() => dsp01.Value04Text == "Binary", "binary mode again", Long);
                session.Device.ClearReceived();
                Gui.WaitUntil(() => session.Device.Received.Contains("SCOPE_BINARY?"), "SCOPE_BINARY? polled", Long);
            }
        }

        [Fact]
        public void CsvExportWritesSettingsTriggerAndTrace()
        {
            using (ProgramSession session = Start())
            {
                Gui.WaitUntil(() => Traces(session.Control<ViewGraph>("grvLinegraph")).Length == 1, "chart drawn", Long);
                // A unique temporary name keeps repeated runs apart, and the finally block removes
                // the file even when an assertion fails.
                string path = Path.Combine(Path.GetTempPath(), "ScopeTests_" + Guid.NewGuid().ToString("N") + ".csv");
                try
                {
                    session.Click(session.Control<ToolStripMenuItem>("tsmiCSVExport"));
                    Gui.AnswerFileDialog("Save data to file", path);
                    // The export counts as done only when the file exists, the save dialog has
                    // closed and no CSVExport form is left open.
                    Gui.WaitUntil(() => File.Exists(path) && Gui.FindForm("Save data") == null && !Application.OpenForms.Cast<Form>().Any(f => f is CSVExport), "export done", Long);
                    string[] lines = File.ReadAllLines(path);
                    // The header holds the settings and the trigger as name;value lines and ends
                    // with the trace header Time;'ACT'.
                    foreach (string line in new string[] { "Unit;dBm", "Fcent;935201000", "RBW;100000", "ReferenceLevel;-10", "SweepTime;0.1",
                        "TriggerMode;FREE_RUN", "TriggerLevel;-10", "TriggerSlope;POSITIV", "Time;'ACT'" })
                    {
                        Assert.Contains(line, lines);
                    }
                    // The data rows are every line after the trace header; with 1000 rows over the
                    // 0.1 s sweep, row 999 falls at about 0.0999 s, inside the asserted 0.0998 to
                    // 0.1.
                    string[] rows = lines.SkipWhile(l => l != "Time;'ACT'").Skip(1).ToArray();
                    Assert.Equal(1000, rows.Length);
                    Assert.InRange(double.Parse(rows[999].Split(';')[0], CultureInfo.InvariantCulture), 0.0998, 0.1);
                    // Values are parsed with the invariant culture, so the file must use a dot as
                    // the decimal separator whatever the machine culture is.
                    Assert.All(rows, r => Assert.InRange(double.Parse(r.Split(';')[1], CultureInfo.InvariantCulture), -50, -30));
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void IqToWavExportWritesTheIqSamples()
        {
            using (ProgramSession session = Start())
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                // I/Q must be selected and drawn before the I/Q-to-WAV menu item is enabled.
                SelectResultType(session, ScopeResultTypes.IQ);
                Gui.WaitUntil(() => Traces(graph).Length == 2 && session.Control<ToolStripMenuItem>("tsmiIQ2Wav").Enabled, "I/Q drawn", Long);
                string path = Path.Combine(Path.GetTempPath(), "ScopeTests_" + Guid.NewGuid().ToString("N") + ".wav");
                try
                {
                    session.Click(session.Control<ToolStripMenuItem>("tsmiIQ2Wav"));
                    Gui.AnswerFileDialog("Save data to file", path);
                    // Completion is judged by the .csv file written next to the .wav under the
                    // same name, and by the export form having closed.
                    Gui.WaitUntil(() => File.Exists(Path.ChangeExtension(path, "csv")) && Gui.FindForm("Export IQ to wav") == null, "export done", Long);
                    // The header is read field by field in the standard RIFF/WAVE layout; fields
                    // that are not asserted are read only to move past them.
                    using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                    {
                        Assert.Equal("RIFF", new string(reader.ReadChars(4)));
                        reader.ReadUInt32();
                        Assert.Equal("WAVEfmt ", new string(reader.ReadChars(8)));
                        reader.ReadUInt32();
                        reader.ReadUInt16();
                        // Two channels at 32 bits per sample, so the 8000-byte data chunk holds
                        // 8000 / 4 = 2000 floats, which are read next.
                        Assert.Equal(2, reader.ReadUInt16());
                        Assert.Equal(10000u, reader.ReadUInt32());
                        reader.ReadUInt32();
                        reader.ReadUInt16();
                        Assert.Equal(32, reader.ReadUInt16());
                        Assert.Equal("data", new string(reader.ReadChars(4)));
                        Assert.Equal(8000u, reader.ReadUInt32());
                        // Every sample must be a small volt value and the largest must exceed
                        // 0.001, so an all-zero file fails.
                        float[] samples = Enumerable.Range(0, 2000).Select(i => reader.ReadSingle()).ToArray();
                        Assert.All(samples, s => Assert.InRange(s, -0.01f, 0.01f));
                        Assert.InRange(samples.Max(), 0.001f, 0.01f);
                    }
                    // The companion CSV carries the settings, checked here by the centre
                    // frequency.
                    Assert.Contains("Fcent;935201000", File.ReadAllLines(Path.ChangeExtension(path, "csv")));
                }
                finally
                {
                    File.Delete(path);
                    File.Delete(Path.ChangeExtension(path, "csv"));
                }
            }
        }

        [Fact]
        public void YAxisDoubleClickScalesToTheLevelsAndKeepsAFlatTraceDrawn()
        {
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            // The device is preset with this configuration answer before connecting; after
            // scaling, the single trace must still be drawn.
            device.Answer("SCOPE_CONFIG 935201000,100000,ON,10,0.1,0.001,-10");
            using (ProgramSession session = Start(device))
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                Gui.WaitUntil(() => Traces(graph).Length == 1, "chart drawn", Long);
                double min, max;
                // DoubleClickYAxis returns the trace range it measured just before scaling.
                DoubleClickYAxis(session, out min, out max);
                Gui.Run(() =>
                {
                    Assert.Single(Traces(graph));
                    // The scale may add up to 5% plus 0.5 of margin beyond the measured range; for
                    // a min of -50 and a max of -30 the accepted ranges are -53 to -50 and -30 to
                    // -28.
                    Assert.InRange(graph.YScaleMin, min * 1.05 - 0.5, min);
                    Assert.InRange(graph.YScaleMax, max, max * 0.95 + 0.5);
                });
            }
        }

        [Fact]
        public void SettingsAreKeptAcrossRuns()
        {
            double scaleMin;
            using (ProgramSession session = Start())
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                Gui.WaitUntil(() => Traces(graph).Length == 1, "chart drawn", Long);
                double min, max;
                DoubleClickYAxis(session, out min, out max);
                // The scale after the double-click is kept so the second session can be compared
                // against it.
                scaleMin = Gui.Run(() => graph.YScaleMin);
                // The scale must have moved away from -160, so that the value carried over is one
                // the double-click produced.
                Assert.NotEqual(-160, scaleMin);
            }
            // The second session does not connect and must show the scale the first session left
            // behind when it was disposed; ShellTests uses the same constructor form for its
            // next-start settings test.
            using (ProgramSession session = new ProgramSession(() => new MainControl(), false, null, true))
            {
                Assert.Equal(scaleMin, Gui.Run(() => session.Control<ViewGraph>("grvLinegraph").YScaleMin));
            }
        }

        [Fact]
        public void LnbAndPreampDialogsSwitchTheDeviceAndTheirTabsShowIt()
        {
            using (ProgramSession session = Start())
            {
                TabControl tabs = session.Control<TabControl>("tbcDisplay");
                // Both tabs must appear before their dialogs are used, so their presence is waited
                // for.
                Gui.WaitUntil(() => tabs.TabPages.Cast<TabPage>().Any(p => p.Text == "LNB") && tabs.TabPages.Cast<TabPage>().Any(p => p.Text == "Preamp"), "LNB and Preamp tabs", Long);

                // Each dialog is opened through the menu item of its feature object, a private
                // field of the main control, and is confirmed with OK after its "on" radio button
                // is checked.
                session.Click(Gui.Run(() => session.Control<LnbFeature>("m_LnbFeature").MenuItems.First(i => i.Text == "LNB...")));
                Form lnb = Gui.WaitForForm("LNB");
                Gui.Run(() => Gui.Find<RadioButton>(lnb, "rdbLnbOn").Checked = true);
                Gui.Answer("LNB", "OK");
                Gui.WaitUntil(() => session.Device.LnbOn, "LNB on", Long);
                Display lnbDisplay = Gui.Run(() => Gui.Find<Display>(tabs.TabPages.Cast<TabPage>().First(p => p.Text == "LNB"), null));
                // Success is checked both on the device and in the matching tab's display; the
                // text is compared in upper case so its casing does not matter.
                Gui.WaitUntil(() => lnbDisplay.Value01Text.ToUpperInvariant().Contains("ON"), "LNB tab shows on", Long);

                session.Click(Gui.Run(() => session.Control<PreampFeature>("m_PreampFeature").MenuItems.First(i => i.Text == "Preamp...")));
                Form preamp = Gui.WaitForForm("Preamp");
                Gui.Run(() => Gui.Find<RadioButton>(preamp, "rdbPreamplifierOn").Checked = true);
                Gui.Answer("Preamp", "OK");
                Gui.WaitUntil(() => session.Device.Preamp == "ON", "preamp on", Long);
                Display preampDisplay = Gui.Run(() => Gui.Find<Display>(tabs.TabPages.Cast<TabPage>().First(p => p.Text == "Preamp"), null));
                Gui.WaitUntil(() => preampDisplay.Value01Text.ToUpperInvariant().Contains("ON"), "Preamp tab shows on", Long);
            }
        }

        [Fact]
        public void NegativeIqScaleLabelsShowTheirSign()
        {
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            device.Answer("SCOPE_RESULTTYPE IQ");
            using (ProgramSession session = Start(device))
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                // I/Q traces swing below zero, so after scaling the y scale must carry labels that
                // start with a minus sign.
                Gui.WaitUntil(() => Traces(graph).Length == 2, "I/Q drawn", Long);
                double min, max;
                DoubleClickYAxis(session, out min, out max);
                Gui.Run(() =>
                {
                    GraphPane2D scale = Gui.Field<GraphPane2D>(graph, "gp2dYScale");
                    // Only text labels that begin with "-" are checked, and there must be at least
                    // one.
                    TextPoint[] negative = scale.CurrentLayer.Cast<GraphicalObject2D>().OfType<TextPoint>().Where(t => t.Text.StartsWith("-")).ToArray();
                    Assert.NotEmpty(negative);
                    using (Graphics g = scale.CreateGraphics())
                    {
                        foreach (TextPoint label in negative)
                        {
                            // A label whose measured width exceeds its computed X would start past
                            // the left edge of the pane and lose its sign.
                            Assert.True(g.MeasureString(label.Text, label.Font).Width <= label.CalcPoints[0].X, label.Text + " is cut at " + label.CalcPoints[0].X);
                        }
                    }
                });
            }
        }

        [Fact]
        public void IdaCondensedTracesGetTheMaxAvgMinPens()
        {
            // With this IDA model name, the condensed traces must be named +Pk, RMS and -Pk and
            // use the pens the graph keeps under MAX, AVG and MIN, in that order.
            DeviceStandIn device = new DeviceStandIn("Jalvanor IDA-3106");
            device.Start(0);
            device.Answer("SCOPE_RESULTTYPE CONDENSED");
            using (ProgramSession session = Start(device))
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                Gui.WaitUntil(() => Traces(graph).Length == 3, "condensed traces drawn", Long);
                Dictionary<string, Pen> pens = Gui.Run(() => Gui.Field<Dictionary<string, Pen>>(graph, "m_TracePens"));
                Assert.Equal(new string[] { "+Pk", "RMS", "-Pk" }, Traces(graph).Select(t => t.Name));
                Assert.Equal(new Pen[] { pens["MAX"], pens["AVG"], pens["MIN"] }, Traces(graph).Select(t => t.Pen));
            }
        }
        #endregion

        #region Rules, branches and error paths
        [Fact]
        public void AutoscaleKeepsThePositivePeakOfIqTracesInRange()
        {
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            device.Answer("SCOPE_RESULTTYPE IQ");
            device.Answer("SCOPE_CONFIG 935200000,100000,OFF,10000,0.1,0.001,-10");
            using (ProgramSession session = Start(device))
            {
                ViewGraph graph = session.Control<ViewGraph>("grvLinegraph");
                Gui.WaitUntil(() => Traces(graph).Length == 2, "I/Q drawn", Long);
                double min, max;
                DoubleClickYAxis(session, out min, out max);
                // The measured max above 0.001 makes sure the I/Q data has a positive peak before
                // checking that YScaleMaxIQ covers it.
                Assert.True(max > 0.001, "the carrier at fcent gives a positive I");
                Assert.True(Gui.Run(() => graph.YScaleMaxIQ) >= max, "peak " + max + " above the scale " + Gui.Run(() => graph.YScaleMaxIQ));
            }
        }

        [Fact]
        public void BinaryErrorsFallBackToAscii()
        {
            // Binary can fail in two ways, a refused FORMAT_BINARY or a failing SCOPE_BINARY?
            // poll, each tried on its own device and session; both must end in ASCII mode.
            DeviceStandIn refusing = new DeviceStandIn();
            refusing.Start(0);
            refusing.SetReturnCode("FORMAT_BINARY", 401);
            using (ProgramSession session = Start(refusing))
            {
                AssertFellBackToAscii(session);
            }

            DeviceStandIn failing = new DeviceStandIn();
            failing.Start(0);
            failing.SetReturnCode("SCOPE_BINARY?", 401);
            using (ProgramSession session = Start(failing))
            {
                AssertFellBackToAscii(session);
            }
        }

        [Fact]
        public void ChartTextWithoutAFontIsDrawnInTheDefaultFont()
        {
            // A new 200×50 Bitmap starts fully transparent, so any pixel with non-zero alpha
            // proves that text was painted although neither object had a font set.
            using (Bitmap bitmap = new Bitmap(200, 50))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Rectangle area = new Rectangle(0, 0, 200, 50);
                TextLabel label = new TextLabel();
                label.Text = "-20 dBm";
                label.Paint(g, ref area);
                TextPoint point = new TextPoint();
                point.Text = "-20 dBm";
                point.Paint(g, ref area);
                // Index i walks the bitmap row by row, with x = i % 200 and y = i / 200, so the
                // 10000 indexes cover every pixel.
                Assert.Contains(Enumerable.Range(0, 200 * 50), i => bitmap.GetPixel(i % 200, i / 200).A != 0);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Connects with the given device, or with the session's own device when it is null, and
        /// returns only once the third display shows a run count, so each test starts from a polled
        /// state.
        /// </summary>
        private static ProgramSession Start(DeviceStandIn Device = null)
        {
            ProgramSession session = new ProgramSession(() => new MainControl(), true, Device);
            session.WaitConnected();
            Gui.WaitUntil(() => Dsp(session, "dspProperties03").Value01Text.Length > 0, "state polled", Long);
            return session;
        }

        /// <summary>
        /// Reads a private Display field of the main control through Gui.Run; the name must match
        /// the field exactly.
        /// </summary>
        private static Display Dsp(ProgramSession Session, string Name)
        {
            return Gui.Run(() => Gui.Field<Display>(Session.MainControl, Name));
        }

        /// <summary>
        /// Collects the RefPolyLine objects of the graph's private data layer in layer order and
        /// skips any other graphical objects there.
        /// </summary>
        private static RefPolyLine[] Traces(ViewGraph Graph)
        {
            return Gui.Run(() => Gui.Field<GraphicalLayer2D>(Graph, "m_DataLayer").Cast<GraphicalObject2D>().OfType<RefPolyLine>().ToArray());
        }

        /// <summary>
        /// Setting SelectedItem raises SelectedIndexChanged as a user pick would; First throws when
        /// no item has that text, which fails the test early.
        /// </summary>
        private static void Select(ProgramSession Session, string Combo, string ItemText)
        {
            Gui.Run(() =>
            {
                ToolStripComboBox box = Gui.Field<ToolStripComboBox>(Session.MainControl, Combo);
                box.SelectedItem = box.Items.Cast<object>().First(i => i.ToString() == ItemText);
            });
        }

        /// <summary>
        /// Result types are matched by the ResultType of each TraceDisplayItem rather than by
        /// display text.
        /// </summary>
        private static void SelectResultType(ProgramSession Session, ScopeResultTypes Type)
        {
            Gui.Run(() =>
            {
                ToolStripComboBox box = Gui.Field<ToolStripComboBox>(Session.MainControl, "tscbResultType");
                box.SelectedItem = box.Items.Cast<MainControl.TraceDisplayItem>().First(i => i.ResultType == Type);
            });
        }

        /// <summary>
        /// Opens a time dialog from its menu item, sets the value in seconds on its uiSetTimeValue
        /// and confirms with OK.
        /// </summary>
        private static void AnswerTime(ProgramSession Session, string MenuItem, string Title, double Value)
        {
            Session.Click(Session.Control<ToolStripMenuItem>(MenuItem));
            Form form = Gui.WaitForForm(Title);
            Gui.Run(() => Gui.Find<uiSetTimeValue>(form, null).TimeValue = Value);
            Gui.Answer(Title, "OK");
        }

        /// <summary>
        /// The protected Control.OnKeyDown is called on the shell by reflection, which raises
        /// KeyDown without a real key message.
        /// </summary>
        private static void PressKey(ProgramSession Session, Keys Key)
        {
            Gui.Run(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Session.Shell, new object[] { new KeyEventArgs(Key) }));
        }

        /// <summary>
        /// Double-clicks the y scale and returns the range of the traces it was scaled to.
        /// </summary>
        private static void DoubleClickYAxis(ProgramSession Session, out double Min, out double Max)
        {
            // Min and max start at the extreme double values so that the first trace value
            // replaces them; reading the range and double-clicking happen in the same Gui.Run
            // call.
            double min = double.MaxValue, max = double.MinValue;
            Gui.Run(() =>
            {
                ScopeBaseGetCommand command = Gui.Field<ScopeBaseGetCommand>(Session.MainControl, "m_LastDataCommand");
                for (int i = 0; i < command.NoOfTraces; i++)
                {
                    command[i].GetRefMinMaxYValue(ref min, ref max);
                }
                // OnDoubleClick is protected, so it is invoked by reflection on the graph's
                // private y-scale pane.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Gui.Field<GraphPane2D>(Gui.Field<ViewGraph>(Session.MainControl, "grvLinegraph"), "gp2dYScale"), new object[] { EventArgs.Empty });
            });
            // Out parameters cannot be assigned inside a lambda, so the locals are copied out
            // here.
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Falling back means ASCII is shown, one trace is drawn from ASCII data, the toggle is
        /// disabled so binary cannot be chosen again, and Scope? is polled.
        /// </summary>
        private static void AssertFellBackToAscii(ProgramSession Session)
        {
            Gui.WaitUntil(() => Dsp(Session, "dspProperties01").Value04Text == "ASCII", "ASCII used", Long);
            Gui.WaitUntil(() => Traces(Session.Control<ViewGraph>("grvLinegraph")).Length == 1, "chart drawn from ASCII", Long);
            Assert.False(Gui.Run(() => Session.Control<ToolStripButton>("tsbBinOnOff").Enabled));
            Assert.Contains("Scope?", Session.Device.Received);
        }
        #endregion
    }
}
