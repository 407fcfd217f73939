/*
 * Runs a level-measurement screen. On connect it puts the device into LEVEL mode and dBm units,
 * then reads the configuration. After that it polls the sweep state and fetches level results each
 * time the sweep counter moves forward. Polling is a chain of commands in which each response
 * handler sends the next command, so the timer only fires again when no new sweep is ready. Tool
 * strip handlers pass user choices to the level meter feature, which reports back through
 * ReadConfigurationCompleted to refill the displays. The shared m_ControlEventsSuspended flag
 * mutes those handlers while code rewrites controls, and m_SynCount stamps each level request so
 * its result can be matched to the parameter state it was asked under.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Features.Lnb;
using Jalvanor.Demos_Utils.Framework.Features.Demod;
using Jalvanor.Demos_Utils.Framework.Features.Preamp;
using Jalvanor.Demos_Utils;

namespace Jalvanor.Demos.LevelMeter
{
    // ================================================================================
    #region Main Control
    // ================================================================================

    public partial class MainControl : ShellControlTabLayout
    {
        #region Members
        /// <summary>
        /// Used as the timer interval whenever no usable sweep time is known, and as the interval
        /// ResetPollingAndUpdateRate restores.
        /// </summary>
        const int PollingDefaultDelayTime = 30; // [ms]
        /// <summary>
        /// Raised by OnParameterChanged and copied into each level request, so a response can be
        /// compared with the value current when it arrives.
        /// </summary>
        int m_SynCount = 0;
        /// <summary>
        /// Stays true from a parameter change until a level response with a matching stamp comes
        /// back; while true, it is passed to the data view with every new value set.
        /// </summary>
        bool m_ParametersChanged = false;
        /// <summary>
        /// Counter from the previous sweep state response; it is compared with m_NewSweepCounter to
        /// decide whether to fetch data, wait or reread the configuration.
        /// </summary>
        uint m_LastSweepCounter = 0;
        uint m_NewSweepCounter = 0;
        /// <summary>
        /// Holds the raw sweep time as reported by the device; the setter also formats it for
        /// display.
        /// </summary>
        double m_SweepTime = 0;
        /// <summary>
        /// Passed to Disconnect so the remote-off step can be skipped; OnConnected sets it to false
        /// only for NRA devices.
        /// </summary>
        bool m_SendRemoteOff = true;
        /// <summary>
        /// Measures the time between two level responses; the reciprocal of that time drives the
        /// update-rate meter.
        /// </summary>
        Stopwatch m_swUpdateRate = new Stopwatch();
        /// <summary>
        /// Smooths the update rate; the number of steps is replaced by the application
        /// configuration in UpdateApplConfiguration.
        /// </summary>
        LazyMovingAvg m_UpdateRateAvg = new LazyMovingAvg(3);

        /// <summary>
        /// Expected operation mode; the mode checks compare the device reply with this after
        /// upper-casing it.
        /// </summary>
        public const string Mode = "LEVEL";
        /// <summary>
        /// Expected unit, compared case-sensitively with the device reply and also passed to the
        /// data view with every value set.
        /// </summary>
        protected string BaseUnit = "dBm";
        #endregion

        #region Feature Members
        /// <summary>
        /// Owns the level meter settings and raises ReadConfigurationCompleted once they have been
        /// read from the device.
        /// </summary>
        LevelMeterFeature m_LevelMeterFeature = new LevelMeterFeature();
        LnbFeature m_LnbFeature = new LnbFeature();
        AudioDemodFeature m_AudioDemodFeature = new AudioDemodFeature();
        PreampFeature m_PreampFeature = new PreampFeature();
        
        ApplConfiguration m_ApplConfigurationData = new ApplConfiguration();
        UserConfiguration m_UserConfigurationData = new UserConfiguration();
        #endregion

        #region Constructor
        public MainControl()
        {
            // With a space as group separator, numbers that NFI formats with grouping read like 1
            // 000 000.
            this.InitializeComponent();
            NFI.NumberGroupSeparator = " ";

            // Features
            RegisterFeature(m_LevelMeterFeature);
            RegisterFeature(m_LnbFeature);
            RegisterFeature(m_AudioDemodFeature);
            RegisterFeature(m_PreampFeature);
            // This event is the only path by which the tool strip combos and property displays are
            // refilled with device settings.
            m_LevelMeterFeature.ReadConfigurationCompleted += new DemoFeatureEventHandler(m_LevelMeterControl_ReadConfigurationCompleted);

            // The button names the action a click will perform, so "Chart Off" is what it shows
            // while the chart is updating.
            tsbGraphicalUpdate.Text = "Chart Off";
            tsbGraphicalUpdate.Image = imlToggleButtons.Images["ChartOff"];
            
            // Ticks start one sweep state query; the interval is changed later by WaitForPolling
            // to follow the sweep time.
            tmrPollingTimer.Interval = PollingDefaultDelayTime;
            tmrPollingTimer.Tick += new EventHandler(tmrPollingTimer_Tick);

            // Shares the same number format with the data view, so both show numbers the same way.
            vData.NFI = NFI;
            ResetDisplayControls();
        }

        #endregion

        #region Properties

        public bool ParametersChanged
        {
            get { return m_ParametersChanged; }
        }

        int SynCount
        {
            get { return m_SynCount; }
        }

        public double SweepTime
        {
            set
            {
                // The stored value is divided by 1000 before formatting, so 250 is passed on as
                // 0.25; if formatting fails the display is emptied, not left stale.
                m_SweepTime = value;
                string strTime = "";
                if (Base.TryParseSecondsToTimeString((m_SweepTime / 1000), NFI, false, false, out strTime))
                {
                    dspProperties03.Value01Text = strTime;
                }
                else
                {
                    dspProperties03.Value01Text = string.Empty;
                }
            }
            get { return m_SweepTime; }
        }

        public double UpdateRate
        {
            // Feeds the frame meter directly; LevelGet_Handler sets it to the moving average, not
            // to each raw rate.
            set { fmrFramesPerSecond.Value = value; }
        }

        #region Shell Configuration Members

        public override bool AllowFullscreen
        {
            // Falls back to false while no application configuration has been assigned.
            get { return (m_ApplConfigurationData != null) ? m_ApplConfigurationData.AllowFullscreen : false; }
        }

        public override System.Type ApplConfigurationDataType
        {
            get { return typeof(ApplConfiguration); }
        }

        public override object ApplConfigurationData
        {
            get { return m_ApplConfigurationData; }
            set
            {
                // A null or wrongly typed value is not an error: it is replaced by a freshly
                // initialized default configuration before that configuration is applied.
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
                UpdateApplConfiguration();
            }
        }

        void UpdateApplConfiguration()
        {
            if (m_ApplConfigurationData == null) return;

            // Suspends control events so that changing the widgets here does not count as user
            // input.
            m_ControlEventsSuspended = true;

            // Resetting with MaxUpdateRate resets the meter against that maximum; averaging starts
            // from an empty history with the configured number of steps.
            fmrFramesPerSecond.Reset(m_ApplConfigurationData.MaxUpdateRate);
            m_UpdateRateAvg.Clear();
            m_UpdateRateAvg.SetSteps(m_ApplConfigurationData.UpdateRateAvgSteps);

            m_AudioDemodFeature.IsVisible = m_ApplConfigurationData.AudioDemoEnabled;

            m_ControlEventsSuspended = false;
        }

        public override System.Type UserConfigurationDataType
        {
            get { return typeof(UserConfiguration); }
        }
        
        public override object UserConfigurationData
        {
            get { return m_UserConfigurationData; }
            set
            {
                // Only a valid configuration is pushed to the device; a null or wrongly typed
                // value just installs an initialized default without sending anything.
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

            // Without an open connection the configuration is kept but not sent; the user is told
            // to connect first.
            if ( (m_CommManager == null) || (m_CommManager.ConnectionState != CommunicationManager.ConnectionStates.Connected) )
            {
                MessageBox.Show(this, "Please connect to device before loading parameters!", "Communication",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            SetConfigurationToDevice();
        }

        public override bool SendRemoteOff
        {
            get { return m_SendRemoteOff; }
        }
        #endregion

        #endregion

        #region Update Display

        void ResetDisplayControls()
        {
            // Suspension keeps the cleared combos and displays from firing handlers that would
            // send settings.
            m_ControlEventsSuspended = true;

            tscbReferenceLevel.Items.Clear();            
            vData.ResetDisplayControls();
            fmrFramesPerSecond.Value = 0;
            dspProperties01.Clear();
            dspProperties02.Value02Text = "";
            dspProperties02.Value03Text = "";
            dspProperties03.Value01Text = "";
            dspProperties03.Value02Text = "";

            m_ControlEventsSuspended = false;
        }
        #endregion

        #region Polling
        /// <summary>
        /// Passing true also stops the timer and restores the default interval; either way the rate
        /// stopwatch, its average and the frame meter start over.
        /// </summary>
        void ResetPollingAndUpdateRate(bool ResetTimer)
        {
            if (ResetTimer)
            {
                tmrPollingTimer.Enabled = false;
                tmrPollingTimer.Interval = PollingDefaultDelayTime;
            }
            
            m_UpdateRateAvg.Clear();
            // After Reset the next LevelGet_Handler sees zero elapsed time, skips the rate
            // calculation once, and restarts the stopwatch.
            m_swUpdateRate.Reset();
            fmrFramesPerSecond.Reset(m_ApplConfigurationData.MaxUpdateRate);
        }

        #endregion

        #region GUI synchronization

        void OnParameterChanged()
        {
            // Each change moves the counter on, so level requests stamped before the change no
            // longer match it.
            Interlocked.Increment(ref m_SynCount);

            m_ParametersChanged = true;
        }

        void ResetParametersChanged()
        {
            m_ParametersChanged = false;
        }

        /// <summary>
        /// Returns false when a parameter change happened after the request was stamped; only a
        /// matching stamp clears m_ParametersChanged. For example, request stamped 4 while the
        /// counter is now 5 keeps the flag set for the next sweep.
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
            // The tool strip stays disabled while disconnected, so user settings can only be sent
            // over an open connection.
            tsMenu.Enabled = true;

            m_SendRemoteOff = (m_CommManager.Device == DeviceTypes.NRA) ? false : true;
            // The LNB feature is shown only when the product name contains "LNB".
            m_LnbFeature.IsVisible = (m_CommManager.ProductName.Contains("LNB")) ? true : false;

            if (m_ApplConfigurationData != null)
            {
                m_AudioDemodFeature.IsVisible = m_ApplConfigurationData.AudioDemoEnabled;
            }

            // "ALL" matches the only result type that GetNewData requests.
            dspProperties02.Value01Text = "ALL";
            ResetParametersChanged();

            // Checking operation mode first
            CheckSetMode();
        }

        /// <summary>
        /// Starts the connect sequence: read the mode, set it if needed, then verify it. Only after
        /// that does the same pattern run for the unit, and finally the configuration is read.
        /// </summary>
        void CheckSetMode()
        {
            ModeGetCommand cmd = new ModeGetCommand();
            cmd.ResponseHandler = ModeGetBase_Handler;
            SendCmd(cmd);
        }

        void ModeGetBase_Handler(ModeGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Already in LEVEL mode, so the mode is not set again and the unit check runs
                // next.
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

        /// <summary>
        /// The mode is read again after setting it because the set response alone is not treated as
        /// proof that the switch worked.
        /// </summary>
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

        /// <summary>
        /// Second reading of the mode: if the device still does not report LEVEL, the connection is
        /// closed, since measurements in another mode would not fit this screen.
        /// </summary>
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
                    m_CommManager.Close();
                    MessageBox.Show(this, "Could not switch to 'LEVEL' - mode!", "Communication",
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

        void UnitGetBase_Handler(UnitGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // An exact, case-sensitive match with "dBm" skips the set step; any other reply
                // causes a unit set followed by a second check.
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
        /// As in the mode check, a unit that still differs after setting closes the connection
        /// rather than showing values in a foreign unit.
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

        protected override void OnDisconnected()
        {
            // Stopping the timer ends the polling chain; a response still on its way can start one
            // more request through its handler.
            tmrPollingTimer.Enabled = false;
            tsMenu.Enabled = false;
        }

        protected override void OnReadingConfigCompleted()
        {
            // Reset polling. Will be restarted in case of measurement is running
            tmrPollingTimer.Enabled = false;
            // With true, the interval goes back to the default and the update-rate statistics
            // restart for the new configuration.
            ResetPollingAndUpdateRate(true);

            // Important: GUI will be updated upon responses of level and sweep-state command!
            OnParameterChanged();
            
            // Reestablish device state --> reset sweep counter
            SweepStateGetCommand cmdSW = new SweepStateGetCommand();
            // The polling timer is only re-enabled from this handler, once the device has
            // answered.
            cmdSW.ResponseHandler = SweepStateAfterConfiUpdateGet_Handler;
            SendCmd(cmdSW);
        }

        void SweepStateAfterConfiUpdateGet_Handler(SweepStateGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Zeroing both counters means the first polled counter above zero counts as new
                // and leads straight to a data fetch.
                m_NewSweepCounter = 0;
                m_LastSweepCounter = 0;
                tmrPollingTimer.Enabled = true;
            }
        }
        #endregion

        #region Notifications from levelmeter feature
        private void m_LevelMeterControl_ReadConfigurationCompleted(object sender, DemoFeatureEventArgs e)
        {
            // Setting SelectedItem below raises SelectedIndexChanged; suspension stops those
            // handlers from sending the same values back to the device.
            m_ControlEventsSuspended = true;

            try
            {
                #region Display controls

                string strDouble = "";
                // If the frequency cannot be formatted, the previous text is left in place.
                if (Base.TryParseDoubleToHz(m_LevelMeterFeature.ConfigData.Fcent, NFI, false, out strDouble))
                {
                    dspProperties01.Value01Text = strDouble;
                }

                dspProperties02.Value02Text = m_LevelMeterFeature.ConfigData.Rbw.DisplayString;
                // Each list is cleared and refilled before selecting, so the selected item must be
                // one of the listed objects for the combo to show it.
                tscbRBW.Items.Clear();
                foreach (RBWListGetCommand.RBW itm in m_LevelMeterFeature.ConfigData.RbwList)
                {
                    tscbRBW.Items.Add(itm);
                }
                tscbRBW.SelectedItem = m_LevelMeterFeature.ConfigData.Rbw;

                dspProperties02.Value03Text = m_LevelMeterFeature.ConfigData.Vbw.DisplayString;
                tscbVBW.Items.Clear();
                foreach (VBWListGetCommand.VBW itm in m_LevelMeterFeature.ConfigData.VbwList)
                {
                    tscbVBW.Items.Add(itm);
                }
                tscbVBW.SelectedItem = m_LevelMeterFeature.ConfigData.Vbw;
                
                dspProperties01.Value02Text = m_LevelMeterFeature.ConfigData.Rl.DisplayString;
                tscbReferenceLevel.Items.Clear();
                foreach (ReferenceLevelListGetCommand.RL itm in m_LevelMeterFeature.ConfigData.RlList)
                {
                    tscbReferenceLevel.Items.Add(itm);
                }
                tscbReferenceLevel.SelectedItem = m_LevelMeterFeature.ConfigData.Rl;

                dspProperties01.Value04Text = m_LevelMeterFeature.ConfigData.AvgItem.DisplayString;
                tscbAvgValue.Items.Clear();
                foreach (LevelAvgListGetCommand.LevelAvgItem itm in m_LevelMeterFeature.ConfigData.AvgList)
                {
                    tscbAvgValue.Items.Add(itm);
                }
                tscbAvgValue.SelectedItem = m_LevelMeterFeature.ConfigData.AvgItem;
                #endregion
            }
            catch (Exception)
            {
                // Any failure while filling the controls closes the connection; the finally block
                // still lifts the suspension.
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

        private void tmrPollingTimer_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so that only one sweep state query is outstanding; the timer is
            // restarted only by WaitForPolling or after a configuration read.
            tmrPollingTimer.Enabled = false;

            SweepStateGetCommand cmdSW = new SweepStateGetCommand();
            cmdSW.ResponseHandler = SweepStateGet_Handler;
            SendCmd(cmdSW);
        }

        /// <summary>
        /// Waits half the reported sweep time, used directly as the interval in milliseconds. For
        /// example, 250 gives 125; a value of 1 gives 0.5, which Convert.ToInt32 rounds to 0, so
        /// the default of 30 is used.
        /// </summary>
        void WaitForPolling(double CmdSweepTime)
        {
            int WaitTime = 0;
            try
            {
                WaitTime = Convert.ToInt32(CmdSweepTime * 0.5);
                if (WaitTime > 0)
                {
                    tmrPollingTimer.Interval = WaitTime;
                }
                else
                {
                    tmrPollingTimer.Interval = PollingDefaultDelayTime; // [ms]
                }
            }
            catch (Exception) { }
            tmrPollingTimer.Start();
        }

        void SweepStateGet_Handler(SweepStateGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Shifts the counters: the previous reading becomes the last one, and the device's
                // current counter becomes the new one.
                m_LastSweepCounter = m_NewSweepCounter;
                m_NewSweepCounter = Command.SweepCounter;

                if (m_NewSweepCounter != m_LastSweepCounter)
                {
                    // The sweep time display is refreshed only when a new sweep has been counted.
                    SweepTime = Command.SweepTime;
                }

                // Pending shell requests are served here, between polls, and each one returns
                // without scheduling another poll, which ends the polling chain.
                if (m_PendingFormClosing)
                {
                    m_Shell.ClosePending();
                    return;
                }
                if (m_PendingDisconnect)
                {
                    m_PendingDisconnect = false;
                    m_CommManager.Disconnect(SendRemoteOff);
                    return;
                }
                if (m_PendingShutdown)
                {
                    m_PendingShutdown = false;
                    m_Shell.SendSetShutdownCommand();
                    return;
                }
                if (m_PendingSendCommand != null)
                {
                    // Blocks until the communication manager is free, checking every 60 ms, before
                    // sending the deferred command.
                    while (m_CommManager.IsBusy)
                    {
                        Thread.Sleep(60);
                    }
                    m_CommManager.SendCommand(m_PendingSendCommand);
                    m_PendingSendCommand = null;
                    return;
                }

                // The counter is unsigned, so this case means zero. A drop to zero from a nonzero
                // count rereads the configuration; staying at zero just waits.
                if (m_NewSweepCounter <= 0)
                {
                    if (m_LastSweepCounter != 0)
                    {
                        m_LastSweepCounter = 0;
                        GetConfigurationFromDevice();
                    }
                    else
                    {
                        WaitForPolling(Command.SweepTime);
                    }
                }
                else
                {
                    // A counter lower than before (for example 7 then 3) is treated as a restart
                    // on the device, so the configuration is read again; a higher one (5 then 7)
                    // fetches data; an equal one waits.
                    if (m_NewSweepCounter < m_LastSweepCounter)
                    {
                        GetConfigurationFromDevice();
                    }
                    else if (m_NewSweepCounter > m_LastSweepCounter)
                    {
                        GetNewData();
                    }
                    else
                    {
                        WaitForPolling(Command.SweepTime);
                    }
                }
            }
        }

        protected void GetNewData()
        {
            tmrPollingTimer.Enabled = false;

            LevelGetCommand cmdLEV = new LevelGetCommand();
            {
                cmdLEV.ResultType = "ALL";  // only available resulttype
                cmdLEV.ResponseHandler = LevelGet_Handler;
                // Stamps the request with the current change counter so its response can be
                // checked by GUISynchronized.
                cmdLEV.SynCount = SynCount;
                SendCmd(cmdLEV);
            }
        }
        #endregion

        #region Handling new data

        void LevelGet_Handler(LevelGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                m_ControlEventsSuspended = true;
             
                // Storing the response counter here means the following sweep state reply is
                // compared against the sweep these values came from.
                m_NewSweepCounter = Command.SweepCounter;

                // Update data view
                bool addDataSuccess = false;

                // Values reach the data view only while the chart is switched on and the main tab
                // is selected; the counter and rate displays update either way.
                if (m_IsChartOn && (tabControl.SelectedTab == tbpMain))
                {
                    vData.OnNewValues(Command, BaseUnit, ParametersChanged, ref addDataSuccess);
                }

                // Display current counter
                dspProperties03.Value02Text = Command.SweepCounter.ToString();

                // Update avg value of rate
                try
                {
                    m_swUpdateRate.Stop();
                    if (m_swUpdateRate.ElapsedMilliseconds > 0)
                    {
                        // The rate is the reciprocal of the interval between responses; for
                        // example, 40 ms elapsed adds 1000 / 40 = 25 frames per second to the
                        // average.
                        m_UpdateRateAvg.AddValue(1000 / Convert.ToDouble(m_swUpdateRate.ElapsedMilliseconds));
                        UpdateRate = m_UpdateRateAvg.Avg;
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
                // Asks for the sweep state again right away instead of waiting for the timer, so
                // consecutive sweeps are fetched back to back.
                cmdSW.ResponseHandler = SweepStateGet_Handler;
                SendCmd(cmdSW);
            }
        }
        #endregion

        #region Handling new user values

        private void tsbFcent_Click(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            // The dialog starts from the current center frequency, and the feature is only called
            // when the dialog closes with OK.
            uiSetFrequency g = new uiSetFrequency(m_LevelMeterFeature.ConfigData.Fcent);
            if (InputContainer.Show(this, g) == DialogResult.OK)
            {
                m_LevelMeterFeature.SetFcent(g.Fcent);
            }
            // The dialog is disposed on both outcomes once its value has been read.
            g.Dispose();
            g = null;
        }

        /// <summary>
        /// Opening the tool strip drop-down immediately opens its combo list, so a single click
        /// shows the choices.
        /// </summary>
        private void tsddbRBW_DropDownOpened(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tscbRBW.DroppedDown = true;
        }

        /// <summary>
        /// Closing the combo list also closes the surrounding drop-down; the same pairing is used
        /// for VBW, reference level and averaging.
        /// </summary>
        private void tscbRBW_DropDownClosed(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            tsddbRBW.HideDropDown();
        }
        private void tscbRBW_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            // The combo holds the RBW objects added from the configuration list, so the cast gets
            // back the exact entry; a null selection sends nothing.
            RBWListGetCommand.RBW rbw = (RBWListGetCommand.RBW)tscbRBW.SelectedItem;
            if (rbw != null)
            {
                m_LevelMeterFeature.SetRbw(rbw);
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

            // As with RBW, the selected list object is handed to the feature unchanged; a null
            // selection sends nothing.
            VBWListGetCommand.VBW vbw = (VBWListGetCommand.VBW)tscbVBW.SelectedItem;
            if (vbw != null)
            {
                m_LevelMeterFeature.SetVbw(vbw);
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

            // Reference level entries come from the list filled in on configuration read; a null
            // selection sends nothing.
            ReferenceLevelListGetCommand.RL rl = (ReferenceLevelListGetCommand.RL)tscbReferenceLevel.SelectedItem;
            if (rl != null)
            {
                m_LevelMeterFeature.SetRl(rl);
            }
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

            // The average entry is passed to the feature through SetAvgTime; a null selection
            // sends nothing.
            LevelAvgListGetCommand.LevelAvgItem avgItem = (LevelAvgListGetCommand.LevelAvgItem)tscbAvgValue.SelectedItem;
            if (avgItem != null)
            {
                m_LevelMeterFeature.SetAvgTime(avgItem);
            }
        }

        /// <summary>
        /// Unlike the combo handlers, the reset items are not blocked by m_ControlEventsSuspended.
        /// </summary>
        private void tsmiResetMinMax_Click(object sender, System.EventArgs e)
        {
            m_LevelMeterFeature.ResetMinMax();
        }

        private void tsmiResetAll_Click(object sender, System.EventArgs e)
        {
            m_LevelMeterFeature.ResetAll();
        }
        private void tsbGraphicalUpdate_Click(object sender, System.EventArgs e)
        {
            if (m_ControlEventsSuspended) return;

            // Only the flag changes here; LevelGet_Handler checks it on every response before
            // updating the data view.
            m_IsChartOn = !m_IsChartOn;

            if (m_IsChartOn)
            {
                tsbGraphicalUpdate.Text = "Chart Off";
                tsbGraphicalUpdate.Image = imlToggleButtons.Images["ChartOff"];
                // The info label names the paused state while updates are off and is blanked while
                // they run.
                vData.InfoLabelText = "";
            }
            else
            {
                tsbGraphicalUpdate.Text = "Chart On";
                tsbGraphicalUpdate.Image = imlToggleButtons.Images["ChartOn"];
                vData.InfoLabelText = "[Chart update paused]";
            }
        }

        private void tsMenu_MouseEnter(object sender, EventArgs e)
        {
            // Gives the tool strip keyboard focus as soon as the pointer enters it.
            tsMenu.Focus();
        }
        #endregion
    }
    // ================================================================================
    #endregion
}
