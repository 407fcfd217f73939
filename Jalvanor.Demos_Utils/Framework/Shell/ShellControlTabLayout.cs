/*
 * Base shell control that hosts demo features, sends their commands through the communication
 * manager and runs device configuration reads and writes one feature at a time, moving on each
 * time a feature raises its completion event. The shared index m_FeatureIndex drives both chains,
 * and a finished write chain always starts a full read chain. At the first read after a connect,
 * each feature's menu items and configuration tab pages are shown or hidden to match its
 * availability and visibility. Derived controls must override Menu, OnConnected, OnDisconnected
 * and OnReadingConfigCompleted, because the base versions throw.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos_Utils.Framework.Shell
{
    public partial class ShellControlTabLayout : IShellControlBase
    {
        // ********************************************************************
        #region private members

        protected volatile bool m_ControlEventsSuspended;

        /// <summary>
        /// True from construction and again after each successful connect; while true, the read
        /// chain calls CheckFeatureVisible for each feature it finishes. It is cleared when a read
        /// chain or a single read completes.
        /// </summary>
        private volatile bool m_IsStartup = true;
        protected bool m_PendingFormClosing = false;
        protected bool m_PendingDisconnect = false;
        protected bool m_PendingShutdown = false;
        /// <summary>
        /// Holds the last command that could not be sent because the communication manager was
        /// busy; a later busy send replaces it, and a disconnect clears it.
        /// </summary>
        protected AbstractCommand m_PendingSendCommand = null;

        /// <summary>
        /// Position in m_Features for the read and write chains; both chains share it, so only one
        /// should run at a time.
        /// </summary>
        private int m_FeatureIndex = 0;
        protected bool m_IsChartOn = true;

        /// <summary>
        /// Created in the constructor with a 1000 ms interval; this class only ever disables it,
        /// when a feature sends a command or a configuration read starts.
        /// </summary>
        protected System.Windows.Forms.Timer tmrPollingTimer;

        /// <summary>
        /// InvariantInfo is read-only, so the formats are cloned to get writable copies that the
        /// constructor can change without touching the shared invariant instance.
        /// </summary>
        protected System.Globalization.NumberFormatInfo NFI = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();
        protected System.Globalization.NumberFormatInfo NFI2 = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();

        #endregion


        // ********************************************************************
        #region cTor/dTor

        public ShellControlTabLayout()
            : base()
        {
            // Must run first so the designer controls exist before anything else uses them.
            InitializeComponent();
            this.tmrPollingTimer = new System.Windows.Forms.Timer();
            this.tmrPollingTimer.Interval = 1000;
            if (!this.DesignMode)
            {
                // Digits are grouped with spaces; with the "N" format 1234567.891 gives "1 234
                // 567.89" through NFI and "1 234 568" through NFI2, which has no decimals.
                NFI.NumberGroupSeparator = " ";
                NFI2.NumberGroupSeparator = " ";
                NFI2.NumberDecimalDigits = 0;
            }
        }

        #endregion


        // ********************************************************************
        #region Feature register

        private List<IDemoFeature> m_Features = new List<IDemoFeature>();

        /// <summary>
        /// Features are read and written in the order they are registered. Their menu items are
        /// added hidden, and tab pages are not added at all; both appear only when
        /// CheckFeatureVisible runs in the startup read chain. A feature with menu items needs an
        /// overridden Menu, or this throws.
        /// </summary>
        protected void RegisterFeature(IDemoFeature Feature)
        {
            Feature.SendCmd += Feature_SendCmd;
            Feature.CommandError += Feature_CommandError;
            Feature.SendConfigurationCompleted += Feature_SendConfigurationCompleted;
            Feature.ReadConfigurationCompleted += Feature_ReadConfigurationCompleted;
            if ((Feature.MenuItems != null) && (Feature.MenuItems.Length != 0))
            {
                for (int i = 0; i < Feature.MenuItems.Length; i++)
                {
                    Feature.MenuItems[i].Visible = false;
                    this.Menu.Items.Add(Feature.MenuItems[i]);
                }
            }
            this.m_Features.Add(Feature);
        }

        /// <summary>
        /// Undoes RegisterFeature and also takes out any tab pages that CheckFeatureVisible added;
        /// the Contains checks let this run whether or not the items are currently shown.
        /// </summary>
        protected void RemoveFeature(IDemoFeature Feature)
        {
            this.m_Features.Remove(Feature);
            Feature.SendCmd -= Feature_SendCmd;
            Feature.CommandError -= Feature_CommandError;
            Feature.SendConfigurationCompleted -= Feature_SendConfigurationCompleted;
            Feature.ReadConfigurationCompleted -= Feature_ReadConfigurationCompleted;
            if ((Feature.MenuItems != null) && (Feature.MenuItems.Length != 0))
            {
                for (int i = 0; i < Feature.MenuItems.Length; i++)
                {
                    if (this.Menu.Items.Contains(Feature.MenuItems[i]))
                    {
                        this.Menu.Items.Remove(Feature.MenuItems[i]);
                    }
                }
            }
            if ((Feature.ConfigTabPages != null) && (Feature.ConfigTabPages.Length != 0))
            {
                for (int i = 0; i < Feature.ConfigTabPages.Length; i++)
                {
                    if (this.tbcDisplay.Controls.Contains(Feature.ConfigTabPages[i]))
                    {
                        this.tbcDisplay.Controls.Remove(Feature.ConfigTabPages[i]);
                    }
                }
            }
        }

        private void Feature_SendCmd(object sender, SendCmdEventArgs e)
        {
            // Polling is switched off before the feature's command goes out; SendCmd either sends
            // it now or keeps it as the pending command.
            this.tmrPollingTimer.Enabled = false;
            this.SendCmd(e.Cmd);
        }

        private void Feature_CommandError(object sender, SendCmdEventArgs e)
        {
            // Lets ValidateCommand decide, so an error category other than NoError or Warning
            // shows a message and closes the connection.
            ValidateCommand(e.Cmd);
        }

        protected void ResetFeatureDisplayControls()
        {
            foreach (IDemoFeature feature in this.m_Features)
            {
                feature.ResetDisplayControls();
            }
        }

        protected void ResetFeatureIsAvailableState()
        {
            foreach (IDemoFeature feature in this.m_Features)
            {
                feature.ResetIsAvailable();
            }
        }

        #endregion


        // ********************************************************************
        #region Config read/write of device and via XML

        protected void GetConfigurationFromDevice()
        {
            // Starts a full read chain: polling stops, every feature's display is reset and the
            // chain begins at the first feature.
            this.tmrPollingTimer.Enabled = false;
            this.ResetFeatureDisplayControls();
            this.m_FeatureIndex = 0;
            ReadFeatureConfig();
        }

        private void ReadFeatureConfig()
        {
            // Reads one feature with the loop flag set; its ReadConfigurationCompleted event
            // advances the chain. With an empty list, or once the index passes the last feature,
            // the chain ends at once.
            if (this.m_FeatureIndex < this.m_Features.Count)
            {
                this.m_Features[this.m_FeatureIndex].ReadConfiguration(true);
            }
            else
            {
                this.m_FeatureIndex = 0;
                this.m_IsStartup = false;
                OnReadingConfigCompleted();
            }
        }

        private void Feature_ReadConfigurationCompleted(object sender, DemoFeatureEventArgs e)
        {
            // Loop completions advance the chain: with three features, completions at index 0, 1
            // and 2 raise it to 3, and the next ReadFeatureConfig call ends the chain. A
            // completion without the loop flag, such as the single read started from
            // Feature_SendConfigurationCompleted, ends reading without moving the index.
            if (e.IsLoop)
            {
                // The bounds check keeps a stray loop completion from indexing past the list.
                if (this.m_IsStartup && (this.m_FeatureIndex < this.m_Features.Count))
                {
                    CheckFeatureVisible(this.m_Features[this.m_FeatureIndex]);
                }
                this.m_FeatureIndex++;
                ReadFeatureConfig();
            }
            else
            {
                this.m_IsStartup = false;
                OnReadingConfigCompleted();
            }
        }

        protected void CheckFeatureVisible(IDemoFeature Feature)
        {
            try
            {// changes the visibility of menu item and/or TabPage
                // A feature is shown only if it is both available and visible; otherwise its menu
                // items are hidden and its tab pages are taken out of tbcDisplay.
                bool isVisible = (Feature.IsAvailable && Feature.IsVisible);
                if ((Feature.MenuItems != null) && (Feature.MenuItems.Length != 0))
                {
                    for (int i = 0; i < Feature.MenuItems.Length; i++)
                    {
                        Feature.MenuItems[i].Visible = isVisible;
                    }
                }
                if ((Feature.ConfigTabPages != null) && (Feature.ConfigTabPages.Length != 0))
                {
                    for (int i = 0; i < Feature.ConfigTabPages.Length; i++)
                    {
                        if (isVisible)
                        {
                            if (!this.tbcDisplay.Controls.Contains(Feature.ConfigTabPages[i]))
                            {
                                this.tbcDisplay.Controls.Add(Feature.ConfigTabPages[i]);
                            }
                        }
                        else
                        {
                            if (this.tbcDisplay.Controls.Contains(Feature.ConfigTabPages[i]))
                            {
                                this.tbcDisplay.Controls.Remove(Feature.ConfigTabPages[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { /* ignore it */ }
        }

        /// <summary>
        /// Writes every feature in turn; after the last one, WriteFeatureConfig starts a full read
        /// so the displays show what the device now holds.
        /// </summary>
        protected void SetConfigurationToDevice()
        {
            this.m_FeatureIndex = 0;
            WriteFeatureConfig();
        }

        private void WriteFeatureConfig()
        {
            if (this.m_FeatureIndex < this.m_Features.Count)
            {
                this.m_Features[this.m_FeatureIndex].SendConfiguration(true);
            }
            else
            {
                this.m_FeatureIndex = 0;
                this.GetConfigurationFromDevice();
            }
        }

        private void Feature_SendConfigurationCompleted(object sender, DemoFeatureEventArgs e)
        {
            // Loop completions advance the write chain. An independent completion re-reads only
            // the sending feature, and that read skips the visibility check because it has no loop
            // flag. Any other completion, or a sender that is not a feature, re-reads everything.
            if (e.IsLoop)
            {
                this.m_FeatureIndex++;
                WriteFeatureConfig();
            }
            else if (e.IsIndependent)
            {
                IDemoFeature feature = sender as IDemoFeature;
                if (feature != null)
                {
                    feature.ReadConfiguration(false);
                }
                else
                {
                    this.GetConfigurationFromDevice();
                }
            }
            else
            {
                this.GetConfigurationFromDevice();
            }
        }

        /// <summary>
        /// Every feature gets the same Error reference, so a later feature can overwrite an earlier
        /// error. The result is always false because isChanged is never set.
        /// </summary>
        public bool TryReadXmlUserConfig(System.Xml.XmlNode xmlNode, ref System.Exception Error)
        {
            bool isChanged = false;
            foreach (IDemoFeature feature in m_Features)
            {
                feature.TryReadXmlUserConfig(xmlNode, ref Error);
            }
            return isChanged;
        }

        /// <summary>
        /// Same pattern as TryReadXmlUserConfig: a shared Error reference and an unchanged false
        /// result.
        /// </summary>
        public bool TryWriteXmlUserConfig(System.Xml.XmlTextWriter xmlTextWriter, ref System.Exception Error)
        {
            bool isChanged = false;
            foreach (IDemoFeature feature in m_Features)
            {
                feature.TryWriteXmlUserConfig(xmlTextWriter, ref Error);
            }
            return isChanged;
        }

        #endregion


        // ********************************************************************
        #region events

        public override bool PendingDisconnect
        {
            // Write-only flags; of the three, only the form-closing flag is read here, in
            // ValidateCommand.
            set { this.m_PendingDisconnect = value; }
        }

        public override bool PendingShutdown
        {
            set { this.m_PendingShutdown = value; }
        }

        public override bool PendingFormClosing
        {
            set { this.m_PendingFormClosing = value; }
        }

        protected virtual ToolStrip Menu
        {
            // Derived controls must supply their tool strip; RegisterFeature, RemoveFeature and a
            // disconnect all use it.
            get { throw new Exception("Please override property 'protected virtual ToolStrip Menu'"); }
        }

        protected override void m_CommManager_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            switch (e.NewState)
            {
                // The pending command is dropped and the menu disabled before derived handling
                // runs.
                case CommunicationManager.ConnectionStates.NotConnected:
                    m_PendingSendCommand = null;
                    this.Menu.Enabled = false;
                    OnDisconnected();
                    break;
                case CommunicationManager.ConnectionStates.Connected:
                    // A connect with an error code does nothing here; a clean connect re-arms the
                    // startup visibility check and resets every feature's display and
                    // availability.
                    if (e.ErrorCode == CommunicationManager.ErrorCode.NoError)
                    {
                        this.m_IsStartup = true;
                        ResetFeatureDisplayControls();
                        ResetFeatureIsAvailableState();
                        OnConnected();
                    }
                    break;

                // These two states are not handled and throw if they are reported.
                case CommunicationManager.ConnectionStates.ReConnected:
                    throw new NotImplementedException("CommunicationManager.ConnectionStates.ReConnected");
                case CommunicationManager.ConnectionStates.OnDemand:
                    throw new NotImplementedException("CommunicationManager.ConnectionStates.OnDemand");
                default:
                    break;
            }
        }

        /// <summary>
        /// Base versions throw, so each derived control must override all three.
        /// </summary>
        protected virtual void OnDisconnected()
        {
            throw new Exception("Please override 'protected virtual void OnDisconnected()', to e.g. stop polling timer,...");
        }

        protected virtual void OnConnected()
        {
            throw new Exception("Please override 'protected virtual void OnConnected()', to e.g. stop polling timer,...");
        }

        protected virtual void OnReadingConfigCompleted()
        {
            throw new Exception("Please override 'protected virtual void OnReadingConfigCompleted()'!");
        }

        protected void SendCmd(AbstractCommand Cmd)
        {
            // Only one command goes to the manager at a time; while it is busy the command is
            // stored in m_PendingSendCommand, replacing any earlier one.
            if (!this.m_CommManager.IsBusy)
            {
                this.m_CommManager.SendCommand(Cmd);
            }
            else
            {
                this.m_PendingSendCommand = Cmd;
            }
        }

        #endregion


        // ********************************************************************
        #region helper functions

        protected void ShowMsg(string Message)
        {
            MessageBox.Show(this, Message, "Communication", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected void ShowMsg(string Message, AbstractCommand Cmd)
        {
            // Reads Cmd.Error.Message, so it needs a command whose Error is set, as
            // ValidateCommand checks first.
            MessageBox.Show(this, Message + "\r\n" + Cmd.ToString() + ":\r\n" + Cmd.Error.Message, "Communication", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected bool ValidateCommand(AbstractCommand Cmd)
        {
            bool isValid = false;
            // A null command or a command without an Error counts as unknown and is handled like a
            // failure.
            if ((Cmd != null) && (Cmd.Error != null))
            {
                // NoError and Warning both pass; any other category shows the error, closes the
                // connection and, if a form close is pending, tells the shell to finish closing.
                if (Cmd.Error.Category == ErrorCategory.NoError)
                {
                    isValid = true;
                }
                else if (Cmd.Error.Category == ErrorCategory.Warning)
                {
                    isValid = true;
                }
                else
                {
                    ShowMsg("Error while communication", Cmd);
                    this.m_CommManager.Close();
                    if (m_PendingFormClosing)
                    {
                        this.m_Shell.ClosePending();
                    }
                }
            }
            else
            {
                ShowMsg("Command unknown.");
                this.m_CommManager.Close();
                if (m_PendingFormClosing)
                {
                    this.m_Shell.ClosePending();
                }
            }
            return isValid;
        }

        protected void SetStatusLabel(bool IsWarning, string Text)
        {
            this.lblStatus.Text = Text;
            // Warnings are shown white on orange-red; other text gets the orange and black colours
            // the label starts with.
            if (IsWarning)
            {
                lblStatus.BackColor = System.Drawing.Color.OrangeRed;
                lblStatus.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                lblStatus.BackColor = System.Drawing.Color.Orange;
                lblStatus.ForeColor = System.Drawing.Color.Black;
            }
        }
        #endregion




    }
}
