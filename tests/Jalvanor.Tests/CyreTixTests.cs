/*
 * Runs the CyreTix finder window in-process and checks its search, grid, context menu, clipboard
 * and settings behaviour against a DeviceStandIn. Most tests start a fresh frmMain through Gui.Run
 * with the settings file deleted, and most point the search at loopback. All but the last test
 * close the form in a finally block, and that test closes it with the Exit item. Private members
 * such as tool strip items, the grid and the device list are reached by field name through
 * Gui.Field. Clicks are posted so the test thread can wait on their effects. A running search
 * shows as a disabled Find button, so Search waits for it to turn disabled and then enabled again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Stubs;
using Jalvanor.Utils.CyreTix;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// CyreTix, the device finder, created as its Program creates it (new frmMain()); its searches
    /// go to 127.0.0.1, where an in-process stand-in answers the discovery query.
    /// </summary>
    public class CyreTixTests
    {
        /// <summary>
        /// The settings file sits next to the assembly that holds frmMain; Start deletes it to
        /// force a first start, and some tests read or edit it directly.
        /// </summary>
        private static readonly string SettingsFile = Path.Combine(Path.GetDirectoryName(typeof(frmMain).Assembly.Location), "CyreTix.confxml");

        #region Helpers
        private static DeviceStandIn StandIn()
        {
            DeviceStandIn device = new DeviceStandIn();
            // The device is started before it is returned, so every caller gets a running
            // DeviceStandIn and disposes it with using.
            device.Start(0);
            return device;
        }

        /// <summary>
        /// Starts CyreTix (on first start unless KeepSettings).
        /// </summary>
        private static frmMain Start(bool KeepSettings = false)
        {
            if (!KeepSettings)
            {
                // Deleting the settings file makes frmMain start as on first start; File.Delete
                // does nothing when the file is absent.
                File.Delete(SettingsFile);
            }
            // The form is created and shown inside Gui.Run, which hands the form back to the test.
            return Gui.Run(() =>
            {
                frmMain form = new frmMain();
                form.Show();
                return form;
            });
        }

        /// <summary>
        /// Starts CyreTix with its settings pointing the search at this machine.
        /// </summary>
        private static frmMain StartLocal(int MinimumSearchTime = 5)
        {
            frmMain form = Start();
            Gui.Run(() =>
            {
                // The settings object the form holds is changed in memory only and nothing here
                // writes the file; MinimumSearchTime counts seconds, as the settings dialog test
                // measures.
                AppSettings settings = Gui.Field<XmlDataManager<AppSettings>>(form, "m_SettingsDataManager").Data;
                settings.SearchMask = IPAddress.Loopback;
                settings.MinimumSearchTime = MinimumSearchTime;
            });
            return form;
        }

        private static void Close(frmMain Form)
        {
            // ProgramSession.CloseStrayForms runs before the main window is closed, so other forms
            // opened during the test are dealt with first.
            ProgramSession.CloseStrayForms();
            Gui.Run(() => Form.Close());
        }

        private static T Item<T>(frmMain Form, string Name)
        {
            // Gui.Field looks the private field up by its name, so renaming a field in frmMain
            // breaks these helpers when the test runs, not when it compiles.
            return Gui.Run(() => Gui.Field<T>(Form, Name));
        }

        private static void Click(frmMain Form, string Name)
        {
            ToolStripItem item = Item<ToolStripItem>(Form, Name);
            // The click is posted instead of run through Gui.Run; the caller then waits for the
            // effect it expects, such as a search starting or a dialog appearing.
            Gui.Post(() => item.PerformClick());
        }

        private static bool Searching(frmMain Form)
        {
            // The Find button is disabled while a search runs, so its Enabled state serves as the
            // search flag.
            return !Item<ToolStripButton>(Form, "tsbFind").Enabled;
        }

        /// <summary>
        /// Clicks Search and waits until the search has ended.
        /// </summary>
        private static void Search(frmMain Form)
        {
            Click(Form, "tsbFind");
            // Waiting first for the start matters: a check for the end alone could pass before the
            // posted click has even begun the search.
            Gui.WaitUntil(() => Searching(Form), "search started");
            // The end wait gets a longer limit, because the search lasts at least its minimum
            // search time.
            Gui.WaitUntil(() => !Searching(Form), "search ended", 60000);
        }

        private static string Status(frmMain Form)
        {
            return Item<ToolStripStatusLabel>(Form, "tsslStatus").Text;
        }

        /// <summary>
        /// The text the grid shows in a cell.
        /// </summary>
        private static string Cell(frmMain Form, int Row, string Column)
        {
            DataGridView grid = Item<DataGridView>(Form, "dgvTableView");
            // FormattedValue gives the text as the grid displays it, and Convert.ToString turns a
            // null value into an empty string.
            return Gui.Run(() => Convert.ToString(grid.Rows[Row].Cells[Column].FormattedValue));
        }

        private static int Rows(frmMain Form)
        {
            DataGridView grid = Item<DataGridView>(Form, "dgvTableView");
            return Gui.Run(() => grid.Rows.Count);
        }

        /// <summary>
        /// Right-clicks the first cell of a row: the row's context menu opens.
        /// </summary>
        private static void RightClick(frmMain Form, int Row)
        {
            DataGridView grid = Item<DataGridView>(Form, "dgvTableView");
            Gui.Run(() =>
            {
                // The click point is the centre of the row's first cell.
                System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(0, Row, false);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                // OnMouseClick is protected, so it is invoked by reflection to raise the grid's
                // mouse click as a right-click would.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
            });
            // The test goes on only once the cmsCell context menu is visible.
            Gui.WaitUntil(() => Gui.Field<ContextMenuStrip>(Form, "cmsCell").Visible, "context menu");
        }

        /// <summary>
        /// Clicks a column header of the grid.
        /// </summary>
        private static void ClickHeader(frmMain Form, string Column)
        {
            DataGridView grid = Item<DataGridView>(Form, "dgvTableView");
            Gui.Run(() =>
            {
                int index = grid.Columns[Column].Index;
                // Row index -1 marks the header row; the protected OnColumnHeaderMouseClick is
                // invoked by reflection with a left click in that column.
                DataGridViewCellMouseEventArgs click = new DataGridViewCellMouseEventArgs(index, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
            });
        }

        /// <summary>
        /// Clicks a menu item and returns the text it put on the clipboard.
        /// </summary>
        private static string Copied(frmMain Form, string Name)
        {
            ToolStripItem item = Item<ToolStripItem>(Form, Name);
            return Gui.Run(() =>
            {
                // The clipboard is first set to a dash, so an item that copies nothing leaves the
                // dash, and the comparison fails instead of matching older clipboard text.
                Clipboard.SetText("-");
                item.PerformClick();
                return Clipboard.GetText();
            });
        }
        #endregion

        [Fact]
        public void FirstStartWritesDefaultSettingsThatTheNextStartReads()
        {
            frmMain form = Start();
            try
            {
                // The first start must write the settings file, put a version in the title and
                // show the default search mask.
                Assert.True(File.Exists(SettingsFile), "settings written on first start");
                Assert.StartsWith("CyreTix (V", Gui.Run(() => form.Text));
                Assert.Equal("192.168.128.255", Item<ToolStripTextBox>(form, "tstbSearchMask").Text);
            }
            finally
            {
                Close(form);
            }

            // The default mask is swapped for the loopback address by plain text replacement, and
            // Start(true) keeps the file, so the second form must show the edited value.
            File.WriteAllText(SettingsFile, File.ReadAllText(SettingsFile).Replace("192.168.128.255", "127.0.0.1"));
            form = Start(true);
            try
            {
                Assert.Equal("127.0.0.1", Item<ToolStripTextBox>(form, "tstbSearchMask").Text);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void SearchShowsProgressThenListsTheStandInWithItsFields()
        {
            using (DeviceStandIn device = StandIn())
            {
                frmMain form = StartLocal();
                try
                {
                    Click(form, "tsbFind");
                    // While the search runs, the status reads Searching..., the progress bar is
                    // visible and Stop is enabled.
                    Gui.WaitUntil(() => Status(form) == "Searching..." && Gui.Field<ToolStripProgressBar>(form, "tspgProgress").Visible
                        && Gui.Field<ToolStripButton>(form, "tsbStop").Enabled, "search in progress");
                    Gui.WaitUntil(() => !Searching(form), "search ended", 60000);

                    // After the search the status is back to Ready, the progress bar is hidden and
                    // Stop is disabled.
                    Assert.Equal("Ready", Status(form));
                    Assert.False(Item<ToolStripProgressBar>(form, "tspgProgress").Visible);
                    Assert.False(Item<ToolStripButton>(form, "tsbStop").Enabled);
                    // A single row lists the device with the fields of its answer; the port and
                    // model are compared with the DeviceStandIn's own Port and ProductName.
                    Assert.Equal(1, Rows(form));
                    Assert.Equal("SRA3006-A0042", Cell(form, 0, "HostName"));
                    Assert.Equal("00:1A:2B:3C:00:42", Cell(form, 0, "MacAddress"));
                    Assert.Equal("127.0.0.1", Cell(form, 0, "IP"));
                    Assert.Equal(device.Port.ToString(), Cell(form, 0, "TcpPort"));
                    Assert.Equal(device.ProductName, Cell(form, 0, "Modell"));
                    Assert.Equal("3006/01", Cell(form, 0, "PN"));
                    Assert.Equal("A-0042", Cell(form, 0, "SN"));
                    Assert.Equal("V2.1.0", Cell(form, 0, "Firmware"));
                    Assert.Equal("0", Cell(form, 0, "ReturnCode"));
                }
                finally
                {
                    Close(form);
                }
            }
        }

        [Fact]
        public void NoDevicesFoundWhenNothingAnswersOrTheAnswerIsNoDeviceRecord()
        {
            // No DeviceStandIn runs during the first search, so nothing answers and an Info dialog
            // reports that no devices were found.
            frmMain form = StartLocal();
            try
            {
                Click(form, "tsbFind");
                Assert.Contains("No devices found!", Gui.Answer("Info", "OK", 60000));
                Gui.WaitUntil(() => !Searching(form), "search ended");
                Assert.Equal("Ready", Status(form));

                using (DeviceStandIn device = StandIn())
                {
                    // In the second search DEV_SEARCH? returns 401; that answer is not listed, the
                    // same dialog appears and the grid stays empty.
                    device.SetReturnCode("DEV_SEARCH?", 401);
                    Click(form, "tsbFind");
                    Assert.Contains("No devices found!", Gui.Answer("Info", "OK", 60000));
                    Gui.WaitUntil(() => !Searching(form), "search ended");
                    Assert.Equal("Ready", Status(form));
                    Assert.Equal(0, Rows(form));
                }
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void StopEndsTheSearchBeforeItsTimeAndKeepsWhatWasFound()
        {
            using (DeviceStandIn device = StandIn())
            {
                // A minimum search time of 300 seconds keeps the search running long after the
                // device is listed, so only Stop can end it within the wait below.
                frmMain form = StartLocal(300);
                try
                {
                    Click(form, "tsbFind");
                    Gui.WaitUntil(() => Gui.Field<DataGridView>(form, "dgvTableView").Rows.Count == 1, "device listed");
                    Click(form, "tsbStop");
                    Gui.WaitUntil(() => !Searching(form), "search stopped", 20000);

                    Assert.Equal("Ready", Status(form));
                    Assert.False(Item<ToolStripProgressBar>(form, "tspgProgress").Visible);
                    // The device found before Stop must stay listed after the search has ended.
                    Assert.Equal(1, Rows(form));
                }
                finally
                {
                    Close(form);
                }
            }
        }

        [Fact]
        public void GridSortsByTheClickedColumnAscendingThenDescending()
        {
            using (DeviceStandIn device = StandIn())
            {
                frmMain form = StartLocal();
                try
                {
                    // The added rows go straight into m_DeviceDataList after the search, so
                    // sorting is tested without any further network answers.
                    Search(form);
                    // a second device answering
                    Gui.Run(() => Gui.Field<SortableSearchableList<DeviceData>>(form, "m_DeviceDataList").Add(
                        new DeviceData("\"SRA-3006\",\"3006/01\",\"A-0007\",\"V2.0.0\",\"00:1A:2B:3C:00:07\",\"ALPHA-0007\",127.0.0.1,55555,0;")));
                    // Before any header click the found device is still in the first row.
                    Assert.Equal("SRA3006-A0042", Cell(form, 0, "HostName"));

                    // The first click on HostName sorts ascending and the second sorts descending,
                    // as the two pairs of row checks show.
                    ClickHeader(form, "HostName");
                    Assert.Equal("ALPHA-0007", Cell(form, 0, "HostName"));
                    Assert.Equal("SRA3006-A0042", Cell(form, 1, "HostName"));

                    ClickHeader(form, "HostName");
                    Assert.Equal("SRA3006-A0042", Cell(form, 0, "HostName"));
                    Assert.Equal("ALPHA-0007", Cell(form, 1, "HostName"));

                    // three more devices, two of them with a firmware already listed
                    Gui.Run(() =>
                    {
                        SortableSearchableList<DeviceData> list = Gui.Field<SortableSearchableList<DeviceData>>(form, "m_DeviceDataList");
                        list.Add(new DeviceData("\"SRA-3006\",\"3006/01\",\"A-0013\",\"V2.2.0\",\"00:1A:2B:3C:00:13\",\"BRAVO-0013\",127.0.0.3,55555,0;"));
                        list.Add(new DeviceData("\"SRA-3006\",\"3006/01\",\"A-0021\",\"V2.0.0\",\"00:1A:2B:3C:00:21\",\"CHARLIE-0021\",127.0.0.4,55555,0;"));
                        list.Add(new DeviceData("\"SRA-3006\",\"3006/01\",\"A-0034\",\"V2.1.0\",\"00:1A:2B:3C:00:34\",\"DELTA-0034\",127.0.0.5,55555,0;"));
                    });
                    // Five firmware values, two of them pairs of equal values, must come out in
                    // ascending order, with equal values next to each other.
                    ClickHeader(form, "Firmware");
                    string[] firmware = { "V2.0.0", "V2.0.0", "V2.1.0", "V2.1.0", "V2.2.0" };
                    for (int row = 0; row < firmware.Length; row++)
                    {
                        Assert.Equal(firmware[row], Cell(form, row, "Firmware"));
                    }
                }
                finally
                {
                    Close(form);
                }
            }
        }

        [Fact]
        public void SortedGridSelectsEachRowAndCopiesItsIp()
        {
            using (DeviceStandIn device = StandIn())
            {
                frmMain form = StartLocal();
                try
                {
                    Search(form);
                    // two more devices answering
                    Gui.Run(() =>
                    {
                        SortableSearchableList<DeviceData> list = Gui.Field<SortableSearchableList<DeviceData>>(form, "m_DeviceDataList");
                        list.Add(new DeviceData("\"SRA-3006\",\"3006/01\",\"A-0007\",\"V2.0.0\",\"00:1A:2B:3C:00:07\",\"ALPHA-0007\",127.0.0.2,55555,0;"));
                        list.Add(new DeviceData("\"SRA-3006\",\"3006/01\",\"A-0013\",\"V2.0.0\",\"00:1A:2B:3C:00:13\",\"BRAVO-0013\",127.0.0.3,55555,0;"));
                    });
                    ClickHeader(form, "HostName");

                    DataGridView grid = Item<DataGridView>(form, "dgvTableView");
                    // Indexed by grid row, these are the device addresses in host name order, in
                    // which the two added devices sort ahead of the found one.
                    string[] sortedIps = { "127.0.0.2", "127.0.0.3", "127.0.0.1" };
                    // each row as a click selects it, from the last one up
                    foreach (int row in new int[] { 2, 1, 0 })
                    {
                        // Setting CurrentCell selects the row; tsmiCopyIP2 must then copy that
                        // sorted row's address, not the address of the list entry at the same
                        // index.
                        Gui.Run(() => grid.CurrentCell = grid[0, row]);
                        Assert.Equal(sortedIps[row], Copied(form, "tsmiCopyIP2"));
                    }
                }
                finally
                {
                    Close(form);
                }
            }
        }

        [Fact]
        public void OpenInBrowserHandsTheDevicesHttpAddressToTheSystem()
        {
            // the system's handler (xdg-open) is replaced by a script that notes what it is handed
            string folder = Path.Combine(Path.GetTempPath(), "cyretix-" + Guid.NewGuid().ToString("N"));
            string handedOver = Path.Combine(folder, "handed-over.txt");
            Directory.CreateDirectory(folder);
            // The script appends its arguments as one line to handed-over.txt, and chmod makes it
            // executable.
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$@\" >> '" + handedOver + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder goes first in PATH with a colon separator, so the lookup for xdg-open
            // finds this script before any other.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                using (DeviceStandIn device = StandIn())
                {
                    frmMain form = StartLocal();
                    try
                    {
                        Search(form);
                        RightClick(form, 0);
                        // The context menu title shows the host name of the right-clicked row.
                        Assert.Equal("SRA3006-A0042", Item<ToolStripMenuItem>(form, "tsmiTitle").Text);
                        Click(form, "tsmiOpenInBrowser");
                        // Each handover adds one line, so line counts of 1 and then 2 tell the
                        // context menu item and the Tools menu item apart.
                        Gui.WaitUntil(() => File.Exists(handedOver) && File.ReadAllLines(handedOver).Length == 1, "context menu: address handed over");
                        Click(form, "tsmiOpenInBrowser2");
                        Gui.WaitUntil(() => File.ReadAllLines(handedOver).Length == 2, "Tools menu: address handed over");
                        Assert.Equal(new string[] { "http://127.0.0.1", "http://127.0.0.1" }, File.ReadAllLines(handedOver));
                    }
                    finally
                    {
                        Close(form);
                    }
                }
            }
            finally
            {
                // PATH is restored and the folder deleted in finally, even when an assertion has
                // failed.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CopyIpAndCopyDataPutTheSelectedDeviceOnTheClipboard()
        {
            using (DeviceStandIn device = StandIn())
            {
                frmMain form = StartLocal();
                try
                {
                    Search(form);
                    RightClick(form, 0);
                    // After the right-click, the context menu item and the second copy item must
                    // give the same address for the selected row.
                    Assert.Equal("127.0.0.1", Copied(form, "tsmiCopyIP"));
                    Assert.Equal("127.0.0.1", Copied(form, "tsmiCopyIP2"));

                    // The copied data must include a Host Name label, the host name and the device
                    // port, and both copy data items must produce the same text.
                    string data = Copied(form, "tsmiCopyData");
                    Assert.Contains("Host Name", data);
                    Assert.Contains("SRA3006-A0042", data);
                    Assert.Contains(device.Port.ToString(), data);
                    Assert.Equal(data, Copied(form, "tsmiCopyData2"));
                }
                finally
                {
                    Close(form);
                }
            }
        }

        [Fact]
        public void SettingsDialogSavesTheSettingsAndTheNextSearchUsesThem()
        {
            using (DeviceStandIn device = StandIn())
            {
                frmMain form = Start();
                try
                {
                    Click(form, "tsmiSettings");
                    Form box = Gui.WaitForForm("Settings");
                    Gui.Run(() =>
                    {
                        // The search mask goes to loopback and the minimum search time to 8
                        // seconds; OK must then save both and apply them to the form.
                        Gui.Field<IPBox>(box, "ipbSearchMask").Value = IPAddress.Loopback;
                        Gui.Field<NumericUpDown>(box, "nudMinimumSearchTime").Value = 8;
                    });
                    Gui.ClickButton(box, "OK");
                    // Waiting until the box is disposed makes sure the dialog call has returned
                    // before the form and the file are checked.
                    Gui.WaitUntil(() => box.IsDisposed, "settings closed and disposed, the dialog call returned");

                    Assert.Equal("127.0.0.1", Item<ToolStripTextBox>(form, "tstbSearchMask").Text);
                    // The saved XML must carry both new values as elements.
                    string saved = File.ReadAllText(SettingsFile);
                    Assert.Contains("<SearchMask>127.0.0.1</SearchMask>", saved);
                    Assert.Contains("<MinimumSearchTime>8</MinimumSearchTime>", saved);

                    Stopwatch watch = Stopwatch.StartNew();
                    Search(form);
                    // The search must last at least the new minimum search time of 8 seconds,
                    // which shows that the saved value is used.
                    Assert.True(watch.Elapsed.TotalSeconds >= 8, "searched " + watch.Elapsed.TotalSeconds + " s");
                    Assert.Equal("SRA3006-A0042", Cell(form, 0, "HostName"));
                }
                finally
                {
                    Close(form);
                }
            }
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            frmMain form = Start();
            // The form closes itself through its tsmiClose item, so no finally block is needed,
            // and it counts as closed once it is disposed or hidden.
            Click(form, "tsmiClose");
            Gui.WaitUntil(() => form.IsDisposed || !form.Visible, "window closed");
        }
    }
}
