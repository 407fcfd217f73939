/*
 * Keeps the multi-channel power settings in an MCPConfigData object and syncs them with the device
 * by raising SendCmd with commands whose response handlers start the next step. Reading runs in a
 * fixed order: RBW list, service list, selected service, reference-level list, main config, then
 * the averaging config and its value list, and finally ReadConfigurationCompleted. Sending selects
 * the service, then sends the main config and the averaging config before
 * SendConfigurationCompleted. The single-setting methods each send one command and then finish. A
 * reply that fails validation raises CommandError and stops its chain.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;

namespace Jalvanor.Demos.MultiChannelPower
{
	/// <summary>
	/// Holds the current selections in the scalar fields and the choices reported by the device in
	/// the four lists.
	/// </summary>
	public class MCPConfigData
	{
		private bool m_Gaps;

		private MCPTraceType m_ResultType;

		private MCPRBWModes m_RbwMode = MCPRBWModes.AUTO;
		private RBWListGetCommand.RBW m_Rbw = null;
		private List<RBWListGetCommand.RBW> m_RbwList = new List<RBWListGetCommand.RBW>();

		private string m_SrvSelectedShort = string.Empty;
		private string m_SrvSelected = string.Empty;
		private List<string> m_SrvList = new List<string>();

		private ReferenceLevelListGetCommand.RL m_Rl = null;
		private List<ReferenceLevelListGetCommand.RL> m_RlList = new List<ReferenceLevelListGetCommand.RL>();

		private MCPAvgMethod m_AvgMethod;

		private double m_AvgTimeValue;
		private double m_AvgNumberValue;
		private List<MCPAvgListGetCommand.MCPAvgItem> m_AvgList = new List<MCPAvgListGetCommand.MCPAvgItem>();

		public MCPConfigData()
		{
		}

		/// <summary>
		/// Fills this object's own lists entry by entry, so adding or removing entries on either
		/// object leaves the other's lists alone, but the RBW, RL and averaging item objects are
		/// shared by both.
		/// </summary>
		public MCPConfigData(MCPConfigData ObjectToCopy)
		{
			this.m_Gaps = ObjectToCopy.Gaps;
			this.m_ResultType = ObjectToCopy.ResultType;
			this.m_RbwMode = ObjectToCopy.RbwMode;
			this.m_Rbw = ObjectToCopy.Rbw;
			
			this.m_RbwList.Clear();
			foreach (RBWListGetCommand.RBW item in ObjectToCopy.RbwList)
				this.m_RbwList.Add(item);

			this.m_SrvSelectedShort = ObjectToCopy.SrvSelectedShort;
			this.m_SrvSelected = ObjectToCopy.SrvSelected;

			this.m_SrvList.Clear();
			foreach (string item in ObjectToCopy.SrvList)
				this.m_SrvList.Add(item);

			this.m_Rl = ObjectToCopy.Rl;

			this.m_RlList.Clear();
			foreach (ReferenceLevelListGetCommand.RL item in ObjectToCopy.RlList)
				this.m_RlList.Add(item);

			this.m_AvgMethod = ObjectToCopy.AvgMethod;
			this.m_AvgTimeValue = ObjectToCopy.AvgTimeValue;
			this.m_AvgNumberValue = ObjectToCopy.AvgNumberValue;

			this.m_AvgList.Clear();
			foreach (MCPAvgListGetCommand.MCPAvgItem item in ObjectToCopy.AvgList)
				this.m_AvgList.Add(item);
		}

		public bool Gaps
		{
			get { return m_Gaps; }
			set { m_Gaps = value; }
		}

		public MCPTraceType ResultType
		{
			get { return m_ResultType; }
			set { m_ResultType = value; }
		}

		public MCPRBWModes RbwMode
		{
			get { return m_RbwMode; }
			set { m_RbwMode = value; }
		}

		public RBWListGetCommand.RBW Rbw
		{
			get { return m_Rbw; }
			set { m_Rbw = value; }
		}

		/// <summary>
		/// The option lists are excluded from XML, so a saved user configuration keeps only the
		/// selections, and the read chain refills the lists from the device.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public List<RBWListGetCommand.RBW> RbwList
		{
			get { return m_RbwList; }
			set { m_RbwList = value; }
		}

		public string SrvSelectedShort
		{
			get { return m_SrvSelectedShort; }
			set { m_SrvSelectedShort = value; }
		}

		public string SrvSelected
		{
			get { return m_SrvSelected; }
			set { m_SrvSelected = value; }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public List<string> SrvList
		{
			get { return m_SrvList; }
			set { m_SrvList = value; }
		}

		public ReferenceLevelListGetCommand.RL Rl
		{
			get { return m_Rl; }
			set { m_Rl = value; }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public List<ReferenceLevelListGetCommand.RL> RlList
		{
			get { return m_RlList; }
			set { m_RlList = value; }
		}

		public MCPAvgMethod AvgMethod
		{
			get { return m_AvgMethod; }
			set { m_AvgMethod = value; }
		}

		public double AvgTimeValue
		{
			get { return m_AvgTimeValue; }
			set { m_AvgTimeValue = value; }
		}

		public double AvgNumberValue
		{
			get { return m_AvgNumberValue; }
			set { m_AvgNumberValue = value; }
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public List<MCPAvgListGetCommand.MCPAvgItem> AvgList
		{
			get { return m_AvgList; }
			set { m_AvgList = value; }
		}
	}

	public class MCPFeature : IDemoFeature
	{
		/// <summary>
		/// Passed into every completion event's arguments. ReadConfiguration and SendConfiguration
		/// set it from their caller, and every single-setting method forces it to false.
		/// </summary>
		private bool m_IsLoop = false;

		/// <summary>
		/// Starts true and becomes false when the averaging query returns a command-category error.
		/// After that the read chain skips averaging, and only a successful averaging query sets it
		/// back to true, so it stays false for this object.
		/// </summary>
		private bool m_AvgAvailable = true;

		private MCPConfigData m_ConfigData = new MCPConfigData();
		private bool m_IsAvailable = true;
		private bool m_IsVisible = true;

		public event DemoFeatureEventHandler ReadConfigurationCompleted;
		public event DemoFeatureEventHandler SendConfigurationCompleted;
		public event SendCmdEventHandler SendCmd;
		public event SendCmdEventHandler CommandError;
		private bool m_UseMenuItems;
		private bool m_UseDisplayItems;

		public MCPFeature()
		{
		}

		#region IDemoFeature Members
		public bool IsAvailable
		{
			get { return m_IsAvailable; }
		}

        public bool AvgAvailable
        {
            get { return m_AvgAvailable; }
        }

		public bool IsVisible
		{
			get { return m_IsVisible; }
			set { m_IsVisible = value; }
		}

		public bool IsIndependent
		{
			get { return false; }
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

		public string FeatureName
		{
			get { return "MCPFeature"; }
		}

		public ToolStripItem[] MenuItems
		{
			get { return null; }
		}

		public TabPage[] ConfigTabPages
		{
			get { return null; }
		}

		public MCPConfigData ConfigData
		{
			get { return m_ConfigData; }
		}

		public void ResetDisplayControls()
		{

		}

		public void ResetIsAvailable()
		{
			m_IsAvailable = true;
		}

		public void ReadConfiguration(bool IsLoop)
		{
			m_IsLoop = IsLoop;
			GetConfigAll();
		}

		public void SendConfiguration(bool IsLoop)
		{
			m_IsLoop = IsLoop;
			SetConfigAll();
		}

		/// <summary>
		/// If there is no MCPFeature child, the current settings stay as they are and the result is
		/// false. Otherwise the parsed object replaces m_ConfigData through the out argument, and
		/// an exception is passed back in Error instead of being thrown.
		/// </summary>
		public bool TryReadXmlUserConfig(System.Xml.XmlNode xmlNode, ref Exception Error)
		{
			bool retOK = false;
			XmlNode xmlFeatureConfigNode = null;

			try
			{
				xmlFeatureConfigNode = xmlNode.SelectSingleNode("MCPFeature");
				if (xmlFeatureConfigNode != null)
					retOK = Base.TryParseXmlNodeToObject<MCPConfigData>(xmlFeatureConfigNode, out this.m_ConfigData, ref Error);
			}
			catch (Exception E)
			{
				Error = E;
			}

			return retOK;
		}

		public bool TryWriteXmlUserConfig(System.Xml.XmlTextWriter xmlTextWriter, ref Exception Error)
		{
			bool retOk = false;

			try
			{
				// Uses the same element name that TryReadXmlUserConfig looks for, so a written
				// configuration can be read back.
				xmlTextWriter.WriteStartElement("MCPFeature");
				retOk = Base.TryWriteObjectToXmlTxtWriter(xmlTextWriter, this.m_ConfigData, ref Error);
				xmlTextWriter.WriteEndElement();
			}
			catch (Exception E)
			{
				Error = E;
			}

			return retOk;
		}
		#endregion

		#region --- public Methods ---
		/// <summary>
		/// Starts the send chain with the service selection. SrvSelSet_Handler then sends the main
		/// config with All set, which leads on to the averaging config.
		/// </summary>
		private void SetConfigAll()
		{
			SrvSelSetCommand cmd = new SrvSelSetCommand();
			cmd.LongName = m_ConfigData.SrvSelected;
			cmd.ResponseHandler = SrvSelSet_Handler;

			OnSendCmd(cmd);
		}

		private void SrvSelSet_Handler(SrvSelSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				SendConfigCommand(true);
			}
		}

		/// <summary>
		/// All chooses what follows the reply: true goes on to the averaging command, and false
		/// ends with SendConfigurationCompleted. A null Rbw or Rl leaves that command field
		/// unassigned.
		/// </summary>
		private void SendConfigCommand(bool All)
		{
			MCPConfigSetCommand cmd = new MCPConfigSetCommand();
			cmd.RbwType = m_ConfigData.RbwMode;
			if (m_ConfigData.Rbw != null)
				cmd.RBW = m_ConfigData.Rbw.Value;
			if (m_ConfigData.Rl != null)
				cmd.RL = m_ConfigData.Rl.Value;
			cmd.Gaps = m_ConfigData.Gaps;

			if (All)
				cmd.ResponseHandler = MCPConfigSetAll_Handler;
			else
				cmd.ResponseHandler = MCPConfigSetBase_Handler;

			OnSendCmd(cmd);
		}

		private void MCPConfigSetBase_Handler(MCPConfigSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				if (SendConfigurationCompleted != null)
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
			}
		}

		private void MCPConfigSetAll_Handler(MCPConfigSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				SendMCPAvgConfigCommand();
			}
		}

		public void SetRbw(RBWListGetCommand.RBW Value)
		{
			// Choosing a specific RBW also switches the mode to MANUAL, so one command carries
			// both changes.
			m_ConfigData.Rbw = Value;
			m_ConfigData.RbwMode = MCPRBWModes.MANUAL;
			m_IsLoop = false;
			SendConfigCommand(false);
		}

		public void SetRbwMode(MCPRBWModes Value)
		{
			m_ConfigData.RbwMode = Value;
			m_IsLoop = false;
			SendConfigCommand(false);
		}

		public void SetRl(ReferenceLevelListGetCommand.RL Value)
		{
			m_ConfigData.Rl = Value;
			m_IsLoop = false;
			SendConfigCommand(false);
		}

		public void SetGaps(bool Value)
		{
			m_ConfigData.Gaps = Value;
			m_IsLoop = false;
			SendConfigCommand(false);
		}

		/// <summary>
		/// A service change made this way ends with the completion event and does not resend the
		/// main or averaging config, unlike SetConfigAll.
		/// </summary>
		public void SetServiceTable(string LongName)
		{
			SrvSelSetCommand cmd = new SrvSelSetCommand();
			cmd.LongName = LongName;
			cmd.ResponseHandler = SrvTblSet_Handler;

			m_IsLoop = false;
			OnSendCmd(cmd);
		}

		private void SrvTblSet_Handler(SrvSelSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				if (SendConfigurationCompleted != null)
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
			}
		}

		private void SendMCPAvgConfigCommand()
		{
			MCPAvgConfigSetCommand cmd = new MCPAvgConfigSetCommand();
			cmd.AvgMethod = m_ConfigData.AvgMethod;
			cmd.NumberAvgValue = m_ConfigData.AvgNumberValue;
			cmd.TimeAvgValue = m_ConfigData.AvgTimeValue;
			cmd.ResponseHandler = MCPAvgConfigSet_Handler;

			OnSendCmd(cmd);
		}

		/// <summary>
		/// Raises the completion event without a ValidateCommand check, whatever error category the
		/// reply has.
		/// </summary>
		private void MCPAvgConfigSet_Handler(MCPAvgConfigSetCommand Command)
		{
			if (SendConfigurationCompleted != null)
				SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
		}

		public void SetAvgMethod(MCPAvgMethod Method)
		{
			m_ConfigData.AvgMethod = Method;
			m_IsLoop = false;
			SendMCPAvgConfigCommand();
		}

		public void SetAvgValue(MCPAvgListGetCommand.MCPAvgItem Item)
		{
			// Stores the value in the field that matches the current method. With TIME, an item of
			// 0.5 sets AvgTimeValue to 0.5 and leaves AvgNumberValue unchanged, and then both
			// values are sent.
			if (m_ConfigData.AvgMethod == MCPAvgMethod.TIME)
				m_ConfigData.AvgTimeValue = Item.Value;
			else
				m_ConfigData.AvgNumberValue = Item.Value;

			m_IsLoop = false;
			SendMCPAvgConfigCommand();
		}

		/// <summary>
		/// The RBW list has to be fetched first, because MCPConfigGet_Handler looks up the device's
		/// RBW among these items.
		/// </summary>
		private void GetConfigAll()
		{
			RBWListGetCommand cmd = new RBWListGetCommand();
			cmd.ResponseHandler = RBWListGet_Handler;
			OnSendCmd(cmd);
		}

		private void RBWListGet_Handler(RBWListGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				// Clearing before refilling means a repeated read replaces the list instead of
				// adding to it. The service, RL and averaging lists are handled the same way.
				m_ConfigData.RbwList.Clear();
				for (int n = 0; n < Command.Count; n++)
					m_ConfigData.RbwList.Add(Command[n]);
				

				SrvListGetCommand cmd = new SrvListGetCommand();
				cmd.ResponseHandler = SrvListGet_Handler;
				OnSendCmd(cmd);
			}
		}

		private void SrvListGet_Handler(SrvListGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.SrvList.Clear();
				for (int n = 0; n < Command.Count; n++)
					m_ConfigData.SrvList.Add(Command[n]);

				SrvSelGetCommand cmd = new SrvSelGetCommand();
				cmd.ResponseHandler = SrvSelGet_Handler;
				OnSendCmd(cmd);
			}
		}

		private void SrvSelGet_Handler(SrvSelGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.SrvSelectedShort = Command.ShortName;
				m_ConfigData.SrvSelected = Command.LongName;

				ReferenceLevelListGetCommand cmd = new ReferenceLevelListGetCommand();
				cmd.ResponseHandler = ReferenceLevelListGet_Handler;
				OnSendCmd(cmd);
			}
		}

		private void ReferenceLevelListGet_Handler(ReferenceLevelListGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.RlList.Clear();
				for (int n = 0; n < Command.Count; n++)
					m_ConfigData.RlList.Add(Command[n]);

				MCPConfigGetCommand cmd = new MCPConfigGetCommand();
				cmd.ResponseHandler = MCPConfigGet_Handler;
				OnSendCmd(cmd);
			}
		}

		private void MCPConfigGet_Handler(MCPConfigGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.Gaps = Command.Gaps;
				m_ConfigData.RbwMode = Command.RbwType;
				
				// Matches the device's numeric RBW to an item of RbwList by exact equality. If
				// nothing matches, Rbw becomes null and later sends leave the RBW field
				// unassigned. RL below is matched the same way.
				RBWListGetCommand.RBW rbw = null;
				foreach (RBWListGetCommand.RBW item in m_ConfigData.RbwList)
				{
					if (item.Value == Command.RBW)
					{
						rbw = item;
						break;
					}
				}
				m_ConfigData.Rbw = rbw;

				ReferenceLevelListGetCommand.RL rl = null;
				foreach (ReferenceLevelListGetCommand.RL item in m_ConfigData.RlList)
				{
					if (item.Value == Command.RL)
					{
						rl = item;
						break;
					}
				}
				m_ConfigData.Rl = rl;

                // When averaging is already known to be unavailable, the read chain ends here
                // without querying it.
                if (m_AvgAvailable)
                {
				    MCPAvgConfigGetCommand cmd = new MCPAvgConfigGetCommand();
				    cmd.ResponseHandler = MCPAvgConfigGet_Handler;

				    OnSendCmd(cmd);
                }
                else
                {
                    if (ReadConfigurationCompleted != null)
                        ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
                }
			}
		}

		private void MCPAvgConfigGet_Handler(MCPAvgConfigGetCommand Command)
		{
            // A command-category error marks averaging as unsupported but still completes the
            // read. Any other error goes to ValidateCommand, which raises CommandError and ends
            // without a completion event.
            if (Command.Error.Category == ErrorCategory.Command)  //Avg mode nicht verfügbar!
            {
                m_AvgAvailable = false;
                if (ReadConfigurationCompleted != null)
                    ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
            }
			else if (ValidateCommand(Command))
			{
                m_AvgAvailable = true;
				m_ConfigData.AvgMethod = (MCPAvgMethod)Command.AvgMethod;
				m_ConfigData.AvgNumberValue = Command.NumberAvgValue;
				m_ConfigData.AvgTimeValue = Command.TimeAvgValue;

				MCPAvgListGetCommand cmd = new MCPAvgListGetCommand();
				// The list query uses the method that was just read, so AvgList holds only the
				// choices for that method.
				cmd.AvgMethod = Command.AvgMethod;
				cmd.ResponseHandler = MCPAvgListGet_Handler;
				OnSendCmd(cmd);

			}
		}

		private void MCPAvgListGet_Handler(MCPAvgListGetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				m_ConfigData.AvgList.Clear();
				for (int n = 0; n < Command.Count; n++)
					m_ConfigData.AvgList.Add(Command[n]);

				if (ReadConfigurationCompleted != null)
					ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
			}
		}

		/// <summary>
		/// This and the two reset commands follow one pattern: send a single command, then raise
		/// SendConfigurationCompleted if the reply validates. The local settings are not read
		/// again.
		/// </summary>
		public void FactorSetup()
		{
			FactorySetupSetCommand cmd = new FactorySetupSetCommand();
			cmd.ResponseHandler = FactorSetupSet_Handler;
			m_IsLoop = false;
			OnSendCmd(cmd);
		}

		private void FactorSetupSet_Handler(FactorySetupSetCommand Command)
		{
			if (ValidateCommand(Command))
			{
				if (SendConfigurationCompleted != null)
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
			}
		}

		public void ResetMinMax()
		{
			ResultTypeResetMinMaxCommand cmd = new ResultTypeResetMinMaxCommand();
			cmd.ResponseHandler = ResultTypeResetMinMax_Handler;
			m_IsLoop = false;
			OnSendCmd(cmd);
		}

		private void ResultTypeResetMinMax_Handler(ResultTypeResetMinMaxCommand Command)
		{
			if (ValidateCommand(Command))
			{
				if (SendConfigurationCompleted != null)
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
			}
		}

		public void ResetAll()
		{
			ResultTypeResetAllCommand cmd = new ResultTypeResetAllCommand();
			cmd.ResponseHandler = ResultTypeResetAll_Handler;
			m_IsLoop = false;
			OnSendCmd(cmd);
		}

		private void ResultTypeResetAll_Handler(ResultTypeResetAllCommand Command)
		{
			if (ValidateCommand(Command))
			{
				if (SendConfigurationCompleted != null)
					SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
			}
		}
		#endregion --- public Methods ---

		/// <summary>
		/// Every device request goes through here. If SendCmd has no subscriber, the command is
		/// dropped and its handler never runs, so the chain goes no further.
		/// </summary>
		private void OnSendCmd(AbstractCommand Cmd)
		{
			if(SendCmd != null)
				SendCmd(this, new SendCmdEventArgs(Cmd));
		}

		/// <summary>
		/// NoError and Warning replies are accepted. A null command, a null Error or any other
		/// category returns false and raises CommandError if there is a subscriber, and the calling
		/// handler then stops its chain.
		/// </summary>
		private bool ValidateCommand(AbstractCommand Cmd)
		{
			bool retOk = false;
			if (Cmd != null && Cmd.Error != null)
			{
				if (Cmd.Error.Category == ErrorCategory.NoError)
					retOk = true;
				else if(Cmd.Error.Category == ErrorCategory.Warning)
					retOk = true;
				else if (CommandError != null)
					CommandError(this, new SendCmdEventArgs(Cmd));
			}
			else if (CommandError != null)
				CommandError(this, new SendCmdEventArgs(Cmd));
			
			
			return retOk;
		}
	}
}
