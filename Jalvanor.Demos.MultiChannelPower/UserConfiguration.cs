/*
 * Per-user Y-axis scale limits serialized as XML under a LiveData root. The defaults are -100 and
 * 20, and Initialize leaves both unchanged.
 */
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using System.Xml.Serialization;

namespace Jalvanor.Demos.MultiChannelPower
{
	[XmlRootAttribute("LiveData")]
	public class UserConfiguration : IDataClass
	{
		private double m_YScaleMin = -100.0;
		private double m_YScaleMax = 20.0;
		
		public UserConfiguration()
		{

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

		public void Initialize()
		{
		}
	}
}
