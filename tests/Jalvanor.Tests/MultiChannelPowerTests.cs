/*
 * Drives the MultiChannelPower program's MainControl through its window and checks the device's
 * Received requests against what the chart, table, displays and dialogs show. Most tests begin
 * with Start, which connects and waits for a first measurement, then change settings through
 * drop-downs, menu buttons and dialogs and await each effect with WaitSent or WaitText. Chart
 * state is read through ViewGraph's private fields and through graph.Data, whose object identity
 * tells whether a new result was applied. Error-path tests set return codes on a started device
 * before the program connects, and the settings tests reopen the program to read back files it
 * wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Jalvanor.Demos.MultiChannelPower;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Stubs;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The MultiChannelPower program as its Program.Main joins it, against the in-process device stand-in.
    /// </summary>
    public class MultiChannelPowerTests
    {
        /// <summary>
        /// Passed to most waits here, twice Gui's 15 000 ms default; waits that do not take it,
        /// such as WaitForForm and the closing wait inside Answer, keep the default.
        /// </summary>
        private const int Timeout = 30000;

        #region Helpers
        /// <summary>
        /// Starts the program connected to the stand-in and waits for the first measurement on the window.
        /// </summary>
        private static ProgramSession Start(DeviceStandIn Device = null)
        {
            ProgramSession session = new ProgramSession(() => new MainControl(), true, Device);
            session.WaitConnected();
            Display counters = session.Control<Display>("dspProperties03");
            // A non-empty run counter in the third display is taken as the first measurement;
            // later tests parse it as a positive integer and watch it change.
            Gui.WaitUntil(() => counters.Value02Text.Length > 0, "first measurement shown", Timeout);
            return session;
        }

        /// <summary>
        /// Returns a device already started, so a test can set answers or return codes before the
        /// program connects to it.
        /// </summary>
        private static DeviceStandIn StartedDevice()
        {
            DeviceStandIn device = new DeviceStandIn();
            device.Start(0);
            return device;
        }

        private static void WaitSent(ProgramSession Session, string Request)
        {
            // The match is exact, so Request must equal a whole received request, quotes and
            // commas included.
            Gui.WaitUntil(() => Session.Device.Received.Contains(Request), "'" + Request + "' sent", Timeout);
        }

        /// <summary>
        /// Picks the entry whose ToString equals Item and sets that object as SelectedItem; when
        /// none matches, the exception thrown on the UI thread reaches the caller wrapped by
        /// Gui.Run in a TargetInvocationException.
        /// </summary>
        private static void Select(ProgramSession Session, string ComboBox, string Item)
        {
            ToolStripComboBox box = Session.Control<ToolStripComboBox>(ComboBox);
            Gui.Run(() =>
            {
                foreach (object entry in box.Items)
                {
                    if (entry.ToString() == Item)
                    {
                        box.SelectedItem = entry;
                        return;
                    }
                }
                throw new InvalidOperationException("No item '" + Item + "' in " + ComboBox);
            });
        }

        private static void WaitText(Func<string> Text, string Expected, string What)
        {
            // Text is called inside the condition, which WaitUntil evaluates on the UI thread, so
            // control properties can be read there.
            Gui.WaitUntil(() => Text() == Expected, What + " = '" + Expected + "'", Timeout);
        }

        private static ToolStripItem MenuButton(ProgramSession Session, string Text)
        {
            // Only the top-level items of tsMenu are searched, by exact text; a missing item
            // throws instead of returning null.
            ToolStrip menu = Session.Control<ToolStrip>("tsMenu");
            return Gui.Run(() =>
            {
                foreach (ToolStripItem item in menu.Items)
                {
                    if (item.Text == Text)
                    {
                        return item;
                    }
                }
                throw new InvalidOperationException("No menu button '" + Text + "'");
            });
        }

        private static SingleBar[,] Bars(ViewGraph Graph)
        {
            // The first index is the trace and the second the bar: one trace of five services for
            // ACT, six traces with ALL, and seven bars per trace once Others and Total are added.
            return Gui.Field<SingleBar[,]>(Graph, "m_Bars");
        }

        private static string ChartNames(ViewGraph Graph)
        {
            // Flattens every TextPoint of every layer of the private gp2dXScale pane into one
            // "|"-joined string, such as "…|LTE 3.5 GHz|Others|Total|ACT", so the order of the
            // axis labels can be checked with one Contains.
            return string.Join("|", Gui.Field<GraphPane2D>(Graph, "gp2dXScale").Cast<GraphicalLayer2D>().SelectMany(l => l.OfType<TextPoint>()).Select(p => p.Text));
        }

        /// <summary>
        /// Returns the chart's current result object, read on the UI thread; the tests compare it
        /// by reference, so a different object means the chart took a new result and the same
        /// object means it did not.
        /// </summary>
        private static MCPGetCommand ChartData(ProgramSession Session)
        {
            ViewGraph graph = Session.Control<ViewGraph>("grvBargraph");
            return Gui.Run(() => graph.Data);
        }
        #endregion

        #region Jobs
        [Fact]
        public void ConnectSetsMcpModeDetailedTableAndDbmAndReadsEveryFeature()
        {
            DeviceStandIn device = StartedDevice();
            // The device starts with unit dBuV, so asserting dBm shows the program set the unit
            // itself.
            device.Answer("UNIT dBuV");
            using (ProgramSession session = Start(device))
            {
                Assert.Equal("MCP", device.Mode);
                Assert.Equal("dBm", device.Unit);
                foreach (string request in new string[] { "MODE MCP", "MCP_MODE DETAILED", "UNIT dBm", "RBW_LIST?", "SRV_LIST?", "SRV_SEL?", "RL_LIST?",
                    "MCP_CONFIG?", "MCP_AVG_CONFIG?", "MCP_AVG_LIST? NUMBER", "LNB_CTRL?", "ANT_HANDLE_PREAMP?" })
                {
                    Assert.Contains(request, device.Received);
                }
                // "MCP? ACT" shows that the measurement loop runs with the ACT trace after the
                // set-up requests.
                Assert.Contains("MCP? ACT", device.Received);
            }
        }

        [Fact]
        public void ChartShowsABarPerServiceWithTheMeasuredValuesAndKeepsUpdating()
        {
            using (ProgramSession session = Start())
            {
                ViewGraph graph = session.Control<ViewGraph>("grvBargraph");
                MCPGetCommand first = ChartData(session);
                // Waiting for a second result object means the bars checked below were built from
                // at least one update after the first.
                Gui.WaitUntil(() => graph.Data != first, "chart updated", Timeout);
                Gui.Run(() =>
                {
                    SingleBar[,] bars = Bars(graph);
                    Assert.Equal(1, bars.GetLength(0));
                    Assert.Equal(5, bars.GetLength(1));
                    for (int s = 0; s < 5; s++)
                    {
                        // Data is indexed [trace][service] and bars [trace, service]; each bar
                        // must equal its measured value to six decimal places.
                        Assert.Equal(graph.Data[0][s].MCPValue, bars[0, s].Value, 6);
                        Assert.True(bars[0, s].Visible);
                    }
                    // Service index 1 of the starting table is "GSM 900 DL", and its level must
                    // lie between -43 and -39 dBm.
                    Assert.Equal("GSM 900 DL", graph.Data[0][1].TabServiceName);
                    Assert.InRange(graph.Data[0][1].MCPValue, -43.0, -39.0);
                });
            }
        }

        [Fact]
        public void TableTabShowsARowPerServiceAndSwitchingBackUpdatesTheChart()
        {
            using (ProgramSession session = Start())
            {
                TabControl tabs = session.Control<TabControl>("tabControl");
                ViewTable table = session.Control<ViewTable>("tbvTable");
                DataGridView grid = Gui.Run(() => Gui.Find<DataGridView>(table, null));
                Gui.Run(() => tabs.SelectedTab = session.Control<TabPage>("tbpTable"));

                // The DataGridView indexer takes [column, row], so grid[3, 1] is the ACT column of
                // the second service; five rows and a filled cell mean the table received a
                // result.
                Gui.WaitUntil(() => grid.Rows.Count == 5 && grid[3, 1].Value != null, "table filled", Timeout);
                Gui.Run(() =>
                {
                    Assert.Equal("ACT / dBm", grid.Columns[3].HeaderText);
                    Assert.Equal("GSM 900 DL", grid[0, 1].Value);
                    Assert.Equal("925 MHz - 960 MHz", grid[1, 1].Value);
                    Assert.Equal("300 kHz", grid[2, 1].Value);
                    // The invariant culture reads '.' as the decimal point whatever the machine's
                    // culture is.
                    Assert.InRange(double.Parse((string)grid[3, 1].Value, System.Globalization.CultureInfo.InvariantCulture), -43.0, -39.0);
                });

                // While the table tab is shown the chart's result object must stay the same for a
                // second; after switching back to tbpMain it must be replaced.
                MCPGetCommand last = ChartData(session);
                Gui.Pause(1000);
                Assert.Same(last, ChartData(session));
                Gui.Run(() => tabs.SelectedTab = session.Control<TabPage>("tbpMain"));
                Gui.WaitUntil(() => ChartData(session) != last, "chart updated again", Timeout);
            }
        }

        [Fact]
        public void GeneralTabShowsTheSettingsAndTheMeasurementState()
        {
            using (ProgramSession session = Start())
            {
                Display settings = session.Control<Display>("dspProperties01");
                Display trace = session.Control<Display>("dspProperties02");
                Display state = session.Control<Display>("dspProperties03");
                FrameMeter rate = session.Control<FrameMeter>("fmrFramesPerSecond");
                // Waiting for a positive update rate ensures the displays have been filled before
                // their texts are compared.
                Gui.WaitUntil(() => rate.Value > 0, "update rate shown", Timeout);
                Gui.Run(() =>
                {
                    Assert.Equal("-10 dBm", settings.Value01Text);
                    Assert.Equal("300 kHz", settings.Value02Text);
                    Assert.Equal("AUTO", settings.Value03Text);
                    Assert.Equal("Trace:", trace.Value01Designator);
                    Assert.Equal("ACT", trace.Value01Text);
                    Assert.Equal("Off", trace.Value02Text);
                    Assert.Equal("8", trace.Value03Text);
                    Assert.Equal("50 ms", state.Value01Text);
                    // uint.Parse throws on an empty or negative text, so the run counter must be a
                    // plain positive integer.
                    Assert.True(uint.Parse(state.Value02Text) > 0);
                    Assert.Equal("5", state.Value03Text);
                    Assert.Equal("Mobile downlink (GSM, DCS, UMTS, LTE)", session.Control<Label>("lblServiceTable").Text);
                });
            }
        }

        [Fact]
        public void SelectingAServiceTableSwitchesTheDeviceAndTheBars()
        {
            using (ProgramSession session = Start())
            {
                Select(session, "tscbServiceTables", "Broadcast and ISM");
                // Selecting the table by its text must send SRV_SEL with the name in double
                // quotes.
                WaitSent(session, "SRV_SEL \"Broadcast and ISM\"");
                Label name = session.Control<Label>("lblServiceTable");
                WaitText(() => name.Text, "Broadcast and ISM", "service table bar");
                Assert.Equal("Broadcast and ISM", session.Device.McpServiceTable);
                // ChartData can be null while the program switches tables, so it is checked before
                // indexing; a NullReferenceException in the condition would end the wait with an
                // exception instead of polling on.
                Gui.WaitUntil(() => ChartData(session) != null && ChartData(session)[0][0].TabServiceName == "FM radio", "bars of the new table", Timeout);
            }
        }

        [Fact]
        public void RbwDropDownSetsIndividualAFixedValueAndAutomatic()
        {
            using (ProgramSession session = Start())
            {
                Display settings = session.Control<Display>("dspProperties01");

                Select(session, "tscbRBW", "Individual");
                // Comparing the MCP_CONFIG requests in these tests gives their field order: Others
                // ON/OFF, RBW mode, RBW in Hz, reference level in dBm; here only the mode changes,
                // to INDIVIDUAL.
                WaitSent(session, "MCP_CONFIG OFF,INDIVIDUAL,300000,-10");
                WaitText(() => settings.Value03Text, "INDIVIDUAL", "RBW mode");
                // In INDIVIDUAL mode each service gets its own RBW: 300 kHz for service 0 and 3
                // MHz for service 1.
                Gui.WaitUntil(() => ChartData(session)[0][0].TabRBW == 300e3 && ChartData(session)[0][1].TabRBW == 3e6, "RBW of each service", Timeout);

                Select(session, "tscbRBW", "30 kHz");
                WaitSent(session, "MCP_CONFIG OFF,MANUAL,30000,-10");
                WaitText(() => settings.Value03Text, "MANUAL", "RBW mode");
                Assert.Equal("30 kHz", Gui.Run(() => settings.Value02Text));

                Select(session, "tscbRBW", "Automatic");
                // Switching to Automatic leaves 30000 in the request's RBW field, yet the display
                // is expected to show 300 kHz again.
                WaitSent(session, "MCP_CONFIG OFF,AUTO,30000,-10");
                WaitText(() => settings.Value03Text, "AUTO", "RBW mode");
                WaitText(() => settings.Value02Text, "300 kHz", "RBW");
            }
        }

        [Fact]
        public void ReferenceLevelIsSentAndOverdrivenShowsInTheStatusLineWhileTheDeviceSaysSo()
        {
            using (ProgramSession session = Start())
            {
                Display settings = session.Control<Display>("dspProperties01");
                Label status = session.Control<Label>("lblStatus");

                // With a -40 dBm reference level the status line must show OVERDRIVEN, and it must
                // clear once the level is raised to 20 dBm.
                Select(session, "tscbReferenceLevel", "-40 dBm");
                WaitSent(session, "MCP_CONFIG OFF,AUTO,300000,-40");
                WaitText(() => settings.Value01Text, "-40 dBm", "reference level");
                WaitText(() => status.Text, "OVERDRIVEN", "status line");

                Select(session, "tscbReferenceLevel", "20 dBm");
                WaitText(() => status.Text, "", "status line");
            }
        }

        [Fact]
        public void TraceAllShowsEveryTraceAsBarsPerService()
        {
            using (ProgramSession session = Start())
            {
                Select(session, "tscbResultType", "ALL");
                WaitSent(session, "MCP? ALL");
                Display trace = session.Control<Display>("dspProperties02");
                Assert.Equal("ALL", Gui.Run(() => trace.Value01Text));
                ViewGraph graph = session.Control<ViewGraph>("grvBargraph");
                // Bars can be null until the first ALL result is drawn, so it is checked before
                // GetLength.
                Gui.WaitUntil(() => Bars(graph) != null && Bars(graph).GetLength(0) == 6, "six traces", Timeout);
                Gui.Run(() =>
                {
                    SingleBar[,] bars = Bars(graph);
                    Assert.Equal("MAX", graph.Data[2].Name);
                    // Data[2] is the MAX trace, whose value for service 0 must not be below that
                    // of trace 4; traces 0 and 2 must be drawn with different brush colours.
                    Assert.True(graph.Data[2][0].MCPValue >= graph.Data[4][0].MCPValue);
                    Assert.NotEqual(((System.Drawing.SolidBrush)bars[0, 0].Brush).Color, ((System.Drawing.SolidBrush)bars[2, 0].Brush).Color);
                });
            }
        }

        [Fact]
        public void AveragingMethodAndValueAreSentAndShown()
        {
            using (ProgramSession session = Start())
            {
                Display trace = session.Control<Display>("dspProperties02");

                Select(session, "tscbAvgMethod", "TIME");
                // Switching the method to TIME sends the whole averaging configuration and then
                // asks for that method's value list; the middle field stays 8, as the trace
                // display showed it.
                WaitSent(session, "MCP_AVG_CONFIG TIME,8,6");
                WaitSent(session, "MCP_AVG_LIST? TIME");
                WaitText(() => trace.Value03Text, "6 s", "AVG");

                Select(session, "tscbAvgValue", "30 s");
                // Only the last field changes, to the new averaging value of 30 seconds.
                WaitSent(session, "MCP_AVG_CONFIG TIME,8,30");
                WaitText(() => trace.Value03Text, "30 s", "AVG");
            }
        }

        [Fact]
        public void OthersOnIsSentAndLeavesNoIndividualRbw()
        {
            using (ProgramSession session = Start())
            {
                Display trace = session.Control<Display>("dspProperties02");
                session.Click(MenuButton(session, "Others On/Off"));
                // Others On turns the first field to ON with RBW mode, RBW and reference level
                // unchanged.
                WaitSent(session, "MCP_CONFIG ON,AUTO,300000,-10");
                WaitText(() => trace.Value02Text, "On", "Others");
                ToolStripComboBox rbw = session.Control<ToolStripComboBox>("tscbRBW");
                Gui.Run(() =>
                {
                    // With Others on, the RBW list must start with Automatic and no longer offer
                    // Individual at position 1.
                    Assert.Equal("Automatic", rbw.Items[0].ToString());
                    Assert.NotEqual("Individual", rbw.Items[1].ToString());
                });
                // Gaps set and an Others value above MinusInfinity show a result in which the
                // Others channel was measured.
                Gui.WaitUntil(() => ChartData(session).Gaps && ChartData(session)[0].OthersValue > AbstractCommand.MinusInfinity, "others measured", Timeout);

                session.Click(MenuButton(session, "Others On/Off"));
                WaitText(() => trace.Value02Text, "Off", "Others");
            }
        }

        [Fact]
        public void OthersOnShowsOthersAndTotalPerTraceInChartAndTableAndOthersOffNeither()
        {
            using (ProgramSession session = Start())
            {
                ViewGraph graph = session.Control<ViewGraph>("grvBargraph");
                TabControl tabs = session.Control<TabControl>("tabControl");
                DataGridView grid = Gui.Run(() => Gui.Find<DataGridView>(session.Control<ViewTable>("tbvTable"), null));
                session.Click(MenuButton(session, "Others On/Off"));
                // Seven bars per trace are the five services plus Others at index 5 and Total at
                // index 6; waiting on the Others value too keeps the checks off a result without
                // it.
                Gui.WaitUntil(() => Bars(graph) != null && Bars(graph).GetLength(1) == 7 && graph.Data[0].OthersValue > AbstractCommand.MinusInfinity, "others and total bars", Timeout);
                Gui.Run(() =>
                {
                    Assert.Contains("LTE 3.5 GHz|Others|Total|ACT", ChartNames(graph));
                    Assert.Equal(graph.Data[0].OthersValue, Bars(graph)[0, 5].Value, 6);
                    Assert.Equal(graph.Data[0].TotalValue, Bars(graph)[0, 6].Value, 6);
                    Assert.InRange(graph.Data[0].OthersValue, -59.0, -55.0);
                    Assert.InRange(graph.Data[0].TotalValue, -40.0, -36.0);
                });

                Gui.Run(() => tabs.SelectedTab = session.Control<TabPage>("tbpTable"));
                // The table gets the same two extra rows, at indexes 5 and 6; the ACT column of
                // the Total row must be filled before reading.
                Gui.WaitUntil(() => grid.Rows.Count == 7 && grid[3, 6].Value != null, "others and total rows", Timeout);
                Gui.Run(() =>
                {
                    Assert.Equal("Others", grid[0, 5].Value);
                    Assert.Equal("Total", grid[0, 6].Value);
                    Assert.InRange(double.Parse((string)grid[3, 5].Value, System.Globalization.CultureInfo.InvariantCulture), -59.0, -55.0);
                    Assert.InRange(double.Parse((string)grid[3, 6].Value, System.Globalization.CultureInfo.InvariantCulture), -40.0, -36.0);
                });

                session.Click(MenuButton(session, "Others On/Off"));
                // The table must drop back to five rows while it is still the selected tab; the
                // chart is checked only after switching back to tbpMain.
                Gui.WaitUntil(() => grid.Rows.Count == 5, "service rows only", Timeout);
                Gui.Run(() => tabs.SelectedTab = session.Control<TabPage>("tbpMain"));
                // "LTE 3.5 GHz|ACT" means the last service label is followed directly by the trace
                // label, with no Others or Total in between.
                Gui.WaitUntil(() => Bars(graph).GetLength(1) == 5 && ChartNames(graph).Contains("LTE 3.5 GHz|ACT"), "service bars only", Timeout);
            }
        }

        [Fact]
        public void ResetMinMaxAndResetAllAreSent()
        {
            using (ProgramSession session = Start())
            {
                session.Click(session.Control<ToolStripMenuItem>("tsmiResetMinMax"));
                WaitSent(session, "RESULTTYPE_RESET_MIN_MAX");
                session.Click(session.Control<ToolStripMenuItem>("tsmiResetAll"));
                WaitSent(session, "RESULTTYPE_RESET");
                // Received is cleared after both resets, so the next "MCP? ACT" proves that
                // measuring goes on after them.
                session.Device.ClearReceived();
                WaitSent(session, "MCP? ACT");
            }
        }

        [Fact]
        public void ChartOffPausesTheDisplayAndChartOnResumesIt()
        {
            using (ProgramSession session = Start())
            {
                ToolStripItem button = session.Control<ToolStripButton>("tsbGraphicalUpdate");
                ViewGraph graph = session.Control<ViewGraph>("grvBargraph");
                Display state = session.Control<Display>("dspProperties03");

                Gui.Run(() => button.PerformClick());
                Assert.Equal("Chart On", Gui.Run(() => button.Text));
                Assert.Equal("[Chart update paused]", Gui.Run(() => graph.InfoLabelText));
                MCPGetCommand paused = ChartData(session);
                string runs = Gui.Run(() => state.Value02Text);
                // The run counter keeps changing while the chart is paused, yet the chart's result
                // object must stay the same.
                Gui.WaitUntil(() => state.Value02Text != runs, "runs counted on", Timeout);
                Assert.Same(paused, ChartData(session));

                Gui.Run(() => button.PerformClick());
                Assert.Equal("Chart Off", Gui.Run(() => button.Text));
                // Resuming must also clear the paused label.
                Assert.Equal("", Gui.Run(() => graph.InfoLabelText));
                Gui.WaitUntil(() => ChartData(session) != paused, "chart updated again", Timeout);
            }
        }

        [Fact]
        public void LnbAndPreampDialogsSetTheDeviceAndTheirTabsShowIt()
        {
            using (ProgramSession session = Start())
            {
                TabControl tabs = session.Control<TabControl>("tbcDisplay");
                // The display tabs must be exactly General, LNB and Preamp, in this order.
                Assert.Equal("General LNB Preamp", Gui.Run(() => string.Join(" ", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<TabPage>(tabs.TabPages), p => p.Text))));
                // The tab displays are private fields of the feature objects named m_LnbFeature
                // and m_PreampFeature, read once and then polled.
                Display lnbTab = Gui.Run(() => Gui.Field<Display>(session.Control<object>("m_LnbFeature"), "dspLnb01"));
                Display preampTab = Gui.Run(() => Gui.Field<Display>(session.Control<object>("m_PreampFeature"), "dspPreamp01"));

                session.Click(MenuButton(session, "LNB..."));
                Form lnb = Gui.WaitForForm("LNB");
                Gui.Run(() => Gui.Find<RadioButton>(lnb, "rdbLnbOn").Checked = true);
                // Answer clicks OK and waits for the dialog to close; the text it returns is not
                // used here.
                Gui.Answer("LNB", "OK");
                WaitSent(session, "LNB_CTRL ON");
                Gui.WaitUntil(() => session.Device.LnbOn, "LNB on", Timeout);
                WaitText(() => lnbTab.Value01Text, "On", "LNB tab");

                session.Click(MenuButton(session, "Preamp..."));
                Form preamp = Gui.WaitForForm("Preamp");
                Gui.Run(() => Gui.Find<RadioButton>(preamp, "rdbPreamplifierOn").Checked = true);
                Gui.Answer("Preamp", "OK");
                WaitSent(session, "ANT_HANDLE_PREAMP ON");
                // The Preamp tab shows "ON" in capitals while the LNB tab shows "On".
                WaitText(() => preampTab.Value01Text, "ON", "Preamp tab");
                Assert.Equal("ON", session.Device.Preamp);
            }
        }

        [Fact]
        public void YScaleSettingsAreWrittenOnCloseAndReadAtTheNextStart()
        {
            string file;
            // The first session is closed straight away so that its settings file is written on
            // close; SettingsFile gives that file's path for the control's type.
            using (ProgramSession first = new ProgramSession(() => new MainControl(), false))
            {
                file = ProgramSession.SettingsFile(first.MainControl.GetType());
            }
            XmlDocument settings = new XmlDocument();
            settings.Load(file);
            XmlNode min = settings.SelectSingleNode("/configuration/CustomConfiguration/LiveData/YScaleMin");
            // The file must hold YScaleMin -160; changing it to -120 lets the second start show
            // whether the file was read.
            Assert.Equal("-160", min.InnerText);
            min.InnerText = "-120";
            settings.Save(file);

            // The second session must start with the edited minimum and a maximum of 20, and after
            // it closes the file must still hold -120.
            using (ProgramSession second = new ProgramSession(() => new MainControl(), false, null, true))
            {
                ViewGraph graph = second.Control<ViewGraph>("grvBargraph");
                Assert.Equal(-120.0, Gui.Run(() => graph.YScaleMin));
                Assert.Equal(20.0, Gui.Run(() => graph.YScaleMax));
            }
            settings.Load(file);
            Assert.Equal("-120", settings.SelectSingleNode("/configuration/CustomConfiguration/LiveData/YScaleMin").InnerText);
            File.Delete(file);
        }

        [Fact]
        public void SavedUserConfigurationIsSentToTheDeviceOnLoad()
        {
            // A GUID in format "N", 32 hex digits without hyphens, makes the file name unique per
            // run.
            string file = Path.Combine(Path.GetTempPath(), "mcp_user_" + Guid.NewGuid().ToString("N") + ".xml");
            using (ProgramSession session = Start())
            {
                Display settings = session.Control<Display>("dspProperties01");
                Select(session, "tscbRBW", "30 kHz");
                // The MANUAL mode must be shown before saving, so the file holds RBW 30 kHz in
                // MANUAL mode.
                WaitText(() => settings.Value03Text, "MANUAL", "RBW mode");

                session.Click(session.ShellMenu("tsmiSaveConfiguration"));
                Gui.AnswerFileDialog("Save user configuration", file);
                Gui.WaitUntil(() => File.Exists(file), "configuration saved", Timeout);

                Select(session, "tscbServiceTables", "Broadcast and ISM");
                Select(session, "tscbRBW", "Automatic");
                WaitText(() => settings.Value03Text, "AUTO", "RBW mode");
                // After changing table and RBW, Received is cleared so the waits below match only
                // requests caused by loading the file.
                session.Device.ClearReceived();

                session.Click(session.ShellMenu("tsmiLoadConfiguration"));
                Gui.AnswerFileDialog("Load user configuration", file);
                // Loading must send both the saved service table and the saved RBW settings back
                // to the device.
                WaitSent(session, "SRV_SEL \"Mobile downlink (GSM, DCS, UMTS, LTE)\"");
                WaitSent(session, "MCP_CONFIG OFF,MANUAL,30000,-10");
                WaitText(() => settings.Value03Text, "MANUAL", "RBW mode");
                Assert.Equal("Mobile downlink (GSM, DCS, UMTS, LTE)", session.Device.McpServiceTable);
            }
            File.Delete(file);
        }
        #endregion

        #region Rules and error paths
        [Fact]
        public void ModeTheDeviceDoesNotTakeEndsInAMessageAndTheConnectionClosed()
        {
            DeviceStandIn device = StartedDevice();
            // Return code 0 is set for MODE before the program connects, so the first mode switch
            // fails; Start is not used because no measurement will appear.
            device.SetReturnCode("MODE", 0);
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                string message = Gui.Answer("Communication", "OK", Timeout);
                Assert.Contains("Could not switch to 'MCP' - mode!", message);
                Gui.WaitUntil(() => session.Communication.ConnectionState == CommunicationManager.ConnectionStates.NotConnected, "disconnected", Timeout);
                // The failed mode switch must stop the set-up before the detailed-table request.
                Assert.DoesNotContain("MCP_MODE DETAILED", device.Received);
            }
        }

        [Fact]
        public void McpRefusedAsACommandErrorAsksForTheDetailedTableAndCloses()
        {
            DeviceStandIn device = StartedDevice();
            // MCP? answered with 401 must end in the message asking for the detailed table,
            // followed by a disconnect.
            device.SetReturnCode("MCP?", 401);
            using (ProgramSession session = new ProgramSession(() => new MainControl(), true, device))
            {
                string message = Gui.Answer("Communication", "OK", Timeout);
                Assert.Contains("Please switch from 'Table Condensed' to 'Table Detailed'!", message);
                Gui.WaitUntil(() => session.Communication.ConnectionState == CommunicationManager.ConnectionStates.NotConnected, "disconnected", Timeout);
            }
        }

        [Fact]
        public void AveragingTheDeviceDoesNotOfferHidesTheAvgDropDownsAndMeasuringGoesOn()
        {
            DeviceStandIn device = StartedDevice();
            // MCP_AVG_CONFIG? answered with 401 must hide both averaging drop-downs and skip the
            // list query while the connection stays open.
            device.SetReturnCode("MCP_AVG_CONFIG?", 401);
            using (ProgramSession session = Start(device))
            {
                Assert.False(Gui.Run(() => session.Control<ToolStripDropDownButton>("tsddbAvgMethod").Visible));
                Assert.False(Gui.Run(() => session.Control<ToolStripDropDownButton>("tsddbAvg").Visible));
                Assert.DoesNotContain("MCP_AVG_LIST? NUMBER", device.Received);
                Assert.Equal(CommunicationManager.ConnectionStates.Connected, session.State);
            }
        }

        [Fact]
        public void SweepCounterStartingAnewMakesTheProgramReadTheConfigurationAgain()
        {
            using (ProgramSession session = Start())
            {
                Display settings = session.Control<Display>("dspProperties01");
                Display trace = session.Control<Display>("dspProperties02");
                // changed while no request is on its way, so that the next sweep state already counts anew
                CommunicationManager communication = session.Communication;
                // Because of &&, Answer is only called while the CommunicationManager is not busy;
                // it sets the device to Others ON, MANUAL, 30 kHz and -20 dBm, and a null result
                // keeps the wait polling and calls it again.
                Gui.WaitUntil(() => !communication.IsBusy && session.Device.Answer("MCP_CONFIG ON,MANUAL,30000,-20") != null, "configuration changed between two requests", Timeout);
                // The test changes none of these settings through the window, so the displays can
                // only show them once the program has read the new configuration from the device.
                WaitText(() => settings.Value03Text, "MANUAL", "RBW mode");
                Gui.Run(() =>
                {
                    Assert.Equal("30 kHz", settings.Value02Text);
                    Assert.Equal("-20 dBm", settings.Value01Text);
                    Assert.Equal("On", trace.Value02Text);
                });
            }
        }
        #endregion
    }
}
