/*
 * Holds one snapshot of scope settings: unit, Fcent, sweep time, time resolution, result type, and
 * the chosen RBW, VBW and reference level, each next to the list of choices it was picked from.
 * ScopeFeature fills the lists and selections from device replies and reads them back when it
 * builds set commands. The choice lists are excluded from XML, so a saved and reloaded instance
 * carries the selections and scalars but starts with empty lists.
 */
#region Using Directives

using System.Collections.Generic;
using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;

#endregion Using Directives

namespace Jalvanor.Demos.Scope
{
  public class ScopeConfigData
  {
    private string m_Unit = string.Empty;
    private double m_Fcent;
    private RBWListGetCommand.RBW m_Rbw;
    /// <summary>
    /// Each list is created here, so the lists are never null unless a setter assigns null.
    /// </summary>
    private List<RBWListGetCommand.RBW> m_RbwList = new List<RBWListGetCommand.RBW>();
    private VBWListGetCommand.VBW m_Vbw;
    private List<VBWListGetCommand.VBW> m_VbwList = new List<VBWListGetCommand.VBW>();
    private ReferenceLevelListGetCommand.RL m_Rl;
    private List<ReferenceLevelListGetCommand.RL> m_RlList = new List<ReferenceLevelListGetCommand.RL>();
    private double m_SweepTime;
    private double m_TimeResolution;
    private ScopeResultTypes m_ResultType;

    #region Constructors

    public ScopeConfigData()
    {

    }

    /// <summary>
    /// Builds new lists holding the same item references as the source, so adding or removing
    /// entries on the copy leaves the source lists unchanged, while the selected items and list
    /// entries stay shared objects; a null argument throws.
    /// </summary>
    public ScopeConfigData(ScopeConfigData ObjectToCopy)
    {
      m_Unit = ObjectToCopy.Unit;
      m_Fcent = ObjectToCopy.Fcent;

      m_Rbw = ObjectToCopy.Rbw;
      m_RbwList.Clear();
      foreach (RBWListGetCommand.RBW rbw in ObjectToCopy.RbwList)
      {
        m_RbwList.Add(rbw);
      }

      m_Vbw = ObjectToCopy.Vbw;
      m_VbwList.Clear();
      foreach (VBWListGetCommand.VBW vbw in ObjectToCopy.VbwList)
      {
        m_VbwList.Add(vbw);
      }

      m_Rl = ObjectToCopy.Rl;
      m_RlList.Clear();
      foreach (ReferenceLevelListGetCommand.RL rl in ObjectToCopy.RlList)
      {
        m_RlList.Add(rl);
      }

      m_SweepTime = ObjectToCopy.SweepTime;
      m_TimeResolution = ObjectToCopy.TimeResolution;

      m_ResultType = ObjectToCopy.ResultType;
    }

    #endregion  Constructors

    public string Unit
    {
      get { return m_Unit; }
      set { m_Unit = value; }
    }

    public double Fcent
    {
      get { return m_Fcent; }
      set { m_Fcent = value; }
    }

    public RBWListGetCommand.RBW Rbw
    {
      get { return m_Rbw; }
      set { m_Rbw = value; }
    }

    [XmlIgnore()]
    public List<RBWListGetCommand.RBW> RbwList
    {
      get { return m_RbwList; }
      set { m_RbwList = value; }
    }

    public VBWListGetCommand.VBW Vbw
    {
      get { return m_Vbw; }
      set { m_Vbw = value; }
    }

    /// <summary>
    /// ScopeFeature inserts an entry with Value 0 and DisplayString Off at index 0 after each VBW
    /// list read, and treats a selected VBW whose text contains off as VBW disabled.
    /// </summary>
    [XmlIgnore()]
    public List<VBWListGetCommand.VBW> VbwList
    {
      get { return m_VbwList; }
      set { m_VbwList = value; }
    }

    public ReferenceLevelListGetCommand.RL Rl
    {
      get { return m_Rl; }
      set { m_Rl = value; }
    }

    [XmlIgnore()]
    public List<ReferenceLevelListGetCommand.RL> RlList
    {
      get { return m_RlList; }
      set { m_RlList = value; }
    }

    public double SweepTime
    {
      get { return m_SweepTime; }
      set { m_SweepTime = value; }
    }

    public double TimeResolution
    {
      get { return m_TimeResolution; }
      set { m_TimeResolution = value; }
    }

    public ScopeResultTypes ResultType
    {
      get { return m_ResultType; }
      set { m_ResultType = value; }
    }
  }
}
