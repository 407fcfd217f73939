/*
 * Drives a spectrum display with one main graph and a grid of thumbnail graphs fed from the same
 * measurement data. After a connection it checks the device mode, then the unit, correcting and
 * re-checking each, before the configuration is read; the feature's ReadConfigurationCompleted
 * event then fills the toolbar from the device's values. Polling is a chain of single requests: a
 * timer tick asks for the sweep state, the reply decides whether to fetch a spectrum, re-read the
 * configuration or rearm the timer, and each spectrum reply asks for the sweep state again at
 * once. Sweep counters, a sync count and m_ControlEventsSuspended are shared across these
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos.SpectrumMultiView
{
    // ================================================================================
    #region Main Control
    // ================================================================================

    /// <summary>
    /// The SpectrumMultiView demo: the spectrum in the main view and parts of it in thumbnail views.
    /// </summary>
    public partial class MainControl : ShellControlTabLayout
    {
        #region Members
        /// <summary>
        /// Raised by OnParameterChanged and stamped on each spectrum request by GetNewData, so
        /// GUISynchronized can tell whether a reply was requested before the latest parameter
        /// change.
        /// </summary>
        int m_SynCount = 0;
        /// <summary>
        /// Volatile because OnParameterChanged pairs it with an Interlocked counter; set on each
        /// parameter change, cleared once a reply with the current sync count arrives, and handed
        /// to every view with new data.
        /// </summary>
        volatile bool m_ParametersChanged = true;
        /// <summary>
        /// Counter of the sweep whose data was last fetched; compared with m_NewSweepCounter in
        /// SweepStateGet_Handler to decide between fetching, re-reading the configuration and
        /// waiting.
        /// </summary>
        uint m_LastSweepCounter = 0;
        /// <summary>
        /// Counter reported by the most recent sweep-state reply.
        /// </summary>
        uint m_NewSweepCounter = 0;
        double m_SweepTime = 0;
        /// <summary>
        /// Set to false for an NRA device in OnConnected; passed on when a pending disconnect runs.
        /// </summary>
        bool m_SendRemoteOff = true;
        /// <summary>
        /// Starts with binary spectrum transfer; the first failed binary reply switches to ASCII,
        /// and no code here switches back.
        /// </summary>
        bool m_IsBinary = true;

        /// <summary>
        /// Polling delays in ms; CheckSetSweepTimeMin keeps m_PollingDelayTime between the min and
        /// max values.
        /// </summary>
        int m_PollingDefaultMinDelayTime = 15;
        int m_PollingDefaultMaxDelayTime = 5000;
        /// <summary>
        /// Smallest positive sweep time seen so far; reset to the maximum polling delay and only
        /// lowered afterwards, so the polling delay follows the fastest sweep.
        /// </summary>
        int m_SweepTimeMin = 5000;
        int m_PollingDelayTime = 15;

        /// <summary>
        /// Measures the time between two consecutive spectrum replies to derive the update rate.
        /// </summary>
        Stopwatch m_swUpdateRate = new Stopwatch();
        /// <summary>
        /// Step counts given here are replaced by SetSteps from the application configuration in
        /// UpdateApplConfiguration.
        /// </summary>
        LazyMovingAvg m_UpdateRateAvg = new LazyMovingAvg(3);
        LazyMovingAvg m_SweepTimeAvg = new LazyMovingAvg(1);
        /// <summary>
        /// Makes the first interval after a reset be discarded, since the stopwatch had not been
        /// timing a full reply-to-reply interval.
        /// </summary>
        bool m_FirstUpdateRateValue = true;

        /// <summary>
        /// Rebuilt on each LayoutThumbnails; m_SelectedItem is the one thumbnail whose frequency
        /// range is marked in the main view, or null.
        /// </summary>
        List<ThumbnailGraphItem> m_ThumbnailItems = new List<ThumbnailGraphItem>();
        ThumbnailGraphItem m_SelectedItem = null;

        /// <summary>
        /// The operating mode of the device this demo works in.
        /// </summary>
        public const string Mode = "SPECTRUM";
        /// <summary>
        /// Unit enforced on the device during connect and written into the feature configuration
        /// when it is read.
        /// </summary>
        protected string BaseUnit = "dBm";
        #endregion

        #region Feature Members
        /// <summary>
        /// Registered in the constructor; its ReadConfigurationCompleted event fills the toolbar
        /// controls.
        /// </summary>
        SpectrumMultiViewFeature m_SpectrumMultiViewFeature = new SpectrumMultiViewFeature();

        /// <summary>
        /// Live layout and display settings; the user configuration is a snapshot built from it on
        /// save and copied back into it on load.
        /// </summary>
        ApplConfiguration m_ApplConfigurationData = new ApplConfiguration();
        UserConfiguration m_UserConfigurationData = new UserConfiguration();
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the main control and registers its feature.
        /// </summary>
        public MainControl()
        {
            // Must run first, since every following line uses controls it creates.
            this.InitializeComponent();
            // A space as group separator, so a grouped number such as 1234567 shows as "1 234
            // 567"; the main view receives the same format object below.
            NFI.NumberGroupSeparator = " ";

            // Features
            RegisterFeature(m_SpectrumMultiViewFeature);
            m_SpectrumMultiViewFeature.ReadConfigurationCompleted += new DemoFeatureEventHandler(m_SpectrumMultiViewFeature_ReadConfigurationCompleted);

            // Polling starts at the shortest delay until sweep times are known.
            tmrPollingTimer.Interval = m_PollingDefaultMinDelayTime;
            tmrPollingTimer.Tick += new EventHandler(tmrPollingTimer_Tick);

            // Both text and value of each trace entry are the enum name, which is what the config
            // handler compares with config.Trace.
            foreach (SpectrumTraceType t in Enum.GetValues(typeof(SpectrumTraceType)))
            {
                tscbTrace.Items.Add(new ResultTypeItem(t.ToString(), t.ToString()));
            }
            vgMain.NFI = NFI;
            // Leaves every display field blank until a device configuration arrives.
            ResetDisplayControls();
        }
        #endregion

        #region Properties

        bool ParametersChanged
        {
            get { return m_ParametersChanged; }
        }

        int SynCount
        {
            get { return m_SynCount; }
        }

        /// <summary>
        /// Sets the sweep time [ms]; the display shows its moving average.
        /// </summary>
        public double SweepTime
        {
            get { return m_SweepTime; }
            set
            {
                m_SweepTime = value;
                string strTime = "";
                m_SweepTimeAvg.AddValue(value);
                // The average is kept in ms and formatted in seconds, e.g. an average of 200 ms is
                // passed as 0.2; if formatting fails the field is blanked rather than left stale.
                if (Base.TryParseSecondsToTimeString(m_SweepTimeAvg.Avg / 1000, NFI2, true, false, out strTime))
                {
                    dspProperties03.Value01Text = strTime;
                }
                else
                {
                    dspProperties03.Value01Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Sets the shown update rate [frames/s].
        /// </summary>
        public double UpdateRate
        {
            set { fmrFramesPerSecond.Value = value; }
        }

        double SplitterDistanceRel
        {
            // Splitter position as a fraction of the container height, e.g. 329 / 488 ≈ 0.674;
            // with a height of 0 it returns the stored ratio instead of dividing by zero.
            get { return (scMain.Height > 0) ? (double)scMain.SplitterDistance / scMain.Height : m_ApplConfigurationData.m_SplitterDistanceRel; }
        }

        #region Shell Configuration Members

        public override bool AllowFullscreen
        {
            get { return (m_ApplConfigurationData != null) ? m_ApplConfigurationData.AllowFullscreen : false; }
        }

        public override System.Type ApplConfigurationDataType
        {
            get { return typeof(ApplConfiguration); }
        }

        public override object ApplConfigurationData
        {
            // Copies the live Y range, splitter ratio and trace into the object before returning
            // it, so a saved configuration reflects the screen rather than the last load.
            get
            {
                m_ApplConfigurationData.YScaleMin = vgMain.YScaleMin;
                m_ApplConfigurationData.YScaleMax = vgMain.YScaleMax;
                m_ApplConfigurationData.m_SplitterDistanceRel = SplitterDistanceRel;
                m_ApplConfigurationData.Trace = m_SpectrumMultiViewFeature.ConfigData.Trace;
                return m_ApplConfigurationData;
            }
            set
            {
                // Anything that is not an ApplConfiguration, including null, is replaced by a
                // freshly initialized default; either way the trace is pushed into the feature and
                // the layout rebuilt.
                ApplConfiguration config = value as ApplConfiguration;
                if (config != null)
                {
                    m_ApplConfigurationData = config;
                }
                else
                {
                    m_ApplConfigurationData = new ApplConfiguration();
                    m_ApplConfigurationData.Initialize();
                }
                m_SpectrumMultiViewFeature.ConfigData.Trace = m_ApplConfigurationData.Trace;
                UpdateApplConfiguration();
            }
        }

        void UpdateApplConfiguration()
        {
            // Applies the application configuration to meters, polling limits, averages and
            // layout; control events are suspended meanwhile so the rebuilt controls do not send
            // values back.
            if (m_ApplConfigurationData == null) return;

            m_ControlEventsSuspended = true;

            fmrFramesPerSecond.Reset(m_ApplConfigurationData.MaxUpdateRate);
            m_PollingDefaultMinDelayTime = m_ApplConfigurationData.PollingDefaultMinDelayTime;
            m_PollingDefaultMaxDelayTime = m_ApplConfigurationData.PollingDefaultMaxDelayTime;
            // Restarting the sweep-time minimum at the maximum delay lets the next reported sweep
            // time set the polling delay anew.
            m_SweepTimeMin = m_PollingDefaultMaxDelayTime;
            m_PollingDelayTime = m_PollingDefaultMinDelayTime;
            m_UpdateRateAvg.Clear();
            m_UpdateRateAvg.SetSteps(m_ApplConfigurationData.UpdateRateAvgSteps);
            m_SweepTimeAvg.Clear();
            m_SweepTimeAvg.SetSteps(m_ApplConfigurationData.SweepTimeAvgSteps);

            // Set before LayoutThumbnails because each new thumbnail copies its Y range from the
            // main view.
            vgMain.SetYAxisRange(m_ApplConfigurationData.YScaleMin, m_ApplConfigurationData.YScaleMax);
            LayoutThumbnails();

            m_ControlEventsSuspended = false;
        }

        public override System.Type UserConfigurationDataType
        {
            get { return typeof(UserConfiguration); }
        }

        public override object UserConfigurationData
        {
            get
            {
                // Builds the snapshot from the live view and application layout, so the thumbnail
                // arrangement saved is the one currently shown.
                m_UserConfigurationData.YScaleMin = vgMain.YScaleMin;
                m_UserConfigurationData.YScaleMax = vgMain.YScaleMax;
                m_UserConfigurationData.ViewArrColCnt = m_ApplConfigurationData.ViewArrColCnt;
                m_UserConfigurationData.ViewArrRowCnt = m_ApplConfigurationData.ViewArrRowCnt;
                m_UserConfigurationData.m_SplitterDistanceRel = SplitterDistanceRel;
                m_UserConfigurationData.SetThumbnailDataAsCopy(m_ApplConfigurationData.m_ThumbnailData);
                return m_UserConfigurationData;
            }
            set
            {
                // Only a valid configuration is applied; null or a wrong type just installs a
                // default without touching the display.
                UserConfiguration config = value as UserConfiguration;
                if (config != null)
                {
                    m_UserConfigurationData = config;
                    UpdateUserConfiguration();
                }
                else
                {
                    m_UserConfigurationData = new UserConfiguration();
                    m_UserConfigurationData.Initialize();
                }
            }
        }

        void UpdateUserConfiguration()
        {
            if (m_UserConfigurationData == null) return;

            // Loading is refused while not connected; the new user configuration has already been
            // stored by the setter at this point, but nothing from it is applied.
            if ((m_CommManager == null) || (m_CommManager.ConnectionState != CommunicationManager.ConnectionStates.Connected))
            {
                MessageBox.Show(this, "Please connect to device before loading parameters!", "Communication",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Polling stops before the layout is replaced; this method does not start it again.
            tmrPollingTimer.Enabled = false;

            // the loaded views become the current layout
            m_ApplConfigurationData.YScaleMin = m_UserConfigurationData.YScaleMin;
            m_ApplConfigurationData.YScaleMax = m_UserConfigurationData.YScaleMax;
            m_ApplConfigurationData.ViewArrColCnt = m_UserConfigurationData.ViewArrColCnt;
            m_ApplConfigurationData.ViewArrRowCnt = m_UserConfigurationData.ViewArrRowCnt;
            m_ApplConfigurationData.m_SplitterDistanceRel = m_UserConfigurationData.m_SplitterDistanceRel;
            m_ApplConfigurationData.SetThumbnailDataAsCopy(m_UserConfigurationData.m_ThumbnailData);
            UpdateApplConfiguration();

            SetConfigurationToDevice();
        }

        public override bool SendRemoteOff
        {
            get { return m_SendRemoteOff; }
        }
        #endregion

        #endregion

        #region Update Display

        /// <summary>
        /// Clears all displayed values with control events suspended, so clearing the
        /// reference-level list does not reach the selection handler.
        /// </summary>
        void ResetDisplayControls()
        {
            m_ControlEventsSuspended = true;

            tscbReferenceLevel.Items.Clear();
            vgMain.ResetDisplayControls();
            fmrFramesPerSecond.Value = 0;
            dspProperties01.Clear();
            dspProperties02.Clear();
            dspProperties03.Value01Text = "";
            dspProperties03.Value02Text = "";

            m_ControlEventsSuspended = false;
        }

        /// <summary>
        /// Lays out the main view and the ViewArrColCnt x ViewArrRowCnt thumbnail views of the settings.
        /// </summary>
        void LayoutThumbnails()
        {
            // Old thumbnails are disposed and the selection dropped before new ones are created
            // from ViewArrColCnt and ViewArrRowCnt.
            tlpThumbnails.SuspendLayout();
            tlpThumbnails.Controls.Clear();
            foreach (ThumbnailGraphItem item in m_ThumbnailItems)
            {
                item.Dispose();
            }
            m_ThumbnailItems.Clear();
            m_SelectedItem = null;

            int cols = m_ApplConfigurationData.ViewArrColCnt;
            int rows = m_ApplConfigurationData.ViewArrRowCnt;
            tlpThumbnails.ColumnStyles.Clear();
            tlpThumbnails.RowStyles.Clear();
            tlpThumbnails.ColumnCount = cols;
            tlpThumbnails.RowCount = rows;
            for (int i = 0; i < cols; i++)
            {
                // Equal percentage shares, e.g. 4 columns get 25% each.
                tlpThumbnails.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / cols));
            }
            for (int i = 0; i < rows; i++)
            {
                tlpThumbnails.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / rows));
            }

            // Reads m_ThumbnailData[0] to [cols*rows-1], so the stored thumbnail data must hold at
            // least that many entries.
            for (int i = 0; i < cols * rows; i++)
            {
                ThumbnailGraphItem item = new ThumbnailGraphItem(m_ApplConfigurationData.m_ThumbnailData[i]);
                item.Dock = DockStyle.Fill;
                // Each thumbnail starts with the main view's Y range so all views share one scale.
                item.SetYAxisRange(vgMain.YScaleMin, vgMain.YScaleMax);
                item.Selected += new ThumbnailEventHandler(ThumbnailItem_Selected);
                // A Y-axis double-click on a thumbnail triggers the same autoscale as on the main
                // view.
                item.YAxisDoubleClick += new EventHandler(vgMain_YAxisDoubleClick);
                m_ThumbnailItems.Add(item);
                // Items fill row by row: with 3 columns, item 4 goes to column 1 of row 1.
                tlpThumbnails.Controls.Add(item, i % cols, i / cols);
                // If several stored items are marked selected, the last one wins the main-view
                // marker.
                if (item.IsSelected)
                {
                    m_SelectedItem = item;
                    vgMain.SetSelection(item.Data.Fmin, item.Data.Fmax);
                }
            }
            // Gives the thumbnail panel a minimum height so it scrolls instead of squeezing rows
            // below ThumbnailMinHeight.
            scMain.Panel2.AutoScrollMinSize = new System.Drawing.Size(0, rows * m_ApplConfigurationData.ThumbnailMinHeight);
            // Restores the splitter from the stored ratio, e.g. height 488 and ratio 0.674 give
            // 329.
            scMain.SplitterDistance = Convert.ToInt32(scMain.Height * m_ApplConfigurationData.m_SplitterDistanceRel);
            tlpThumbnails.ResumeLayout();
        }

        /// <summary>
        /// Applies one Y range to the main view and every thumbnail alike.
        /// </summary>
        void SetYAxisRange(double YMin, double YMax)
        {
            vgMain.SetYAxisRange(YMin, YMax);
            foreach (ThumbnailGraphItem item in m_ThumbnailItems)
            {
                item.SetYAxisRange(YMin, YMax);
            }
        }
        #endregion

        #region Polling
        /// <summary>
        /// Clears averages and update-rate timing; with ResetTimer the timer also stops and falls
        /// back to the shortest polling delay.
        /// </summary>
        void ResetPollingAndUpdateRate(bool ResetTimer)
        {
            if (ResetTimer)
            {
                tmrPollingTimer.Enabled = false;
                tmrPollingTimer.Interval = m_PollingDefaultMinDelayTime;
            }
            m_UpdateRateAvg.Clear();
            m_swUpdateRate.Reset();
            m_FirstUpdateRateValue = true;
            m_SweepTimeAvg.Clear();
            fmrFramesPerSecond.Reset(m_ApplConfigurationData.MaxUpdateRate);
        }
        #endregion

        #region GUI synchronization

        /// <summary>
        /// Marks every spectrum request sent before this call as stale; the increment is
        /// interlocked because the counter is read when requests are built.
        /// </summary>
        void OnParameterChanged()
        {
            Interlocked.Increment(ref m_SynCount);
            m_ParametersChanged = true;
        }

        void ResetParametersChanged()
        {
            m_ParametersChanged = false;
        }

        /// <summary>
        /// A mismatch keeps the changed flag set, so the next data is also treated as changed; a
        /// match clears it. The result is not used by the shown caller.
        /// </summary>
        bool GUISynchronized(int SynCount)
        {
            bool result = true;

            // sent count <> saved count --> request was canceled meanwhile
            if (SynCount != m_SynCount)
            {
                result = false;
            }
            else
            {
                m_ParametersChanged = false;
            }

            return result;
        }
        #endregion

        #region Shell Notifications

        protected override ToolStrip Menu { get { return tsMenu; } }

        protected override void OnConnected()
        {
            tsMenu.Enabled = true;
            // NRA devices are not sent the remote-off on disconnect.
            m_SendRemoteOff = (m_CommManager.Device == DeviceTypes.NRA) ? false : true;

            // Cleared here; OnReadingConfigCompleted sets it again before the first spectrum is
            // requested.
            ResetParametersChanged();

            // Checking operation mode first
            CheckSetMode();
        }

        /// <summary>
        /// Starts the connect sequence: mode is checked and set first, then the unit, and only then
        /// is the configuration read.
        /// </summary>
        void CheckSetMode()
        {
            ModeGetCommand cmd = new ModeGetCommand();
            cmd.ResponseHandler = ModeGetBase_Handler;
            SendCmd(cmd);
        }

        /// <summary>
        /// Mode is compared case-insensitively; a wrong mode is set and then verified by a second
        /// handler instead of this one, so a device that refuses the mode cannot cause an endless
        /// set/get loop.
        /// </summary>
        void ModeGetBase_Handler(ModeGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                if (Command.Mode.ToUpper().Equals(Mode))
                {
                    CheckSetUnit();
                }
                else
                {
                    ModeSetCommand cmd = new ModeSetCommand();
                    cmd.Mode = Mode;
                    cmd.ResponseHandler = ModeSetBase_Handler;
                    SendCmd(cmd);
                }
            }
        }

        void ModeSetBase_Handler(ModeSetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Set operation mode finished --> verify the new mode
                ModeGetCommand cmd = new ModeGetCommand();
                cmd.ResponseHandler = ModeGetBase_Handler2;
                SendCmd(cmd);
            }
        }

        void ModeGetBase_Handler2(ModeGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                if (Command.Mode.ToUpper().Equals(Mode))
                {
                    CheckSetUnit();
                }
                else
                {
                    // The mode still differs after setting it, so the connection is closed rather
                    // than working in a foreign mode.
                    m_CommManager.Close();
                    MessageBox.Show(this, "Could not switch to '" + Mode + "' - mode!", "Communication",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        void CheckSetUnit()
        {
            UnitGetCommand cmd = new UnitGetCommand();
            cmd.ResponseHandler = UnitGetBase_Handler;
            SendCmd(cmd);
        }

        /// <summary>
        /// Unlike the mode, the unit is compared case-sensitively with BaseUnit.
        /// </summary>
        void UnitGetBase_Handler(UnitGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                if (Command.Unit.Equals(BaseUnit))
                {
                    GetConfigurationFromDevice();
                }
                else
                {
                    UnitSetCommand cmd = new UnitSetCommand();
                    cmd.Unit = BaseUnit;
                    cmd.ResponseHandler = UnitSetBase_Handler;
                    SendCmd(cmd);
                }
            }
        }

        void UnitSetBase_Handler(UnitSetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                UnitGetCommand cmd = new UnitGetCommand();
                cmd.ResponseHandler = UnitGetBase_Handler2;
                SendCmd(cmd);
            }
        }

        /// <summary>
        /// Second unit check after setting; a mismatch closes the connection, as for the mode.
        /// </summary>
        void UnitGetBase_Handler2(UnitGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                if (Command.Unit.Equals(BaseUnit))
                {
                    GetConfigurationFromDevice();
                }
                else
                {
                    m_CommManager.Close();
                    MessageBox.Show(this, "Could not set unit to '" + BaseUnit + "'", "Communication",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Stops polling and locks the toolbar until the next connection.
        /// </summary>
        protected override void OnDisconnected()
        {
            tmrPollingTimer.Enabled = false;
            tsMenu.Enabled = false;
        }

        /// <summary>
        /// Runs after a configuration read: polling is stopped and its timing reset, then a
        /// sweep-state request re-arms it.
        /// </summary>
        protected override void OnReadingConfigCompleted()
        {
            // Reset polling. Will be restarted in case of measurement is running
            tmrPollingTimer.Enabled = false;
            ResetPollingAndUpdateRate(true);
            // Lets the next sweep time reported after the new configuration set the polling delay
            // again.
            m_SweepTimeMin = m_PollingDefaultMaxDelayTime;

            // Important: GUI will be updated upon responses of spectrum and sweep-state command!
            OnParameterChanged();

            // Reestablish device state --> reset sweep counter
            SweepStateGetCommand cmdSW = new SweepStateGetCommand();
            cmdSW.ResponseHandler = SweepStateAfterConfiUpdateGet_Handler;
            SendCmd(cmdSW);
        }

        void SweepStateAfterConfiUpdateGet_Handler(SweepStateGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Zeroing both counters makes the next poll fetch data as soon as the device
                // reports any sweep counter above 0.
                m_NewSweepCounter = 0;
                m_LastSweepCounter = 0;
                tmrPollingTimer.Enabled = true;
            }
        }
        #endregion

        #region Notifications from spectrum multi view feature
        /// <summary>
        /// Refills the toolbar and info fields from the feature's configuration; events are
        /// suspended so selecting items here does not send them back to the device, and the finally
        /// block re-enables them even after an error.
        /// </summary>
        private void m_SpectrumMultiViewFeature_ReadConfigurationCompleted(object sender, DemoFeatureEventArgs e)
        {
            m_ControlEventsSuspended = true;

            try
            {
                SpectrumMultiViewConfigData config = m_SpectrumMultiViewFeature.ConfigData;
                config.Unit = BaseUnit;

                #region Display controls

                string strDouble = "";
                // If a frequency cannot be formatted, the previous text stays.
                if (Base.TryParseDoubleToHz(config.Fcent, NFI, false, out strDouble))
                {
                    dspProperties01.Value01Text = strDouble;
                }
                if (Base.TryParseDoubleToHz(config.Fspan, NFI, false, out strDouble))
                {
                    dspProperties01.Value02Text = strDouble;
                }
                dspProperties02.Value01Text = config.Trace;
                // Selects the trace entry whose value equals the configured trace; with no match
                // the old selection stays.
                foreach (ResultTypeItem itm in tscbTrace.Items)
                {
                    if (itm.Value == config.Trace)
                    {
                        tscbTrace.SelectedItem = itm;
                    }
                }

                dspProperties02.Value02Text = config.Rbw.DisplayString;
                tscbRBW.Items.Clear();
                foreach (RBWListGetCommand.RBW itm in config.RbwList)
                {
                    tscbRBW.Items.Add(itm);
                }
                tscbRBW.SelectedItem = config.Rbw;

                dspProperties02.Value03Text = config.Vbw.DisplayString;
                tscbVBW.Items.Clear();
                foreach (VBWListGetCommand.VBW itm in config.VbwList)
                {
                    tscbVBW.Items.Add(itm);
                }
                tscbVBW.SelectedItem = config.Vbw;

                dspProperties01.Value03Text = config.Rl.DisplayString;
                tscbReferenceLevel.Items.Clear();
                foreach (ReferenceLevelListGetCommand.RL itm in config.RlList)
                {
                    tscbReferenceLevel.Items.Add(itm);
                }
                tscbReferenceLevel.SelectedItem = config.Rl;

                // Averaging controls and their separator are shown only when the feature reports
                // averaging as available.
                if (m_SpectrumMultiViewFeature.AvgAvailable)
                {
                    tsddbAvgMethod.Visible = true;
                    tsddbAvg.Visible = true;
                    toolStripSeparator4.Visible = true;
                    string[] names = Enum.GetNames(typeof(SpectrumAvgMethod));
                    tscbAvgMethod.Items.Clear();
                    for (int i = 0; i < names.Length; i++)
                    {
                        tscbAvgMethod.Items.Add(names[i]);
                        // The method is matched by enum name, so the selected index is the
                        // position of config.AvgMethod among the names.
                        if (names[i] == config.AvgMethod.ToString())
                        {
                            tscbAvgMethod.SelectedIndex = i;
                        }
                    }

                    // TIME averaging shows the time value, any other method the number value;
                    // entries match by exact double equality, and with no match nothing is
                    // selected and the AVG field stays empty.
                    double avgValue = (config.AvgMethod == SpectrumAvgMethod.TIME) ? config.AvgTimeValue : config.AvgNumberValue;
                    dspProperties02.Value04Text = string.Empty;
                    tscbAvgValue.Items.Clear();
                    foreach (SpectrumAvgListGetCommand.SpectrumAvgItem item in config.AvgList)
                    {
                        tscbAvgValue.Items.Add(item);
                        if (item.Value == avgValue)
                        {
                            tscbAvgValue.SelectedItem = item;
                            dspProperties02.Value04Text = item.DisplayString;
                        }
                    }
                }
                else
                {
                    tsddbAvgMethod.Visible = false;
                    tsddbAvg.Visible = false;
                    toolStripSeparator4.Visible = false;
                }
                #endregion
            }
            catch (Exception)
            {
                // Any failure while filling the controls closes the connection rather than leaving
                // a half-filled toolbar.
                m_CommManager.Close();
                MessageBox.Show(this, "Can't handle current parameters!", "Parameters",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                m_ControlEventsSuspended = false;
            }
        }
        #endregion

        #region Polling for new measurement values

        /// <summary>
        /// Disabled first so only one sweep-state request is in flight; the timer is restarted by
        /// WaitForPolling or after a configuration read.
        /// </summary>
        private void tmrPollingTimer_Tick(object sender, System.EventArgs e)
        {
            tmrPollingTimer.Enabled = false;

            SweepStateGetCommand cmdSW = new SweepStateGetCommand();
            cmdSW.ResponseHandler = SweepStateGet_Handler;
            SendCmd(cmdSW);
        }

        /// <summary>
        /// If setting the interval throws, the previous interval is kept and the timer is still
        /// started.
        /// </summary>
        void WaitForPolling()
        {
            try
            {
                tmrPollingTimer.Interval = m_PollingDelayTime;
            }
            catch (Exception) { }
            tmrPollingTimer.Start();
        }

        /// <summary>
        /// Only a positive sweep time below the current minimum changes anything; the delay is a
        /// quarter of it, clamped, e.g. 200 ms gives 50 ms and 40 ms gives 10, raised to 15. A
        /// value beyond int range throws in Convert and is ignored.
        /// </summary>
        void CheckSetSweepTimeMin(uint SweepTime)
        {
            try
            {
                int st = Convert.ToInt32(SweepTime);
                if ((st < m_SweepTimeMin) && (st > 0))
                {
                    m_SweepTimeMin = st;
                    m_PollingDelayTime = Convert.ToInt32(m_SweepTimeMin * 0.25);
                    if (m_PollingDelayTime < m_PollingDefaultMinDelayTime)
                    {
                        m_PollingDelayTime = m_PollingDefaultMinDelayTime;
                    }
                    else if (m_PollingDelayTime > m_PollingDefaultMaxDelayTime)
                    {
                        m_PollingDelayTime = m_PollingDefaultMaxDelayTime;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Pending close, disconnect, shutdown and queued command are checked first and only here,
        /// between requests; those branches do not rearm polling. Otherwise counters decide: new 7
        /// after last 5 fetches data, equal values wait, a lower value re-reads the configuration.
        /// </summary>
        void SweepStateGet_Handler(SweepStateGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                m_NewSweepCounter = Command.SweepCounter;
                CheckSetSweepTimeMin(Command.SweepTime);

                if (m_PendingFormClosing)
                {
                    m_Shell.ClosePending();
                }
                else if (m_PendingDisconnect)
                {
                    m_PendingDisconnect = false;
                    m_CommManager.Disconnect(SendRemoteOff);
                }
                else if (m_PendingShutdown)
                {
                    m_PendingShutdown = false;
                    m_Shell.SendSetShutdownCommand();
                }
                else if (m_PendingSendCommand != null)
                {
                    // Blocks the calling thread in 60 ms steps until the communication manager is
                    // idle before sending the queued command.
                    while (m_CommManager.IsBusy)
                    {
                        Thread.Sleep(60);
                    }
                    m_CommManager.SendCommand(m_PendingSendCommand);
                    m_PendingSendCommand = null;
                }
                else if (m_NewSweepCounter <= 0)
                {
                    if (m_LastSweepCounter != 0)
                    {
                        m_LastSweepCounter = 0;
                        GetConfigurationFromDevice();
                    }
                    else
                    {
                        WaitForPolling();
                    }
                }
                else if (m_NewSweepCounter < m_LastSweepCounter)
                {
                    GetConfigurationFromDevice();
                }
                else if (m_NewSweepCounter > m_LastSweepCounter)
                {
                    GetNewData();
                }
                else
                {
                    WaitForPolling();
                }
            }
        }

        /// <summary>
        /// Records the counter before sending, stamps the current sync count so the reply can be
        /// checked for staleness, and requests the currently chosen trace.
        /// </summary>
        protected void GetNewData()
        {
            tmrPollingTimer.Enabled = false;
            m_LastSweepCounter = m_NewSweepCounter;

            SpectrumBaseGetCommand cmd;
            if (m_IsBinary)
            {
                cmd = new SpectrumBinaryGetCommand();
            }
            else
            {
                cmd = new SpectrumGetCommand();
            }
            cmd.TraceToRequest = m_SpectrumMultiViewFeature.ConfigData.Trace;
            cmd.ResponseHandler = SpectrumGet_Handler;
            cmd.SynCount = SynCount;
            SendCmd(cmd);
        }
        #endregion

        #region Handling new data

        void SpectrumGet_Handler(SpectrumBaseGetCommand Command)
        {
            // A failed binary reply is not reported; the transfer switches to ASCII and the
            // request is repeated once in that format.
            if ((Command.Error.Category != ErrorCategory.NoError) && m_IsBinary)
            {
                // Binary transfer failed --> continue in ASCII
                m_IsBinary = false;
                GetNewData();
            }
            else if (ValidateCommand(Command))
            {
                // Events suspended while views and displays change, so no toolbar handler sends
                // values back.
                m_ControlEventsSuspended = true;

                m_LastSweepCounter = Command.SweepCounter;
                CheckSetSweepTimeMin(Command.SweepTime);

                // Update the main view and the thumbnails
                double fmax = (Command.TraceCount > 0) ? Command.Fmin + Command.DeltaF * (Command[0].NoOfValues - 1) : Command.Fmin;
                ReferenceLevelListGetCommand.RL rl = m_SpectrumMultiViewFeature.ConfigData.Rl;
                // With no reference level configured, 0 is passed to the views.
                double referenceLevel = (rl != null) ? rl.Value : 0;
                // ParametersChanged is read before GUISynchronized below may clear it, so this
                // data is still marked as following a change.
                vgMain.OnNewValues(Command, BaseUnit, fmax, ParametersChanged, referenceLevel);
                foreach (ThumbnailGraphItem item in m_ThumbnailItems)
                {
                    item.OnNewValues(Command, BaseUnit, fmax, ParametersChanged, referenceLevel);
                }
                SetStatusLabel(Command.Overdriven, Command.Overdriven ? "OVERDRIVEN" : "");

                // Display current counter, sweep time and update rate
                dspProperties03.Value02Text = Command.SweepCounter.ToString();
                SweepTime = Command.SweepTime;
                try
                {
                    m_swUpdateRate.Stop();
                    // Rate is 1000 divided by the interval in ms, e.g. 250 ms gives 4 frames/s; an
                    // interval of 0 ms adds nothing, and the first interval after a reset is
                    // skipped.
                    if (m_swUpdateRate.ElapsedMilliseconds > 0)
                    {
                        if (m_FirstUpdateRateValue)
                        {
                            m_FirstUpdateRateValue = false;
                        }
                        else
                        {
                            m_UpdateRateAvg.AddValue(1000 / Convert.ToDouble(m_swUpdateRate.ElapsedMilliseconds));
                            UpdateRate = m_UpdateRateAvg.Avg;
                        }
                    }
                    m_swUpdateRate.Reset();
                    m_swUpdateRate.Start();
                }
                catch (Exception) { }

                // Figure out gathered data still relevant:
                GUISynchronized(Command.SynCount);

                m_ControlEventsSuspended = false;

                // Wait
                SweepStateGetCommand cmdSW = new SweepStateGetCommand();
                cmdSW.ResponseHandler = SweepStateGet_Handler;
                SendCmd(cmdSW);
            }
        }
        #endregion

        #region Handling the views

        /// <summary>
        /// Keeps at most one thumbnail selected and marks its frequency range in the main view.
        /// </summary>
        void ThumbnailItem_Selected(object sender, ThumbnailEventArgs e)
        {
            foreach (ThumbnailGraphItem item in m_ThumbnailItems)
            {
                if (item != e.ThumbnailItem)
                {
                    item.IsSelected = false;
                }
            }
            m_SelectedItem = e.ThumbnailItem;
            vgMain.SetSelection(m_SelectedItem.Data.Fmin, m_SelectedItem.Data.Fmax);
        }

        /// <summary>
        /// A zoom in the main view sets the selected thumbnail's frequency range; with no selection
        /// the zoom is not passed on.
        /// </summary>
        void vgMain_UserZoomed(object sender, GP2DUserZoomEventArgs e)
        {
            if (m_SelectedItem != null)
            {
                m_SelectedItem.SetXAxisRange(e.XMin, e.XMax);
                vgMain.SetSelection(e.XMin, e.XMax);
            }
        }

        /// <summary>
        /// Autoscale over all traces of the last data, with 5% of the span added on each side and
        /// rounded outward, e.g. -90 to -20 gives -94 to -16.
        /// </summary>
        void vgMain_YAxisDoubleClick(object sender, EventArgs e)
        {
            // Autoscale
            SpectrumBaseGetCommand command = vgMain.LastDataCommand;
            if (command != null)
            {
                double minMinY = double.MaxValue;
                double maxMaxY = double.MinValue;

                for (int i = 0; i < command.TraceCount; i++)
                {
                    command[i].GetRefMinMaxYValue(ref minMinY, ref maxMaxY);
                }

                // If the traces left both sentinels unchanged there are no values, and the range
                // stays as it is.
                if ((minMinY < double.MaxValue) && (maxMaxY > double.MinValue))
                {
                    double span = maxMaxY - minMinY;
                    SetYAxisRange(Math.Floor(minMinY - span * 0.05), Math.Ceiling(maxMaxY + span * 0.05));
                }
            }
        }
        #endregion

        #region Handling new user values

        /// <summary>
        /// The dialog works with Fmin/Fmax derived from centre and span, e.g. 100 MHz with span 20
        /// MHz gives 90 to 110; the result is converted back the same way before being set.
        /// </summary>
        private void tsbFcentFspan_Click(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            SpectrumMultiViewConfigData config = m_SpectrumMultiViewFeature.ConfigData;
            uiSetFminFmax g = new uiSetFminFmax(config.Fcent - config.Fspan / 2, config.Fcent + config.Fspan / 2);
            if (InputContainer.Show(this, g) == DialogResult.OK)
            {
                m_SpectrumMultiViewFeature.SetFcentFspan((g.Fmin + g.Fmax) / 2, g.Fmax - g.Fmin);
            }
            g.Dispose();
            g = null;
        }

        /// <summary>
        /// The drop-down buttons only host a combo box; opening the button opens its list, and
        /// closing the list closes the button's drop-down.
        /// </summary>
        private void tsddbRBW_DropDownOpened(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbRBW.DroppedDown = true;
        }

        private void tscbRBW_DropDownClosed(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tsddbRBW.HideDropDown();
        }

        /// <summary>
        /// Only a list item of the RBW type is forwarded to the feature; a cleared selection is
        /// ignored.
        /// </summary>
        private void tscbRBW_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            RBWListGetCommand.RBW rbw = tscbRBW.SelectedItem as RBWListGetCommand.RBW;
            if (rbw != null)
            {
                m_SpectrumMultiViewFeature.SetRbw(rbw);
            }
        }

        private void tsddbVBW_DropDownOpened(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbVBW.DroppedDown = true;
        }

        private void tscbVBW_DropDownClosed(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tsddbVBW.HideDropDown();
        }

        private void tscbVBW_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            VBWListGetCommand.VBW vbw = tscbVBW.SelectedItem as VBWListGetCommand.VBW;
            if (vbw != null)
            {
                m_SpectrumMultiViewFeature.SetVbw(vbw);
            }
        }

        private void tsddbReferenceLevel_DropDownOpened(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbReferenceLevel.DroppedDown = true;
        }

        private void tscbReferenceLevel_DropDownClosed(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tsddbReferenceLevel.HideDropDown();
        }

        private void tscbReferenceLevel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            ReferenceLevelListGetCommand.RL rl = tscbReferenceLevel.SelectedItem as ReferenceLevelListGetCommand.RL;
            if (rl != null)
            {
                m_SpectrumMultiViewFeature.SetRl(rl);
            }
        }

        private void tsddbTrace_DropDownOpened(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbTrace.DroppedDown = true;
        }

        private void tscbTrace_DropDownClosed(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tsddbTrace.HideDropDown();
        }

        /// <summary>
        /// Trace changes are not sent as a setting; the feature configuration is updated and
        /// OnParameterChanged makes the next GetNewData request the new trace and mark its data as
        /// changed.
        /// </summary>
        private void tscbTrace_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            ResultTypeItem item = tscbTrace.SelectedItem as ResultTypeItem;
            if (item != null)
            {
                m_SpectrumMultiViewFeature.ConfigData.Trace = item.Value;
                dspProperties02.Value01Text = item.Value;
                OnParameterChanged();
            }
        }

        private void tsddbAvgMethod_DropDownOpened(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbAvgMethod.DroppedDown = true;
        }

        private void tscbAvgMethod_DropDownClosed(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tsddbAvgMethod.HideDropDown();
        }

        /// <summary>
        /// The method is parsed from the item text; a null selection or unknown name throws and is
        /// ignored.
        /// </summary>
        private void tscbAvgMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            try
            {
                SpectrumAvgMethod am = (SpectrumAvgMethod)Enum.Parse(typeof(SpectrumAvgMethod), tscbAvgMethod.SelectedItem.ToString());
                m_SpectrumMultiViewFeature.SetAvgMethod(am);
            }
            catch (Exception) { }
        }

        private void tsddbAvg_DropDownOpened(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbAvgValue.DroppedDown = true;
        }

        private void tscbAvgValue_DropDownClosed(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tsddbAvg.HideDropDown();
        }

        private void tscbAvgValue_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            SpectrumAvgListGetCommand.SpectrumAvgItem item = tscbAvgValue.SelectedItem as SpectrumAvgListGetCommand.SpectrumAvgItem;
            if (item != null)
            {
                m_SpectrumMultiViewFeature.SetAvgValue(item);
            }
        }

        /// <summary>
        /// Unlike most toolbar handlers, the full span and reset actions do not check
        /// m_ControlEventsSuspended.
        /// </summary>
        private void tsbFullSpan_Click(object sender, System.EventArgs e)
        {
            m_SpectrumMultiViewFeature.FullSpan();
        }

        private void tsmiResetMinMax_Click(object sender, System.EventArgs e)
        {
            m_SpectrumMultiViewFeature.ResetMinMax();
        }

        private void tsmiResetAll_Click(object sender, System.EventArgs e)
        {
            m_SpectrumMultiViewFeature.ResetAll();
        }

        private void tsbSaveCurrentData_Click(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            // Exports configuration, thumbnail settings and the main view's last data set through
            // three separate adapters.
            CSVExport.Show(this, "SpectrumMultiViewData",
                           new CSVAdapterConfigData(m_SpectrumMultiViewFeature.ConfigData),
                           new CSVAdapterThumbnails(m_ThumbnailItems),
                           new CSVAdapterCommandData(vgMain.LastDataCommand));
        }

        /// <summary>
        /// Focuses the toolbar on mouse enter so its first click acts on an item.
        /// </summary>
        private void tsMenu_MouseEnter(object sender, EventArgs e)
        {
            tsMenu.Focus();
        }
        #endregion
    }
    // ================================================================================
    #endregion
}
