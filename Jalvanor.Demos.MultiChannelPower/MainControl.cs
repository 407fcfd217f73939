/*
 * Drives a measurement view for a device that reports channel power results, built on the shell's
 * tab layout. On connect it runs a chain of get/set commands that brings the device into the
 * wanted mode and unit, then reads the configuration. When the configuration has been read it
 * fills the toolbar lists and starts a timer that polls the sweep state, and it fetches results
 * whenever the sweep counter moves forward. Results go to the bar graph or the table, whichever
 * tab is selected. m_ControlEventsSuspended keeps toolbar handlers quiet while code fills the
 * controls, and m_SynCount with m_ParametersChanged mark results requested before a parameter
 * change.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Threading;

using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Features.Lnb;
using Jalvanor.Demos_Utils.Framework.Features.Preamp;

namespace Jalvanor.Demos.MultiChannelPower
{
    public partial class MainControl : ShellControlTabLayout
    {
        /// <summary>
        /// Registers the three features, wires the configuration-completed event and the polling
        /// timer, and primes the toolbar. The display controls are reset last, after every control
        /// they touch has been created by InitializeComponent.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();

            // With a space as group separator, 1234567 formats as "1 234 567". The same NFI
            // instance is handed to the graph and the table below, so both views format numbers
            // the same way.
            NFI.NumberGroupSeparator = " ";

            // DemoFeatures:
            RegisterFeature(m_MCPFeature);
            RegisterFeature(m_LnbFeature);
            RegisterFeature(m_PreampFeature);

            // The toolbar lists and the property displays are filled only from this event, after
            // the feature has read the device configuration.
            m_MCPFeature.ReadConfigurationCompleted += new
                DemoFeatureEventHandler(m_MCPFeature_ReadConfigurationCompleted);

            tsbGraphicalUpdate.Text = "Chart Off";
            tsbGraphicalUpdate.Image = imlToggleButtons.Images["ChartOff"];

            // The combo holds the enum values themselves, not their names.
            // tscbResultType_SelectedIndexChanged relies on this when it casts SelectedItem back
            // to MCPTraceType.
            tscbResultType.Items.Clear();
            foreach (MCPTraceType t in Enum.GetValues(typeof(MCPTraceType)))
            {
                tscbResultType.Items.Add(t);
            }
            // Runs the setter's full side effects at startup: it selects the combo entry, fills
            // the display, clears the averaging state and raises the change count.
            this.ResultType = MCPTraceType.ACT;
            tmrPollingTimer.Interval = m_PollingDefaultMinDelayTime;
            tmrPollingTimer.Tick += new EventHandler(tmrPollingTimer_Tick);
            // The CSV-export button and its separator start hidden; nothing in this class makes
            // them visible again.
            tsbSaveCurrentData.Visible = false;
            toolStripSeparator9.Visible = false;
            grvBargraph.NFI = this.NFI;
            tbvTable.NFI = this.NFI;
            
            ResetDisplayControls();
        }

        #region Properties

        /// <summary>
        /// Snapshot source for MCPGetCommand.SynCount; GUISynchronized compares the count echoed in
        /// the response with the current one.
        /// </summary>
        private int SynCount
        {
            get { return m_SynCount; }
        }

        private bool ParametersChanged
        {
            get { return m_ParametersChanged; }
        }

        /// <summary>
        /// Volatile together with the Interlocked increment in OnParameterChanged, because the flag
        /// and the count are read and written from the command response path as well as from UI
        /// handlers. It starts true so that the first results are treated as new parameters.
        /// </summary>
        private volatile bool m_ParametersChanged = true;

        /// <summary>
        /// Backing store for the Others property, which mirrors the device's Gaps setting.
        /// </summary>
        private bool m_Gaps;

        /// <summary>
        /// Turned off in OnConnected for NRA devices; the shell reads it through SendRemoteOff when
        /// disconnecting.
        /// </summary>
        private bool m_SendRemoteOff = true;

        private int m_SynCount;

        /// <summary>
        /// Last sweep counter that was acted on, compared in SweepStateGet_Handler with the latest
        /// one the device reported. The pair 1/0 set by ResultType forces a configuration re-read
        /// on the next poll, and 0/0 set after a config update lets the next positive counter fetch
        /// data.
        /// </summary>
        private uint m_LastSweepCounter;
        private uint m_NewSweepCounter;

        /// <summary>
        /// The setter feeds the value into m_SweepTimeAvg and shows the average in seconds, so the
        /// value is taken as milliseconds. Example: with one averaging step, 250 becomes 0.25
        /// before formatting. If formatting fails, the display is blanked.
        /// </summary>
        public double SweepTime
        {
            get { return m_SweepTime; }
            set
            {
                m_SweepTime = value;
                string text = "";
                m_SweepTimeAvg.AddValue(value);
                if (Base.TryParseSecondsToTimeString(m_SweepTimeAvg.Avg / 1000, NFI2, true, false, out text))
                    dspProperties03.Value01Text = text;
                else
                    dspProperties03.Value01Text = "";

            }
        }

        /// <summary>
        /// Write-only property that pushes the averaged frames-per-second value into the frame
        /// meter.
        /// </summary>
        public double UpdateRate
        {
            set
            {
                fmrFramesPerSecond.Value = value;
            }
        }

        private double m_SweepTime;

        /// <summary>
        /// Polling limits in timer milliseconds. Both are overwritten from the application
        /// configuration, and CheckSetSweepTimeMin clamps the derived poll delay between them.
        /// </summary>
        private int m_PollingDefaultMinDelayTime = 15;
        private int m_PollingDefaultMaxDelayTime = 5000;
        /// <summary>
        /// Shortest positive sweep time seen so far. It starts at the maximum delay so that any
        /// real sweep time can lower it.
        /// </summary>
        private int m_SweepTimeMin = 5000; 
        private int m_PollingDelayTime = 15;

        /// <summary>
        /// Measures the time between two consecutive data responses. The update rate is 1000
        /// divided by the elapsed milliseconds, averaged over m_UpdateRateAvg's steps.
        /// </summary>
        private Stopwatch m_swUpdateRate = new Stopwatch();
        private LazyMovingAvg m_UpdateRateAvg = new LazyMovingAvg(3);
        /// <summary>
        /// The first interval after a reset is skipped, because the stopwatch was not running
        /// during the previous response.
        /// </summary>
        private bool m_FirstUpdateRateValue = true;

        private LazyMovingAvg m_SweepTimeAvg = new LazyMovingAvg(1);

        /// <summary>
        /// Mode string the device must report. CheckSetMode sets it to "SAFETY" for SRM devices and
        /// "MCP" for all others, and the response handlers compare it with the upper-cased mode the
        /// device returns.
        /// </summary>
        public string Mode = "MCP";

        /// <summary>
        /// Unit the device is switched to during connection. It is also passed to the views with
        /// each data set.
        /// </summary>
        protected string BaseUnit = "dBm";

        private string m_TraceLabelText = "Trace";

        private MCPFeature m_MCPFeature = new MCPFeature();
        private LnbFeature m_LnbFeature = new LnbFeature();
        private PreampFeature m_PreampFeature = new PreampFeature();

        private ApplConfiguration m_ApplConfigurationData = new ApplConfiguration();
        private UserConfiguration m_UserConfigurationData = new UserConfiguration();

        /// <summary>
        /// Stores the type in the feature's config data, selects the matching combo entry by
        /// Equals, and clears the update-rate and sweep-time averages without stopping the timer.
        /// The counters are set to 1/0 so that the next sweep-state reply, whose counter is below
        /// 1, triggers GetConfigurationFromDevice, and the change count is raised so the views
        /// redraw.
        /// </summary>
        public MCPTraceType ResultType
        {
            get { return m_MCPFeature.ConfigData.ResultType; }
            set
            {
                m_MCPFeature.ConfigData.ResultType = value;
                int index = -1;
                for (int i = 0; i < this.tscbResultType.Items.Count; i++)
                {
                    if (tscbResultType.Items[i].Equals(value))
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    tscbResultType.SelectedIndex = index;
                    dspProperties02.Value01Text = value.ToString();
                }
                else
                    dspProperties02.Value01Text = string.Empty;

                this.ResetPollingAndUpdateRate(false);
                m_LastSweepCounter = 1;
                m_NewSweepCounter = 0;

                this.OnParameterChanged();
            }
        }

        /// <summary>
        /// Maps the device's Gaps flag to the "Others" On/Off text; tsbOthers_Click asks the
        /// feature to toggle it.
        /// </summary>
        private bool Others
        {
            get { return m_Gaps; }
            set
            {
                m_Gaps = value;
                if (value)
                    dspProperties02.Value02Text = "On";
                else
                    dspProperties02.Value02Text = "Off";
            }
        }

        #endregion

        #region Demo Behaviour

        #region ApplConfiguration and UserConfiguration

        // BEGIN Demo Behaviour for "ApplConfiguration" and "UserConfiguration" ################

        public override bool AllowFullscreen
        {
            // Without an application configuration, full screen is not allowed.
            get { return m_ApplConfigurationData == null ? false : m_ApplConfigurationData.AllowFullscreen; }
        }

        #region ApplConfig

        public override Type ApplConfigurationDataType
        {
            get
            {
                return typeof(ApplConfiguration);
            }
        }

        /// <summary>
        /// The getter copies the graph's current Y scale into the configuration before returning
        /// it, so a saved configuration keeps the user's scale. The setter falls back to a freshly
        /// initialised default when it is given null or another type, and applies the result in
        /// either case.
        /// </summary>
        public override object ApplConfigurationData
        {
            get
            {
                m_ApplConfigurationData.YScaleMin = grvBargraph.YScaleMin;
                m_ApplConfigurationData.YScaleMax = grvBargraph.YScaleMax;
                return m_ApplConfigurationData;

            }
            set
            {
                ApplConfiguration k = value as ApplConfiguration;
                if (k != null)
                    m_ApplConfigurationData = k;
                else
                {
                    m_ApplConfigurationData = new ApplConfiguration();
                    m_ApplConfigurationData.Initialize();
                }
                UpdateApplConfiguration();
            }
        }

        /// <summary>
        /// Applies the configuration with toolbar events suspended. The sweep-time minimum goes
        /// back to the maximum delay and the poll delay to the minimum, so polling adapts afresh.
        /// The averagers are cleared before their step counts change.
        /// </summary>
        private void UpdateApplConfiguration()
        {
            if (m_ApplConfigurationData == null) return;

            m_ControlEventsSuspended = true;

            fmrFramesPerSecond.Reset(m_ApplConfigurationData.MaxUpdateRate);
            m_PollingDefaultMinDelayTime = m_ApplConfigurationData.PollingDefaultMinDelayTime;
            m_PollingDefaultMaxDelayTime = m_ApplConfigurationData.PollingDefaultMaxDelayTime;
            m_SweepTimeMin = m_PollingDefaultMaxDelayTime;
            m_PollingDelayTime = m_PollingDefaultMinDelayTime;
            m_UpdateRateAvg.Clear();
            m_UpdateRateAvg.SetSteps(m_ApplConfigurationData.UpdateRateAvgSteps);
            m_SweepTimeAvg.Clear();
            m_SweepTimeAvg.SetSteps(m_ApplConfigurationData.SweepTimeAvgSteps);

            grvBargraph.YScaleMax = m_ApplConfigurationData.YScaleMax;
            grvBargraph.YScaleMin = m_ApplConfigurationData.YScaleMin;

            m_ControlEventsSuspended = false;
        }

        #endregion

        #region UserConfig

        public override Type UserConfigurationDataType
        {
            get
            {
                return typeof(UserConfiguration);
            }
        }

        /// <summary>
        /// A valid user configuration is stored and applied at once. For null or another type, a
        /// default is created and stored but nothing is applied.
        /// </summary>
        public override object UserConfigurationData
        {
            get
            {
                m_UserConfigurationData.YScaleMin = grvBargraph.YScaleMin;
                m_UserConfigurationData.YScaleMax = grvBargraph.YScaleMax;
                return m_UserConfigurationData;
            }
            set
            {
                UserConfiguration k = value as UserConfiguration;
                if (k != null)
                {
                    m_UserConfigurationData = k;
                    UpdateUserConfiguration();
                    return;
                }
                m_UserConfigurationData = new UserConfiguration();
                m_UserConfigurationData.Initialize();
            }
        }

        /// <summary>
        /// Applying needs a live connection. Otherwise the user is told and the method returns,
        /// with the configuration already stored by the setter. Polling is stopped first, and the
        /// result type is reassigned to its own current value to rerun the setter's resets before
        /// SetConfigurationToDevice sends the settings.
        /// </summary>
        private void UpdateUserConfiguration()
        {
            if (m_UserConfigurationData == null) return;

            if (m_CommManager == null || m_CommManager.ConnectionState != CommunicationManager.ConnectionStates.Connected)
            {
                MessageBox.Show(this, "Please connect to device before loading parameters!", "Communication", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            tmrPollingTimer.Enabled = false;

            grvBargraph.YScaleMin = m_UserConfigurationData.YScaleMin;
            grvBargraph.YScaleMax = m_UserConfigurationData.YScaleMax;
            this.ResultType = m_MCPFeature.ConfigData.ResultType;

            SetConfigurationToDevice();
        }

        #endregion
        public override bool SendRemoteOff
        {
            get { return m_SendRemoteOff; }
        }

        /// <summary>
        /// Blanks the views, the frame meter and the property displays with events suspended, so
        /// that clearing the reference-level list fires no SelectedIndexChanged work. Value01Text
        /// of dspProperties02 (result type) is left as it is.
        /// </summary>
        private void ResetDisplayControls()
        {
            m_ControlEventsSuspended = true;

            tscbReferenceLevel.Items.Clear();
            grvBargraph.ResetDisplayControls();
            tbvTable.ResetDisplayControls();

            fmrFramesPerSecond.Value = 0;
            dspProperties01.Clear();

            dspProperties02.Value02Text = "";
            dspProperties02.Value03Text = "";

            dspProperties03.Value01Text = "";
            dspProperties03.Value02Text = "";
            dspProperties03.Value03Text = "";

            m_ControlEventsSuspended = false;
        }

        /// <summary>
        /// Passing true also stops the timer and restores the minimum interval. Passing false
        /// leaves polling running and clears only the averages, the stopwatch and the frame meter.
        /// </summary>
        private void ResetPollingAndUpdateRate(bool ResetTimer)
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

        /// <summary>
        /// Each call makes responses to requests sent earlier carry an outdated SynCount, and marks
        /// the next data set as following a parameter change.
        /// </summary>
        private void OnParameterChanged()
        {
            Interlocked.Increment(ref m_SynCount);
            m_ParametersChanged = true;
        }

        private void ResetParametersChanged()
        {
            m_ParametersChanged = false;
        }

        /// <summary>
        /// Returns true if no configuration parameters changed since the given count, false otherwise.
        /// </summary>
        private bool GUISynchronized(int SynCount)
        {
            // The return value is ignored by MCPGet_Handler. The side effect is what matters: the
            // changed flag is cleared only when no further change happened while the request was
            // in flight, so a later response still reports the change.
            bool result = true;

            if (SynCount != m_SynCount)
                result = false;
            else
                m_ParametersChanged = false;

            return result;
        }

        #endregion

        #region Menu

        protected override ToolStrip Menu
        {
            get { return tsMenu; }
        }

        #endregion

        #region Connect, Abort Connection, ...

        /// <summary>
        /// Enables the toolbar and views, picks the result-type label per device family, and starts
        /// the mode/unit negotiation. The LNB feature is shown only when the product name contains
        /// "LNB".
        /// </summary>
        protected override void OnConnected()
        {
            tsMenu.Enabled = true;
            m_SendRemoteOff = m_CommManager.Device != DeviceTypes.NRA;

            // Switch on Lnb-Feature:
            m_LnbFeature.IsVisible = m_CommManager.ProductName.Contains("LNB");

            switch (m_CommManager.Device)
            {
                case DeviceTypes.NRA:
                case DeviceTypes.PSM:
                    m_TraceLabelText = "Result Type";
                    break;
                case DeviceTypes.MFA:
                case DeviceTypes.SRM:
                default:
                    m_TraceLabelText = "Trace";
                    break;
            }
            tsddbResultType.Text = m_TraceLabelText;
            dspProperties02.Value01Designator = m_TraceLabelText + ":";

            grvBargraph.Enabled = true;
            tbvTable.Enabled = true;

            // Cleared here because data does not arrive until the negotiation and configuration
            // read have finished.
            ResetParametersChanged();
            CheckSetMode();
        }

        /// <summary>
        /// First step of the connection chain: mode check, optional mode set, detailed table
        /// setting, unit check, optional unit set, then GetConfigurationFromDevice. Each step sends
        /// its next command from the response handler, and a reply that fails ValidateCommand ends
        /// the chain.
        /// </summary>
        private void CheckSetMode()
        {
            if (this.Device == DeviceTypes.SRM)
                this.Mode = "SAFETY";
            else
                this.Mode = "MCP";

            ModeGetCommand modeGetCommand = new ModeGetCommand();
            modeGetCommand.ResponseHandler = this.ModeGetBase_Handler;
            SendCmd(modeGetCommand);
        }

        /// <summary>
        /// If the mode already matches, the mode set is skipped; otherwise it is set and read back
        /// by the second handler.
        /// </summary>
        private void ModeGetBase_Handler(ModeGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Mode.ToUpper().Equals(this.Mode))
                {
                    this.SetMcpDetailed();
                }
                else
                {
                    ModeSetCommand modeSetCommand = new ModeSetCommand();
                    modeSetCommand.Mode = this.Mode;
                    modeSetCommand.ResponseHandler = this.ModeSetBase_Handler;
                    SendCmd(modeSetCommand);
                }
            }
        }

        private void ModeSetBase_Handler(ModeSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                ModeGetCommand modeGetCommand = new ModeGetCommand();
                modeGetCommand.ResponseHandler = this.ModeGetBase_Handler2;
                SendCmd(modeGetCommand);
            }
        }

        /// <summary>
        /// Read-back after setting the mode. A mismatch closes the connection instead of retrying,
        /// so the chain cannot loop.
        /// </summary>
        private void ModeGetBase_Handler2(ModeGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Mode.ToUpper().Equals(this.Mode))
                {
                    this.SetMcpDetailed();
                }
                else
                {
                    m_CommManager.Close();
                    MessageBox.Show(this, "Could not switch to '" + this.Mode + "' - mode!", "Communication", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void SetMcpDetailed()
        {
            MCPDetailedSetCommand mCPDetailedSetCommand = new MCPDetailedSetCommand();
            mCPDetailedSetCommand.ResponseHandler = this.MCPDetailedSetCommand_Handler;
            SendCmd(mCPDetailedSetCommand);
        }

        /// <summary>
        /// Continues to the unit check without validating the reply.
        /// </summary>
        private void MCPDetailedSetCommand_Handler(MCPDetailedSetCommand Command)
        {
            this.CheckSetUnit();
        }

        private void CheckSetUnit()
        {
            UnitGetCommand unitGetCommand = new UnitGetCommand();
            unitGetCommand.ResponseHandler = this.UnitGetBase_Handler;
            SendCmd(unitGetCommand);
        }

        /// <summary>
        /// Same pattern as the mode check: a matching unit goes straight to reading the
        /// configuration, and any other unit is set and then verified in UnitGetBase_Handler2.
        /// </summary>
        private void UnitGetBase_Handler(UnitGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Unit.Equals(this.BaseUnit))
                {
                    this.GetConfigurationFromDevice();
                }
                else
                {
                    UnitSetCommand unitSetCommand = new UnitSetCommand();
                    unitSetCommand.Unit = this.BaseUnit;
                    unitSetCommand.ResponseHandler = this.UnitSetBase_Handler;
                    SendCmd(unitSetCommand);
                }
            }
        }

        private void UnitSetBase_Handler(UnitSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                UnitGetCommand unitGetCommand = new UnitGetCommand();
                unitGetCommand.ResponseHandler = this.UnitGetBase_Handler2;
                SendCmd(unitGetCommand);
            }
        }

        /// <summary>
        /// A unit that still differs after setting closes the connection and reports the wanted
        /// unit.
        /// </summary>
        private void UnitGetBase_Handler2(UnitGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Unit.Equals(this.BaseUnit))
                {
                    this.GetConfigurationFromDevice();
                }
                else
                {
                    m_CommManager.Close();
                    MessageBox.Show(this, "Could not set unit to '" + this.BaseUnit + "'", "Communication", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        
        /// <summary>
        /// Stops polling before the views are disabled, so no new data request is started for
        /// disabled controls.
        /// </summary>
        protected override void OnDisconnected()
        {
            tmrPollingTimer.Enabled = false;
            tsMenu.Enabled = false;
            grvBargraph.Enabled = false;
            tbvTable.Enabled = false;
        }

        #endregion

        #region Getting and setting the config data

        /// <summary>
        /// Stops polling and resets the averages, lets the sweep-time minimum learn again, and
        /// marks a parameter change. One sweep-state request is then sent whose handler restarts
        /// the timer.
        /// </summary>
        protected override void OnReadingConfigCompleted()
        {
            tmrPollingTimer.Enabled = false;
            ResetPollingAndUpdateRate(true);
            m_SweepTimeMin = m_PollingDefaultMaxDelayTime;
            this.OnParameterChanged();

            SweepStateGetCommand cmd = new SweepStateGetCommand();
            cmd.ResponseHandler = SweepStateAfterConfiUpdateGet_Handler;
            SendCmd(cmd);
        }

        /// <summary>
        /// Zeroing both counters means the next poll with a positive counter takes the "greater"
        /// branch and fetches data, without triggering another configuration read.
        /// </summary>
        private void SweepStateAfterConfiUpdateGet_Handler(SweepStateGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                m_NewSweepCounter = 0;
                m_LastSweepCounter = 0;
                tmrPollingTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the toolbar from the feature's config data with events suspended, so setting
        /// SelectedItem sends nothing back to the device. Any exception while doing so closes the
        /// connection and shows a message.
        /// </summary>
        private void m_MCPFeature_ReadConfigurationCompleted(object sender, DemoFeatureEventArgs e)
        {
            m_ControlEventsSuspended = true;
            try
            {
                Others = m_MCPFeature.ConfigData.Gaps;

                // Without service tables a disconnect is requested. SweepStateGet_Handler carries
                // it out on its next poll.
                if (m_MCPFeature.ConfigData.SrvList.Count < 1)
                {
                    tmrPollingTimer.Enabled = false;
                    this.PendingDisconnect = true;
                    MessageBox.Show(this, "Device has no service tables!", "Communication", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    lblServiceTable.Text = string.Empty;
                    tscbServiceTables.Items.Clear();
                    foreach (string s in m_MCPFeature.ConfigData.SrvList)
                    {
                        tscbServiceTables.Items.Add(s);
                        if (s.Equals(m_MCPFeature.ConfigData.SrvSelected))
                        {
                            tscbServiceTables.SelectedItem = s;
                            lblServiceTable.Text = s;
                        }
                    }

                    tscbRBW.Items.Clear();
                    foreach (RBWListGetCommand.RBW rbw in m_MCPFeature.ConfigData.RbwList)
                    {
                        tscbRBW.Items.Add(rbw);
                    }
                    // Pseudo entries are inserted at the front: "Individual" only when Gaps is
                    // off, then "Automatic", so Automatic ends at index 0 and Individual at index
                    // 1. tscbRBW_SelectedIndexChanged recognises both by DisplayString.
                    RBWListGetCommand.RBW tempRbw = null;
                    if (!m_MCPFeature.ConfigData.Gaps)
                    {
                        tempRbw = new RBWListGetCommand.RBW();
                        tempRbw.DisplayString = "Individual";
                        tscbRBW.Items.Insert(0, tempRbw);
                    }

                    tempRbw = new RBWListGetCommand.RBW();
                    tempRbw.DisplayString = "Automatic";
                    tscbRBW.Items.Insert(0, tempRbw);

                    // MANUAL selects the configured RBW object itself, so SelectedItem only takes
                    // effect if that object is one of the RbwList items. The other modes select a
                    // pseudo entry by index.
                    if (m_MCPFeature.ConfigData.RbwMode == MCPRBWModes.MANUAL)
                    {
                        dspProperties01.Value02Text = m_MCPFeature.ConfigData.Rbw.DisplayString;
                        tscbRBW.SelectedItem = m_MCPFeature.ConfigData.Rbw;
                    }
                    else if (m_MCPFeature.ConfigData.RbwMode == MCPRBWModes.INDIVIDUAL)
                    {
                        dspProperties01.Value02Text = string.Empty;
                        tscbRBW.SelectedIndex = 1;
                    }
                    else if (m_MCPFeature.ConfigData.RbwMode == MCPRBWModes.AUTO)
                    {
                        dspProperties01.Value02Text = m_MCPFeature.ConfigData.Rbw.DisplayString;
                        tscbRBW.SelectedIndex = 0;
                    }
                    dspProperties01.Value03Text = m_MCPFeature.ConfigData.RbwMode.ToString();
            
                    dspProperties01.Value01Text = m_MCPFeature.ConfigData.Rl.DisplayString;
                    tscbReferenceLevel.Items.Clear();
                    foreach (ReferenceLevelListGetCommand.RL rl in m_MCPFeature.ConfigData.RlList)
                    {
                        tscbReferenceLevel.Items.Add(rl);
                    }
                    tscbReferenceLevel.SelectedItem = m_MCPFeature.ConfigData.Rl;

                    // The averaging buttons and their separator are shown only when the feature
                    // reports averaging. The method list comes from the enum names, and the entry
                    // equal to the current method is selected.
                    if (m_MCPFeature.AvgAvailable)
                    {
                        tsddbAvgMethod.Visible = true;
                        tsddbAvg.Visible = true;
                        toolStripSeparator5.Visible = true;
                        string[] names = Enum.GetNames(typeof(MCPAvgMethod));
                        tscbAvgMethod.Items.Clear();
                        for (int i = 0; i < names.Length; i++)
                        {
                            tscbAvgMethod.Items.Add(names[i]);
                            if (names[i] == m_MCPFeature.ConfigData.AvgMethod.ToString())
                                tscbAvgMethod.SelectedIndex = i;
                        }

                        // The value to match depends on the method: TIME uses AvgTimeValue,
                        // otherwise AvgNumberValue. The list item whose Value equals it exactly is
                        // selected and shown; if none matches, the display stays empty.
                        double avgValue = 0;
                        if (m_MCPFeature.ConfigData.AvgMethod == MCPAvgMethod.TIME)
                            avgValue = m_MCPFeature.ConfigData.AvgTimeValue;
                        else
                            avgValue = m_MCPFeature.ConfigData.AvgNumberValue;

                        dspProperties02.Value03Text = string.Empty;
                        tscbAvgValue.Items.Clear();
                        foreach (MCPAvgListGetCommand.MCPAvgItem item in m_MCPFeature.ConfigData.AvgList)
                        {
                            tscbAvgValue.Items.Add(item);
                            if (item.Value == avgValue)
                            {
                                tscbAvgValue.SelectedItem = item;
                                dspProperties02.Value03Text = item.DisplayString;
                            }
                        }
                    }
                    else
                    {
                        tsddbAvgMethod.Visible = false;
                        tsddbAvg.Visible = false;
                        toolStripSeparator5.Visible = false;
                    }
                }
            }
            catch (Exception)
            {
                m_CommManager.Close();
                MessageBox.Show(this, "Can't handle current parameters!", "Parameters", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                m_ControlEventsSuspended = false;
            }
        }

        #endregion
 
        #region Getting Data

        /// <summary>
        /// Disabling the timer first keeps a single sweep-state request outstanding. The timer is
        /// restarted by WaitForPolling, or by the handlers sending the next request directly.
        /// </summary>
        private void tmrPollingTimer_Tick(object sender, EventArgs e)
        {
            tmrPollingTimer.Enabled = false;
            SweepStateGetCommand cmd = new SweepStateGetCommand();
            cmd.ResponseHandler = this.SweepStateGet_Handler;
            SendCmd(cmd);
        }

        /// <summary>
        /// The interval is updated before each restart so that a delay lowered by
        /// CheckSetSweepTimeMin takes effect. If the assignment throws, the previous interval
        /// stays.
        /// </summary>
        private void WaitForPolling()
        {
            try
            {
                tmrPollingTimer.Interval = m_PollingDelayTime;
            }
            catch (Exception)
            {
            }
            tmrPollingTimer.Start();
        }

        /// <summary>
        /// The poll delay is a quarter of the shortest sweep time, clamped to the default limits.
        /// Example: a sweep time of 200 gives 50, while 40 gives 10, which is raised to 15. Only a
        /// smaller positive value changes anything, so the delay can only shrink until a reset
        /// restores the maximum.
        /// </summary>
        private void CheckSetSweepTimeMin(uint SweepTime)
        {
            try
            {
                int st = Convert.ToInt32(SweepTime);
                if (st < m_SweepTimeMin && st > 0)
                {
                    m_SweepTimeMin = st;
                    m_PollingDelayTime = Convert.ToInt32(m_SweepTimeMin * 0.25);
                    if (m_PollingDelayTime < m_PollingDefaultMinDelayTime)
                        m_PollingDelayTime = m_PollingDefaultMinDelayTime;
                    else
                        if (m_PollingDelayTime > m_PollingDefaultMaxDelayTime)
                            m_PollingDelayTime = m_PollingDefaultMaxDelayTime;
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Pending shell actions come before data handling, in the order closing, disconnect,
        /// shutdown, queued command. None of these re-arms the timer, so polling stops there. Then
        /// the sweep counter decides: zero triggers a configuration re-read (once) or waiting, a
        /// drop triggers a re-read, a rise fetches data, and no change waits.
        /// </summary>
        private void SweepStateGet_Handler(SweepStateGetCommand Command)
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
                    m_CommManager.Disconnect(this.SendRemoteOff);
                }
                else if (m_PendingShutdown)
                {
                    m_PendingShutdown = false;
                    m_Shell.SendSetShutdownCommand();
                }
                else if (m_PendingSendCommand != null)
                {
                    // Blocks the calling thread in 60 ms steps until the communication manager is
                    // idle, then sends the queued command and clears it.
                    while (m_CommManager.IsBusy)
                    {
                        System.Threading.Thread.Sleep(60);
                    }
                    m_CommManager.SendCommand(m_PendingSendCommand);
                    m_PendingSendCommand = null;
                }
                else if (m_NewSweepCounter <= 0)
                {
                    // m_NewSweepCounter is unsigned, so this branch handles a counter of exactly
                    // zero. The configuration is re-read only on the first zero after a non-zero
                    // counter; later zeros just wait.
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
                    m_LastSweepCounter = m_NewSweepCounter;
                    GetNewData();
                }
                else  
                {
                    WaitForPolling();
                }
            }
        }

        /// <summary>
        /// The current SynCount travels with the request, so the response can show whether
        /// parameters changed while it was pending.
        /// </summary>
        protected void GetNewData()
        {
            tmrPollingTimer.Enabled = false;
            m_LastSweepCounter = m_NewSweepCounter;
            MCPGetCommand mcpGetCommand = new MCPGetCommand();
            mcpGetCommand.ResultTraceType = m_MCPFeature.ConfigData.ResultType;
            mcpGetCommand.ResponseHandler = this.MCPGet_Handler;
            mcpGetCommand.SynCount = SynCount;
            SendCmd(mcpGetCommand);
        }

        /// <summary>
        /// A command-category error is treated as the device using the condensed table, and the
        /// connection is closed. Valid replies with at least one trace update the views and
        /// displays, then send the next sweep-state request directly, so polling runs back to back
        /// while data keeps arriving. Anything else waits for the timer.
        /// </summary>
        private void MCPGet_Handler(MCPGetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.Command)
            {
                m_CommManager.Close();
                MessageBox.Show(this, "Please switch from 'Table Condensed' to 'Table Detailed'!", "Communication", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (ValidateCommand(Command) && Command.NoOfUsedTraces > 0)
            {
                m_ControlEventsSuspended = true;

                m_LastSweepCounter = Command.SweepCounter;

                CheckSetSweepTimeMin(Command.SweepTime);
                for (int i = 0; i < Command.NoOfUsedTraces; i++)
                {
                    MCPGetCommand.TraceItem ti = Command[i];
                    // An "STD" trace closes the connection and shows a message, but the handler
                    // still completes the update and sends the next sweep-state request.
                    if (ti != null && ti.Name.Equals("STD"))
                    {
                        m_CommManager.Close();
                        MessageBox.Show(this, "This demo software does not support the result type: 'STD'!", "Result type not supported!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }

                // Graphical Update
                if (m_IsChartOn)
                {
                    // Only the selected tab's view receives data. The graph also gets the
                    // reference level, which is 0 when none is configured.
                    if (tabControl.SelectedTab == tbpMain)
                    {
                        double referenceLevel = 0;
                        if (m_MCPFeature.ConfigData.Rl != null)
                            referenceLevel = m_MCPFeature.ConfigData.Rl.Value;
                        grvBargraph.OnNewValues(Command, this.BaseUnit, ParametersChanged, referenceLevel);
                    }
                    else if (tabControl.SelectedTab == tbpTable)
                    {
                        tbvTable.OnNewValues(Command, this.BaseUnit, ParametersChanged);
                    }

                    if (Command.Overdriven)
                    {
                        this.SetStatusLabel(true, "OVERDRIVEN");
                    }
                    else
                    {
                        this.SetStatusLabel(false, "");
                    }
                }

                dspProperties03.Value02Text = Command.SweepCounter.ToString();
                // The value count of the first trace is shown as the number of services.
                dspProperties03.Value03Text = Command[0].NoOfValues.ToString();

                // Sweep Time und Update Rate:
                this.SweepTime = Command.SweepTime;
                try
                {
                    m_swUpdateRate.Stop();
                    if (m_swUpdateRate.ElapsedMilliseconds > 0)
                    {
                        if (m_FirstUpdateRateValue)
                            m_FirstUpdateRateValue = false;
                        else
                        {
                            // Example: 250 ms between two responses adds 1000 / 250 = 4 frames per
                            // second to the average.
                            m_UpdateRateAvg.AddValue(1000 / Convert.ToDouble(m_swUpdateRate.ElapsedMilliseconds));
                            this.UpdateRate = m_UpdateRateAvg.Avg;
                        }
                    }
                    m_swUpdateRate.Reset();
                    m_swUpdateRate.Start();
                }
                catch (Exception)
                {
                }
                // Called after the views have received ParametersChanged, so the flag is cleared
                // only once a consistent data set has been shown.
                this.GUISynchronized(Command.SynCount);
                m_ControlEventsSuspended = false;

                {
                    SweepStateGetCommand cmd = new SweepStateGetCommand();
                    cmd.ResponseHandler = SweepStateGet_Handler;
                    SendCmd(cmd);
                }
            }
            else
            {
                WaitForPolling();
            }
        }

        #endregion

        #region ToolStrip

        /// <summary>
        /// Opening a toolbar drop-down immediately drops its combo box, and closing the combo hides
        /// the drop-down again, so one click shows the list. The same pairing is repeated for the
        /// other lists.
        /// </summary>
        private void tsddbServiceTables_DropDownOpened(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbServiceTables.DroppedDown = true;
        }

        private void tscbServiceTables_DropDownClosed(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            this.tsddbServiceTables.HideDropDown();
        }

        private void tscbServiceTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended || tscbServiceTables.SelectedItem == null) return;

            // Sends only the table name; the configuration-completed event refreshes the list and
            // the label.
            m_MCPFeature.SetServiceTable(tscbServiceTables.SelectedItem.ToString());
        }

        private void tsddbRBW_DropDownOpened(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbRBW.DroppedDown = true;
        }

        private void tscbRBW_DropDownClosed(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            this.tsddbRBW.HideDropDown();
        }

        /// <summary>
        /// The two pseudo entries switch the RBW mode; any other entry sets that bandwidth, which
        /// implies manual mode as shown in m_MCPFeature_ReadConfigurationCompleted.
        /// </summary>
        private void tscbRBW_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            RBWListGetCommand.RBW rbw = tscbRBW.SelectedItem as RBWListGetCommand.RBW;
            if (rbw != null)
            {
                if (rbw.DisplayString == "Automatic")
                {
                    m_MCPFeature.SetRbwMode(MCPRBWModes.AUTO);
                }
                else if (rbw.DisplayString == "Individual")
                {
                    m_MCPFeature.SetRbwMode(MCPRBWModes.INDIVIDUAL);
                }
                else
                {
                    m_MCPFeature.SetRbw(rbw);
                }
            }
        }

        private void tsddbReferenceLevel_DropDownOpened(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbReferenceLevel.DroppedDown = true;
        }

        private void tscbReferenceLevel_DropDownClosed(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            this.tsddbReferenceLevel.HideDropDown();
        }

        private void tscbReferenceLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            ReferenceLevelListGetCommand.RL rl = tscbReferenceLevel.SelectedItem as ReferenceLevelListGetCommand.RL;
            if (rl != null)
            {
                m_MCPFeature.SetRl(rl);
            }
        }

        private void tsddbResultType_DropDownOpened(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbResultType.DroppedDown = true;
        }

        private void tscbResultType_DropDownClosed(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            this.tsddbResultType.HideDropDown();
        }

        /// <summary>
        /// The cast assumes the combo holds MCPTraceType values, as filled in the constructor. A
        /// failed cast (for example with no selection) is swallowed, and the result type stays
        /// unchanged.
        /// </summary>
        private void tscbResultType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            try
            {
                MCPTraceType t = (MCPTraceType)tscbResultType.SelectedItem;
                this.ResultType = t;
            }
            catch (Exception)
            {
            }
        }

        private void tsddbAvgMethod_DropDownOpened(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbAvgMethod.DroppedDown = true;
        }

        private void tscbAvgMethod_DropDownClosed(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            this.tsddbAvgMethod.HideDropDown();
        }

        /// <summary>
        /// Entries are enum names, so Enum.Parse turns the selection back into the method. Errors,
        /// such as an empty selection, are ignored.
        /// </summary>
        private void tscbAvgMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            try
            {
                MCPAvgMethod am = (MCPAvgMethod)Enum.Parse(typeof(MCPAvgMethod), tscbAvgMethod.SelectedItem.ToString());
                m_MCPFeature.SetAvgMethod(am);
            }
            catch (Exception)
            {
            }
        }

        private void tsddbAvg_DropDownOpened(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbAvgValue.DroppedDown = true;
        }

        private void tscbAvgValue_DropDownClosed(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            this.tsddbAvg.HideDropDown();
        }

        private void tscbAvgValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            MCPAvgListGetCommand.MCPAvgItem item = tscbAvgValue.SelectedItem as MCPAvgListGetCommand.MCPAvgItem;
            if (item != null)
            {
                m_MCPFeature.SetAvgValue(item);
            }
        }

        /// <summary>
        /// Both reset items skip the m_ControlEventsSuspended check, so they act even while
        /// controls are being filled.
        /// </summary>
        private void tsmiResetMinMax_Click(object sender, EventArgs e)
        {
            m_MCPFeature.ResetMinMax();
        }

        private void tsmiResetAll_Click(object sender, EventArgs e)
        {
            m_MCPFeature.ResetAll();
        }

        private void tsbOthers_Click(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            // Requests the opposite of the current Gaps state. The displayed state changes only
            // when the configuration is read back.
            m_MCPFeature.SetGaps(!Others);
        }

        /// <summary>
        /// The button text and image show what the next click does. Resuming clears both views so
        /// that stale data is not mixed with new data.
        /// </summary>
        private void tsbGraphicalUpdate_Click(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            m_IsChartOn = !m_IsChartOn;

            if (m_IsChartOn)
            {
                tsbGraphicalUpdate.Text = "Chart Off";
                tsbGraphicalUpdate.Image = imlToggleButtons.Images["ChartOff"];
                grvBargraph.InfoLabelText = "";
                grvBargraph.ResetDisplayControls();
                tbvTable.InfoLabelText = "";
                tbvTable.ResetDisplayControls();
            }
            else
            {
                tsbGraphicalUpdate.Text = "Chart On";
                tsbGraphicalUpdate.Image = imlToggleButtons.Images["ChartOn"];
                grvBargraph.InfoLabelText = "[Chart update paused]";
                tbvTable.InfoLabelText = "[Chart update paused]";
                
            }
        }

        private void tsbSaveCurrentData_Click(object sender, EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            SaveCurrentData();
        }

        #endregion

        #region CSV-Export

        /// <summary>
        /// The chart flag is switched off for the duration of the export and restored from the
        /// saved value afterwards.
        /// </summary>
        private bool SaveCurrentData()
        {
            bool successfullySaved = false;
            Exception ex = null;
            bool chartOnBeforeSaving = m_IsChartOn;
            m_IsChartOn = false;
            int counter = 0;
            string timeStamp = Base.TimeStamp();
            string header = string.Empty;
            StringBuilder sb_header = new StringBuilder();
            MCPGetCommand mcpCommand = null;
            DataTable tableData = null;
            TabPage tpCurrent = tabControl.SelectedTab;

            // When there is no command, no trace or no values, a message is shown and nothing is
            // written.
            if (mcpCommand == null || mcpCommand.NoOfUsedTraces == 0 || mcpCommand[0].NoOfValues == 0)
            {
                MessageBox.Show(this, "No data to save!", "No data!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                #region Create Header
                try
                {
                    if (m_MCPFeature.AvgAvailable)
                    {
                        sb_header.AppendLine("AvgMethod;" + m_MCPFeature.ConfigData.AvgMethod.ToString());
                        counter++;
                        sb_header.AppendLine("NumberAvgValue;" + m_MCPFeature.ConfigData.AvgNumberValue.ToString());
                        counter++;
                        sb_header.AppendLine("TimeAvgValue[s];" + m_MCPFeature.ConfigData.AvgTimeValue.ToString());
                        counter++;
                    }
                    else
                    {
                        sb_header.AppendLine();
                        sb_header.AppendLine();
                        sb_header.AppendLine();
                        counter += 3;
                    }
                    sb_header.AppendLine();
                    counter++;
                }
                catch (Exception)
                {
                    for (int i = counter; i < 12; i++)
                    {
                        sb_header.AppendLine();
                    }
                }

                header = sb_header.ToString();
                #endregion
                #region Create Table and File

                try
                {
                    tableData = new DataTable("Jalvanor_MCP_" + timeStamp);

                    tableData.Columns.Add("f", typeof(double));
                    for (int i = 0; i < mcpCommand.NoOfUsedTraces; i++)
                    {
                        tableData.Columns.Add(mcpCommand[i].TraceType.ToString(), typeof(double));
                    }

                    header += Base.DataTableToString(tableData, ";");

                    Base.StringToFile(header, "Save data to file", "MCPData_" + timeStamp, "CSV-files (*.csv)|*.csv", ref ex);
                }
                catch (Exception exc)
                {
                    ex = exc;
                }
                #endregion
            }
            // Success means no exception was recorded, whether by StringToFile through ex or by
            // the catch block.
            if (ex == null) successfullySaved = true;
            m_IsChartOn = chartOnBeforeSaving;
            return successfullySaved;
        }

        #endregion

        #endregion

        private void tsMenu_MouseEnter(object sender, EventArgs e)
        {
            tsMenu.Focus();
        }

        /// <summary>
        /// Switching tabs counts as a parameter change, so the newly shown view receives
        /// ParametersChanged with its first data set.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnParameterChanged();
        }
    }
}
