/*
 * Reads and writes one group of audio and demodulator settings on a server through command
 * objects, and shows the results on a toolbar button and a single tab page. Reading and sending
 * are both chains. Each entry point builds one command and passes it to SendCmd subscribers. Each
 * response handler validates the reply, stores values in the shared AudioDemodData, and sends the
 * next command, so only the final handler raises the completion event. m_IsAvailable gates the
 * start of every read, send and single-setting operation, and m_IsLoop is stored at the start of
 * an operation and echoed in every completion event.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos_Utils.Framework.Features.Demod
{
    /// <summary>
    /// Callers get no result from the read, send or setter methods. Progress and failure are
    /// reported only through the four events below, which are raised from the response handlers.
    /// </summary>
    public class AudioDemodFeature : IDemoFeature
    {
        #region Events

        /// <summary>
        /// Raised after the last step of the read chain. It is also raised directly when a read is
        /// skipped or when the server rejects the first mode query as a command error.
        /// </summary>
        public event DemoFeatureEventHandler ReadConfigurationCompleted;
        /// <summary>
        /// Raised after the last step of a full send, after a single setter's reply validates, or
        /// directly when a send is skipped.
        /// </summary>
        public event DemoFeatureEventHandler SendConfigurationCompleted;
        /// <summary>
        /// Every outgoing command goes through this event via OnSendCmd. With no subscriber,
        /// nothing is sent and no chain in this class advances.
        /// </summary>
        public event SendCmdEventHandler SendCmd;
        /// <summary>
        /// Raised by ValidateCommand for a null command, a command whose Error is null, or any
        /// error category other than NoError or Warning.
        /// </summary>
        public event SendCmdEventHandler CommandError;

        #endregion

        #region Fields

        /// <summary>
        /// Copied into every DemoFeatureEventArgs. ReadConfiguration and SendConfiguration store
        /// the caller's value, and the single setters force it to false. Because one field is
        /// shared by all operations, starting another operation before a chain finishes changes the
        /// value the earlier chain reports.
        /// </summary>
        private bool m_IsLoop;

        /// <summary>
        /// Holds the values last read from or sent to the server. TryReadXmlUserConfig and the
        /// ConfigData setter replace the whole object, and the handlers always write into whichever
        /// instance is current when their reply arrives.
        /// </summary>
        private AudioDemodData m_ConfigData = new AudioDemodData();

        /// <summary>
        /// Starts true. Only DemodModeGet_Handler and ResetIsAvailable change it.
        /// </summary>
        private bool m_IsAvailable = true;
        private bool m_IsVisible = true;
        private bool m_UseMenuItems;
        private bool m_UseDisplayItems;

        /// <summary>
        /// Filled once by InitializeMenuComponents, with the separator first and the button second.
        /// </summary>
        private ToolStripItem[] m_MenuItems;
        private TabPage[] m_ConfigTabPages;

        // MenuItems
        private ToolStripSeparator tssAudioDemod = new ToolStripSeparator();
        private ToolStripButton tsbAudioDemod = new ToolStripButton();

        // ConfigTabPages
        private TabPage tbpAudioDemod = new TabPage();

        // TableLayoutPanel
        private TableLayoutPanel tlpAudioDemod = new TableLayoutPanel();

        // Displays
        private Display dspAudioDemod01 = new Display();

        #endregion

        #region Constructors

        /// <summary>
        /// Both builders run here, so MenuItems and ConfigTabPages are already filled when the
        /// constructor returns.
        /// </summary>
        public AudioDemodFeature()
        {
            this.InitializeMenuComponents();
            this.InitializeDisplayComponents();
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Initializes the menu items associated with this feature.
        /// </summary>
        protected void InitializeMenuComponents()
        {
            // tsbAudioDemod
            this.tsbAudioDemod.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbAudioDemod.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAudioDemod.Name = "tsbAudioDemod";
            this.tsbAudioDemod.Size = new System.Drawing.Size(96, 22);
            this.tsbAudioDemod.Text = "Audio/Demod...";
            this.tsbAudioDemod.Click += new System.EventHandler(tsbAudioDemod_Click);

            // tssAudioDemod
            this.tssAudioDemod.Name = "tssAudioDemod";
            this.tssAudioDemod.Size = new System.Drawing.Size(6, 25);

            // In this array order the separator comes before the button.
            m_MenuItems = new ToolStripItem[] { tssAudioDemod, tsbAudioDemod };
        }

        /// <summary>
        /// Try to show the configuration dialog.
        /// </summary>
        private void tsbAudioDemod_Click(object sender, System.EventArgs e)
        {
            // The bool result is ignored. While the feature is unavailable, ShowDialog returns
            // false and the click has no effect.
            this.ShowDialog();
        }

        /// <summary>
        /// Initializes the display components associated with this feature.
        /// </summary>
        protected void InitializeDisplayComponents()
        {
            // tbpAudioDemod
            this.tbpAudioDemod.BackColor = System.Drawing.Color.Gainsboro;
            // The table is docked Fill, so it follows the tab page's size, and the tab page owns
            // it as a child control.
            this.tbpAudioDemod.Controls.Add(this.tlpAudioDemod);
            this.tbpAudioDemod.Location = new System.Drawing.Point(4, 22);
            this.tbpAudioDemod.Name = "tbpAudioDemod";
            this.tbpAudioDemod.Margin = new Padding(0);
            this.tbpAudioDemod.Size = new System.Drawing.Size(1032, 84);
            this.tbpAudioDemod.TabIndex = 2;
            this.tbpAudioDemod.Text = "Audio/Demod";

            // tlpAudioDemod
            this.tlpAudioDemod.BackColor = System.Drawing.Color.Gainsboro;
            // There are four equal 25% columns, but only column 0 receives a control. The display
            // therefore takes a quarter of the width and the other three cells stay empty.
            this.tlpAudioDemod.ColumnCount = 4;
            this.tlpAudioDemod.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpAudioDemod.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpAudioDemod.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpAudioDemod.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpAudioDemod.Controls.Add(this.dspAudioDemod01, 0, 0);
            this.tlpAudioDemod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAudioDemod.Location = new System.Drawing.Point(3, 3);
            this.tlpAudioDemod.Margin = new Padding(0);
            this.tlpAudioDemod.Name = "tlpAudioDemod";
            this.tlpAudioDemod.RowCount = 1;
            this.tlpAudioDemod.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpAudioDemod.Size = new System.Drawing.Size(1026, 78);
            this.tlpAudioDemod.TabIndex = 2;

            // dspAudioDemod01
            this.dspAudioDemod01.BackColor = System.Drawing.Color.Silver;
            this.dspAudioDemod01.BackColorValues = System.Drawing.Color.White;
            this.dspAudioDemod01.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspAudioDemod01.ForeColorValues = System.Drawing.SystemColors.ControlText;
            this.dspAudioDemod01.Location = new System.Drawing.Point(0, 0);
            this.dspAudioDemod01.Margin = new Padding(0);
            this.dspAudioDemod01.Name = "dspAudioDemod01";
            this.dspAudioDemod01.Size = new System.Drawing.Size(256, 78);
            this.dspAudioDemod01.TabIndex = 0;
            // The four designators match the four values UpdateDisplayControls writes, in the same
            // order: mode, squelch, BFO, volume.
            this.dspAudioDemod01.Value01Designator = "Mode:";
            this.dspAudioDemod01.Value01Text = "";
            this.dspAudioDemod01.Value01Visible = true;
            this.dspAudioDemod01.Value02Designator = "Squelch:";
            this.dspAudioDemod01.Value02Text = "";
            this.dspAudioDemod01.Value02Visible = true;
            this.dspAudioDemod01.Value03Designator = "BFO:";
            this.dspAudioDemod01.Value03Text = "";
            this.dspAudioDemod01.Value03Visible = true;
            this.dspAudioDemod01.Value04Designator = "Volume:";
            this.dspAudioDemod01.Value04Text = "";
            this.dspAudioDemod01.Value04Visible = true;

            m_ConfigTabPages = new TabPage[] { tbpAudioDemod };
        }

        // Resets the display area to
        // its initial state.
        public void ResetDisplayControls()
        {
            // The guard keeps the reset harmless if the display field is null.
            if (dspAudioDemod01 == null)
            {
                return;
            }

            dspAudioDemod01.Clear();
        }

        // Reset allows making a command available
        // again after a command error occurred.
        public void ResetIsAvailable()
        {
            // After DemodModeGet_Handler clears availability, ReadConfiguration,
            // SendConfiguration, ShowDialog and every setter are skipped. Nothing else in this
            // class turns availability back on.
            m_IsAvailable = true;
        }

        // Update of the display controls.
        private void UpdateDisplayControls()
        {
            // Also called mid-chain, so it must tolerate a missing data object.
            if (dspAudioDemod01 == null || m_ConfigData == null)
            {
                return;
            }

            dspAudioDemod01.Value01Text = m_ConfigData.DemodMode;
            // Squelch and volume text come from the list items that the list handlers matched. If
            // no item matched the stored value, these show whatever item was selected before.
            dspAudioDemod01.Value02Text = m_ConfigData.DemodSquelchItem.DisplayStringRel;
            // BFO is shown as the raw number plus a unit, for example 1500 becomes "1500 Hz".
            dspAudioDemod01.Value03Text = m_ConfigData.DemodBfo.ToString() + " Hz";
            dspAudioDemod01.Value04Text = m_ConfigData.AudioVolumeItem.DisplayStringPercent;
        }

        // Feature is independent.
        // Independent means Jalvanor mode doesn't
        // matter for this feature.
        public bool IsIndependent
        {
            get { return true; }
        }

        // FeatureName of AudioDemodFeature.
        public string FeatureName
        {
            get { return "AudioDemodFeature"; }
        }

        public bool IsAvailable
        {
            get { return m_IsAvailable; }
        }

        public bool IsVisible
        {
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }

        public bool UseMenuItems
        {
            get { return m_UseMenuItems; }
            set { m_UseMenuItems = value; }
        }

        public bool UseDisplayItems
        {
            get { return m_UseDisplayItems; }
            set { m_UseDisplayItems = value; }
        }

        public ToolStripItem[] MenuItems
        {
            get { return m_MenuItems; }
        }

        public TabPage[] ConfigTabPages
        {
            get { return m_ConfigTabPages; }
        }

        /// <summary>
        /// The setter replaces the data object without any server traffic. The new values reach the
        /// server only on the next SendConfiguration or single setter.
        /// </summary>
        public AudioDemodData ConfigData
        {
            get { return m_ConfigData; }
            set { m_ConfigData = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows a configuration dialog.
        /// </summary>
        public bool ShowDialog()
        {
            bool retVal = false;

            if (m_IsAvailable)
            {
                // The dialog is given this feature, shown through InputContainer.Show, and
                // disposed as soon as that call returns.
                var dlg = new uiSetAudioDemod(this);
                InputContainer.Show(dlg);
                dlg.Dispose();

                retVal = true;
            }

            return retVal;
        }

        // Considers IsVisible and IsAvailable for further process steps.
        public void ReadConfiguration(bool IsLoop)
        {
            // Stored before the branch so both paths report the same loop value.
            this.m_IsLoop = IsLoop;

            // A hidden or unavailable feature sends nothing but still raises
            // ReadConfigurationCompleted, so the completion event is raised on every path that
            // does not reach the server.
            if (this.m_IsVisible && this.m_IsAvailable)
            {
                // Starts the eight-step read chain. Each step runs only if the previous reply
                // validated.
                var cmd = new DemodModeGetCommand();
                cmd.ResponseHandler = DemodModeGet_Handler;
                this.OnSendCmd(cmd);
            }
            else if (ReadConfigurationCompleted != null)
            {
                ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        // Considers IsVisible and IsAvailable for further process steps.
        public void SendConfiguration(bool IsLoop)
        {
            // Stored before the branch. The send chain never changes it, so the final handler
            // reports this same value.
            this.m_IsLoop = IsLoop;

            // Set all demodulator properties.
            if (this.m_IsVisible && this.m_IsAvailable)
            {
                // Starts the five-step send chain with the values currently in m_ConfigData.
                SetDemodProperties();
            }
            else if (SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        // Try to read user configuration from XML using XmlNode.
        public bool TryReadXmlUserConfig(XmlNode xmlNode, ref Exception Error)
        {
            bool retVal = false;
            XmlNode node = null;

            try
            {
                // Looks only for a direct child named AudioDemodFeature. If there is no such
                // child, the method returns false, leaves Error untouched and keeps the current
                // data.
                node = xmlNode.SelectSingleNode("AudioDemodFeature");
                if (node != null)
                {
                    // The result is written straight into m_ConfigData through an out parameter,
                    // so the existing data object is replaced by whatever the helper assigns,
                    // whether or not the parse succeeds.
                    retVal = Base.TryParseXmlNodeToObject<AudioDemodData>(node, out m_ConfigData, ref Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null xmlNode, is reported through Error, and
                // the method returns false.
                Error = ex;
            }

            return retVal;
        }

        // Try to write user configuration to XML.
        public bool TryWriteXmlUserConfig(XmlTextWriter xmlTextWriter, ref Exception Error)
        {
            bool retVal = false;

            // The element name matches the one TryReadXmlUserConfig looks for, so written data can
            // be read back. If writing the object throws, WriteEndElement is skipped and the
            // exception is returned through Error.
            try
            {
                // Start our node.
                xmlTextWriter.WriteStartElement("AudioDemodFeature");

                // Write object to text writer.
                retVal = Base.TryWriteObjectToXmlTxtWriter(xmlTextWriter, m_ConfigData, ref Error);

                // End our node.
                xmlTextWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                Error = ex;
            }

            return retVal;
        }

        // Isolated commands.
        public void SetDemodMode(string DemodMode)
        {
            // Each single setter stores the new value in m_ConfigData before sending, so the
            // stored value changes even if the server rejects the command.
            if (m_IsAvailable)
            {
                // Create command object.
                var cmd = new DemodModeSetCommand();

                // Store feature values.
                this.m_ConfigData.DemodMode = DemodMode;

                // Set command values.
                cmd.DemodMode = m_ConfigData.DemodMode;

                // Set command response handler.
                cmd.ResponseHandler = SetDemodMode_Handler;

                // Set loop indiicator to indicate
                // a single operation.
                this.m_IsLoop = false;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        /// <summary>
        /// Shared pattern for the five single-setter replies: completion is raised only when
        /// ValidateCommand accepts the reply and a subscriber exists. m_IsLoop is false here unless
        /// another operation changed it in the meantime.
        /// </summary>
        private void SetDemodMode_Handler(DemodModeSetCommand Command)
        {
            if (ValidateCommand(Command) && SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        /// <summary>
        /// Same pattern as SetDemodMode. The stored squelch is sent as given; DemodSquelchItem is
        /// not re-matched, so the display text keeps the previously matched item.
        /// </summary>
        public void SetDemodSquelch(double DemodSquelch)
        {
            if (m_IsAvailable)
            {
                // Create command object.
                var cmd = new DemodSquelchSetCommand();

                // Store feature values.
                this.m_ConfigData.DemodSquelch = DemodSquelch;

                // Set command values.
                cmd.DemodSquelch = m_ConfigData.DemodSquelch;

                // Set command response handler.
                cmd.ResponseHandler = SetDemodSquelch_Handler;

                // Set loop indiicator to indicate
                // a single operation.
                this.m_IsLoop = false;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        private void SetDemodSquelch_Handler(DemodSquelchSetCommand Command)
        {
            if (ValidateCommand(Command) && SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        /// <summary>
        /// Same pattern as SetDemodMode, for the BFO value shown in Hz on the display.
        /// </summary>
        public void SetDemodBfo(double DemodBfo)
        {
            if (m_IsAvailable)
            {
                // Create command object.
                var cmd = new DemodBfoSetCommand();

                // Store feature values.
                this.m_ConfigData.DemodBfo = DemodBfo;

                // Set command values.
                cmd.DemodBfo = m_ConfigData.DemodBfo;

                // Set command response handler.
                cmd.ResponseHandler = SetDemodBfo_Handler;

                // Set loop indiicator to indicate
                // a single operation.
                this.m_IsLoop = false;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        private void SetDemodBfo_Handler(DemodBfoSetCommand Command)
        {
            if (ValidateCommand(Command) && SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        /// <summary>
        /// Same pattern as SetDemodMode. AudioVolumeItem is not re-matched, so the volume display
        /// text does not change here.
        /// </summary>
        public void SetAudioVolume(double AudioVolume)
        {
            if (m_IsAvailable)
            {
                // Create command object.
                var cmd = new AudioVolumeSetCommand();

                // Store feature values.
                this.m_ConfigData.AudioVolume = AudioVolume;

                // Set command values.
                cmd.AudioVolume = m_ConfigData.AudioVolume;

                // Set command response handler.
                cmd.ResponseHandler = SetAudioVolume_Handler;

                // Set loop indiicator to indicate
                // a single operation.
                this.m_IsLoop = false;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        private void SetAudioVolume_Handler(AudioVolumeSetCommand Command)
        {
            if (ValidateCommand(Command) && SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        /// <summary>
        /// Same pattern as SetDemodMode. The mute state is stored and sent, but it is not shown on
        /// the display.
        /// </summary>
        public void SetAudioMute(bool Mute)
        {
            if (m_IsAvailable)
            {
                // Create command object.
                var cmd = new AudioMuteSetCommand();

                // Store feature values.
                this.m_ConfigData.IsMuted = Mute;

                // Set command values.
                cmd.IsMuted = m_ConfigData.IsMuted;

                // Set command response handler.
                cmd.ResponseHandler = SetAudioMute_Handler;

                // Set loop indiicator to indicate
                // a single operation.
                this.m_IsLoop = false;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        private void SetAudioMute_Handler(AudioMuteSetCommand Command)
        {
            if (ValidateCommand(Command) && SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        // Fire event to inform subscribers.
        private void OnSendCmd(AbstractCommand Cmd)
        {
            // The command is wrapped in SendCmdEventArgs and handed to subscribers. Its
            // ResponseHandler is already set, so a subscriber can route the reply back to the
            // matching handler.
            if (SendCmd != null)
            {
                SendCmd(this, new SendCmdEventArgs(Cmd));
            }
        }

        // Command validation.
        private bool ValidateCommand(AbstractCommand Cmd)
        {
            // Returns true for NoError and Warning, so warnings let a chain continue. Any other
            // category returns false and raises CommandError. For example, a reply with an error
            // category other than those two stops whichever chain called this. A null command, or
            // one whose Error is null, also returns false and passes that command to CommandError.
            bool retVal = false;

            // Check for command error.
            if (Cmd != null && Cmd.Error != null)
            {
                // No error occurred.
                if (Cmd.Error.Category == ErrorCategory.NoError)
                {
                    retVal = true;
                }
                // Warning occurred.
                else if (Cmd.Error.Category == ErrorCategory.Warning)
                {
                    retVal = true;
                }
                // Cmd not processed on server.
                else if (CommandError != null)
                {
                    CommandError(this, new SendCmdEventArgs(Cmd));
                }
            }
            else if (CommandError != null)
            {
                CommandError(this, new SendCmdEventArgs(Cmd));
            }

            return retVal;
        }

        // Command response handlers.
        // The cmd sequence to build the config data
        // is as follows.

        // 1. cmd.DemodModeGet
        private void DemodModeGet_Handler(DemodModeGetCommand Command)
        {
            // The display is cleared before the reply is checked, so after a failed or rejected
            // read it stays blank.
            this.ResetDisplayControls();

            // For the case server doesn't support audio demodulation.
            if (Command.Error != null && Command.Error.Category == ErrorCategory.Command)
            {
                // A Command-category error on this first query is taken to mean the server lacks
                // the feature. The feature becomes unavailable, the mode is set to OFF, and the
                // read completes at once. ValidateCommand is bypassed here, so CommandError is not
                // raised.
                this.m_IsAvailable = false;
                this.m_ConfigData.DemodMode = "OFF";
                if (this.ReadConfigurationCompleted != null)
                {
                    ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
                }
            }
            // Continue config read sequence.
            else if (ValidateCommand(Command))
            {
                // A valid reply turns availability back on before the rest of the chain runs.
                this.m_IsAvailable = true;
                this.m_ConfigData.DemodMode = Command.DemodMode;

                // Continue config read sequence.
                var cmd = new DemodModesListGetCommand();
                cmd.ResponseHandler = DemodModesListGet_Handler;
                OnSendCmd(cmd);
            }
        }

        // 2. cmd.DemodModesListGet
        private void DemodModesListGet_Handler(DemodModesListGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Clear demod mode items.
                this.m_ConfigData.DemodModes.Clear();

                if (Command.Count > 0)
                {
                    // Indexes 0 through Count - 1, reading each entry through the command's
                    // indexer.
                    for (int i = 0; i <= (Command.Count - 1); i++)
                    {
                        this.m_ConfigData.DemodModes.Add(Command[i]);
                    }
                }

                // Continue config read sequence.
                var cmd = new DemodSquelchGetCommand();
                cmd.ResponseHandler = DemodSquelchGet_Handler;
                OnSendCmd(cmd);
            }
        }

        // 3. cmd.DemodSquelchGet
        private void DemodSquelchGet_Handler(DemodSquelchGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // The squelch value must be stored before the list request, because the next
                // handler matches list items against it.
                this.m_ConfigData.DemodSquelch = Command.DemodSquelch;

                // Continue config read sequence.
                var cmd = new DemodSquelchListGetCommand();
                cmd.ResponseHandler = DemodSquelchListGet_Handler;
                OnSendCmd(cmd);
            }
        }

        // 4. cmd.DemodSquelchListGet
        private void DemodSquelchListGet_Handler(DemodSquelchListGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Clear demod squelch items.
                this.m_ConfigData.DemodSquelchItems.Clear();

                // With an empty list, DemodSquelchItem is not reassigned and keeps its earlier
                // value.
                if (Command.Count > 0)
                {
                    DemodSquelchListGetCommand.DemodSquelchItem corDsi;

                    for (int i = 0; i <= (Command.Count - 1); i++)
                    {
                        corDsi = new DemodSquelchListGetCommand.DemodSquelchItem(Command[i]);
                        this.m_ConfigData.DemodSquelchItems.Add(corDsi);

                        // Initialize current demod squelch item.
                        if (corDsi.ValueRel == this.m_ConfigData.DemodSquelch)
                        {
                            this.m_ConfigData.DemodSquelchItem = corDsi;
                        }
                    }
                }

                // Continue config read sequence.
                var cmd = new DemodBfoGetCommand();
                cmd.ResponseHandler = DemodBfoGet_Handler;
                OnSendCmd(cmd);
            }
        }

        // 5. cmd.DemodBfoGet
        private void DemodBfoGet_Handler(DemodBfoGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Stored as received; the display later formats it with a Hz suffix.
                this.m_ConfigData.DemodBfo = Command.DemodBfo;

                // Continue config read sequence.
                var cmd = new AudioVolumeGetCommand();
                cmd.ResponseHandler = AudioVolumeGet_Handler;
                OnSendCmd(cmd);
            }
        }

        // 6. cmd.AudioVolumeGet
        private void AudioVolumeGet_Handler(AudioVolumeGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // The volume must be stored before the volume list request, because the next
                // handler matches list items against it.
                this.m_ConfigData.AudioVolume = Command.AudioVolume;

                // Continue config read sequence.
                var cmd = new AudioVolumeListGetCommand();
                cmd.ResponseHandler = AudioVolumeListGet_Handler;
                OnSendCmd(cmd);
            }
        }

        // 7. cmd.AudioVolumeListGet
        private void AudioVolumeListGet_Handler(AudioVolumeListGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                this.m_ConfigData.AudioVolumeItems.Clear();

                if (Command.Count > 0)
                {
                    AudioVolumeListGetCommand.AudioVolumeItem corAsi;

                    for (int i = 0; i <= (Command.Count - 1); i++)
                    {
                        corAsi = new AudioVolumeListGetCommand.AudioVolumeItem(Command[i]);
                        this.m_ConfigData.AudioVolumeItems.Add(corAsi);

                        // Initialize current audio volume item.
                        if (corAsi.ValueRel == this.m_ConfigData.AudioVolume)
                        {
                            this.m_ConfigData.AudioVolumeItem = corAsi;
                        }
                    }
                }

                // The display is refreshed here because every value it shows is now in place. Mute
                // is not shown, so the refresh does not wait for the last step.
                this.UpdateDisplayControls();

                // Continue config read sequence.
                var cmd = new AudioMuteGetCommand();
                cmd.ResponseHandler = AudioMuteGet_Handler;
                OnSendCmd(cmd);
            }
        }

        // 8. cmd.AudioMuteGet
        private void AudioMuteGet_Handler(AudioMuteGetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // This is the last step of the read chain. If this reply fails validation,
                // CommandError is raised and ReadConfigurationCompleted is not.
                this.m_ConfigData.IsMuted = Command.IsMuted;

                // Inform subscribers that config read has completed.
                if (this.ReadConfigurationCompleted != null)
                {
                    ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
                }
            }
        }

        // Command send sequence to set
        // demodulator properties.
        // The sequence to send the config data
        // is as follows.

        // 1. cmd.DemodModeSet
        private void SetDemodProperties()
        {
            // This repeats the availability check made by SendConfiguration. Unlike the single
            // setters, it leaves m_IsLoop as SendConfiguration stored it.
            if (m_IsAvailable)
            {
                // Create command object.
                var cmd = new DemodModeSetCommand();

                // Store feature values.
                cmd.DemodMode = this.m_ConfigData.DemodMode;

                // Set command response handler.
                cmd.ResponseHandler = DemodModeSet_Handler;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
            else if (this.SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        private void DemodModeSet_Handler(DemodModeSetCommand Command)
        {
            // Each set handler sends the next value from m_ConfigData only after the previous
            // reply validates. On failure the chain stops after CommandError, and that send never
            // raises SendConfigurationCompleted.
            if (ValidateCommand(Command))
            {
                // Create command object.
                var cmd = new DemodSquelchSetCommand();

                // Store feature values.
                cmd.DemodSquelch = this.m_ConfigData.DemodSquelch;

                // Set command response handler.
                cmd.ResponseHandler = DemodSquelchSet_Handler;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        // 2. cmd.DemodSquelchSet
        private void DemodSquelchSet_Handler(DemodSquelchSetCommand Command)
        {
            // Values are read from m_ConfigData when each step runs, so changes made to the data
            // while the chain is running are picked up by the later steps.
            if (ValidateCommand(Command))
            {
                // Create command object.
                var cmd = new DemodBfoSetCommand();

                // Store feature values.
                cmd.DemodBfo = this.m_ConfigData.DemodBfo;

                // Set command response handler.
                cmd.ResponseHandler = DemodBfoSet_Handler;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        // 3. cmd.DemodBfoSet
        private void DemodBfoSet_Handler(DemodBfoSetCommand Command)
        {
            if (ValidateCommand(Command))
            {
                // Create command object.
                var cmd = new AudioVolumeSetCommand();

                // Store feature values.
                cmd.AudioVolume = this.m_ConfigData.AudioVolume;

                // Set command response handler.
                cmd.ResponseHandler = AudioVolumeSet_Handler;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        // 4. cmd.AudioVolumeSet
        private void AudioVolumeSet_Handler(AudioVolumeSetCommand Command)
        {
            // Step five sends the stored mute flag. This is the only point in the send chain where
            // the mute state reaches the server.
            if (ValidateCommand(Command))
            {
                // Create command object.
                var cmd = new AudioMuteSetCommand();

                // Store feature values.
                cmd.IsMuted = this.m_ConfigData.IsMuted;

                // Set command response handler.
                cmd.ResponseHandler = AudioMuteSet_Handler;

                // Inform subscribers to send the command to server.
                OnSendCmd(cmd);
            }
        }

        // 5. cmd.AudioMuteSet
        private void AudioMuteSet_Handler(AudioMuteSetCommand Command)
        {
            // The send completes only when the mute reply validates and a subscriber exists.
            if (ValidateCommand(Command) && SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }

        #endregion
    }
}
