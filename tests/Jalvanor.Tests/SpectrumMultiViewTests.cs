/*
 * Drives the SpectrumMultiView MainControl through a ProgramSession tied to a DeviceStandIn, and
 * checks both the request text the program sends and what its controls show. The helpers start a
 * session and block until the main view holds a spectrum. They read private controls by field name
 * and fire protected On... handlers by reflection, so clicks, double clicks and mouse drags happen
 * without real input. Most tests change a setting through a combo box, button or dialog, wait for
 * the exact request to appear in Device.Received, then wait for the display to show the new value.
 * A second session with KeepSettings set checks what persists between runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jalvanor.Demos.SpectrumMultiView;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Stubs;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The SpectrumMultiView program as Program joins it (MainGUI with its MainControl), against the device stand-in.
    /// </summary>
    public class SpectrumMultiViewTests
    {
        /// <summary>
        /// Wait limit for nearly every wait here; the dialog-closed wait in EnterRange passes none.
        /// </summary>
        private const int Timeout = 40000;
        /// <summary>
        /// Request expected when a saved configuration is loaded. Its fields match the startup
        /// values the first test reads back: 1.00 GHz, 2.00 GHz, 1 MHz RBW, VBW off and -10 dBm.
        /// The other tests show the field order: the first two values are Fcent and span, the third
        /// is RBW, then the VBW flag and value, and last the reference level.
        /// </summary>
        private const string DefaultConfig = "SPECTRUM_CONFIG 1000000000,2000000000,1000000,OFF,500000,-10";

        #region Helpers
        /// <summary>
        /// Returns only after the main view has received its first data command, so every test
        /// begins with the connect sequence done and a trace drawn. A null Device and a false
        /// KeepSettings are passed straight to the session. If no spectrum arrives, the wait ends
        /// with a TimeoutException.
        /// </summary>
        private static ProgramSession Start(DeviceStandIn Device = null, bool KeepSettings = false)
        {
            ProgramSession session = new ProgramSession(() => new MainControl(), true, Device, KeepSettings);
            session.WaitConnected();
            Gui.WaitUntil(() => MainView(session).LastDataCommand != null, "spectrum shown", Timeout);
            return session;
        }

        /// <summary>
        /// The main spectrum view is the private vgMain field of MainControl.
        /// </summary>
        private static ViewGraph MainView(ProgramSession Session)
        {
            return Gui.Field<ViewGraph>(Session.MainControl, "vgMain");
        }

        /// <summary>
        /// The thumbnail items live in the control's m_ThumbnailItems list; tests index it from 0
        /// to 5, and the restart test expects six entries.
        /// </summary>
        private static List<ThumbnailGraphItem> Thumbnails(ProgramSession Session)
        {
            return Session.Control<List<ThumbnailGraphItem>>("m_ThumbnailItems");
        }

        private static string Shown(ProgramSession Session, string Display, int Line)
        {
            return Gui.Run(() => (string)typeof(Display).GetProperty("Value0" + Line + "Text").GetValue(Gui.Field<Display>(Session.MainControl, Display)));
        }

        /// <summary>
        /// List.Contains compares whole strings, so the request must match exactly, including case
        /// and every comma-separated value. For example, "SPECTRUM_CONFIG?" never matches a
        /// "SPECTRUM_CONFIG 1000000000,..." set request.
        /// </summary>
        private static void WaitReceived(ProgramSession Session, string Request)
        {
            try
            {
                Gui.WaitUntil(() => Session.Device.Received.Contains(Request), "'" + Request + "' sent", Timeout);
            }
            catch (TimeoutException)
            {
                List<string> received = Session.Device.Received;
                // The rethrown message lists what was sent instead, leaving out the SWEEP_STATE
                // and SPECTRUM_BINARY requests that repeat with every poll and would hide the
                // rest.
                throw new TimeoutException("'" + Request + "' not sent; last: " + string.Join(" | ", received.FindAll(r => !r.StartsWith("SWEEP_STATE") && !r.StartsWith("SPECTRUM_BINARY")).ToArray()));
            }
        }

        /// <summary>
        /// Calls a protected On... method of a control, as the user's click, double click or mouse action does.
        /// </summary>
        private static void Raise(object Target, string Method, EventArgs Args)
        {
            // The method is found by name and by the exact runtime type of Args, so a
            // MouseEventArgs picks OnMouseDown(MouseEventArgs) and EventArgs.Empty picks
            // OnClick(EventArgs). If no such method exists, GetMethod returns null and Invoke
            // fails with a NullReferenceException. An exception thrown inside the handler arrives
            // wrapped in a TargetInvocationException.
            Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { Args.GetType() }, null).Invoke(Target, new object[] { Args });
        }

        private static void ClickCheckBox(ThumbnailGraphItem Item)
        {
            // CheckBox.OnClick toggles the box, so each call flips the thumbnail's state. Calling
            // it twice on one item, as the saved-configuration test does, turns the item on and
            // then off again.
            Gui.Run(() => Raise(Gui.Field<CheckBox>(Item, "cbxEnableThumbnail"), "OnClick", EventArgs.Empty));
        }

        private static void Choose(ProgramSession Session, string ComboBox, string Text)
        {
            // Runs on the GUI thread and selects the first item whose ToString equals Text
            // exactly.
            Gui.Run(() =>
            {
                ToolStripComboBox box = Gui.Field<ToolStripComboBox>(Session.MainControl, ComboBox);
                foreach (object item in box.Items)
                {
                    if (item.ToString() == Text)
                    {
                        box.SelectedItem = item;
                        return;
                    }
                }
                // Reached only when no item matched, so a misspelled choice fails at once instead
                // of timing out later on a missing request.
                throw new InvalidOperationException("no '" + Text + "' in " + ComboBox);
            });
        }

        /// <summary>
        /// Does not open the dialog itself. The caller must already have opened it in a way that
        /// leaves this thread free to find the form by its title "Frequency range".
        /// </summary>
        private static void EnterRange(double Fmin, double Fmax)
        {
            Form dialog = Gui.WaitForForm("Frequency range", Timeout);
            Gui.Run(() =>
            {
                Gui.Find<FrequencyInput>(dialog, "fiFmin").Value = Fmin;
                Gui.Find<FrequencyInput>(dialog, "fiFmax").Value = Fmax;
            });
            Gui.ClickButton(dialog, "OK");
            // Waiting for the dialog to hide ensures OK has been handled before the caller checks
            // requests or displays.
            Gui.WaitUntil(() => !dialog.Visible, "dialog closed");
        }
        #endregion

        #region Jobs
        [Fact]
        public void ConnectSwitchesToSpectrumInDbmAndShowsTheConfiguration()
        {
            // Port 0 is passed to Start for the device before the session connects.
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            // The device is primed with a dBuV unit reply. The test still expects "UNIT dBm" to be
            // sent and every level shown in dBm.
            device.Answer("UNIT dBuV");
            using (ProgramSession session = Start(device))
            {
                List<string> received = device.Received;
                Assert.Equal("SPECTRUM", device.Mode);
                Assert.Contains("MODE SPECTRUM", received);
                Assert.Contains("UNIT dBm", received);
                Assert.Contains("SPECTRUM_CONFIG?", received);
                Assert.Contains("SPECTRUM_AVG_LIST? NUMBER", received);
                Assert.Contains("SPECTRUM_BINARY? ACT", received);
                Assert.Equal("1.00 GHz", Shown(session, "dspProperties01", 1));
                Assert.Equal("2.00 GHz", Shown(session, "dspProperties01", 2));
                Assert.Equal("-10 dBm", Shown(session, "dspProperties01", 3));
                Assert.Equal("1 MHz", Shown(session, "dspProperties02", 2));
                Assert.Equal("Off", Shown(session, "dspProperties02", 3));
                Assert.Equal("10", Shown(session, "dspProperties02", 4));
                // Unlike the lines above, the sweep time is read inside a wait rather than once.
                Gui.WaitUntil(() => Shown(session, "dspProperties03", 1) == "100 ms", "sweep time shown", Timeout);
            }
        }

        [Fact]
        public void MainViewShowsFrequencyAndLevelAxesAndTheTraceLegend()
        {
            using (ProgramSession session = Start())
            {
                ViewGraph view = MainView(session);
                Gui.Run(() =>
                {
                    // Worked example: Fcent 1 GHz with a 2 GHz span gives an axis from 1 - 1 = 0
                    // to 1 + 1 = 2 GHz, spread over 501 points.
                    Assert.Equal(501, view.LastDataCommand[0].NoOfValues);
                    Assert.Equal(0.0, Gui.Field<GraphPane2D>(view, "gp2dXScale").XMin, 3);
                    Assert.Equal(2e9, Gui.Field<GraphPane2D>(view, "gp2dXScale").XMax, 3);
                    Assert.Equal(-160.0, Gui.Field<GraphPane2D>(view, "gp2dYScale").YMin);
                    Assert.Equal(20.0, Gui.Field<GraphPane2D>(view, "gp2dYScale").YMax);
                    Assert.Equal("dBm", Gui.Field<ExtLabel>(view, "elblYAxis").Text);
                    DataGridView legend = Gui.Field<DataGridView>(view, "dgvLegend");
                    Assert.Equal(1, legend.Rows.Count);
                    Assert.Equal("ACT", legend[0, 0].Value);
                });
            }
        }

        [Fact]
        public void ThumbnailIsEnabledNamedGivenARangeAndSelectedWithItsRangeMarked()
        {
            using (ProgramSession session = Start())
            {
                ThumbnailGraphItem item = Thumbnails(session)[0];
                ThumbnailGraph graph = Gui.Field<ThumbnailGraph>(item, "thumbnailGraph1");
                // Enabling the first thumbnail must make its graph visible and fill it with the
                // spectrum before the title and range steps run.
                ClickCheckBox(item);
                Gui.WaitUntil(() => graph.Visible && graph.LastDataCommand != null, "thumbnail shows the spectrum", Timeout);

                // Post is used instead of Run so this thread can go on to answer the "Name of the
                // view" dialog that the double click opens.
                Gui.Post(() => Raise(Gui.Field<Label>(item, "lblTitle"), "OnDoubleClick", EventArgs.Empty));
                Form dialog = Gui.WaitForForm("Name of the view", Timeout);
                Gui.Run(() => Gui.Find<TextBox>(dialog, "tbxTitle").Text = "GSM 900");
                Gui.ClickButton(dialog, "OK");
                Gui.WaitUntil(() => Gui.Field<Label>(item, "lblTitle").Text == "GSM 900", "title shown", Timeout);

                // The range button is pressed the same way, and EnterRange fills in the dialog it
                // opens.
                Gui.Post(() => Gui.Field<Button>(graph, "btnSetFrequency").PerformClick());
                EnterRange(900e6, 960e6);
                Gui.WaitUntil(() => item.IsSelected, "thumbnail selected", Timeout);
                Gui.Run(() =>
                {
                    // The thumbnail's own axis takes the entered range, and the main view marks
                    // the same 900–960 MHz span as its selection.
                    Assert.Equal(900e6, graph.XScaleMin);
                    Assert.Equal(960e6, graph.XScaleMax);
                    Assert.Equal(900e6, Gui.Field<double>(MainView(session), "m_XSelectionStart"));
                    Assert.Equal(960e6, Gui.Field<double>(MainView(session), "m_XSelectionStop"));
                });
            }
        }

        [Fact]
        public void ClickSelectsOneThumbnailAndAZoomOnTheMainViewSetsItsRange()
        {
            using (ProgramSession session = Start())
            {
                List<ThumbnailGraphItem> items = Thumbnails(session);
                ClickCheckBox(items[0]);
                // A click on the chart of an enabled thumbnail selects it.
                Gui.Run(() => Raise(Gui.Field<GraphPane2D>(Gui.Field<ThumbnailGraph>(items[0], "thumbnailGraph1"), "gp2dChart"), "OnClick", EventArgs.Empty));
                Gui.Run(() => Assert.True(items[0].IsSelected));

                // a click on the frame of a disabled thumbnail enables and selects it; the other one is no longer selected
                Gui.Run(() => Raise(Gui.Field<RoundRectPanel>(items[1], "rrpBorder"), "OnClick", EventArgs.Empty));
                // After the second thumbnail is selected, a drag on the main chart sets that
                // thumbnail's range.
                GraphPane2D chart = Gui.Field<GraphPane2D>(MainView(session), "gp2dChart");
                Gui.Run(() =>
                {
                    Assert.True(items[1].IsActivated && items[1].IsSelected);
                    Assert.False(items[0].IsSelected);
                    // Worked example: with the axis from 0 to 2 GHz, a quarter of the chart width
                    // is about 0.5 GHz and half is about 1 GHz. The InRange checks below allow
                    // 0.05 GHz either way for chart margins.
                    int x1 = chart.Width / 4, x2 = chart.Width / 2, y1 = chart.Height / 4, y2 = chart.Height / 2;
                    // Down, move and up must come in this order to form one drag. A move without a
                    // preceding down would not start a selection.
                    Raise(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
                    Raise(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
                    Raise(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
                });
                Gui.Run(() =>
                {
                    Assert.InRange(items[1].Data.Fmin, 0.45e9, 0.55e9);
                    Assert.InRange(items[1].Data.Fmax, 0.95e9, 1.05e9);
                    Assert.Equal(items[1].Data.Fmin, Gui.Field<double>(MainView(session), "m_XSelectionStart"));
                    // The first thumbnail, no longer selected, keeps Fmax 0, showing that the zoom
                    // changed only the selected thumbnail.
                    Assert.Equal(0.0, items[0].Data.Fmax);
                });
            }
        }

        [Fact]
        public void FcentFspanAreSetThroughTheFrequencyRange()
        {
            using (ProgramSession session = Start())
            {
                session.Click(session.Control<ToolStripButton>("tsbFcentFspan"));
                // Worked example: 100–200 MHz becomes centre (100 + 200) / 2 = 150 MHz and span
                // 200 - 100 = 100 MHz. These are the first two values of the expected request; the
                // rest stay as in DefaultConfig.
                EnterRange(100e6, 200e6);
                WaitReceived(session, "SPECTRUM_CONFIG 150000000,100000000,1000000,OFF,500000,-10");
                Gui.WaitUntil(() => Shown(session, "dspProperties01", 1) == "150.00 MHz", "new Fcent shown", Timeout);
                Assert.Equal("100.00 MHz", Shown(session, "dspProperties01", 2));
            }
        }

        [Fact]
        public void RbwIsSentAndReadBack()
        {
            using (ProgramSession session = Start())
            {
                Choose(session, "tscbRBW", "3 MHz");
                // Only the third value changes, from 1000000 to 3000000.
                WaitReceived(session, "SPECTRUM_CONFIG 1000000000,2000000000,3000000,OFF,500000,-10");
                Gui.WaitUntil(() => Shown(session, "dspProperties02", 2) == "3 MHz", "RBW shown", Timeout);
                // The combo box must still show 3 MHz after the configuration is read back from
                // the device.
                Gui.Run(() => Assert.Equal("3 MHz", session.Control<ToolStripComboBox>("tscbRBW").SelectedItem.ToString()));
            }
        }

        [Fact]
        public void VbwOffSwitchesVbwOff()
        {
            using (ProgramSession session = Start())
            {
                Choose(session, "tscbVBW", "1 kHz");
                // Worked example: choosing 1 kHz sends the flag ON with value 1000. Choosing Off
                // then sends OFF together with 500000, the same pair that DefaultConfig holds.
                WaitReceived(session, "SPECTRUM_CONFIG 1000000000,2000000000,1000000,ON,1000,-10");
                Gui.WaitUntil(() => Shown(session, "dspProperties02", 3) == "1 kHz", "VBW shown", Timeout);
                Choose(session, "tscbVBW", "Off");
                WaitReceived(session, "SPECTRUM_CONFIG 1000000000,2000000000,1000000,OFF,500000,-10");
                Gui.WaitUntil(() => Shown(session, "dspProperties02", 3) == "Off", "VBW off shown", Timeout);
            }
        }

        [Fact]
        public void ReferenceLevelBelowTheCarriersShowsOverdriven()
        {
            using (ProgramSession session = Start())
            {
                Choose(session, "tscbReferenceLevel", "-40 dBm");
                // Only the last value changes, from -10 to -40.
                WaitReceived(session, "SPECTRUM_CONFIG 1000000000,2000000000,1000000,OFF,500000,-40");
                Gui.WaitUntil(() => Shown(session, "dspProperties01", 3) == "-40 dBm", "reference level shown", Timeout);
                Label status = session.Control<Label>("lblStatus");
                // With the reference level at -40 dBm, lblStatus must show OVERDRIVEN. Raising the
                // level to 0 dBm must clear it to an empty string.
                Gui.WaitUntil(() => status.Text == "OVERDRIVEN", "overdriven shown", Timeout);
                Choose(session, "tscbReferenceLevel", "0 dBm");
                Gui.WaitUntil(() => status.Text == "", "overdriven cleared", Timeout);
            }
        }

        [Fact]
        public void AveragingMethodAndValueAreSet()
        {
            using (ProgramSession session = Start())
            {
                Choose(session, "tscbAvgMethod", "TIME");
                // The averaging request is written "Spectrum_AVG_CONFIG", in mixed case, and
                // WaitReceived matches case exactly. A change of method also triggers a new list
                // request for that method.
                WaitReceived(session, "Spectrum_AVG_CONFIG TIME,10,1");
                WaitReceived(session, "SPECTRUM_AVG_LIST? TIME");
                Gui.WaitUntil(() => Shown(session, "dspProperties02", 4) == "1 s", "time average shown", Timeout);
                Choose(session, "tscbAvgValue", "5 s");
                // Only the last field changes, from 1 to 5, when 5 s is chosen.
                WaitReceived(session, "Spectrum_AVG_CONFIG TIME,10,5");
                Gui.WaitUntil(() => Shown(session, "dspProperties02", 4) == "5 s", "new average shown", Timeout);
            }
        }

        [Fact]
        public void FullSpanShowsTheWholeRange()
        {
            using (ProgramSession session = Start())
            {
                session.Click(session.Control<ToolStripButton>("tsbFullSpan"));
                WaitReceived(session, "SPECTRUM_FULLSPAN");
                // After SPECTRUM_FULLSPAN, both the span display and the X axis must reach 6 GHz.
                Gui.WaitUntil(() => Shown(session, "dspProperties01", 2) == "6.00 GHz", "full span shown", Timeout);
                Gui.WaitUntil(() => Gui.Field<GraphPane2D>(MainView(session), "gp2dXScale").XMax == 6e9, "axis up to 6 GHz", Timeout);
            }
        }

        [Theory]
        [InlineData("tsmiResetMinMax", "RESULTTYPE_RESET_MIN_MAX")]
        [InlineData("tsmiResetAll", "RESULTTYPE_RESET")]
        public void ResetIsSentAndPollingGoesOn(string MenuItem, string Request)
        {
            using (ProgramSession session = Start())
            {
                session.Click(session.Control<ToolStripMenuItem>(MenuItem));
                WaitReceived(session, Request);
                // IndexOf finds the first reset request, and FindLastIndex finds the latest poll.
                // A later index proves at least one spectrum request was sent after the reset.
                int after = session.Device.Received.IndexOf(Request);
                Gui.WaitUntil(() => session.Device.Received.FindLastIndex(r => r == "SPECTRUM_BINARY? ACT") > after, "spectrum polled again", Timeout);
            }
        }

        [Fact]
        public void DoubleClickOnTheLevelAxisScalesMainViewAndThumbnailsToTheData()
        {
            using (ProgramSession session = Start())
            {
                ViewGraph view = MainView(session);
                // The data extremes are read in the same GUI call that fires the double click, so
                // the bounds and the rescale refer to the same trace.
                double[] data = Gui.Run(() =>
                {
                    // Starting from MaxValue and MinValue lets GetRefMinMaxYValue only narrow the
                    // pair down to the trace's real extremes.
                    double min = double.MaxValue, max = double.MinValue;
                    view.LastDataCommand[0].GetRefMinMaxYValue(ref min, ref max);
                    Raise(Gui.Field<GraphPane2D>(view, "gp2dYScale"), "OnDoubleClick", EventArgs.Empty);
                    return new double[] { min, max };
                });
                ThumbnailGraph thumbnail = Gui.Field<ThumbnailGraph>(Thumbnails(session)[5], "thumbnailGraph1");
                Gui.Run(() =>
                {
                    // Worked example: data from -100 to -20 gives a span of 80. YScaleMin must
                    // then lie in [-109, -100] and YScaleMax in [-20, -11], which allows a margin
                    // of up to 10% plus 1.
                    double span = data[1] - data[0];
                    Assert.InRange(view.YScaleMin, data[0] - span * 0.1 - 1, data[0]);
                    Assert.InRange(view.YScaleMax, data[1], data[1] + span * 0.1 + 1);
                    // Thumbnail 5, which this test never enabled, must take the same level range
                    // as the main view.
                    Assert.Equal(view.YScaleMin, thumbnail.YScaleMin);
                    Assert.Equal(view.YScaleMax, thumbnail.YScaleMax);
                });
            }
        }

        [Fact]
        public void CsvExportWritesSettingsThumbnailsAndSpectrum()
        {
            // A GUID in the name keeps parallel or repeated runs from sharing a file, and the
            // finally block removes the file even when an assert fails.
            string file = Path.Combine(Path.GetTempPath(), "smv_export_" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                using (ProgramSession session = Start())
                {
                    ClickCheckBox(Thumbnails(session)[1]);
                    session.Click(session.Control<ToolStripButton>("tsbSaveCurrentData"));
                    Gui.AnswerFileDialog("Save data to file", file);
                    // The export counts as finished only when the file exists and no CSVExport
                    // form is still open.
                    Gui.WaitUntil(() => File.Exists(file) && !Application.OpenForms.OfType<CSVExport>().Any(), "export finished", Timeout);
                }
                List<string> lines = new List<string>(File.ReadAllLines(file));
                Assert.Contains("Unit;dBm", lines);
                Assert.Contains("Fcent;1000000000", lines);
                Assert.Contains("RBW;1000000", lines);
                // The thumbnail at list index 1, enabled above, is written as "View 2".
                Assert.Contains("View 2;0;0", lines);
                int header = lines.IndexOf("f;ACT");
                Assert.True(header > 0);
                // Worked example: the "f;ACT" header plus 501 data rows gives 502 lines from the
                // header to the end. The rows start at 0 Hz and end at 2 GHz, like the X axis.
                Assert.Equal(502, lines.Count - header);
                Assert.StartsWith("0;", lines[header + 1]);
                Assert.StartsWith("2000000000;", lines[lines.Count - 1]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LayoutThumbnailsAndLevelRangeAreKeptAcrossRuns()
        {
            double splitter;
            double[] range;
            using (ProgramSession session = Start())
            {
                ClickCheckBox(Thumbnails(session)[2]);
                Gui.Run(() => Raise(Gui.Field<GraphPane2D>(MainView(session), "gp2dYScale"), "OnDoubleClick", EventArgs.Empty));
                SplitContainer split = session.Control<SplitContainer>("scMain");
                Gui.Run(() => split.SplitterDistance = split.Height / 2);
                // The splitter position is kept as a fraction of the height, so it can be compared
                // even if the second window's height in pixels differs.
                splitter = Gui.Run(() => (double)split.SplitterDistance / split.Height);
                range = Gui.Run(() => new double[] { MainView(session).YScaleMin, MainView(session).YScaleMax });
            }
            // The second session keeps the settings written by the first.
            using (ProgramSession session = Start(null, true))
            {
                List<ThumbnailGraphItem> items = Thumbnails(session);
                SplitContainer split = session.Control<SplitContainer>("scMain");
                Gui.Run(() =>
                {
                    Assert.Equal(6, items.Count);
                    Assert.True(items[2].IsActivated);
                    // Thumbnail 1 was never clicked and must stay off, so only the saved thumbnail
                    // comes back enabled.
                    Assert.False(items[1].IsActivated);
                    Assert.Equal(range[0], MainView(session).YScaleMin);
                    Assert.Equal(range[1], MainView(session).YScaleMax);
                    // The fractions are compared to two decimals, because pixel rounding can shift
                    // the restored distance slightly.
                    Assert.Equal(splitter, (double)split.SplitterDistance / split.Height, 2);
                });
            }
        }

        [Fact]
        public void ChosenTraceIsRequestedDrawnAndBackAfterARestart()
        {
            using (ProgramSession session = Start())
            {
                Choose(session, "tscbTrace", "AVG");
                WaitReceived(session, "SPECTRUM_BINARY? AVG");
                DataGridView legend = Gui.Field<DataGridView>(MainView(session), "dgvLegend");
                // The trace counts as drawn only when both the data command's name and the first
                // legend cell read AVG.
                Gui.WaitUntil(() => MainView(session).LastDataCommand[0].Name == "AVG" && (string)legend[0, 0].Value == "AVG", "AVG trace drawn", Timeout);
                Assert.Equal("AVG", Shown(session, "dspProperties02", 1));
            }
            using (ProgramSession session = Start(null, true))
            {
                // Start has already waited for a spectrum, so if the ACT request was never sent,
                // the restored AVG trace was used from the first poll onward.
                Assert.DoesNotContain("SPECTRUM_BINARY? ACT", session.Device.Received);
                Gui.Run(() => Assert.Equal("AVG", session.Control<ToolStripComboBox>("tscbTrace").SelectedItem.ToString()));
            }
        }

        [Fact]
        public void AllDrawsTheSixTracesWithTheirLegend()
        {
            using (ProgramSession session = Start())
            {
                Choose(session, "tscbTrace", "ALL");
                WaitReceived(session, "SPECTRUM_BINARY? ALL");
                ViewGraph view = MainView(session);
                DataGridView legend = Gui.Field<DataGridView>(view, "dgvLegend");
                Gui.WaitUntil(() => legend.Rows.Count == 6, "six traces in the legend", Timeout);
                Gui.Run(() =>
                {
                    // The legend rows must come in exactly this order, and the data layer must
                    // hold one entry per trace.
                    Assert.Equal(new object[] { "ACT", "MAX", "MAX_AVG", "AVG", "MIN_AVG", "MIN" }, legend.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());
                    Assert.Equal(6, Gui.Field<GraphicalLayer2D>(view, "m_DataLayer").Count);
                });
            }
        }

        [Fact]
        public void SavedUserConfigurationIsSentToTheDeviceWhenLoaded()
        {
            string file = Path.Combine(Path.GetTempPath(), "smv_user_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                using (ProgramSession session = Start())
                {
                    // The saved file is written with thumbnail 3 enabled. The steps after the save
                    // change RBW and turn that thumbnail off, so the load has something to
                    // restore.
                    ClickCheckBox(Thumbnails(session)[3]);
                    session.Click(session.ShellMenu("tsmiSaveConfiguration"));
                    Gui.AnswerFileDialog("Save user configuration", file);
                    Gui.WaitUntil(() => File.Exists(file), "configuration saved", Timeout);

                    Choose(session, "tscbRBW", "3 MHz");
                    ClickCheckBox(Thumbnails(session)[3]);
                    Gui.WaitUntil(() => Shown(session, "dspProperties02", 2) == "3 MHz", "changed RBW shown", Timeout);
                    // Clearing the list means the waits below can match only requests sent by the
                    // load, not the earlier startup configuration.
                    session.Device.ClearReceived();

                    session.Click(session.ShellMenu("tsmiLoadConfiguration"));
                    Gui.AnswerFileDialog("Load user configuration", file);
                    WaitReceived(session, DefaultConfig);
                    WaitReceived(session, "Spectrum_AVG_CONFIG NUMBER,10,1");
                    Gui.WaitUntil(() => Shown(session, "dspProperties02", 2) == "1 MHz", "loaded RBW shown", Timeout);
                    // The load restores the thumbnail state as well as the device settings.
                    Gui.Run(() => Assert.True(Thumbnails(session)[3].IsActivated));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
        #endregion

        #region Rules and error paths
        [Fact]
        public void SpectrumIsFetchedInAsciiWhenBinaryFails()
        {
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            // Every binary spectrum request gets return code 401.
            device.SetReturnCode("SPECTRUM_BINARY?", 401);
            using (ProgramSession session = Start(device))
            {
                WaitReceived(session, "SPECTRUM? ACT");
                // The data command must be a SpectrumGetCommand and still hold 501 points.
                Gui.WaitUntil(() => MainView(session).LastDataCommand is SpectrumGetCommand, "ASCII spectrum shown", Timeout);
                Gui.Run(() => Assert.Equal(501, MainView(session).LastDataCommand[0].NoOfValues));
                // The binary count is taken once, then compared after more than two ASCII polls.
                // An equal count means the program does not go back to trying binary.
                int binary = device.Received.FindAll(r => r == "SPECTRUM_BINARY? ACT").Count;
                Gui.WaitUntil(() => device.Received.FindAll(r => r == "SPECTRUM? ACT").Count > 2, "ASCII polled on", Timeout);
                Assert.Equal(binary, device.Received.FindAll(r => r == "SPECTRUM_BINARY? ACT").Count);
            }
        }

        [Fact]
        public void WithoutAveragingTheAveragingMenusAreHiddenAndTheSpectrumShown()
        {
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            // The averaging configuration query gets return code 401.
            device.SetReturnCode("SPECTRUM_AVG_CONFIG?", 401);
            using (ProgramSession session = Start(device))
            {
                Gui.Run(() =>
                {
                    Assert.False(session.Control<ToolStripDropDownButton>("tsddbAvgMethod").Visible);
                    Assert.False(session.Control<ToolStripDropDownButton>("tsddbAvg").Visible);
                    Assert.True(session.Control<ToolStripDropDownButton>("tsddbRBW").Visible);
                });
                // The averaging list for NUMBER must never be requested in this case.
                Assert.DoesNotContain("SPECTRUM_AVG_LIST? NUMBER", device.Received);
            }
        }

        [Fact]
        public void DeviceThatStaysInAnotherModeIsLeft()
        {
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            // A return code of 0 for MODE leaves the device out of spectrum mode.
            device.SetReturnCode("MODE", 0);
            // The session is built directly rather than through Start, because Start waits for a
            // spectrum that never arrives here.
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                string message = Gui.Answer("Communication", "OK", Timeout);
                Assert.Contains("Could not switch to 'SPECTRUM' - mode!", message);
                // The program stops after the mode error and never asks for the spectrum
                // configuration.
                Assert.DoesNotContain("SPECTRUM_CONFIG?", device.Received);
            }
        }

        [Fact]
        public void LoadingUserConfigurationNeedsAConnection()
        {
            string file = Path.Combine(Path.GetTempPath(), "smv_user_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // The false argument opens the session without the device connection that the
                // other tests use.
                using (ProgramSession session = new ProgramSession(() => new MainControl(), false))
                {
                    // Saving needs no connection and writes the file. Loading that file then shows
                    // the connection message instead of sending anything.
                    session.Click(session.ShellMenu("tsmiSaveConfiguration"));
                    Gui.AnswerFileDialog("Save user configuration", file);
                    Gui.WaitUntil(() => File.Exists(file), "configuration saved", Timeout);
                    session.Click(session.ShellMenu("tsmiLoadConfiguration"));
                    Gui.AnswerFileDialog("Load user configuration", file);
                    string message = Gui.Answer("Communication", "OK", Timeout);
                    Assert.Contains("Please connect to device before loading parameters!", message);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
        #endregion
    }
}
