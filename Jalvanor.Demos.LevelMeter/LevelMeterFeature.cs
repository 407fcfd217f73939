/*
 * Drives a level meter on an attached device through chains of asynchronous commands, and keeps
 * the current settings and the lists they are chosen from in one LevelMeterConfigData.
 * ReadConfiguration fetches the RBW, VBW and reference level lists, then the current level
 * configuration, then the averaging list and setting while averaging is supported, and raises
 * ReadConfigurationCompleted at the end. SendConfiguration and the single-value setters push
 * stored settings back and raise SendConfigurationCompleted. Each command goes out through the
 * SendCmd event, and its reply arrives at the ResponseHandler set on it, so each step starts the
 * next from inside a handler. Replies that ValidateCommand rejects are reported through
 * CommandError and end that chain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.LevelMeter
{
    /// <summary>
    /// Holds the current center frequency, RBW, VBW, reference level and averaging item, plus the
    /// list each is picked from. The lists are marked XmlIgnore, so XmlSerializer writes only the
    /// five selected values, and the read chain refills the lists from the device.
    /// </summary>
    public class LevelMeterConfigData
    {
        private double m_Fcent;
        private RBWListGetCommand.RBW m_Rbw;
        /// <summary>
        /// Lists start empty and are filled by the read chain's handlers; the selected values are
        /// taken from them by matching Value.
        /// </summary>
        private List<RBWListGetCommand.RBW> m_RbwList = new List<RBWListGetCommand.RBW>();
        private VBWListGetCommand.VBW m_Vbw;
        private List<VBWListGetCommand.VBW> m_VbwList = new List<VBWListGetCommand.VBW>();
        private ReferenceLevelListGetCommand.RL m_Rl;
        private List<ReferenceLevelListGetCommand.RL> m_RlList = new List<ReferenceLevelListGetCommand.RL>();
        private LevelAvgListGetCommand.LevelAvgItem m_AvgItem;
        private List<LevelAvgListGetCommand.LevelAvgItem> m_AvgList = new List<LevelAvgListGetCommand.LevelAvgItem>();

        #region public methods
        public LevelMeterConfigData()
        {
        }

        /// <summary>
        /// Copies each selected value and builds new lists with the same elements, so a later Clear
        /// or Add on the source's lists leaves the copy unchanged. ObjectToCopy and its four lists
        /// must be non-null, or the foreach loops throw.
        /// </summary>
        public LevelMeterConfigData(LevelMeterConfigData ObjectToCopy)
        {
            this.m_Fcent = ObjectToCopy.Fcent;
            this.m_Rbw = ObjectToCopy.Rbw;
            this.m_RbwList.Clear();
            foreach (RBWListGetCommand.RBW Rbw in ObjectToCopy.RbwList)
            {
                this.m_RbwList.Add(Rbw);
            }
            this.m_Vbw = ObjectToCopy.Vbw;
            this.m_VbwList.Clear();
            foreach (VBWListGetCommand.VBW Vbw in ObjectToCopy.VbwList)
            {
                this.m_VbwList.Add(Vbw);
            }
            this.m_Rl = ObjectToCopy.Rl;
            this.m_RlList.Clear();
            foreach (ReferenceLevelListGetCommand.RL Rl in ObjectToCopy.RlList)
            {
                this.m_RlList.Add(Rl);
            }
            this.m_AvgItem = ObjectToCopy.AvgItem;
            this.m_AvgList.Clear();
            foreach (LevelAvgListGetCommand.LevelAvgItem AvgItem in ObjectToCopy.AvgList)
            {
                this.m_AvgList.Add(AvgItem);
            }
        }
        #endregion

        #region public properties
        public double Fcent
        {
            get { return this.m_Fcent; }
            set { this.m_Fcent = value; }
        }
        public RBWListGetCommand.RBW Rbw
        {
            get { return this.m_Rbw; }
            set { this.m_Rbw = value; }
        }
        [XmlIgnore]
        public List<RBWListGetCommand.RBW> RbwList
        {
            get { return this.m_RbwList; }
            set { this.m_RbwList = value; }
        }
        public VBWListGetCommand.VBW Vbw
        {
            get { return this.m_Vbw; }
            set { this.m_Vbw = value; }
        }
        [XmlIgnore]
        public List<VBWListGetCommand.VBW> VbwList
        {
            get { return this.m_VbwList; }
            set { this.m_VbwList = value; }
        }
        public ReferenceLevelListGetCommand.RL Rl
        {
            get { return this.m_Rl; }
            set { this.m_Rl = value; }
        }
        [XmlIgnore]
        public List<ReferenceLevelListGetCommand.RL> RlList
        {
            get { return this.m_RlList; }
            set { this.m_RlList = value; }
        }
        public LevelAvgListGetCommand.LevelAvgItem AvgItem
        {
            get { return this.m_AvgItem; }
            set { this.m_AvgItem = value; }
        }
        [XmlIgnore]
        public List<LevelAvgListGetCommand.LevelAvgItem> AvgList
        {
            get { return this.m_AvgList; }
            set { this.m_AvgList = value; }
        }
            #endregion


    }

    /// <summary>
    /// All device traffic leaves through the SendCmd event, and progress is reported only through
    /// the completion and CommandError events.
    /// </summary>
    public class LevelMeterFeature : IDemoFeature
    {
        /// <summary>
        /// Loop flag of the latest request. The setters clear it, and the completion events of the
        /// read and send chains hand it back to the listener.
        /// </summary>
        private bool m_IsLoop = false;

        /// <summary>
        /// Starts true, so the first read asks for the averaging list. It becomes false when the
        /// device rejects that request with a Command error, and later reads then skip the
        /// averaging step.
        /// </summary>
        private bool m_AvgAvailable = true;
        private bool m_UseMenuItems;
        private bool m_UseDisplayItems;

        /// <summary>
        /// Can be replaced as a whole by TryReadXmlUserConfig, so a reference obtained earlier from
        /// ConfigData may point to the old object.
        /// </summary>
        private LevelMeterConfigData m_ConfigData = new LevelMeterConfigData();

        #region public methods
        public LevelMeterFeature()
        {
        }
        #endregion

        #region public properties

        public bool IsAvailable
        {
            get { return this.m_IsAvailable; }
        }
        public bool AvgAvailable
        {
            get { return this.m_AvgAvailable; ; }
        }
        public bool IsVisible
        {
            get { return this.m_IsVisible; }
            set { this.m_IsVisible = value; }
        }
        public bool IsIndependent
        {
            get { return false; }
        }
        #region IDemoFeature

        public bool UseMenuItems
        {
            get { return this.m_UseMenuItems; }
            set { this.m_UseMenuItems = value; }
        }
        public bool UseDisplayItems
        {
            get { return this.m_UseDisplayItems; }

            set { this.m_UseDisplayItems = value; }
        }
        #endregion

        #region IFeature
        public string FeatureName
        {
            get { return "LevelMeterFeature"; }
        }

        #endregion
        #endregion

        #region Menu and config pages for this feature
        public ToolStripItem[] MenuItems
        {
            get { return null; }
        }
        public TabPage[] ConfigTabPages
        {
            get { return null; }
        }
       #endregion

        /// <summary>
        /// Returns the live object, not a copy, so edits made through it change what
        /// SendConfiguration sends.
        /// </summary>
        public LevelMeterConfigData ConfigData
        {
            get { return m_ConfigData; }
        }
        #region public events

        public event DemoFeatureEventHandler ReadConfigurationCompleted;
        public event DemoFeatureEventHandler SendConfigurationCompleted;
        public event SendCmdEventHandler SendCmd;
        public event SendCmdEventHandler CommandError;
        #endregion

        /// <summary>
        /// This method can be used to reset any controls, that are present on the main form
        /// </summary>
        public void ResetDisplayControls()
        {
        }
        
        
        #region Availability management
        private bool m_IsAvailable = true;
              public void ResetIsAvailable()
        {
            m_IsAvailable = true;
        }
        #endregion
        #region Public client initiated command request(s)
        #region Read Configuration

        private bool m_IsVisible = true;

        /// <summary>
        /// Only the first request goes out here. Each later one is sent from the previous reply's
        /// handler, so ReadConfigurationCompleted is raised only after every step succeeds.
        /// </summary>
        public void ReadConfiguration(bool IsLoop)
        {
            // Stored before sending because the handlers read it when they raise the completion
            // events.
            m_IsLoop = IsLoop;

            // ask for RBW list here!
            RBWListGetCommand Cmd = new RBWListGetCommand();
            Cmd.ResponseHandler = this.RBWListGet_Handler;
            this.OnSendCmd(Cmd);
        }
        #endregion


        #endregion

        #region Public command request(s)
        
        #region Send Configuration
        /// <summary>
        /// Uses the All variant, whose reply leads to the averaging set before
        /// SendConfigurationCompleted is raised.
        /// </summary>
        public void SendConfiguration(bool IsLoop)
        {
            m_IsLoop = IsLoop;

            // send Fcent, Rbw, Vbw and RL
            this.SendConfigCommand(true);
        }

        private void SendConfigCommand(bool All)
        {
            // Without a selected RBW and reference level, nothing is sent and no completion event
            // follows. This case arises when the values read back from the device matched no list
            // entry, because the lookups then store null.
            if (this.m_ConfigData.Rbw == null || this.m_ConfigData.Rl == null)
            {
                return;
            }

            LevelConfigSetCommand levelConfigCommand = new LevelConfigSetCommand();

            levelConfigCommand.Fcent = this.m_ConfigData.Fcent;
            levelConfigCommand.RBW = this.m_ConfigData.Rbw.Value;
            
            // A null VBW, or one whose DisplayString contains "Off" (such as the entry
            // VBWListGet_Handler inserts at index 0), sends VBW as off and leaves the VBW value
            // unset.
            if (m_ConfigData.Vbw != null && !m_ConfigData.Vbw.DisplayString.Contains("Off")) 
            {
                    levelConfigCommand.IsVBWOn = true;
                    levelConfigCommand.VBW = m_ConfigData.Vbw.Value;
            }
            else
            {
                levelConfigCommand.IsVBWOn = false;
            }
            
            levelConfigCommand.RL = this.m_ConfigData.Rl.Value;

            // With All true, the reply chains on to the averaging setting. With All false, as the
            // single-value setters use it, the change completes right after this reply.
            if (All)
            {
                levelConfigCommand.ResponseHandler = this.LevelConfigSetAll_Handler;
            }
            else
            {
                levelConfigCommand.ResponseHandler = this.LevelConfigSetBase_Handler;
            }

            this.OnSendCmd(levelConfigCommand);
        }
        /// <summary>
        /// Reply to a single-value change; raises SendConfigurationCompleted only if the command
        /// validates.
        /// </summary>
        private void LevelConfigSetBase_Handler(LevelConfigSetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                if (this.SendConfigurationCompleted != null)
                {
                    this.SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
                }
            }
        }

        /// <summary>
        /// After the level set succeeds during SendConfiguration, sends the averaging setting,
        /// whose own handler raises the completion event.
        /// </summary>
        private void LevelConfigSetAll_Handler(LevelConfigSetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                // followed by LevelAvgConfig
                SendLevelAvgConfigCommand();
            }
        }
#endregion

        #region set Fcent
        /// <summary>
        /// Stores the value and resends the whole level configuration (frequency, RBW, VBW and RL
        /// together), not only the changed field. The completion event then carries IsLoop false.
        /// </summary>
        public void SetFcent(double Value)
        {
          
            this.m_ConfigData.Fcent = Value;
            m_IsLoop = false;
            SendConfigCommand(false);
            
        }
        #endregion

        #region set Rbw
        public void SetRbw(RBWListGetCommand.RBW Value)
        {
            
            this.m_ConfigData.Rbw = Value;
            m_IsLoop = false;
            SendConfigCommand(false);
          

        }
        #endregion

        #region Set Vbw
        public void SetVbw(VBWListGetCommand.VBW Value)
        {
            
            this.m_ConfigData.Vbw = Value;
            m_IsLoop = false;
            SendConfigCommand(false);
            
        }
        #endregion

        #region set Reference Level
        public void SetRl(ReferenceLevelListGetCommand.RL Value)
        {
            
            this.m_ConfigData.Rl = Value;
            m_IsLoop = false;
            SendConfigCommand(false);
          
        }
        #endregion

        #region SendLevelAvgConfigCommand
        /// <summary>
        /// Called both at the end of SendConfiguration and from SetAvgTime.
        /// </summary>
        private void SendLevelAvgConfigCommand()
        {
            // With no averaging item chosen, the send completes at once without an averaging
            // command. This happens when none was read or when the device's value matched no list
            // entry.
            if (this.m_ConfigData.AvgItem == null)
            {
                if (this.SendConfigurationCompleted != null)
                {
                    this.SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
                }
                return;
            }
            LevelAvgConfigSetCommand levelAvgConfigSetCommand = new LevelAvgConfigSetCommand();
            levelAvgConfigSetCommand.ResponseHandler = this.LevelAvgConfigSet_Handler;
            levelAvgConfigSetCommand.TimeAvgValue = this.m_ConfigData.AvgItem.Value;

            this.OnSendCmd(levelAvgConfigSetCommand);
        }

        /// <summary>
        /// Ends the averaging step by raising SendConfigurationCompleted with the stored loop flag.
        /// </summary>
        private void LevelAvgConfigSet_Handler(LevelAvgConfigSetCommand Command)
        {
            if (this.SendConfigurationCompleted != null)
            {
                this.SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
            }
        }
        #endregion

        #region set AvgTime
        /// <summary>
        /// Sends only the averaging command, not the level configuration.
        /// </summary>
        public void SetAvgTime(LevelAvgListGetCommand.LevelAvgItem Value)
        {
           
            this.m_ConfigData.AvgItem = Value;
            m_IsLoop = false;
            SendLevelAvgConfigCommand();
            
        }
        #endregion
        #endregion
        
        #region Private static command handling methods
        /// <summary>
        /// First read reply: replaces the RBW list with the device's entries in order, then
        /// requests the VBW list.
        /// </summary>
        private void RBWListGet_Handler(RBWListGetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                // Clearing first keeps repeated reads from piling up duplicate entries.
                this.m_ConfigData.RbwList.Clear();
                for (int i = 0; i < Command.Count; i++)
                {
                    this.m_ConfigData.RbwList.Add(Command[i]);
                }
                // ask for Vbw list here!
                VBWListGetCommand Cmd = new VBWListGetCommand();
                Cmd.ResponseHandler = this.VBWListGet_Handler;
                this.OnSendCmd(Cmd);
            }
        }

        private void VBWListGet_Handler(VBWListGetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                this.m_ConfigData.VbwList.Clear();
                for (int i = 0; i < Command.Count; i++)
                {
                    this.m_ConfigData.VbwList.Add(Command[i]);
                }

                // A built-in "Off" entry with value 0 is placed at index 0 after the device's
                // entries are copied; for example, device values 10 and 30 become the list Off,
                // 10, 30. LevelConfigGet_Handler picks index 0 when VBW is off, and
                // SendConfigCommand recognizes the entry by its DisplayString.
                VBWListGetCommand.VBW OffVbw = new VBWListGetCommand.VBW();
                OffVbw.Value = 0;
                OffVbw.DisplayString = "Off";
                this.m_ConfigData.VbwList.Insert(0, OffVbw);

                ReferenceLevelListGetCommand Cmd = new ReferenceLevelListGetCommand();
                Cmd.ResponseHandler = this.ReferenceLevelListGet_Handler;
                this.OnSendCmd(Cmd);
            }

        }

        /// <summary>
        /// Replaces the reference level list, then asks for the current level configuration, whose
        /// values are resolved against all three lists.
        /// </summary>
        private void ReferenceLevelListGet_Handler(ReferenceLevelListGetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                this.m_ConfigData.RlList.Clear();
                for (int i = 0; i < Command.Count; i++)
                {
                    this.m_ConfigData.RlList.Add(Command[i]);
                }
                // ask for LevelConfigGet here!
                LevelConfigGetCommand Cmd = new LevelConfigGetCommand();
                Cmd.ResponseHandler = this.LevelConfigGet_Handler;
                this.OnSendCmd(Cmd);
            }
        }

        /// <summary>
        /// Maps the device's current numbers back to list entries. Each selection is the first
        /// entry whose Value equals the reported one, or null if none does.
        /// </summary>
        private void LevelConfigGet_Handler(LevelConfigGetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                this.m_ConfigData.Fcent = Command.Fcent;
                // Example: with RBW values 1000, 3000 and 10000 and a reported RBW of 3000, the
                // second entry is selected; a reported 2000 leaves Rbw null.
                RBWListGetCommand.RBW ActualRbw = null;
                foreach (RBWListGetCommand.RBW Rbw in this.m_ConfigData.RbwList)
                {
                    if (Rbw.Value == Command.RBW)
                    {
                        ActualRbw = Rbw;
                        break;
                    }
                }
                this.m_ConfigData.Rbw = ActualRbw;

                VBWListGetCommand.VBW ActualVbw = null;
                // When VBW is reported on but its value is not in the list, null is stored, and
                // SendConfigCommand later treats that as off.
                if (Command.IsVBWOn == true)
                {
                    foreach (VBWListGetCommand.VBW Vbw in this.m_ConfigData.VbwList)
                    {
                        if (Vbw.Value == Command.VBW)
                        {
                            ActualVbw = Vbw;
                            break;
                        }
                    }
                    this.m_ConfigData.Vbw = ActualVbw;
                }
                else
                {
                    // Index 0 is the "Off" entry that VBWListGet_Handler inserted earlier in the
                    // same chain.
                    this.m_ConfigData.Vbw = this.m_ConfigData.VbwList[0];
                }
                ReferenceLevelListGetCommand.RL ActualRl = null;
                foreach (ReferenceLevelListGetCommand.RL Rl in this.m_ConfigData.RlList)
                {
                    if (Rl.Value == Command.RL)
                    {
                        ActualRl = Rl;
                        break;
                    }
                }
                this.m_ConfigData.Rl = ActualRl;
                // Once averaging is known to be unsupported, the read ends here without asking for
                // the averaging list.
                if (this.m_AvgAvailable == true)
                {
                    // ask for LevelAvgList here!
                    LevelAvgListGetCommand Cmd = new LevelAvgListGetCommand();
                    Cmd.ResponseHandler = this.LevelAvgListGet_Handler;
                    this.OnSendCmd(Cmd);
                }
                else
                {
                    if (this.ReadConfigurationCompleted != null)
                    {
                        this.ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
                    }
                }
            }
        }
        /// <summary>
        /// A reply with error category Command means averaging is unsupported; the handler marks it
        /// unavailable and still completes the read. Any other reply goes through ValidateCommand,
        /// and a rejected one ends the chain.
        /// </summary>
        private void LevelAvgListGet_Handler(LevelAvgListGetCommand Command)
        {
            // handling of unavailable command only important, when AvgTime function in FW mandatory:
            if (Command.Error.Category == ErrorCategory.Command)
            {
                // no AvgTime available for attached device:
                this.m_AvgAvailable = false;
                if (this.ReadConfigurationCompleted != null)
                {
                    this.ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
                }
            }
            else
            {
                if (this.ValidateCommand(Command) == true)
                {
                    // Set true again on every successful averaging list reply.
                    this.m_AvgAvailable = true;
                    this.m_ConfigData.AvgList.Clear();
                    for (int i = 0; i < Command.Count; i++)
                    {
                        this.m_ConfigData.AvgList.Add(Command[i]);
                    }
                    // ask for LevelAvgConfig here!
                    LevelAvgConfigGetCommand Cmd = new LevelAvgConfigGetCommand();
                    Cmd.ResponseHandler = this.LevelAvgConfigGet_Handler;
                    this.OnSendCmd(Cmd);
                }
            }
        }

        /// <summary>
        /// Last read step: selects the averaging item whose Value matches the reported averaging
        /// time (null if none), then raises ReadConfigurationCompleted.
        /// </summary>
        private void LevelAvgConfigGet_Handler(LevelAvgConfigGetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                LevelAvgListGetCommand.LevelAvgItem ActualAvgItem = null;
                foreach (LevelAvgListGetCommand.LevelAvgItem AvgItem in this.m_ConfigData.AvgList)
                {
                    if (AvgItem.Value == Command.TimeAvgValue)
                    {
                        ActualAvgItem = AvgItem;
                        break;
                    }
                }
                this.m_ConfigData.AvgItem = ActualAvgItem;
                if (this.ReadConfigurationCompleted != null)
                {
                    this.ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, this.m_IsLoop));
                }
            }
        }
        #endregion

        #region Private event notification methods
        // Factory setup method
        public void FactorSetup()
        {
            // Factory setup, min/max reset and reset-all each send one command. On a valid reply,
            // each raises SendConfigurationCompleted with the loop flag false.
            FactorySetupSetCommand Cmd = new FactorySetupSetCommand();
            Cmd.ResponseHandler = this.FactorSetupSet_Handler;
            m_IsLoop = false;
            this.OnSendCmd(Cmd);
        }
        private void FactorSetupSet_Handler(FactorySetupSetCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                if (this.SendConfigurationCompleted != null)
                {
                    this.SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, false));
                }
            }
        }

        // MinMax reset method
        public void ResetMinMax()
        {
            ResultTypeResetMinMaxCommand Cmd = new ResultTypeResetMinMaxCommand();
            Cmd.ResponseHandler = this.ResultTypeResetMinMax_Handler;
            m_IsLoop = false;
            this.OnSendCmd(Cmd);
        }
        private void ResultTypeResetMinMax_Handler(ResultTypeResetMinMaxCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                if (this.SendConfigurationCompleted != null)
                {
                    this.SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, false));
                }
            }
        }
        

        // Reset all method
        public void ResetAll()
        {
            ResultTypeResetAllCommand Cmd = new ResultTypeResetAllCommand();
            Cmd.ResponseHandler = this.ResultTypeResetAll_Handler;
            m_IsLoop = false;
            this.OnSendCmd(Cmd);
        }
        private void ResultTypeResetAll_Handler(ResultTypeResetAllCommand Command)
        {
            if (this.ValidateCommand(Command) == true)
            {
                if (this.SendConfigurationCompleted != null)
                {
                    this.SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, false));
                }
            }
        }

        #endregion

        #region Private helper methods
        /// <param name="Cmd">Command to be send</param>
        /// <remarks>Propagates up (respectively down) the range chain the request to send a command</remarks>
        private void OnSendCmd(AbstractCommand Cmd)
        {
            // With no SendCmd subscriber the command is dropped, so no handler runs and the chain
            // stops without raising any event.
            if (this.SendCmd != null)
            {
                this.SendCmd(this, new SendCmdEventArgs(Cmd));
            }
        }

        /// <summary>
        /// Returns true for NoError and Warning replies. A null command, a missing Error or any
        /// other category is passed to CommandError and returns false, which the handlers take as
        /// the end of their chain.
        /// </summary>
        private bool ValidateCommand(AbstractCommand Cmd)
        {
            bool Ok = false;
            
            if (Cmd != null && Cmd.Error != null)
            {
                if (Cmd.Error.Category == ErrorCategory.NoError)
                {
                    Ok = true;
                }
                else if (Cmd.Error.Category == ErrorCategory.Warning)
                {
                    Ok = true;
                }
                else
                {
                    if (this.CommandError != null)
                    {
                        this.CommandError(this, new SendCmdEventArgs(Cmd));
                    }
                }
            }
            else
            {
                if (this.CommandError != null)
                {
                    this.CommandError(this, new SendCmdEventArgs(Cmd));
                }
            }
            
            return Ok;
        }
        #endregion


        /// <summary>
        /// Looks for a child element named LevelMeterFeature and parses it into a
        /// LevelMeterConfigData. Returns false if the element is absent or parsing fails, and
        /// stores any thrown exception in Error.
        /// </summary>
        public bool TryReadXmlUserConfig(XmlNode xmlNode, ref System.Exception Error)
        {
            bool Ok = false;
            XmlNode myForm = null;
            try
            {
                myForm = xmlNode.SelectSingleNode("LevelMeterFeature");
                if (myForm != null)
                {
                    // When the call returns normally, the out argument replaces m_ConfigData with
                    // the parsed object.
                    Ok = Base.TryParseXmlNodeToObject<LevelMeterConfigData>(myForm, out this.m_ConfigData, ref Error);
                }
            }
            catch (Exception Ex)
            {
                Error = Ex;
            }

            return Ok;
        }

        /// <summary>
        /// Wraps the serialized ConfigData in a LevelMeterFeature element, the name
        /// TryReadXmlUserConfig looks for.
        /// </summary>
        public bool TryWriteXmlUserConfig(XmlTextWriter xmlTextWriter, ref Exception Error)
        {
            bool Ok = false;

            try
            {
                xmlTextWriter.WriteStartElement("LevelMeterFeature");
               
                Ok = Base.TryWriteObjectToXmlTxtWriter(xmlTextWriter, this.ConfigData, ref Error);
                
                // The end element is written even when the object write returns false; only an
                // exception skips it.
                xmlTextWriter.WriteEndElement();
            }
            catch (Exception Ex)
            {
                Error = Ex;
            }

            return Ok;
        }
    }
}
