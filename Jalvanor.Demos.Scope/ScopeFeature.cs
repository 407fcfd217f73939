#region  Using Directives

using System;
using System.Windows.Forms;
using System.Xml;

using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.ToolBox;

#endregion  Using Directives

namespace Jalvanor.Demos.Scope
{
  /// <summary>
  /// This class represents a feature that can be used in a shell application.
  /// A shell application can contain several features.
  /// A feature can be standalone (feature is available without communication to a HW-device (e.g. C3600))
  /// or it can use communication to a HW-device.
  /// In this time the C3600 provides 4 features (Main channel, Zoom, Scope, IQ).
  /// Currently our standalone shell "D3700" has only one feature (Spectrum Analyzer)
  /// </summary>
  public class ScopeFeature : IDemoFeature
  {
    #region Events

    /// <summary>
    /// This event shall be implemented by the hosting shell.
    /// That event will be raised, if all calls on that feature
    /// (e.g. load, save configuration or restore default settings)
    /// can be executed in order to exchange the configuration from hardware to the feature and back.
    /// The shell will be asked, if special actions to prepare the hardware,
    /// the communication or the feature are necessary before and after.
    /// </summary>
    public event DemoFeatureEventHandler ReadConfigurationCompleted;

    /// <summary>
    /// This event shall be implemented by the hosting shell.
    /// That event will be raised, if all calls on that feature
    /// (e.g. load, save configuration or restore default settings)
    /// can be executed in order to exchange the configuration from hardware to the feature and back.
    /// The shell will be asked, if special actions to prepare the hardware,
    /// the communication or the feature are necessary before and after.
    /// </summary>
    public event DemoFeatureEventHandler SendConfigurationCompleted;

    /// <summary>
    /// This event shall be implemented by the hosting shell.
    /// That event will be raised, if the feature wants to send a command.
    /// The shell will be asked to send this command.
    /// After that the shell is set to be asked, if SendCmdFinished event had been raised.
    /// </summary>
    public event SendCmdEventHandler SendCmd;

    /// <summary>
    /// Raised by ValidateCommand when a response is missing, has no Error object, or has a category
    /// other than NoError or Warning. The read or send chain stops at that point.
    /// </summary>
    public event SendCmdEventHandler CommandError;

    #endregion Events

    #region Member

    /// <summary>
    /// Loop flag of the request in progress, passed back in the completion event args. Every Set,
    /// Reset and FactorSetup call clears it, so a call made before an earlier response arrives
    /// changes what that response reports.
    /// </summary>
    private bool m_IsLoop;
    private bool m_IsAvailable = true;
    private bool m_IsVisible = true;
    private bool m_UseMenuItems;
    private bool m_UseDisplayItems;
    /// <summary>
    /// TryReadXmlUserConfig replaces this object rather than updating it, so references taken
    /// earlier through ConfigData then point to the old object.
    /// </summary>
    private ScopeConfigData m_ConfigData = new ScopeConfigData();

    private bool m_AvgAvailable = true;

    #endregion Member

    #region Constructors

    public ScopeFeature()
    {

    }

    #endregion Constructors

    #region IDemoFeature Properties

    /// <summary>
    /// This property tells the shell, if this feature provides access to a HW-device.
    /// The shell maybe will change its behavior, e.g. disable communication menu and so on.
    /// </summary>
    public bool IsAvailable
    {
      get { return m_IsAvailable; }
    }

    public bool AvgAvailable
    {
      get { return m_AvgAvailable; }
    }

    /// <summary>
    /// This property tells the shell, if this feature shall be visible by default or not.
    /// The current implementation of C3600 has no configuration possibilities to change
    /// that setting.
    /// </summary>
    public bool IsVisible
    {
      get { return m_IsVisible; }
      set { m_IsVisible = value; }
    }

    /// <summary>
    /// This property defines the navigation model of the shell.
    /// If a feature is independent, the shell will provide navigation, so that you are
    /// allowed to go to that specific feature at any time.
    /// Set this property false, if sequences are required, e.g. think about standalone features like spectrum.
    /// This property shall be false, for C3600 because sequential behavior is required.
    /// </summary>
    public bool IsIndependent
    {
      get { return false; }
    }

