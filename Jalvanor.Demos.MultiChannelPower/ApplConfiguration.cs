/*
 * Holds application-level settings that are serialized as XML under a LiveData root: update-rate
 * and sweep averaging, polling delay bounds, Y-scale limits and a fullscreen flag. The setters
 * clamp out-of-range values, and XML deserialization assigns through those setters, so values
 * loaded from a file are clamped too. Initialize restores the rate, averaging and polling values
 * to the same defaults the field initializers give.
 */
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using System.Xml.Serialization;

namespace Jalvanor.Demos.MultiChannelPower
{
	[XmlRootAttribute("LiveData")]
	public class ApplConfiguration : IDataClass
	{
		private double m_MaxUpdateRate = 5.0;
		private int m_UpdateRateAvgSteps = 100;
		private int m_SweepTimeAvgSteps = 1;

		private int m_PollingDefaultMinDelayTime = 15;
		private int m_PollingDefaultMaxDelayTime = 5000;

        [XmlElement("AllowFullscreen")]
        public bool AllowFullscreen = false;

		private double m_YScaleMin = -160.0;
		private double m_YScaleMax = 20.0;

		public ApplConfiguration()
		{

		}
		
        [XmlElement("MaximumUpdateRate")]
		public double MaxUpdateRate
		{
			get { return m_MaxUpdateRate; }
			set
			{
				// Values below 3.0 are raised to 3.0, so a stored 1.5 reads back as 3.0.
				if (value >= 3.0)
					m_MaxUpdateRate = value;
				else
					m_MaxUpdateRate = 3.0;
			}
		}

        [XmlElement("UpdateRateAvgSteps")]
        public int UpdateRateAvgSteps
		{
			get { return m_UpdateRateAvgSteps; }
			set 
			{
				// Negative step counts become 0, and SweepTimeAvgSteps and
				// PollingDefaultMaxDelayTime follow the same rule.
				if (value >= 0)
					m_UpdateRateAvgSteps = value;
				else
					m_UpdateRateAvgSteps = 0;
			}
		}

        [XmlElement("SweepTimeAvgSteps")]
        public int SweepTimeAvgSteps
	    {
            get { return m_SweepTimeAvgSteps; }
            set
            {
                if (value >= 0)
                    m_SweepTimeAvgSteps = value;
                else
                    m_SweepTimeAvgSteps = 0;
            }
	    }

        [XmlElement("YScaleMin")]
        public double YScaleMin
		{
			get { return m_YScaleMin; }
			set { m_YScaleMin = value; }
		}

        [XmlElement("YScaleMax")]
		public double YScaleMax
		{
			get { return m_YScaleMax; }
			set { m_YScaleMax = value; }
		}

        [XmlElement("PollingDefaultMinDelayTime")]
        public int PollingDefaultMinDelayTime
		{
			get { return m_PollingDefaultMinDelayTime; }
			set 
			{
				// The floor here is 1, not 0, so a stored 0 or -5 reads back as 1.
				if (value >= 1)
					m_PollingDefaultMinDelayTime = value;
				else
					m_PollingDefaultMinDelayTime = 1;
			}
		}

        [XmlElement("PollingDefaultMaxDelayTime")]
		public int PollingDefaultMaxDelayTime
		{
			get { return m_PollingDefaultMaxDelayTime; }
			set 
			{
				if (value >= 0)
					m_PollingDefaultMaxDelayTime = value;
				else
					m_PollingDefaultMaxDelayTime = 0;
			}
		}

		public void Initialize()
		{
			m_MaxUpdateRate = 5.0;
			m_UpdateRateAvgSteps = 100;
			m_SweepTimeAvgSteps = 1;
			// This line assigns through the property rather than the field, so the clamp runs
			// here, while the neighbouring lines write the fields directly.
			PollingDefaultMinDelayTime = 15;
			m_PollingDefaultMaxDelayTime = 5000;
		}
	}
}
