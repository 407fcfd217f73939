/*
 * Hosts a Windows Forms control that switches a measuring device into "SCOPE" mode, keeps the
 * toolbar and property panels in step with the device's settings, and draws each trace the device
 * delivers. After connecting, a chain of command handlers checks and sets the mode, then the unit,
 * then reads the configuration. Once reading is done, a loop runs in which each data or state
 * reply sends the next request or re-arms the polling timer. Settings the user picks are handed to
 * the scope and trigger features. The chart, the gap indicators and the frame meter are fed from
 * the replies.
 */
using Jalvanor.Demos_Utils.Framework;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.Features;
using Jalvanor.Demos_Utils.Framework.Features.Lnb;
using Jalvanor.Demos_Utils.Framework.Features.Preamp;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Jalvanor.Demos.Scope
{
    public partial class MainControl : ShellControlTabLayout
    {
        /// <summary>
        /// Combo box entry that pairs a scope result type with the text the user sees; the same
        /// result type gets different labels depending on the connected device type.
        /// </summary>
        public class TraceDisplayItem
        {
            /// <summary>
            /// Matched against the feature's configured result type to pick the selected entry
            /// after a configuration read.
            /// </summary>
            public ScopeResultTypes ResultType;

            /// <summary>
            /// Shown as-is by the combo box through ToString; keeps "ACT" only when the
            /// parameterless constructor is used.
            /// </summary>
            public string DisplayValue = "ACT";

            public TraceDisplayItem()
            { }

            /// <summary>
            /// Uses the enum name as the label, so ACTUAL shows as "ACTUAL".
            /// </summary>
            public TraceDisplayItem(ScopeResultTypes ResultType)
            {
                this.ResultType = ResultType;
                this.DisplayValue = ResultType.ToString();
            }

            public TraceDisplayItem(ScopeResultTypes ResultType, string DisplayValue)
            {
                this.ResultType = ResultType;
                this.DisplayValue = DisplayValue;
            }

            /// <summary>
            /// Combo boxes call ToString for their display text, so returning DisplayValue makes
            /// the list show the friendly label.
            /// </summary>
            public override string ToString()
            {
                return this.DisplayValue;
            }
        }

        /// <summary>
        /// Starts true so the first trace drawn is treated as coming after a parameter change;
        /// volatile because it is read and written around command replies.
        /// </summary>
        private volatile bool m_ParametersChanged = true;
        /// <summary>
        /// Incremented on each parameter change and copied into each data request, so a reply can
        /// be checked against the changes made since it was sent.
        /// </summary>
        private int m_SynCount;
        /// <summary>
        /// Starts true so the constructor's first IsMenuEnabled = false differs from it and really
        /// disables the toolbar items.
        /// </summary>
        private bool m_IsMenuEnabled = true;
        private bool m_IsBinary;
        /// <summary>
        /// Cleared on each connect, so the binary format command is sent again before the first
        /// binary data request of that session.
        /// </summary>
        private bool m_BinaryFormatSet;
        private TriState m_BinaryLabel;
        /// <summary>
        /// Response format of the last data reply; when it changes, gap monitoring restarts instead
        /// of comparing counters across formats.
        /// </summary>
        private bool m_LastIsBinary;
        /// <summary>
        /// Reported to the shell through SendRemoteOff; set false in OnConnected for the NRA device
        /// type.
        /// </summary>
        private bool m_SendRemoteOff = true;
        /// <summary>
        /// Starts true, matching the designer's "Arm" caption on the arm/break button.
        /// </summary>
        private bool m_IsWaitArming = true;
        /// <summary>
        /// Latches once a gap has been seen, so a return to gapless shows yellow instead of green
        /// until ResetGapMonitoring clears it.
        /// </summary>
        private bool m_GaplessMeasurementSet = false;
        private bool m_LastIsGaplessMeasurement = true;
        private bool m_GaplessCommunicationSet = false;
        private bool m_LastIsGaplessCommunication = true;
        /// <summary>
        /// Run and value counters from the last state reply; the polling handler compares new
        /// replies with them to decide whether new data exists.
        /// </summary>
        private long m_LastCompleteRuns = 0;
        private long m_LastCurrentNewValues = 0;
        /// <summary>
        /// Cleared while the trigger is neither idle nor waiting for arming; while cleared,
        /// GaplessCommunication ignores updates and the indicator stays gray.
        /// </summary>
        private bool m_GaplessCommunicationIndicatorEnabled = true;

        /// <summary>
        /// Counters from the last data reply, kept apart from the state-reply pair above and used
        /// only to compute the communication gap.
        /// </summary>
        private long m_ScopeGetLastCompleteRuns = 0;
        private long m_ScopeGetLastCurrentNewValues = 0;
        /// <summary>
        /// Latest data reply shown on the chart; feeds the CSV and WAV exports and Y-axis
        /// autoscaling, and stays null until the first charted reply.
        /// </summary>
        private Jalvanor.Demos_Utils.Framework.Communication.Commands.ScopeBaseGetCommand m_LastDataCommand = null;


        /// <summary>
        /// Mode name requested from the device and compared, upper-cased, with the mode the device
        /// reports.
        /// </summary>
        public const string Mode = "SCOPE";
        /// <summary>
        /// Unit that the device must report before configuration is read; CheckSetUnit sets it to
        /// "dBm" or "V" from the result type.
        /// </summary>
        protected string BaseUnit = "dBm";

        /// <summary>
        /// Builds the designer layout, then, outside design mode, fills the trigger combos,
        /// registers the four features, hooks events and sets the toggle-button captions.
        /// </summary>
        public MainControl()
        {
            this.InitializeComponent();
            // The toolbar stays disabled until OnConnected enables it.
            this.IsMenuEnabled = false;

            if (!this.DesignMode)
            {
                this.ResetDisplayControls();

                // A space as thousands separator; the same format info goes to the graph so axis
                // labels match.
                NFI.NumberGroupSeparator = " ";
                this.grvLinegraph.NFI = NFI;

                tscbTriggerMode.Items.Clear();
                foreach (ScopeTriggerMode mode in Enum.GetValues(typeof(ScopeTriggerMode)))
                {
                    // NO and TIME are skipped, so the trigger mode list offers every other
                    // ScopeTriggerMode value.
                    switch (mode)
                    {
                        case ScopeTriggerMode.NO:
                        case ScopeTriggerMode.TIME:
                            break;
                        default:
                            tscbTriggerMode.Items.Add(mode);
                            break;
                    }
                }

                tscbSlope.Items.Clear();
                foreach (ScopeSlopeMode mode in Enum.GetValues(typeof(ScopeSlopeMode)))
                {
                    tscbSlope.Items.Add(mode);
                }

                // Features are registered before their ReadConfigurationCompleted events are
                // hooked below.
                this.RegisterFeature(this.m_ScopeFeature);
                this.RegisterFeature(this.m_ScopeTriggerFeature);
                this.RegisterFeature(this.m_LnbFeature);
                this.RegisterFeature(this.m_PreampFeature);

                this.m_ScopeFeature.ReadConfigurationCompleted += new DemoFeatureEventHandler(this.m_ScopeFeature_ReadConfigurationCompleted);
                this.m_ScopeTriggerFeature.ReadConfigurationCompleted += new DemoFeatureEventHandler(this.m_ScopeTriggerFeature_ReadConfigurationCompleted);

                this.tsbGraphicalUpdate.Text = "Chart Off";
                this.tsbGraphicalUpdate.Image = this.imlToggleButtons.Images["ChartOff"];
                grvLinegraph.InfoLabelText = string.Empty;

                this.tsbBinOnOff.Text = "Binary";
                this.tsbBinOnOff.Image = this.imlToggleButtons.Images["Binary"];

                // A short default interval; UpdateApplConfiguration replaces it with the
                // configured PollingMinDelayTime.
                this.tmrPollingTimer.Interval = 30;
                this.tmrPollingTimer.Tick += new EventHandler(this.tmrPollingTimer_Tick);

                grvLinegraph.NFI = NFI;
                // Double-clicking the Y axis fits the scale to the last data reply through
                // AutoScaleYAxis.
                grvLinegraph.YAxisDoubleClick += new EventHandler(grvLinegraph_YAxisAutoscale);
            }

            // Starts in binary transfer mode, so the toggle button offers "ASCII" as the other
            // choice.
            this.IsBinary = true;

            this.IsMenuEnabled = false;
        }


        #region Shell connections
        public override bool AllowFullscreen
        {
            // Returns false while no application configuration is present.
            get { return this.m_ApplConfigurationData != null ? this.m_ApplConfigurationData.AllowFullscreen : false; }
        }

        public override Type ApplConfigurationDataType
        {
            get { return typeof(ApplConfiguration); }
        }

        public override object ApplConfigurationData
        {
            // Copies the graph's current Y scale limits into the configuration before returning
            // it, so scale changes made by autoscaling are kept with the configuration.
            get
            {
                // Autoscale
                this.m_ApplConfigurationData.YScaleMin = grvLinegraph.YScaleMin;
                this.m_ApplConfigurationData.YScaleMax = grvLinegraph.YScaleMax;
                this.m_ApplConfigurationData.YScaleMaxIQ = grvLinegraph.YScaleMaxIQ;
                return this.m_ApplConfigurationData;
            }
            set
            {
                // A null value or one of another type is replaced by a freshly initialized
                // ApplConfiguration, so the field never stays null after a set.
                ApplConfiguration applConfiguration = value as ApplConfiguration;
                if (applConfiguration != null)
                {
                    this.m_ApplConfigurationData = applConfiguration;
                }
                else
                {
                    this.m_ApplConfigurationData = new ApplConfiguration();
                    this.m_ApplConfigurationData.Initialize();
                }

                this.UpdateApplConfiguration();
            }
        }

        /// <summary>
        /// Applies the configuration to the frame meter, the polling interval, the update-rate
        /// average and the graph's Y scales; control events are suspended meanwhile.
        /// </summary>
        private void UpdateApplConfiguration()
        {
            if (this.m_ApplConfigurationData == null)
            {
                return;
            }

            this.m_ControlEventsSuspended = true;

            // Resetting the meter with MaxUpdateRate sets its range before new rates arrive.
            this.fmrFramesPerSecond.Reset(this.m_ApplConfigurationData.MaxUpdateRate);
            this.tmrPollingTimer.Interval = this.m_ApplConfigurationData.PollingMinDelayTime;
            // Clearing before SetSteps drops averages built with the old step count.
            this.m_UpdateRateAvg.Clear();
            this.m_UpdateRateAvg.SetSteps(this.m_ApplConfigurationData.UpdateRateAvgSteps);

            // Autoscale
            grvLinegraph.YScaleMin = this.m_ApplConfigurationData.YScaleMin;
            grvLinegraph.YScaleMaxIQ = this.m_ApplConfigurationData.YScaleMaxIQ;
            grvLinegraph.YScaleMax = this.m_ApplConfigurationData.YScaleMax;

            this.m_ControlEventsSuspended = false;
        }

        private ApplConfiguration m_ApplConfigurationData = new ApplConfiguration();
        private UserConfiguration m_UserConfigurationData = new UserConfiguration();

        private void UpdateUserConfiguration()
        {
        }

        public override bool SendRemoteOff
        {
            get { return this.m_SendRemoteOff; }
        }

        /// <summary>
        /// Enables or disables every top-level toolbar item except the binary/ASCII toggle, whose
        /// state is set by connect and by the binary fallback paths.
        /// </summary>
        public bool IsMenuEnabled
        {
            get { return this.m_IsMenuEnabled; }
            set
            {
                // Only a real change walks the items, so repeated sets cost nothing.
                if (this.m_IsMenuEnabled != value)
                {
                    this.m_IsMenuEnabled = value;
                    if (this.tsMenu != null)
                    {
                        foreach (ToolStripItem aItem in this.tsMenu.Items)
                        {
                            if (!aItem.Name.Equals("tsbBinOnOff"))
                            {
                                aItem.Enabled = value;
                            }
                        }
                    }
                }
            }
        }

        private bool IQ2WavEnabled
        {
            get { return this.tsmiIQ2Wav.Enabled; }
            set { if (value != this.tsmiIQ2Wav.Enabled) this.tsmiIQ2Wav.Enabled = value; }
        }

        /// <summary>
        /// Mirrors whether the trigger waits for arming and switches the arm/break button between
        /// "Arm" and "Break" caption and image.
        /// </summary>
        private bool IsWaitArming
        {
            get { return this.m_IsWaitArming; }
            set
            {
                if (value == this.m_IsWaitArming) return;
                this.m_IsWaitArming = value;

                if (this.m_IsWaitArming)
                {
                    this.tsbArmBreak.Image = this.imlToggleButtons.Images["Arm"];
                    this.tsbArmBreak.Text = "Arm";
                }
                else
                {
                    this.tsbArmBreak.Image = this.imlToggleButtons.Images["Break"];
                    this.tsbArmBreak.Text = "Break";
                }
            }
        }

        /// <summary>
        /// Drives the gapless measurement lamp: red while not gapless, yellow when gapless again
        /// after a gap, green when no gap has occurred since the last reset.
        /// </summary>
        public bool GaplessMeasurement
        {
            get { return this.m_LastIsGaplessMeasurement; }
            set
            {
                // Only changes recolor the lamp; the first false latches m_GaplessMeasurementSet.
                if (value == this.m_LastIsGaplessMeasurement) return;
                this.m_LastIsGaplessMeasurement = value;
                if (!value)
                {
                    this.m_GaplessMeasurementSet = true;
                    this.pnlGaplessMeasurement.BackColor = Color.Red;
                }
                else
                {
                    if (this.m_GaplessMeasurementSet)
                    {
                        this.pnlGaplessMeasurement.BackColor = Color.Yellow;
                    }
                    else
                    {
                        this.pnlGaplessMeasurement.BackColor = Color.Green;
                    }
                }
            }
        }

        /// <summary>
        /// Turning the indicator off grays its lamp; turning it on paints it green.
        /// </summary>
        public bool GaplessCommunicationIndicatorEnabled
        {
            get { return this.m_GaplessCommunicationIndicatorEnabled; }
            set
            {
                if (value == this.m_GaplessCommunicationIndicatorEnabled) return;

                this.m_GaplessCommunicationIndicatorEnabled = value;

                if (!value)
                {
                    this.pnlGaplessCommunication.BackColor = Color.Gainsboro;
                }
                else
                {
                    this.pnlGaplessCommunication.BackColor = Color.Green;
                }
            }
        }

        /// <summary>
        /// Same red/yellow/green scheme as GaplessMeasurement, for the communication lamp.
        /// </summary>
        public bool GaplessCommunication
        {
            get { return this.m_LastIsGaplessCommunication; }
            set
            {
                // Ignored while the indicator is disabled, so m_LastIsGaplessCommunication keeps
                // its value until the indicator is enabled again.
                if ((value == this.m_LastIsGaplessCommunication) || !this.m_GaplessCommunicationIndicatorEnabled) return;
                this.m_LastIsGaplessCommunication = value;
                if (!value)
                {
                    this.m_GaplessCommunicationSet = true;
                    this.pnlGaplessCommunication.BackColor = Color.Red;
                }
                else
                {
                    if (this.m_GaplessCommunicationSet)
                    {
                        this.pnlGaplessCommunication.BackColor = Color.Yellow;
                    }
                    else
                    {
                        this.pnlGaplessCommunication.BackColor = Color.Green;
                    }
                }
            }
        }

        private int SynCount
        {
            get { return this.m_SynCount; }
        }

        private bool ParametersChanged
        {
            get { return this.m_ParametersChanged; }
        }

        #endregion

        #region Members
        /// <summary>
        /// Measures the time between consecutive data replies to derive the frame rate.
        /// </summary>
        private System.Diagnostics.Stopwatch m_swUpdateRate = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Moving average over update rates; its step count is replaced from the configuration.
        /// </summary>
        private LazyMovingAvg m_UpdateRateAvg = new LazyMovingAvg(3);
        /// <summary>
        /// The first measured interval after a reset is discarded, because it may include time
        /// before data began to flow.
        /// </summary>
        private bool m_FirstUpdateRateValue = true;

        private ScopeFeature m_ScopeFeature = new ScopeFeature();
        private ScopeTriggerFeature m_ScopeTriggerFeature = new ScopeTriggerFeature();
        private LnbFeature m_LnbFeature = new LnbFeature();
        private PreampFeature m_PreampFeature = new PreampFeature();
        #endregion

        /// <summary>
        /// Write-only; shows the given frames per second on the meter.
        /// </summary>
        public double UpdateRate
        {
            set
            {
                this.fmrFramesPerSecond.Value = value;
            }
        }
        /// <summary>
        /// Setting it relabels the toggle button with the other format: binary shows "ASCII" and
        /// ASCII shows "Binary".
        /// </summary>
        public bool IsBinary
        {
            get { return this.m_IsBinary; }
            set
            {
                this.m_IsBinary = value;
                if (this.m_IsBinary)
                {
                    this.tsbBinOnOff.Text = "ASCII";
                    this.tsbBinOnOff.Image = this.imlToggleButtons.Images["ASCII"];
                }
                else
                {
                    this.tsbBinOnOff.Text = "Binary";
                    this.tsbBinOnOff.Image = this.imlToggleButtons.Images["Binary"];
                }
            }
        }

        /// <summary>
        /// Shows the format the device really answered with in the property panel: "Binary",
        /// "ASCII", or empty for the third state.
        /// </summary>
        protected TriState BinaryLabel
        {
            get { return this.m_BinaryLabel; }
            set
            {
                if (this.BinaryLabel != value)
                {
                    this.m_BinaryLabel = value;
                    if (this.m_BinaryLabel == true)
                    {
                        this.dspProperties01.Value04Text = "Binary";
                    }
                    else if (this.m_BinaryLabel == false)
                    {
                        this.dspProperties01.Value04Text = "ASCII";
                    }
                    else
                    {
                        this.dspProperties01.Value04Text = string.Empty;
                    }
                }
            }
        }


        #region Methods (private)

        /// <summary>
        /// Clears property texts and the reference level, RBW, trigger level and trigger delay
        /// lists, with control events suspended so clearing selections sends no settings.
        /// </summary>
        private void ResetDisplayControls()
        {
            this.m_ControlEventsSuspended = true;

            this.tscbReferenceLevel.Items.Clear();
            this.tscbRBW.Items.Clear();
            this.tscbTriggerLevel.Items.Clear();
            this.tscbTriggerDelay.Items.Clear();

            this.dspProperties01.Value01Text = string.Empty;
            this.dspProperties01.Value02Text = string.Empty;
            this.dspProperties01.Value03Text = string.Empty;
            this.dspProperties02.Clear(); ;
            this.dspProperties03.Clear();
            this.fmrFramesPerSecond.Value = 0;

            this.m_ControlEventsSuspended = false;
        }

        /// <summary>
        /// Puts both lamps and their latches back to the gapless start state and zeroes the
        /// state-reply counters, so the next state reply with any progress fetches data.
        /// </summary>
        private void ResetGapMonitoring()
        {
            this.pnlGaplessMeasurement.BackColor = Color.Green;
            this.m_GaplessMeasurementSet = false;
            this.m_LastIsGaplessMeasurement = true;
            // A disabled communication lamp stays gray; only its latch and counters are reset.
            if (this.m_GaplessCommunicationIndicatorEnabled)
            {
                this.pnlGaplessCommunication.BackColor = Color.Green;
            }

            this.m_GaplessCommunicationSet = false;
            this.m_LastIsGaplessCommunication = true;
            this.m_LastCompleteRuns = 0;
            this.m_LastCurrentNewValues = 0;
        }

        /// <summary>
        /// Restarts update-rate measuring, so the next interval is skipped again as a first value.
        /// </summary>
        private void ResetUpdateRate()
        {
            this.m_UpdateRateAvg.Clear();
            this.m_swUpdateRate.Reset();
            this.m_FirstUpdateRateValue = true;
            this.fmrFramesPerSecond.Reset(this.m_ApplConfigurationData.MaxUpdateRate);
        }

        /// <summary>
        /// Marks that a parameter changed so pending data replies compare unequal and the next
        /// redraw is told about the change.
        /// </summary>
        private void OnParameterChanged()
        {
            Interlocked.Increment(ref this.m_SynCount);
            this.m_ParametersChanged = true;
        }

        private void ResetParametersChanged()
        {
            this.m_ParametersChanged = false;
        }

        /// <summary>
        /// Clears ParametersChanged only when the reply was requested after the latest change.
        /// Example: a request is sent with SynCount 4, the user changes a setting (count becomes
        /// 5), and the reply carrying 4 leaves the flag set, so the next reply is drawn as changed
        /// too.
        /// </summary>
        private bool GUISynchronized(int SynCount)
        {
            bool retVal = true;
            if (SynCount != this.m_SynCount)
            {
                retVal = false;
            }
            else
            {
                this.m_ParametersChanged = false;
            }

            return retVal;
        }

        #endregion

        #region Overrides

        protected override System.Windows.Forms.ToolStrip Menu
        {
            get { return this.tsMenu; }

        }

        /// <summary>
        /// Enables the UI, resets displays and binary state, configures device-specific items, then
        /// starts the mode/unit check chain that ends in reading the configuration.
        /// </summary>
        protected override void OnConnected()
        {
            this.IsMenuEnabled = true;
            this.grvLinegraph.Enabled = true;
            this.ResetDisplayControls();
            this.tsbBinOnOff.Enabled = true;

            // Forces the binary format command to be sent again on the new connection.
            this.m_BinaryFormatSet = false;

            ResetParametersChanged();

            this.grvLinegraph.DeviceType = this.m_CommManager.Device.ToString();

            // For NRA devices no remote-off is requested on disconnect.
            this.m_SendRemoteOff = (this.m_CommManager.Device != DeviceTypes.NRA);

            // The LNB feature is shown only for products whose name contains "LNB".
            this.m_LnbFeature.IsVisible = this.m_CommManager.ProductName.Contains("LNB");

            this.tscbResultType.Items.Clear();
            if (this.m_CommManager.Device == DeviceTypes.SRM)
            {
                this.dspProperties01.Value03Designator = "Result Type:";
                this.tsddbResultType.Text = "Result Type";

                this.tscbResultType.Items.Add(new TraceDisplayItem(ScopeResultTypes.ACTUAL, "ACTUAL"));
                this.tscbResultType.Items.Add(new TraceDisplayItem(ScopeResultTypes.CONDENSED, "CONDENSED"));
            }
            else
            {
                this.dspProperties01.Value03Designator = "Measurement:";
                this.tsddbResultType.Text = "Measurement";

                this.tscbResultType.Items.Add(new TraceDisplayItem(ScopeResultTypes.ACTUAL, "High Resolution Scope"));
                this.tscbResultType.Items.Add(new TraceDisplayItem(ScopeResultTypes.CONDENSED, "Long-Time Scope"));
                this.tscbResultType.Items.Add(new TraceDisplayItem(ScopeResultTypes.IQ, "I/Q Data"));
                this.tscbResultType.Items.Add(new TraceDisplayItem(ScopeResultTypes.I, "I Data"));
                this.tscbResultType.Items.Add(new TraceDisplayItem(ScopeResultTypes.Q, "Q Data"));
            }

            this.CheckSetMode();

        }

        /// <summary>
        /// First step of the connect chain: ask the device for its current mode.
        /// </summary>
        private void CheckSetMode()
        {
            var cmd = new ModeGetCommand();
            cmd.ResponseHandler += this.ModeGetBase_Handler;
            this.SendCmd(cmd);
        }

        /// <summary>
        /// Continues with the unit check when the device is already in SCOPE mode; otherwise sends
        /// a mode change and verifies it in ModeGetBase_Handler2.
        /// </summary>
        private void ModeGetBase_Handler(ModeGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Mode.ToUpper().Equals(MainControl.Mode))
                {
                    // read the configuration
                    this.CheckSetUnit();
                }
                else
                {
                    var cmd = new ModeSetCommand();
                    cmd.Mode = MainControl.Mode;
                    cmd.ResponseHandler += this.ModeSetBase_Handler;
                    this.SendCmd(cmd);
                }
            }
        }

        /// <summary>
        /// After the mode has been set, reads the mode back instead of assuming the set worked.
        /// </summary>
        private void ModeSetBase_Handler(ModeSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                var cmd = new ModeGetCommand();
                cmd.ResponseHandler += this.ModeGetBase_Handler2;
                this.SendCmd(cmd);
            }
        }

        /// <summary>
        /// Second and last mode check: if the device still is not in SCOPE mode the connection is
        /// closed and the user is told.
        /// </summary>
        private void ModeGetBase_Handler2(ModeGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Mode.ToUpper().Equals(MainControl.Mode))
                {
                    // read the configuration
                    this.CheckSetUnit();
                }
                else
                {
                    this.m_CommManager.Close();
                    MessageBox.Show(this, "Could not switch to 'SCOPE' - mode!", "Communication", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Reads the result type first, because it decides which unit the device must use.
        /// </summary>
        private void CheckSetUnit()
        {
            var cmd = new ScopeResultTypeGetCommand();
            cmd.ResponseHandler += this.ScopeResultTypeGetBase_Handler;
            this.SendCmd(cmd);
        }

        private void ScopeResultTypeGetBase_Handler(ScopeResultTypeGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if ((Command.ResultType == ScopeResultTypes.ACTUAL) || (Command.ResultType == ScopeResultTypes.CONDENSED))
                {
                    this.BaseUnit = "dBm";
                }
                else
                {
                    this.BaseUnit = "V";
                }

                var cmd = new UnitGetCommand();
                cmd.ResponseHandler += this.UnitGetBase_Handler;
                this.SendCmd(cmd);
            }
        }

        /// <summary>
        /// Reads the configuration when the unit already matches BaseUnit; otherwise sets it and
        /// checks again in UnitGetBase_Handler2.
        /// </summary>
        private void UnitGetBase_Handler(UnitGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Unit.Equals(this.BaseUnit))
                {
                    // read the configuration
                    this.GetConfigurationFromDevice();
                }
                else
                {
                    var cmd = new UnitSetCommand();
                    cmd.Unit = this.BaseUnit;
                    cmd.ResponseHandler += this.UnitSetBase_Handler;
                    this.SendCmd(cmd);
                }
            }
        }

        private void UnitSetBase_Handler(UnitSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                var cmd = new UnitGetCommand();
                cmd.ResponseHandler += this.UnitGetBase_Handler2;
                this.SendCmd(cmd);
            }
        }

        /// <summary>
        /// Second unit check: a unit that still differs from BaseUnit closes the connection with a
        /// message.
        /// </summary>
        private void UnitGetBase_Handler2(UnitGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (Command.Unit.Equals(this.BaseUnit))
                {
                    // read the configuration
                    this.GetConfigurationFromDevice();
                }
                else
                {
                    this.m_CommManager.Close();
                    MessageBox.Show(this, "Could not set unit to '" + this.BaseUnit + "'", "Communication", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Stops polling and disables the toolbar items while leaving the strip itself enabled, so
        /// the binary toggle, which IsMenuEnabled skips, keeps its own state.
        /// </summary>
        protected override void OnDisconnected()
        {
            this.tmrPollingTimer.Enabled = false;
            this.IsMenuEnabled = false;
            this.tsMenu.Enabled = true;
            this.grvLinegraph.Enabled = false;
            this.tmrPollingTimer.Enabled = false;
        }

        /// <summary>
        /// Called when a configuration read ends: stops polling, resets rate and gap monitoring,
        /// marks parameters changed, and restarts the polling loop with a state request.
        /// </summary>
        protected override void OnReadingConfigCompleted()
        {
            this.tmrPollingTimer.Enabled = false;

            this.ResetUpdateRate();
            this.ResetGapMonitoring();

            // set the update indicator
            this.OnParameterChanged();

            // get the current state of the device
            // continue after answer
            ScopeStateGetCommand cmd = new ScopeStateGetCommand();
            cmd.ResponseHandler += this.ScopeStateGet_Handler;
            this.SendCmd(cmd);

        }

        /// <summary>
        /// Copies the scope feature's configuration into the property panels and combo boxes with
        /// control events suspended, so setting selections here sends nothing back to the device.
        /// </summary>
        private void m_ScopeFeature_ReadConfigurationCompleted(object sender, DemoFeatureEventArgs e)
        {
            string Value;
            int CBIndex = -1;

            this.m_ControlEventsSuspended = true;

            try
            {
                // Frequency and time fields show empty text when the value cannot be formatted.
                if (Base.TryParseDoubleToHz(this.m_ScopeFeature.ConfigData.Fcent, this.NFI, false, out Value))
                {
                    this.dspProperties01.Value01Text = Value;
                }
                else
                {
                    this.dspProperties01.Value01Text = string.Empty;
                }

                if (Base.TryParseSecondsToTimeString(this.m_ScopeFeature.ConfigData.SweepTime, this.NFI, false, false, out Value))
                {
                    this.dspProperties02.Value04Text = Value;
                }
                else
                {
                    this.dspProperties02.Value04Text = string.Empty;
                }

                if (Base.TryParseSecondsToTimeString(this.m_ScopeFeature.ConfigData.TimeResolution, this.NFI, false, false, out Value))
                {
                    this.dspProperties02.Value01Text = Value;
                }
                else
                {
                    this.dspProperties02.Value01Text = string.Empty;
                }

                // Result Type
                this.dspProperties01.Value03Text = string.Empty;
                CBIndex = -1;
                // Finds the list entry whose result type equals the configured one; with no match
                // the combo keeps its selection and the panel text stays empty.
                for (int i = 0; i < this.tscbResultType.Items.Count; i++)
                {
                    TraceDisplayItem item = this.tscbResultType.Items[i] as TraceDisplayItem;
                    if ((item != null) && (item.ResultType.Equals(this.m_ScopeFeature.ConfigData.ResultType)))
                    {
                        CBIndex = i;
                        this.dspProperties01.Value03Text = item.DisplayValue;
                        break;
                    }
                }
                if (CBIndex >= 0)
                {
                    this.tscbResultType.SelectedIndex = CBIndex;
                }

                // Time resolution can only be edited for the CONDENSED result type.
                this.tsmiTimeResolution.Enabled = this.m_ScopeFeature.ConfigData.ResultType == ScopeResultTypes.CONDENSED;

                this.dspProperties02.Value02Text = this.m_ScopeFeature.ConfigData.Rbw.DisplayString;
                // Each list is refilled from the device's current choices before the configured
                // value is selected from it.
                this.tscbRBW.Items.Clear();
                foreach (RBWListGetCommand.RBW aRBW in this.m_ScopeFeature.ConfigData.RbwList)
                {
                    this.tscbRBW.Items.Add(aRBW);
                }
                this.tscbRBW.SelectedItem = this.m_ScopeFeature.ConfigData.Rbw;

                this.dspProperties02.Value03Text = this.m_ScopeFeature.ConfigData.Vbw.DisplayString;
                this.tscbVBW.Items.Clear();
                foreach (VBWListGetCommand.VBW aVBW in this.m_ScopeFeature.ConfigData.VbwList)
                {
                    this.tscbVBW.Items.Add(aVBW);
                }
                this.tscbVBW.SelectedItem = this.m_ScopeFeature.ConfigData.Vbw;

                this.dspProperties01.Value02Text = this.m_ScopeFeature.ConfigData.Rl.DisplayString;
                this.tscbReferenceLevel.Items.Clear();
                foreach (ReferenceLevelListGetCommand.RL aRL in this.m_ScopeFeature.ConfigData.RlList)
                {
                    this.tscbReferenceLevel.Items.Add(aRL);
                }
                this.tscbReferenceLevel.SelectedItem = this.m_ScopeFeature.ConfigData.Rl;
            }
            catch (Exception)
            {
                // Triggers an closing of the connection
                this.m_CommManager.Close();
                MessageBox.Show(this, "Can't handle current parameters!", "Parameters", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                this.m_ControlEventsSuspended = false;
            }
        }

        /// <summary>
        /// Selects the configured trigger mode and slope, refills the level and delay lists, and
        /// passes the trigger configuration to the graph, all with control events suspended.
        /// </summary>
        private void m_ScopeTriggerFeature_ReadConfigurationCompleted(object sender, DemoFeatureEventArgs e)
        {
            int CBIndex = -1;

            this.m_ControlEventsSuspended = true;

            CBIndex = -1;
            for (int i = 0; i < this.tscbTriggerMode.Items.Count; i++)
            {
                // Items hold boxed enum values, so Equals compares the enum values.
                if (this.tscbTriggerMode.Items[i].Equals(this.m_ScopeTriggerFeature.ConfigData.TriggerMode))
                {
                    CBIndex = i;
                    break;
                }
            }
            if (CBIndex >= 0)
            {
                this.tscbTriggerMode.SelectedIndex = CBIndex;
            }

            CBIndex = -1;
            for (int i = 0; i < this.tscbSlope.Items.Count; i++)
            {
                if (this.tscbSlope.Items[i].Equals(this.m_ScopeTriggerFeature.ConfigData.TriggerSlope))
                {
                    CBIndex = i;
                    break;
                }
            }
            if (CBIndex >= 0)
            {
                this.tscbSlope.SelectedIndex = CBIndex;
            }

            this.tscbTriggerLevel.Items.Clear();
            foreach (ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem aTriggerLevelitem in this.m_ScopeTriggerFeature.ConfigData.TriggerLevelList)
            {
                this.tscbTriggerLevel.Items.Add(aTriggerLevelitem);
            }
            this.tscbTriggerLevel.SelectedItem = this.m_ScopeTriggerFeature.ConfigData.TriggerLevel;

            this.tscbTriggerDelay.Items.Clear();
            foreach (ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem aTriggerDelayItem in this.m_ScopeTriggerFeature.ConfigData.TriggerDelayList)
            {
                this.tscbTriggerDelay.Items.Add(aTriggerDelayItem);
            }
            this.tscbTriggerDelay.SelectedItem = this.m_ScopeTriggerFeature.ConfigData.TriggerDelay;

            this.grvLinegraph.OnTriggerChanged(this.m_ScopeTriggerFeature.ConfigData);

            this.m_ControlEventsSuspended = false;
        }
        #endregion

        #region Polling

        /// <summary>
        /// The timer is stopped before each state request and is re-enabled only by the state
        /// handler when nothing has changed, so ticks cannot stack requests.
        /// </summary>
        private void tmrPollingTimer_Tick(object sender, EventArgs e)
        {
            this.tmrPollingTimer.Enabled = false;

            ScopeStateGetCommand cmd = new ScopeStateGetCommand();
            cmd.ResponseHandler += this.ScopeStateGet_Handler;
            this.SendCmd(cmd);
        }

        /// <summary>
        /// Heart of the polling loop: updates the state panel, then runs at most one of the pending
        /// close, disconnect, shutdown and queued-command actions, or else fetches data, re-reads
        /// the configuration, or waits for the next timer tick.
        /// </summary>
        private void ScopeStateGet_Handler(ScopeStateGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                // update display
                this.dspProperties03.Value01Text = Command.CompletedRuns.ToString();
                // Turns the enum name into readable text, e.g. WAIT_ARMING becomes "wait arming".
                this.dspProperties03.Value03Text = Command.TrigggerState.ToString().ToLower().Replace("_", " ");
                this.dspProperties03.Value04Text = Command.TriggerCounter.ToString();


                // gapless communication indicator
                if ((Command.TrigggerState == ScopeTriggerState.IDLE) ||
                    (Command.TrigggerState == ScopeTriggerState.WAIT_ARMING))
                {
                    // The communication lamp is tracked only while the trigger is idle or waiting
                    // for arming, and grayed otherwise.
                    this.GaplessCommunicationIndicatorEnabled = true;
                }
                else
                {
                    this.GaplessCommunicationIndicatorEnabled = false;
                }
                // Arm/Break handling
                this.IsWaitArming = Command.TrigggerState == ScopeTriggerState.WAIT_ARMING;

                // Pending actions come before fetching data and are handled in this order; each
                // one ends this polling round without re-enabling the timer.
                if (this.m_PendingFormClosing)
                {
                    this.m_Shell.ClosePending();
                }
                else if (this.m_PendingDisconnect)
                {
                    this.m_PendingDisconnect = false;
                    this.m_CommManager.Disconnect(this.SendRemoteOff);
                }
                else if (this.m_PendingShutdown)
                {
                    this.m_PendingShutdown = false;
                    this.m_Shell.SendSetShutdownCommand();
                }
                else if (this.m_PendingSendCommand != null)
                {
                    this.m_CommManager.SendCommand(this.m_PendingSendCommand);
                    this.m_PendingSendCommand = null;
                }
                else if ((Command.CompletedRuns != this.m_LastCompleteRuns) || (Command.CurrentNewValues != this.m_LastCurrentNewValues))
                {
                    // More runs, or the same runs with more values, means new data. Example: last
                    // 5 runs and 300 values, now 5 and 420, so data is fetched. A count that went
                    // back, such as 2 runs, re-reads the configuration instead.
                    if ((Command.CompletedRuns > this.m_LastCompleteRuns) || ((Command.CompletedRuns == this.m_LastCompleteRuns) && (Command.CurrentNewValues > this.m_LastCurrentNewValues)))
                    {
                        // get new Data
                        this.GetNewData();
                    }
                    else
                    {
                        // get the current state of the device
                        // continue after answer
                        this.GetConfigurationFromDevice();
                    }
                    // Stored in both branches, so a configuration re-read also sets the baseline
                    // for the next comparison.
                    this.m_LastCompleteRuns = Command.CompletedRuns;
                    this.m_LastCurrentNewValues = Command.CurrentNewValues;
                }
                else
                {
                    this.tmrPollingTimer.Enabled = true;
                }

                // Re-enables the arm/break button that a click disabled, unless the menu is
                // disabled.
                this.tsbArmBreak.Enabled = this.IsMenuEnabled;
            }
        }

        #endregion

        /// <summary>
        /// In binary mode, the binary format command is sent once per connection before the first
        /// binary request; otherwise data is requested at once.
        /// </summary>
        private void GetNewData()
        {
            this.tmrPollingTimer.Enabled = false;

            if (this.m_IsBinary)
            {
                if (!this.m_BinaryFormatSet)
                {
                    FormatBinarySetCommand cmd = new FormatBinarySetCommand();
                    // Asks for swapped byte order in binary transfers.
                    cmd.IsSwapped = true;
                    cmd.ResponseHandler += this.FormatBinarySet_Handler;
                    this.SendCmd(cmd);
                }
                else
                {
                    this.RequestData();
                }
            }
            else
            {
                this.RequestData();
            }
        }

        /// <summary>
        /// Success enables binary requests. A command-category error falls back to ASCII and locks
        /// the toggle. Any other error closes the connection with the error text.
        /// </summary>
        private void FormatBinarySet_Handler(FormatBinarySetCommand Command)
        {
            if (Command.Error.Category == ErrorCategory.NoError)
            {
                this.m_BinaryFormatSet = true;
                this.RequestData();
            }
            else if (Command.Error.Category == ErrorCategory.Command)
            {
                this.IsBinary = false;
                this.tsbBinOnOff.Enabled = false;
                this.RequestData();
            }
            else
            {
                this.m_CommManager.Close();
                MessageBox.Show(this, Command.ToString() + ":\r\n" + Command.Error.Message, "Communication", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Picks the binary or ASCII data command and stamps it with the current SynCount for the
        /// sync check in ScopeGet_Handler.
        /// </summary>
        private void RequestData()
        {
            Jalvanor.Demos_Utils.Framework.Communication.Commands.ScopeBaseGetCommand cmd;
            if (this.m_IsBinary)
            {
                cmd = new ScopeBinaryGetCommand();
            }
            else
            {
                cmd = new ScopeGetCommand();
            }

            cmd.ResponseHandler += this.ScopeGet_Handler;
            cmd.SynCount = this.SynCount;
            this.SendCmd(cmd);
        }

        /// <summary>
        /// Handles a data reply: updates format and gap indicators, falls back to ASCII on binary
        /// errors, draws the traces, updates the frame rate, checks sync, and sends the next state
        /// request.
        /// </summary>
        private void ScopeGet_Handler(Jalvanor.Demos_Utils.Framework.Communication.Commands.ScopeBaseGetCommand Command)
        {
            // The label and gapless lamp are updated from every reply, also from one that will be
            // rejected.
            this.BinaryLabel = Command.ResponseIsBinary;

            this.GaplessMeasurement = Command.IsGaplessMode;

            if ((Command.Error.Category != ErrorCategory.NoError) && (this.IsBinary))
            {
                // Fehler im Binärbetrieb könnte die Folge eines wechselnden Byte Reihenfolge sein
                // -> Ascii einstellen
                this.IsBinary = false;
                this.tsbBinOnOff.Enabled = false;
                this.RequestData();
            }
            else
            {
                // A change in response format resets gap monitoring, and no gap is computed for
                // that reply.
                if (this.m_LastIsBinary != Command.ResponseIsBinary)
                {
                    // reset gap monitoring at change
                    this.m_LastIsBinary = Command.ResponseIsBinary;

                    this.ResetGapMonitoring();
                }
                else
                {
                    // A lower run count, as after a restart, skips the gap check and only stores
                    // the new baseline.
                    if (Command.CompletedRuns >= this.m_ScopeGetLastCompleteRuns)
                    {
                        // Counts the values produced since the last reply. Example: MaxValues
                        // 1000, last 5 runs and 800 values, now 6 runs and 700 values gives 1000 -
                        // 800 + 700 = 900, which is gapless; at 7 runs it is 1900, which is a gap.
                        long diff = ((Command.CompletedRuns - this.m_ScopeGetLastCompleteRuns) * Command.MaxValues) - m_ScopeGetLastCurrentNewValues + Command.CurrentNewValues;
                        this.GaplessCommunication = (diff <= Command.MaxValues);
                    }
                }
                this.m_ScopeGetLastCompleteRuns = Command.CompletedRuns;
                this.m_ScopeGetLastCurrentNewValues = Command.CurrentNewValues;

                // Only a reply that ValidateCommand accepts is drawn and continues the polling
                // loop.
                if (this.ValidateCommand(Command))
                {
                    this.m_ControlEventsSuspended = true;
                    // With the chart paused, m_LastDataCommand keeps the last shown data; the
                    // export handlers rely on this to hold their data still.
                    if (this.m_IsChartOn)
                    {
                        // IDA traces report MAX, AVG and MIN; they are renamed to "+Pk", "RMS" and
                        // "-Pk" before display.
                        if (Command.Device == DeviceTypes.IDA)
                        {
                            for (int i = 0; i < Command.NoOfTraces; i++)
                            {
                                if (Command[i].TraceType == "MAX")
                                {
                                    Command[i].TraceType = "+Pk";
                                }
                                else if (Command[i].TraceType == "AVG")
                                {
                                    Command[i].TraceType = "RMS";
                                }
                                else if (Command[i].TraceType == "MIN")
                                {
                                    Command[i].TraceType = "-Pk";
                                }
                            }
                        }
                        // display the data
                        this.m_LastDataCommand = Command;
                        this.IQ2WavEnabled = Command.ContainsI && Command.ContainsQ;

                        if (Command.NoOfTraces > 0)
                        {
                            // Shows the value count of the first trace, which stands for the whole
                            // reply here.
                            this.dspProperties03.Value02Text = Command[0].NoOfValues.ToString();
                        }
                        else
                        {
                            this.dspProperties03.Value02Text = string.Empty;
                        }


                        // Ausgabe GrafikOut
                        if (this.tabControl.SelectedTab == this.tbpMain)
                        {
                            double dBmRef = 0;
                            if (m_ScopeFeature.ConfigData.Rl != null)
                                dBmRef = m_ScopeFeature.ConfigData.Rl.Value;

                            this.grvLinegraph.OnNewValues(Command, this.BaseUnit, this.m_ScopeFeature.ConfigData.SweepTime, this.ParametersChanged,dBmRef);
                        }

                        // The status label shows "OVERDRIVEN" while the reply flags overdrive and
                        // is cleared otherwise.
                        if (Command.Overdriven)
                        {
                            this.SetStatusLabel(true, "OVERDRIVEN");
                        }
                        else
                        {
                            this.SetStatusLabel(false, "");
                        }
                    }

                    // update the update rate
                    try
                    {
                        // Interval between this reply and the previous one; a zero reading is
                        // skipped. Example: 50 ms gives 1000 / 50 = 20 frames per second, which
                        // goes into the moving average shown on the meter.
                        this.m_swUpdateRate.Stop();
                        if (this.m_swUpdateRate.ElapsedMilliseconds > 0)
                        {
                            if (this.m_FirstUpdateRateValue)
                            {
                                this.m_FirstUpdateRateValue = false;
                            }
                            else
                            {
                                double actUpdateRate = 1000.0 / Convert.ToDouble(this.m_swUpdateRate.ElapsedMilliseconds);
                                this.m_UpdateRateAvg.AddValue(actUpdateRate);
                                double updateRate = this.m_UpdateRateAvg.Avg;

                                this.UpdateRate = updateRate;
                            }
                        }

                        // Restarted after every reply, so each interval spans exactly one reply to
                        // the next.
                        this.m_swUpdateRate.Reset();
                        this.m_swUpdateRate.Start();
                    }
                    catch (Exception)
                    {
                        // prevent a lost of connection
                    }

                    // synchronized?
                    this.GUISynchronized(Command.SynCount);

                    this.m_ControlEventsSuspended = false;



                    // Continues the polling loop: the state reply decides what runs next.
                    ScopeStateGetCommand cmd = new ScopeStateGetCommand();
                    cmd.ResponseHandler += this.ScopeStateGet_Handler;
                    this.SendCmd(cmd);

                }
            }
        }

        /// <summary>
        /// Polling is stopped first; the arm reply restarts the loop with a state request.
        /// </summary>
        protected void ArmTrigger()
        {
            this.tmrPollingTimer.Enabled = false;
            ScopeTriggerArmCommand cmd = new ScopeTriggerArmCommand();
            cmd.ResponseHandler += this.ScopeTriggerArm_Handler;
            this.SendCmd(cmd);
        }

        private void ScopeTriggerArm_Handler(ScopeTriggerArmCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                ScopeStateGetCommand cmd = new ScopeStateGetCommand();
                cmd.ResponseHandler += this.ScopeStateGet_Handler;
                this.SendCmd(cmd);
            }
        }

        /// <summary>
        /// Sends a trigger break; its reply, like the arm reply, continues with a state request.
        /// </summary>
        protected void BreakTrigger()
        {
            ScopeTriggerBreakCommand cmd = new ScopeTriggerBreakCommand();
            cmd.ResponseHandler += this.ScopeTriggerBreak_Handler;
            this.SendCmd(cmd);
        }

        private void ScopeTriggerBreak_Handler(ScopeTriggerBreakCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                ScopeStateGetCommand cmd = new ScopeStateGetCommand();
                cmd.ResponseHandler += this.ScopeStateGet_Handler;
                this.SendCmd(cmd);
            }
        }

        /// <summary>
        /// Ctrl+A arms and Ctrl+B breaks the trigger through the trigger feature; the keys are
        /// ignored while control events are suspended.
        /// </summary>
        public override void OnShellKeyDown(KeyEventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.A:   // Ctrl + A
                            this.m_ScopeTriggerFeature.ArmTrigger();
                            break;

                        case Keys.B:   // Ctrl + B
                            this.m_ScopeTriggerFeature.BreakTrigger();
                            break;
                    }
                }
            }
        }

        #region ToolstripMenu eventhandler

        /// <summary>
        /// Opens the frequency dialog with the current center frequency and passes a confirmed
        /// value to the scope feature; the dialog is disposed either way.
        /// </summary>
        private void tsbFcent_Click(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                uiSetFrequency frm = new uiSetFrequency(this.m_ScopeFeature.ConfigData.Fcent);

                if (InputContainer.Show(this, frm) == DialogResult.OK)
                {
                    this.m_ScopeFeature.SetFcent(frm.Fcent);
                }
                frm.Dispose();
                frm = null;
            }
        }

        /// <summary>
        /// Same dialog flow for the sweep time.
        /// </summary>
        private void tsmiSweepTime_Click(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                uiSetTimeValue frm = new uiSetTimeValue("Sweep time", this.m_ScopeFeature.ConfigData.SweepTime);

                if (InputContainer.Show(this, frm) == DialogResult.OK)
                {
                    this.m_ScopeFeature.SetSweepTime(frm.TimeValue);
                }
                frm.Dispose();
                frm = null;
            }

        }

        /// <summary>
        /// Same dialog flow for the time resolution, whose menu item is enabled only for CONDENSED.
        /// </summary>
        private void tsmiTimeResolution_Click(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                uiSetTimeValue frm = new uiSetTimeValue("Time resolution", this.m_ScopeFeature.ConfigData.TimeResolution);

                if (InputContainer.Show(this, frm) == DialogResult.OK)
                {
                    this.m_ScopeFeature.SetTimeResolution(frm.TimeValue);
                }
                frm.Dispose();
                frm = null;
            }
        }

        /// <summary>
        /// Opening the toolbar drop-down opens the embedded combo list at once, saving the user a
        /// click.
        /// </summary>
        private void tsddbReferenceLevel_DropDownOpened(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tscbReferenceLevel.DroppedDown = true;
            }
        }

        /// <summary>
        /// Closing the combo list also closes the parent drop-down, so choosing a value takes one
        /// click.
        /// </summary>
        private void tscbReferenceLevel_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbReferenceLevel.HideDropDown();
            }
        }

        /// <summary>
        /// A user's choice goes to the scope feature; changes made by code are filtered out by the
        /// suspension flag.
        /// </summary>
        private void tscbReferenceLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                ReferenceLevelListGetCommand.RL newRL = this.tscbReferenceLevel.SelectedItem as ReferenceLevelListGetCommand.RL;
                if (newRL != null)
                {
                    this.m_ScopeFeature.SetRl(newRL);
                }
            }
        }

        /// <summary>
        /// Same open/close pairing as for the reference level, here for RBW.
        /// </summary>
        private void tsddbRBW_DropDownOpened(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tscbRBW.DroppedDown = true;
            }
        }

        private void tscbRBW_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbRBW.HideDropDown();
            }
        }

        /// <summary>
        /// Sends the chosen RBW entry to the scope feature.
        /// </summary>
        private void tscbRBW_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                RBWListGetCommand.RBW newRBW = this.tscbRBW.SelectedItem as RBWListGetCommand.RBW;
                if (newRBW != null)
                {
                    this.m_ScopeFeature.SetRbw(newRBW);
                }
            }
        }

        /// <summary>
        /// Same open/close pairing for VBW.
        /// </summary>
        private void tsddbVBW_DropDownOpened(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tscbVBW.DroppedDown = true;
            }
        }

        private void tscbVBW_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbVBW.HideDropDown();
            }
        }

        /// <summary>
        /// Sends the chosen VBW entry to the scope feature.
        /// </summary>
        private void tscbVBW_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                VBWListGetCommand.VBW newVBW = this.tscbVBW.SelectedItem as VBWListGetCommand.VBW;
                if (newVBW != null)
                {
                    this.m_ScopeFeature.SetVbw(newVBW);
                }
            }
        }

        /// <summary>
        /// Same open/close pairing for the result type.
        /// </summary>
        private void tsddbResultType_DropDownOpened(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tscbResultType.DroppedDown = true;
            }
        }

        private void tscbResultType_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbResultType.HideDropDown();
            }
        }

        /// <summary>
        /// Resets update-rate measuring before the result type changes, because intervals across
        /// the switch would mix two measurement types; exceptions are swallowed.
        /// </summary>
        private void tscbResultType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                try
                {
                    this.ResetUpdateRate();
                    TraceDisplayItem selectedResultType = this.tscbResultType.SelectedItem as TraceDisplayItem;
                    if (selectedResultType != null)
                    {
                        this.m_ScopeFeature.SetResultType(selectedResultType.ResultType);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The button stays disabled until the next state reply re-enables it, which blocks double
        /// clicks; IsWaitArming decides between arming and breaking.
        /// </summary>
        private void tsbArmBreak_Click(object sender, EventArgs e)
        {
            this.tsbArmBreak.Enabled = false;
            if (this.IsWaitArming)
            {
                this.ArmTrigger();
            }
            else
            {
                this.BreakTrigger();
            }
        }

        /// <summary>
        /// Items are boxed ScopeTriggerMode values; the cast and the feature call are wrapped so an
        /// empty selection throws nothing out.
        /// </summary>
        private void tscbTriggerMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                try
                {
                    ScopeTriggerMode mode = (ScopeTriggerMode)this.tscbTriggerMode.SelectedItem;
                    this.m_ScopeTriggerFeature.SetTriggerMode(mode);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sends the chosen trigger level entry to the trigger feature.
        /// </summary>
        private void tscbTriggerLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem newTriggerLevel = this.tscbTriggerLevel.SelectedItem as ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem;
                if (newTriggerLevel != null)
                {
                    this.m_ScopeTriggerFeature.SetTriggerLevel(newTriggerLevel);
                }
            }
        }

        /// <summary>
        /// Toggles the trigger level line on the graph and mirrors the result in the menu check
        /// mark.
        /// </summary>
        private void tsmiTriggerLevelVisible_Click(object sender, EventArgs e)
        {
            this.grvLinegraph.TriggerLevelVisible = !this.grvLinegraph.TriggerLevelVisible;
            this.tsmiTriggerLevelVisible.Checked = this.grvLinegraph.TriggerLevelVisible;
        }

        /// <summary>
        /// Same guarded cast as the trigger mode, for the slope.
        /// </summary>
        private void tscbSlope_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                try
                {
                    ScopeSlopeMode mode = (ScopeSlopeMode)this.tscbSlope.SelectedItem;
                    this.m_ScopeTriggerFeature.SetTriggerSlope(mode);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sends the chosen trigger delay entry to the trigger feature.
        /// </summary>
        private void tscbTriggerDelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem newTriggerDelay = this.tscbTriggerDelay.SelectedItem as ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem;
                if (newTriggerDelay != null)
                {
                    this.m_ScopeTriggerFeature.SetTriggerDelay(newTriggerDelay);
                }
            }
        }

        /// <summary>
        /// All four trigger combos close the shared trigger drop-down once their list closes.
        /// </summary>
        private void tscbTriggerMode_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbTrigger.HideDropDown();
            }
        }

        private void tscbTriggerLevel_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbTrigger.HideDropDown();
            }
        }

        private void tscbSlope_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbTrigger.HideDropDown();
            }
        }

        private void tscbTriggerDelay_DropDownClosed(object sender, EventArgs e)
        {
            if (!this.m_ControlEventsSuspended)
            {
                this.tsddbTrigger.HideDropDown();
            }
        }

        /// <summary>
        /// Pausing keeps the last trace and shows a paused note; resuming clears the note and
        /// resets the graph's display controls.
        /// </summary>
        private void tsbGraphicalUpdate_Click(object sender, EventArgs e)
        {
            this.m_IsChartOn = !this.m_IsChartOn;

            if (this.m_IsChartOn)
            {
                this.tsbGraphicalUpdate.Text = "Chart Off";
                this.tsbGraphicalUpdate.Image = this.imlToggleButtons.Images["ChartOff"];
                grvLinegraph.InfoLabelText = string.Empty;
                grvLinegraph.ResetDisplayControls();
            }
            else
            {
                this.tsbGraphicalUpdate.Text = "Chart On";
                this.tsbGraphicalUpdate.Image = this.imlToggleButtons.Images["ChartOn"];
                this.grvLinegraph.InfoLabelText = "[Chart update paused]";
            }
        }

        /// <summary>
        /// Switches the requested transfer format and restarts gap and rate monitoring, since
        /// counters and intervals from the old format no longer compare.
        /// </summary>
        private void tsbBinOnOff_Click(object sender, EventArgs e)
        {
            this.IsBinary = !this.IsBinary;
            this.ResetGapMonitoring();
            this.ResetUpdateRate();

        }

        #endregion



        /// <summary>
        /// Pauses chart updates while the dialog is open, so m_LastDataCommand is not replaced
        /// during export; the previous chart state is restored afterwards.
        /// </summary>
        private void tsmiCSVExport_Click(object sender, EventArgs e)
        {
            var wasChartOn = this.m_IsChartOn;
            this.m_IsChartOn = false;

            CSVExport.Show(this, "ScopeData", new ICSVAdapter[] {
                new CSVAdapterConfigData(this.m_ScopeFeature.ConfigData),
                new CSVAdapterTriggerData(this.m_ScopeTriggerFeature.ConfigData),
                new CSVAdapterCommandData(this.m_LastDataCommand) });

            this.m_IsChartOn = wasChartOn;
        }

        /// <summary>
        /// Exports the last data as I/Q wave data together with scope and trigger configuration,
        /// pausing chart updates the same way.
        /// </summary>
        private void tsmiIQ2Wav_Click(object sender, EventArgs e)
        {
            var wasChartOn = this.m_IsChartOn;
            this.m_IsChartOn = false;

            BinaryExport.Show(this, "Export IQ to wav", "ScopeIQData",
                new WaveIQAdapterCmdData(this.m_LastDataCommand), new ICSVAdapter[] {
                new CSVAdapterConfigData(this.m_ScopeFeature.ConfigData),
                new CSVAdapterTriggerData(this.m_ScopeTriggerFeature.ConfigData) });

            this.m_IsChartOn = wasChartOn;
        }

        /// <summary>
        /// Focusing the strip on mouse-over lets its items react to the first click.
        /// </summary>
        private void tsMenu_MouseEnter(object sender, EventArgs e)
        {
            tsMenu.Focus();
        }

        void grvLinegraph_YAxisAutoscale(object sender, EventArgs e)
        {
            this.AutoScaleYAxis();
        }

        /// <summary>
        /// Fits the Y axis to the min and max of all traces in the last data reply; if no trace
        /// reports a value, the scale stays as it is.
        /// </summary>
        private void AutoScaleYAxis()
        {
            if (m_LastDataCommand != null)
            {
                double minMinY = double.MaxValue;
                double maxMaxY = double.MinValue;

                for (int i = 0; i < m_LastDataCommand.NoOfTraces; i++)
                {
                    m_LastDataCommand[i].GetRefMinMaxYValue(ref minMinY, ref maxMaxY);
                }

                if ((minMinY < double.MaxValue) && (maxMaxY > double.MinValue))
                {
                    // For dBm values this widens the range. Example: min -80 and max -20 become
                    // -84 and -19, and are rounded to whole dB below.
                    minMinY *= 1.05;
                    maxMaxY *= 0.95;

                    if (m_LastDataCommand.ContainsIQ)
                    {
                        // I/Q in V: the 0.95 above narrows a positive peak, widen it by 5 % as the negative one
                        var range = Math.Max(Math.Abs(minMinY), Math.Abs(maxMaxY) / 0.95 * 1.05);
                        // A floor of 1e-6 V keeps the I/Q scale from collapsing to zero on flat
                        // signals.
                        if (range < 1e-6)
                            range = 1e-6;
                        grvLinegraph.YScaleMaxIQ = range;
                    }
                    else
                    {
                        grvLinegraph.YScaleMin = Math.Round(minMinY);
                        grvLinegraph.YScaleMax = Math.Round(maxMaxY);
                    }

                }
            }
        }

    }
}
