/*
 * Holds scope trigger settings: mode, slope, and the chosen level and delay, each next to the list
 * of choices it came from. The mode starts as FREE_RUN; the other fields start at their type
 * defaults. As in the scope configuration data, the two choice lists are excluded from XML
 * serialization, so only mode, slope and the selected items are written.
 */
#region Using Directives

using System.Collections.Generic;
using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;

#endregion Using Directives

namespace Jalvanor.Demos.Scope
{
  public class ScopeTriggerConfigData
  {
    private ScopeTriggerMode m_TriggerMode = ScopeTriggerMode.FREE_RUN;
    private ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem m_TriggerLevel;
    /// <summary>
    /// Both choice lists are created with the instance, so they start empty rather than null.
    /// </summary>
    private List<ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem> m_TriggerLevelList = new List<ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem>();
    private ScopeSlopeMode m_TriggerSlope;
    private ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem m_TriggerDelay;
    private List<ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem> m_TriggerDelayList = new List<ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem>();

    #region Constructors

    public ScopeTriggerConfigData()
    {

    }

    /// <summary>
    /// Copies the mode, slope and selected items directly and fills the copy's own lists with the
    /// source's items, so the lists are separate but their elements are shared references; a null
    /// argument throws.
    /// </summary>
    public ScopeTriggerConfigData(ScopeTriggerConfigData ObjectToCopy)
    {
      m_TriggerMode = ObjectToCopy.TriggerMode;

      m_TriggerLevel = ObjectToCopy.TriggerLevel;
      m_TriggerLevelList.Clear();
      foreach (ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem level in ObjectToCopy.TriggerLevelList)
      {
        m_TriggerLevelList.Add(level);
      }
      m_TriggerSlope = ObjectToCopy.TriggerSlope;

      m_TriggerDelay = ObjectToCopy.TriggerDelay;
      m_TriggerDelayList.Clear();
      foreach (ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem delay in ObjectToCopy.TriggerDelayList)
      {
        m_TriggerDelayList.Add(delay);
      }
    }

    #endregion  Constructors

    #region Properties

    public ScopeTriggerMode TriggerMode
    {
      get { return m_TriggerMode; }
      set { m_TriggerMode = value; }
    }

    public ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem TriggerLevel
    {
      get { return m_TriggerLevel; }
      set { m_TriggerLevel = value; }
    }

    /// <summary>
    /// Not serialized, so after an instance is read back from XML this list is empty until filled
    /// again.
    /// </summary>
    [XmlIgnore()]
    public List<ScopeTrigerLevelListGetCommand.ScopeTriggerLevelItem> TriggerLevelList
    {
      get { return m_TriggerLevelList; }
      set { m_TriggerLevelList = value; }
    }

    public ScopeSlopeMode TriggerSlope
    {
      get { return m_TriggerSlope; }
      set { m_TriggerSlope = value; }
    }

    public ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem TriggerDelay
    {
      get { return m_TriggerDelay; }
      set { m_TriggerDelay = value; }
    }

    [XmlIgnore()]
    public List<ScopeTrigerDelayListGetCommand.ScopeTriggerDelayItem> TriggerDelayList
    {
      get { return m_TriggerDelayList; }
      set { m_TriggerDelayList = value; }
    }

    #endregion Properties
  }
}
