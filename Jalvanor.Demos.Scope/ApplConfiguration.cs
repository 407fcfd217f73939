/*
 * Holds tuning values for update rate, polling delay, averaging steps and vertical plot scale
 * limits, mapped by XmlSerializer onto elements under a LiveData root. Three setters clamp their
 * input, and because XmlSerializer assigns through those setters, out-of-range values read from
 * XML are clamped too. Initialize restores only those three clamped values; the scale limits and
 * AllowFullscreen keep whatever they hold.
 */
#region  Using Directives

using System.Xml.Serialization;

using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.Shell;

#endregion  Using Directives

namespace Jalvanor.Demos.Scope
{
  [XmlRoot("LiveData")]
  public class ApplConfiguration : IDataClass
  {
    [XmlElement("AllowFullscreen")]
    public bool AllowFullscreen;

    #region Private Member

    /// <summary>
    /// These initializers equal the values Initialize assigns, so a fresh instance and an
    /// initialized one agree on these three settings.
    /// </summary>
    private double m_MaxUpdateRate = 5.0;
    private int m_PollingMinDelayTime = 30;
    private int m_UpdateRateAvgSteps = 100;
    private double m_YScaleMin = -160;
    private double m_YScaleMax = 20;
    private double m_YScaleMaxIQ = 0.01;

    #endregion Private Member

    #region Constructors

    public ApplConfiguration()
    {

    }
    #endregion Constructors

    #region Properties

    [XmlElement("MaximumUpdateRate")]
    public double MaxUpdateRate
    {
      get { return m_MaxUpdateRate; }
      // Anything below 3 is stored as 3, e.g. 1.5 becomes 3 while 7.5 is kept, so this setter
      // never lets the field drop below 3.
      set
      {
        // minimum update rate is 3
        if (value >= 3)
        {
          m_MaxUpdateRate = value;
        }
        else
        {
          m_MaxUpdateRate = 3;
        }
      }
    }

    [XmlElement("PollingMinDelayTime")]
    public int PollingMinDelayTime
    {
      get { return m_PollingMinDelayTime; }
      set
      {
        // Negative delays are stored as 0 while zero itself is accepted, e.g. -5 gives 0.
        if (value >= 0)
        {
          m_PollingMinDelayTime = value;
        }
        else
        {
          m_PollingMinDelayTime = 0;
        }
      }
    }

    [XmlElement("UpdateRateAvgSteps")]
    public int UpdateRateAvgSteps
    {
      get { return m_UpdateRateAvgSteps; }
      set
      {
        // Same clamp as the polling delay: negative counts become 0, so 0 is a possible stored
        // value.
        if (value >= 0)
        {
          m_UpdateRateAvgSteps = value;
        }
        else
        {
          m_UpdateRateAvgSteps = 0;
        }
      }
    }

    #region Scope Min Properties

    /// <summary>
    /// Determines the pllotting minimal vertical scale for interval level plot
    /// </summary>
    [XmlElement("YScaleMin")]
    public double YScaleMin
    {
      get { return m_YScaleMin; }
      set { m_YScaleMin = value; }
    }
    #endregion Scope Min Properties

    #region Scope Max Properties

    /// <summary>
    /// Determines the pllotting maximal vertical scale for interval level plot
    /// </summary>
    [XmlElement("YScaleMax")]
    public double YScaleMax
    {
      get { return m_YScaleMax; }
      set { m_YScaleMax = value; }
    }
    #endregion

    #region Quadrature Properties

    /// <summary>
    /// Determines the pllotting maximal vertical scale for quadrature plot
    /// </summary>
    [XmlElement("YScaleMaxIQ")]
    public double YScaleMaxIQ
    {
      get { return m_YScaleMaxIQ; }
      set { m_YScaleMaxIQ = value; }
    }

    #endregion

    #endregion Properties

    #region IDataClass Interface

    /// <summary>
    /// Only these three fields are reset; YScaleMin, YScaleMax, YScaleMaxIQ and AllowFullscreen are
    /// left untouched.
    /// </summary>
    public void Initialize()
    {
      m_MaxUpdateRate = 5.0;
      m_PollingMinDelayTime = 30;
      m_UpdateRateAvgSteps = 100;
    }

    #endregion Interface
  }
}