    /// <summary>
    /// This property tells the shell, if that feature has MenuItems that shall be added to the shell.
    /// If so , the shell will call that property to get the ToolStripItems back.
    /// The feature must guarantee the consistence of the menu items.
    /// Setting true is not recommended.
    /// The content of menus shall be handled by features specialized DockingPanel.
    /// </summary>
    public bool UseMenuItems
    {
      get { return m_UseMenuItems; }
      set { m_UseMenuItems = value; }
    }

    /// <summary>
    /// This property tells the shell, if that feature has DisplayItems that shall be currently visible presented by the shell.
    /// If so , the shell will call that property to get the ToolStripItems back.
    /// Usually DisplayItems ( eg graphics ) can be presented at the same time.
    /// The feature must guarantee the consistence of the menu items.
    /// </summary>
    public bool UseDisplayItems
    {
      get { return m_UseDisplayItems; }
      set { m_UseDisplayItems = value; }
    }

    /// <summary>
    /// The name of the feature
    /// </summary>
    public string FeatureName
    {
      get { return "ScopeFeature"; }
    }

    /// <summary>
    /// This property shall provide the MenuItems, if this features uses them (UseMenuItems true).
    /// </summary>
    public ToolStripItem[] MenuItems
    {
      get
      {
        // :NOTE: THIS FEATURE WILL NOT USE MENUITEMS !!!
        // Content of menus has to be handled by an specialised DockingPanel.
        return null;
      }
    }

    /// <summary>
    /// Tab pages for a TabControl on config panel.
    /// </summary>
    public TabPage[] ConfigTabPages
    {
      get { return null; }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Returns the live instance. Changes made through it reach the device only with the next
    /// SendConfiguration or Set call.
    /// </summary>
    public ScopeConfigData ConfigData
    {
      get { return m_ConfigData; }
    }

    #endregion Public Properties

    #region IDemoFeature Interface

    /// <summary>
    /// If the feature uses DispalyItems,  it shall reset the display items to default.
    /// This method is called by the shell.
    /// </summary>
    public void ResetDisplayControls()
    {

    }

    /// <summary>
    /// This method will be called once by the shell in behalf of reset Content menu.
    /// The feature shall set its member "IsAvailable" to true, so that all menu items of that feature will be available again.
    /// </summary>
    public void ResetIsAvailable()
    {
      m_IsAvailable = true;
    }

    /// <summary>
    /// Reads configuration from device and refreshes the user interface.
    /// </summary>
    /// <param name="IsLoop">Indicates the continuous call from the shell.</param>
    public void ReadConfiguration(bool IsLoop)
    {
      m_IsLoop = IsLoop;
      // Starts the read chain. Completion is signalled by ReadConfigurationCompleted from the last
      // handler, not by this method returning.
      ReadConfigAll();
    }

    /// <summary>
    /// Sends the result type first and the remaining settings only after it is accepted.
    /// SendConfigurationCompleted follows the second response.
    /// </summary>
    public void SendConfiguration(bool IsLoop)
    {
      m_IsLoop = IsLoop;
      SendConfigAll();
    }

    /// <summary>
    /// Read configuration data from XML file (user config saved previously).
    /// </summary>
    /// <param name="xmlNode">An arbitrary xml node from xml file where to find XML section of Instrument Configuration.</param>
    /// <param name="Error"></param>
    /// <returns></returns>
    public bool TryReadXmlUserConfig(XmlNode xmlNode, ref Exception Error)
    {
      bool rc = false;
      XmlNode FeatureNode = null;

      try
      {
        // A relative name selects a direct child of the given node, so the caller must pass the
        // parent of the ScopeFeature element.
        FeatureNode = xmlNode.SelectSingleNode("ScopeFeature");

        // If there is no ScopeFeature element, this returns false and leaves Error and the current
        // configuration untouched.
        if (FeatureNode != null)
        {
          // The out argument replaces m_ConfigData with whatever the helper assigns, even when
          // parsing reports failure.
          rc = Base.TryParseXmlNodeToObject<ScopeConfigData>(FeatureNode, out m_ConfigData, ref Error);
        }
      }
      catch (Exception e)
      {
        // Exceptions are reported through Error and a false result rather than propagated.
        Error = e;
      }

      return rc;

    }// public bool TryReadXmlUserConfig(XmlNode xmlNode, ref Exception Error)

    public bool TryWriteXmlUserConfig(XmlTextWriter xmlTextWriter, ref Exception Error)
    {
      bool rc = false;

      try
      {
        // The element name must match the one TryReadXmlUserConfig selects. An exception before
        // WriteEndElement leaves this element open in the writer.
        xmlTextWriter.WriteStartElement("ScopeFeature");

        rc = Base.TryWriteObjectToXmlTxtWriter(xmlTextWriter, m_ConfigData, ref Error);

        xmlTextWriter.WriteEndElement();
      }
      catch (Exception e)
      {
        Error = e;
      }

      return rc;

    }// public bool TryWriteXmlUserConfig(XmlTextWriter xmlTextWriter, ref Exception Error)

    #endregion Interface

    #region Private Methods

    #region SendConfig

    private void SendConfigAll()
    {
      // set result type
      ScopeResultTypeSetCommand ScopeCmd = new ScopeResultTypeSetCommand();
      ScopeCmd.ResultType = m_ConfigData.ResultType;
      ScopeCmd.ResponseHandler = ScopeResultTypeBaseSetCommand_Handler;

      OnSendCmd(ScopeCmd);
    }

    private void ScopeResultTypeBaseSetCommand_Handler(ScopeResultTypeSetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        SendConfig(true);
      }
    }

