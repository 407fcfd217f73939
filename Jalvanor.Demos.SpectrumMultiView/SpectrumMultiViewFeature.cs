/*
 * Reads and writes a spectrum view's instrument settings by swapping commands through events.
 * Nothing is sent directly: each request is raised on SendCmd with a ResponseHandler in this
 * class, and that handler sends the next request. A read runs RBW list, VBW list, reference-level
 * list, current spectrum config, then the averaging config and averaging list when averaging is
 * available, and ends with ReadConfigurationCompleted. A full send runs the spectrum set and then
 * the averaging set, and ends with SendConfigurationCompleted. Every step shares m_ConfigData,
 * which holds both the option lists and the current selections, and m_IsLoop, which is echoed in
 * each completion event.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.ToolBox;


namespace Jalvanor.Demos.SpectrumMultiView
{
    public class SpectrumMultiViewFeature : IDemoFeature
    {
        #region Members
        /// <summary>
        /// Stored when a read or send starts and passed back in every completion event's arguments.
        /// Every single-setting setter and one-shot command sets it to false.
        /// </summary>
        private bool m_IsLoop;

        /// <summary>
        /// Starts true. In this class only ResetIsAvailable writes it, and that sets it to true
        /// again.
        /// </summary>
        private bool m_IsAvailable = true;
        private bool m_IsVisible = true;

        private bool m_UseMenuItems;
        private bool m_UseDisplayItems;

        /// <summary>
        /// Holds the option lists and the current selections that every handler reads and fills.
        /// TryReadXmlUserConfig passes this field as an out argument, so the parse call assigns a
        /// new object whenever that call returns.
        /// </summary>
        private SpectrumMultiViewConfigData m_ConfigData = new SpectrumMultiViewConfigData();
        #endregion

        #region Constructors
        public SpectrumMultiViewFeature()
        {
        }
        #endregion

        #region Properties
        public bool IsAvailable
        {
            get { return this.m_IsAvailable; }
        }

        /// <summary>
        /// Reflects the last averaging probe in SpectrumAvgConfigGet_Handler, or whatever value
        /// came from the XML user config.
        /// </summary>
        public bool AvgAvailable
        {
            get { return m_ConfigData.AvgAvailable; }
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

        public string FeatureName
        {
            get { return "SpectrumMultiViewFeature"; }
        }

        /// <summary>
        /// Returns null, not an empty array, so callers get no menu items from this feature.
        /// </summary>
        public ToolStripItem[] MenuItems
        {
            get { return null; }
        }

        /// <summary>
        /// Returns null as well, so no configuration tab pages are supplied.
        /// </summary>
        public TabPage[] ConfigTabPages
        {
            get { return null; }
        }

        public SpectrumMultiViewConfigData ConfigData
        {
            get { return this.m_ConfigData; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Both completion events carry m_IsLoop. SendCmd carries each outgoing command, and
        /// CommandError receives commands that ValidateCommand rejects.
        /// </summary>
        public event DemoFeatureEventHandler ReadConfigurationCompleted;
        public event DemoFeatureEventHandler SendConfigurationCompleted;
        public event SendCmdEventHandler SendCmd;
        public event SendCmdEventHandler CommandError;     
        #endregion

        #region Public Methods
        public void ResetDisplayControls()
        {
        }

        public void ResetIsAvailable()
        {
            this.m_IsAvailable = true;
        }

        /// <summary>
        /// Only the first request is sent here. The rest of the chain runs from the response
        /// handlers, and ReadConfigurationCompleted fires at the end only if every step validates.
        /// </summary>
        public void ReadConfiguration(bool IsLoop)
        {
            m_IsLoop = IsLoop;

            GetConfigAll();
        }

        /// <summary>
        /// Passing true makes the spectrum set response go on to the averaging set before
        /// completion is reported.
        /// </summary>
        public void SendConfiguration(bool IsLoop)
        {
            this.m_IsLoop = IsLoop;
            this.SendConfigCommand(true);
        }

        /// <summary>
        /// Looks for a child element named SpectrumMultiViewFeature. If it is absent, the method
        /// returns false and leaves Error and m_ConfigData untouched. Any exception thrown here is
        /// stored in Error instead of being rethrown.
        /// </summary>
        public bool TryReadXmlUserConfig(XmlNode xmlNode, ref Exception Error)
    	{
            bool Result = false;
            XmlNode NodeFilterConfigData = null;

            try
            {
                NodeFilterConfigData = xmlNode.SelectSingleNode("SpectrumMultiViewFeature");

                if (NodeFilterConfigData != null)
                {
                    Result = Base.TryParseXmlNodeToObject<SpectrumMultiViewConfigData>(NodeFilterConfigData, out this.m_ConfigData, ref Error);
                }
            }
            catch (Exception E)
            {
                Error = E;
            }

            return Result;
    	}

        /// <summary>
        /// The config is wrapped in a SpectrumMultiViewFeature element, which matches what
        /// TryReadXmlUserConfig selects. If the write throws, the end element is skipped and the
        /// method returns false with the exception in Error.
        /// </summary>
        public bool TryWriteXmlUserConfig(XmlTextWriter xmlTextWriter, ref Exception Error)
    	{
    		bool Result = false;

            try
            {
                xmlTextWriter.WriteStartElement("SpectrumMultiViewFeature");
                Result = Base.TryWriteObjectToXmlTxtWriter(xmlTextWriter, m_ConfigData, ref Error);
                xmlTextWriter.WriteEndElement();
            }
            catch (Exception E)
            {
                Error = E;
            }

    		return Result;
    	}
        #endregion

        #region Spectrum Config
        #region SET
        /// <summary>
        /// Sends nothing when the RBW or RL selection is null. That happens before a read has
        /// resolved them, or when the instrument's value matched no list entry. In that case no
        /// handler runs and no completion event fires.
        /// </summary>
        private void SendConfigCommand(bool All)
        {
            if (m_ConfigData.Rbw == null || m_ConfigData.Rl == null)
            {
                return;
            }

            SpectrumConfigSetCommand Cmd = new SpectrumConfigSetCommand();

            Cmd.Fcent = m_ConfigData.Fcent;
            Cmd.Fspan = m_ConfigData.Fspan;
            Cmd.RBW = m_ConfigData.Rbw.Value;

            // VBW counts as off when there is no selection or its display string contains "Off".
            // That matches the synthetic entry VBWListGet_Handler inserts at index 0. When VBW is
            // off, Cmd.VBW is left unset.
            if ((m_ConfigData.Vbw == null) || (m_ConfigData.Vbw.DisplayString.Contains("Off")))
            {
                Cmd.IsVBWOn = false;
            }
            else
            {
                Cmd.IsVBWOn = true;
                Cmd.VBW = m_ConfigData.Vbw.Value;
            }

            Cmd.RL = m_ConfigData.Rl.Value;

            // All picks the continuation. true goes on to the averaging set, and false completes
            // right after the spectrum set.
            if (All)
            {
                Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SpectrumConfigSetCommand>(this.SpectrumMultiViewConfigSetAll_Handler);
            }
            else
            {
                Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SpectrumConfigSetCommand>(this.SpectrumMultiViewConfigSetBase_Handler);
            }
            
            this.OnSendCmd(Cmd);
        }

        /// <summary>
        /// Ends a single-setting change. Completion is raised only when the response validates.
        /// </summary>
        private void SpectrumMultiViewConfigSetBase_Handler(SpectrumConfigSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (SendConfigurationCompleted != null)
                {
                    SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
            }
        }

        /// <summary>
        /// Completion for a full send comes later, from SpectrumAvgConfigSet_Handler.
        /// </summary>
        private void SpectrumMultiViewConfigSetAll_Handler(SpectrumConfigSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                SendSpectrumAvgConfigCommand();               
            }
        }

        /// <summary>
        /// Each setter changes one field, clears m_IsLoop and resends the whole spectrum config
        /// (centre, span, RBW, VBW, RL) in one command. The averaging settings are not resent.
        /// </summary>
        public void SetFcentFspan(double Fcent, double Fspan)
        {
            m_ConfigData.Fcent = Fcent;
            m_ConfigData.Fspan = Fspan;
            m_IsLoop = false;
            this.SendConfigCommand(false);
        }
        public void SetRbw(RBWListGetCommand.RBW Value)
        {
            m_ConfigData.Rbw = Value;
            m_IsLoop = false;
            this.SendConfigCommand(false);
        }

        public void SetVbw(VBWListGetCommand.VBW Value)
        {
            m_ConfigData.Vbw = Value;
            m_IsLoop = false;
            this.SendConfigCommand(false);
        }
        public void SetRl(ReferenceLevelListGetCommand.RL Value)
        {
            m_ConfigData.Rl = Value;
            m_IsLoop = false;
            this.SendConfigCommand(false);
        }

        /// <summary>
        /// Sends the method together with both the number and time values, whatever the method is.
        /// </summary>
        private void SendSpectrumAvgConfigCommand()
        {
            SpectrumAvgConfigSetCommand Cmd = new SpectrumAvgConfigSetCommand();

            Cmd.AvgMethod = m_ConfigData.AvgMethod;
            Cmd.NumberAvgValue = m_ConfigData.AvgNumberValue;
            Cmd.TimeAvgValue = m_ConfigData.AvgTimeValue;
            Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SpectrumAvgConfigSetCommand>(this.SpectrumAvgConfigSet_Handler);

            this.OnSendCmd(Cmd);
        }

        /// <summary>
        /// Raises completion without calling ValidateCommand, so an averaging set response of any
        /// error category still reports completion and never reaches CommandError.
        /// </summary>
        private void SpectrumAvgConfigSet_Handler(SpectrumAvgConfigSetCommand Command)
        {
            if (SendConfigurationCompleted != null)
            {
                SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
            }
        }


        /// <summary>
        /// Changes only the averaging method and sends just the averaging command.
        /// </summary>
        public void SetAvgMethod(SpectrumAvgMethod Method)
        {
            m_ConfigData.AvgMethod = Method;
            m_IsLoop = false;
            SendSpectrumAvgConfigCommand();
        }

        /// <summary>
        /// The item goes into the slot for the current method. With method TIME it sets
        /// AvgTimeValue, and any other method sets AvgNumberValue. So when both change, set the
        /// method first.
        /// </summary>
        public void SetAvgValue(SpectrumAvgListGetCommand.SpectrumAvgItem Item)
        {
            if (m_ConfigData.AvgMethod == SpectrumAvgMethod.TIME)
            {
                m_ConfigData.AvgTimeValue = Item.Value;
            }
            else
            {
                m_ConfigData.AvgNumberValue = Item.Value;
            }
            m_IsLoop = false;
            SendSpectrumAvgConfigCommand();
        }

        #endregion

        #region GET
        /// <summary>
        /// Starts the read chain. The lists must arrive before the current config, because the
        /// config handler maps raw values onto list entries.
        /// </summary>
        private void GetConfigAll()
        {
            RBWListGetCommand Cmd = new RBWListGetCommand();
            Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<RBWListGetCommand>(this.RBWListGet_Handler);
            this.OnSendCmd(Cmd);
        }

        private void RBWListGet_Handler(RBWListGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                // Clearing before refilling stops repeated reads from stacking duplicate entries.
                m_ConfigData.RbwList.Clear();

                for (int i = 0; i < Command.Count; i++)
                {
                    m_ConfigData.RbwList.Add(Command[i]);
                }

                VBWListGetCommand Cmd = new VBWListGetCommand();
                Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<VBWListGetCommand>(this.VBWListGet_Handler);
                this.OnSendCmd(Cmd);
            }
        }

        private void VBWListGet_Handler(VBWListGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                m_ConfigData.VbwList.Clear();

                for (int i = 0; i < Command.Count; i++)
                {
                    m_ConfigData.VbwList.Add(Command[i]);
                }

                // A synthetic "Off" entry with value 0 is placed at index 0.
                // SpectrumMultiViewConfigGet_Handler takes index 0 as the off selection, and
                // SendConfigCommand recognises it by its display string.
                VBWListGetCommand.VBW OffVbw = new VBWListGetCommand.VBW();
                OffVbw.Value = 0;
                OffVbw.DisplayString = "Off";

                m_ConfigData.VbwList.Insert(0, OffVbw);

                ReferenceLevelListGetCommand Cmd = new ReferenceLevelListGetCommand();
                Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<ReferenceLevelListGetCommand>(this.ReferenceLevelListGet_Handler);
                this.OnSendCmd(Cmd);
            }
        }

        private void ReferenceLevelListGet_Handler(ReferenceLevelListGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                m_ConfigData.RlList.Clear();

                for (int i = 0; i < Command.Count; i++)
                {
                    m_ConfigData.RlList.Add(Command[i]);
                }

                // Requested only once all three lists are filled, because its handler resolves
                // values against them.
                SpectrumConfigGetCommand Cmd = new SpectrumConfigGetCommand();
                Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SpectrumConfigGetCommand>(this.SpectrumMultiViewConfigGet_Handler);
                this.OnSendCmd(Cmd);
            }
        }

        private void SpectrumMultiViewConfigGet_Handler(SpectrumConfigGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                m_ConfigData.Fcent = Command.Fcent;
                m_ConfigData.Fspan = Command.Fspan;

                // Matches by exact value equality and takes the first hit. If the reported RBW is
                // in no entry, Rbw becomes null and later SendConfigCommand calls send nothing.
                RBWListGetCommand.RBW VRbwItem = null;
                foreach (RBWListGetCommand.RBW Item in m_ConfigData.RbwList)
                {
                    if (Item.Value == Command.RBW)
                    {
                        VRbwItem = Item;
                        break;
                    }
                }
                m_ConfigData.Rbw = VRbwItem;

                // When VBW is on, the search also covers the Off entry at index 0. A reported VBW
                // of 0 would match it first.
                if(Command.IsVBWOn)
                {
                    VBWListGetCommand.VBW VVbwItem = null;
                    foreach (VBWListGetCommand.VBW Item in m_ConfigData.VbwList)
                    {
                        if (Item.Value == Command.VBW)
                        {
                            VVbwItem = Item;
                            break;
                        }
                    }
                    m_ConfigData.Vbw = VVbwItem;
                }
                else
                {
                    // With VBW off, the selection is the Off entry inserted by VBWListGet_Handler.
                    m_ConfigData.Vbw = m_ConfigData.VbwList[0];
                }
                
                ReferenceLevelListGetCommand.RL VRlItem = null;
                foreach (ReferenceLevelListGetCommand.RL Item in m_ConfigData.RlList)
                {
                    if (Item.Value == Command.RL)
                    {
                        VRlItem = Item;
                        break;
                    }
                }
                m_ConfigData.Rl = VRlItem;

                // Averaging is queried only while AvgAvailable is true. Once it is false, this
                // branch never sends the query that could set it back to true, so only a config
                // reload changes it.
                if (m_ConfigData.AvgAvailable)
                {
                    SpectrumAvgConfigGetCommand AvgCmd = new SpectrumAvgConfigGetCommand();
                    AvgCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SpectrumAvgConfigGetCommand>(this.SpectrumAvgConfigGet_Handler);
                    this.OnSendCmd(AvgCmd);
                }
                else
                {
                    if (this.ReadConfigurationCompleted != null)
                    {
                        ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                    }
                }
            }
        }

        private void SpectrumAvgConfigGet_Handler(SpectrumAvgConfigGetCommand Command)
        {
            // A Command-category error is taken to mean averaging is unsupported. AvgAvailable is
            // cleared and the read still completes instead of reporting an error.
            if (Command.Error.Category == ErrorCategory.Command)
            {
                m_ConfigData.AvgAvailable = false;

                if (this.ReadConfigurationCompleted != null)
                {
                    ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
            }
            else if (this.ValidateCommand(Command))
            {
                m_ConfigData.AvgAvailable = true;

                m_ConfigData.AvgMethod = Command.AvgMethod;
                m_ConfigData.AvgNumberValue = Command.NumberAvgValue;
                m_ConfigData.AvgTimeValue = Command.TimeAvgValue;
                // The list request carries the method the instrument just reported, so the
                // returned options belong to that method.
                SpectrumAvgListGetCommand AvgListCmd = new SpectrumAvgListGetCommand();
                AvgListCmd.AvgMethod = Command.AvgMethod;
                AvgListCmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SpectrumAvgListGetCommand>(this.SpectrumAvgListGet_Handler);
                this.OnSendCmd(AvgListCmd);
            }
        }

        /// <summary>
        /// Last step of a read with averaging. The averaging list is replaced and
        /// ReadConfigurationCompleted fires.
        /// </summary>
        private void SpectrumAvgListGet_Handler(SpectrumAvgListGetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                m_ConfigData.AvgList.Clear();

                for (int i = 0; i < Command.Count; i++)
                {
                    m_ConfigData.AvgList.Add(Command[i]);
                }

                if (this.ReadConfigurationCompleted != null)
                {
                    ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
            }
        }
        #endregion
        #endregion

        #region General Config
        #region SET
        /// <summary>
        /// One-shot command that clears m_IsLoop. Its response raises SendConfigurationCompleted
        /// but does not refresh m_ConfigData, so a later ReadConfiguration is needed to see the
        /// resulting values.
        /// </summary>
        public void FactorSetup()
        {
            FactorySetupSetCommand Cmd = new FactorySetupSetCommand();
            Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<FactorySetupSetCommand>(this.FactorSetupSet_Handler);
            m_IsLoop = false;
            this.OnSendCmd(Cmd);
        }

        private void FactorSetupSet_Handler(FactorySetupSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (SendConfigurationCompleted != null)
                {
                    SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
            }
        }

        /// <summary>
        /// Same pattern as FactorSetup. m_ConfigData's centre and span are not updated from the
        /// response.
        /// </summary>
        public void FullSpan()
        {
            SpectrumFullSpanSetCommand Cmd = new SpectrumFullSpanSetCommand();
            Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<SpectrumFullSpanSetCommand>(this.SpectrumMultiViewFullSpanSet_Handler);
            m_IsLoop = false;
            this.OnSendCmd(Cmd);
        }

        private void SpectrumMultiViewFullSpanSet_Handler(SpectrumFullSpanSetCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (SendConfigurationCompleted != null)
                {
                    SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
            }
        }

        /// <summary>
        /// Same one-shot pattern: send, validate the response, then raise
        /// SendConfigurationCompleted.
        /// </summary>
        public void ResetMinMax()
        {
            ResultTypeResetMinMaxCommand Cmd = new ResultTypeResetMinMaxCommand();
            Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<ResultTypeResetMinMaxCommand>(this.ResultTypeResetMinMax_Handler);
            m_IsLoop = false;
            this.OnSendCmd(Cmd);
        }

        private void ResultTypeResetMinMax_Handler(ResultTypeResetMinMaxCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (SendConfigurationCompleted != null)
                {
                    SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
            }
        }

        /// <summary>
        /// Same one-shot pattern as ResetMinMax, using a reset-all command.
        /// </summary>
        public void ResetAll()
        {
            ResultTypeResetAllCommand Cmd = new ResultTypeResetAllCommand();
            Cmd.ResponseHandler = new AbstractCommand.ResponseHandlerDelegate<ResultTypeResetAllCommand>(this.ResultTypeResetAll_Handler);
            m_IsLoop = false;
            this.OnSendCmd(Cmd);
        }

        private void ResultTypeResetAll_Handler(ResultTypeResetAllCommand Command)
        {
            if (this.ValidateCommand(Command))
            {
                if (SendConfigurationCompleted != null)
                {
                    SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
            }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// With no SendCmd subscriber the command is dropped. Its handler never runs, so the chain
        /// stops without a completion or error event.
        /// </summary>
        private void OnSendCmd(AbstractCommand Cmd)
        {
            if (this.SendCmd != null)
            {
                this.SendCmd(this, new SendCmdEventArgs(Cmd));
            }
        }

        /// <summary>
        /// Returns true only for NoError or Warning. A null command, a null Error or any other
        /// category goes to CommandError and returns false. A null command is passed to
        /// CommandError as it is.
        /// </summary>
        private bool ValidateCommand(AbstractCommand Cmd)
        {
            bool Result = false;

            if ((Cmd != null) && (Cmd.Error != null))
            {
                if ((Cmd.Error.Category == ErrorCategory.NoError) ||
                    (Cmd.Error.Category == ErrorCategory.Warning))
                {
                    Result = true;
                }
                else if (this.CommandError != null)
                {
                    this.CommandError(this, new SendCmdEventArgs(Cmd));
                }
            }
            else if (this.CommandError != null)
            {
                this.CommandError(this, new SendCmdEventArgs(Cmd));
            }

            return Result;
        }
        #endregion
    }
}