    private void SendConfig(bool All)
    {
      // Without a matched RBW or reference level nothing is sent and SendConfigurationCompleted is
      // not raised, so the caller gets no completion for this request.
      if (m_ConfigData.Rbw == null || m_ConfigData.Rl == null)
      {
        return;
      }

      // create from ScopeConfigSetCommand instance
      ScopeConfigSetCommand ScopeCmd = new ScopeConfigSetCommand();

      ScopeCmd.Fcent = m_ConfigData.Fcent;

      ScopeCmd.RBW = m_ConfigData.Rbw.Value;

      // VBW counts as off when it is unset or when its display text contains "off" in any case.
      // That is how the entry inserted by VBWListGet_Handler is recognised, and its Value 0 is
      // then never sent.
      if (m_ConfigData.Vbw != null && !m_ConfigData.Vbw.DisplayString.ToLower().Contains("off"))
      {
        ScopeCmd.IsVBWOn = true;
        ScopeCmd.VBW = m_ConfigData.Vbw.Value;
      }
      else
      {
        ScopeCmd.IsVBWOn = false;
      }

      ScopeCmd.SweepTime = m_ConfigData.SweepTime;
      ScopeCmd.TimeRes = m_ConfigData.TimeResolution;

      ScopeCmd.RL = m_ConfigData.Rl.Value;

      ScopeCmd.ResponseHandler = ScopeConfigSet_Handler;

      // Fire Send Command Event
      OnSendCmd(ScopeCmd);
    }

    private void ScopeConfigSet_Handler(ScopeConfigSetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        if (SendConfigurationCompleted != null)
        {
          SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
        }
      }
    }
    #endregion SendConfig

    #region Set/Send specific parameter

    /// <summary>
    /// Each setter stores one value, then resends the whole configuration, not only the changed
    /// field, as a non-loop request.
    /// </summary>
    public void SetFcent(double Value)
    {
      m_ConfigData.Fcent = Value;

      m_IsLoop = false;
      SendConfig(false);
    }

    public void SetSweepTime(double Value)
    {
      m_ConfigData.SweepTime = Value;

      m_IsLoop = false;
      SendConfig(false);
    }

    public void SetTimeResolution(double Value)
    {
      m_ConfigData.TimeResolution = Value;

      m_IsLoop = false;
      SendConfig(false);
    }

    public void SetRbw(RBWListGetCommand.RBW Value)
    {
      m_ConfigData.Rbw = Value;

      m_IsLoop = false;
      SendConfig(false);
    }

    public void SetVbw(VBWListGetCommand.VBW Value)
    {
      m_ConfigData.Vbw = Value;

      m_IsLoop = false;
      SendConfig(false);
    }

    public void SetRl(ReferenceLevelListGetCommand.RL Value)
    {
      m_ConfigData.Rl = Value;

      m_IsLoop = false;
      SendConfig(false);
    }

    /// <summary>
    /// Sends only the result type. Its handler raises completion directly without resending the
    /// other settings, unlike SendConfigAll.
    /// </summary>
    public void SetResultType(ScopeResultTypes ResultType)
    {
      ResetDisplayControls();

      ScopeResultTypeSetCommand Cmd = new ScopeResultTypeSetCommand();
      Cmd.ResultType = ResultType;
      Cmd.ResponseHandler = ScopeResultTypeSetCommand_Handler;

      m_IsLoop = false;
      OnSendCmd(Cmd);
    }

    private void ScopeResultTypeSetCommand_Handler(ScopeResultTypeSetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        if (SendConfigurationCompleted != null)
        {
          SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
        }
      }
    }
    #endregion Set/Send specific parameter

    #region ReadConfig

    /// <summary>
    /// The read chain runs unit, result type, RBW list, VBW list, reference level list, then the
    /// current settings. Each handler issues the next request only after validating its response,
    /// so a failed step ends the chain without ReadConfigurationCompleted.
    /// </summary>
    private void ReadConfigAll()
    {
      #region Unit Cmd

      UnitGetCommand UnitCmd = new UnitGetCommand();
      UnitCmd.ResponseHandler = UnitGet_Handler;

      OnSendCmd(UnitCmd);
      #endregion Unit Cmd
    }

    private void UnitGet_Handler(UnitGetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        m_ConfigData.Unit = Command.Unit;

        #region ResultType Cmd

        ScopeResultTypeGetCommand ScopeResultTypeCmd = new ScopeResultTypeGetCommand();
        ScopeResultTypeCmd.ResponseHandler = ResultTypeGet_Handler;

        OnSendCmd(ScopeResultTypeCmd);
        #endregion ResultType Cmd
      }
    }

    private void ResultTypeGet_Handler(ScopeResultTypeGetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        m_ConfigData.ResultType = Command.ResultType;

        #region RBWList Cmd

        RBWListGetCommand RbwListCmd = new RBWListGetCommand();
        RbwListCmd.ResponseHandler = RBWListGet_Handler;

        OnSendCmd(RbwListCmd);
        #endregion RBWList Cmd
      }
    }

    private void RBWListGet_Handler(RBWListGetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        // The lists are rebuilt on every read so that matching in ScopeConfigGet_Handler uses the
        // device's current entries. For that reason the list requests must come before the config
        // request.
        m_ConfigData.RbwList.Clear();
        for (int i = 0; i < Command.Count; i++)
        {
          m_ConfigData.RbwList.Add(Command[i]);
        }

        #region VBWList Cmd

        VBWListGetCommand VbwListCmd = new VBWListGetCommand();
        VbwListCmd.ResponseHandler = VBWListGet_Handler;

        OnSendCmd(VbwListCmd);
        #endregion VBWList Cmd
      }
    }

    private void VBWListGet_Handler(VBWListGetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        m_ConfigData.VbwList.Clear();
        for (int i = 0; i < Command.Count; i++)
        {
          m_ConfigData.VbwList.Add(Command[i]);
        }

        VBWListGetCommand.VBW clsOff = new VBWListGetCommand.VBW();
        clsOff.Value = 0;
        clsOff.DisplayString = "Off";

        // The Off entry always sits at index 0. ScopeConfigGet_Handler relies on that position
        // when VBW is off, and SendConfig relies on its display text.
        m_ConfigData.VbwList.Insert(0, clsOff);

        #region ReferenceLevelList Cmd

        ReferenceLevelListGetCommand ReferenceLevelListCmd = new ReferenceLevelListGetCommand();
        ReferenceLevelListCmd.ResponseHandler = ReferenceLevelListGet_Handler;

        OnSendCmd(ReferenceLevelListCmd);
        #endregion ReferenceLevelList Cmd
      }
    }

    private void ReferenceLevelListGet_Handler(ReferenceLevelListGetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        m_ConfigData.RlList.Clear();
        for (int i = 0; i < Command.Count; i++)
        {
          m_ConfigData.RlList.Add(Command[i]);
        }

        #region Config Cmd

        ScopeConfigGetCommand ConfigCmd = new ScopeConfigGetCommand();
        ConfigCmd.ResponseHandler = ScopeConfigGet_Handler;

        OnSendCmd(ConfigCmd);
        #endregion Config Cmd
      }
    }

    private void ScopeConfigGet_Handler(ScopeConfigGetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        m_ConfigData.Fcent = Command.Fcent;

        // The first entry with an equal value wins. No match leaves Rbw null, which blocks
        // SendConfig until a value is chosen.
        RBWListGetCommand.RBW currentRbw = null;
        foreach (RBWListGetCommand.RBW rbw in m_ConfigData.RbwList)
        {
          if (rbw.Value == Command.RBW)
          {
            currentRbw = rbw;
            break;
          }
        }
        m_ConfigData.Rbw = currentRbw;

        VBWListGetCommand.VBW currentVbw = null;
        if (Command.IsVBWOn == true)
        {
          foreach (VBWListGetCommand.VBW vbw in m_ConfigData.VbwList)
          {
            if (vbw.Value == Command.VBW)
            {
              currentVbw = vbw;
              break;
            }
          }
          // No match leaves Vbw null, which SendConfig treats as off.
          m_ConfigData.Vbw = currentVbw;
        }
        else
        {
          // Index 0 is the Off entry inserted by VBWListGet_Handler.
          m_ConfigData.Vbw = m_ConfigData.VbwList[0];
        }

        // No match leaves Rl null, which also blocks SendConfig.
        ReferenceLevelListGetCommand.RL currentRl = null;
        foreach (ReferenceLevelListGetCommand.RL rl in m_ConfigData.RlList)
        {
          if (rl.Value == Command.RL)
          {
            currentRl = rl;
            break;
          }
        }
        m_ConfigData.Rl = currentRl;

        m_ConfigData.SweepTime = Command.SweepTime;
        m_ConfigData.TimeResolution = Command.TimeRes;

        if (ReadConfigurationCompleted != null)
        {
          ReadConfigurationCompleted(this, new DemoFeatureEventArgs(this, m_IsLoop));
        }
      }
    }
    #endregion ReadConfig

    #region Special Command

    /// <summary>
    /// Factory setup, ResetMinMax and ResetAll report completion with IsLoop false, regardless of
    /// m_IsLoop.
    /// </summary>
    public void FactorSetup()
    {
      FactorySetupSetCommand Cmd = new FactorySetupSetCommand();
      Cmd.ResponseHandler = FactorSetupSet_Handler;

      m_IsLoop = false;
      OnSendCmd(Cmd);
    }

    private void FactorSetupSet_Handler(FactorySetupSetCommand Command)
    {
      if (ValidateCommand(Command))
      {
        if (SendConfigurationCompleted != null)
        {
          SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, false));
        }
      }
    }

    public void ResetMinMax()
    {
      ResultTypeResetMinMaxCommand Cmd = new ResultTypeResetMinMaxCommand();
      Cmd.ResponseHandler = ResultTypeResetMinMax_Handler;

      m_IsLoop = false;
      OnSendCmd(Cmd);
    }

    private void ResultTypeResetMinMax_Handler(ResultTypeResetMinMaxCommand Command)
    {
      if (ValidateCommand(Command))
      {
        if (SendConfigurationCompleted != null)
        {
          SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, false));
        }
      }
    }

    public void ResetAll()
    {
      ResultTypeResetAllCommand Cmd = new ResultTypeResetAllCommand();
      Cmd.ResponseHandler = ResultTypeResetAll_Handler;

      m_IsLoop = false;
      OnSendCmd(Cmd);
    }

    private void ResultTypeResetAll_Handler(ResultTypeResetAllCommand Command)
    {
      if (ValidateCommand(Command))
      {
        if (SendConfigurationCompleted != null)
        {
          SendConfigurationCompleted(this, new DemoFeatureEventArgs(this, false));
        }
      }
    }

    #endregion Special Command


    #region Helper
    /// <summary>
    /// Without a SendCmd subscriber the command is dropped and its response handler never runs, so
    /// the chain stops without any event.
    /// </summary>
    private void OnSendCmd(AbstractCommand Cmd)
    {
      if (SendCmd != null)
      {
        SendCmd(this, new SendCmdEventArgs(Cmd));
      }
    }

    /// <summary>
    /// NoError and Warning count as success. A null command, a missing Error object, and every
    /// other category raise CommandError and return false.
    /// </summary>
    private bool ValidateCommand(AbstractCommand Cmd)
    {
      bool rc = false;
      if (Cmd != null && Cmd.Error != null)
      {
        if (Cmd.Error.Category == ErrorCategory.NoError)
        {
          rc = true;
        }
        else if (Cmd.Error.Category == ErrorCategory.Warning)
        {
          rc = true;
        }
        else
        {
          if (CommandError != null)
          {
            CommandError(this, new SendCmdEventArgs(Cmd));
          }
        }
      }
      else
      {
        if (CommandError != null)
        {
          CommandError(this, new SendCmdEventArgs(Cmd));
        }
      }
      return rc;
    }
    #endregion Helper

    #endregion Private Methods
  }
}
