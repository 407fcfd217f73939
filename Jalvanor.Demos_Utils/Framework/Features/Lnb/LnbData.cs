/*
 * Holds four on/off LNB settings (power, polarization, band, voltage correction) as a mutable
 * object, with read-only text forms for display. XmlIgnore keeps the four Text properties out of
 * XML serialization, so only the boolean flags are stored and the texts are always derived from
 * them.
 */
using System.Xml.Serialization;


namespace Jalvanor.Demos_Utils.Framework.Features.Lnb
{
	public class LnbData
	{
		private bool m_IsPowerOn;
		private bool m_IsHPolarization;
		private bool m_IsHighBand;
		private bool m_IsVoltCorrOn;

		/// <summary>
		/// Leaves every flag false, which the Text properties show as Off, Vertical, Low and Off.
		/// </summary>
		public LnbData()
		{}

		public LnbData(bool IsPowerOn, bool IsHPolarization, bool IsHighBand,bool IsVoltCorrOn)
		{
			m_IsPowerOn = IsPowerOn;
			m_IsHPolarization = IsHPolarization;
			m_IsHighBand = IsHighBand;
			m_IsVoltCorrOn = IsVoltCorrOn;
		}
		/// <summary>
		/// Copies the four flags through the source's public properties; a null source throws
		/// NullReferenceException.
		/// </summary>
		public LnbData(LnbData ObjectToCopy)
		{
			m_IsPowerOn = ObjectToCopy.IsPowerOn;
			m_IsHPolarization = ObjectToCopy.IsHPolarization;
			m_IsHighBand = ObjectToCopy.IsHighBand;
			m_IsVoltCorrOn = ObjectToCopy.IsVoltCorrOn;
		}

		public bool IsPowerOn
		{
			get { return m_IsPowerOn;}
			set { m_IsPowerOn = value;}
		}
		[XmlIgnore] public string TextPower
		{
			get { return (m_IsPowerOn)? "On": "Off";}
		}

		public bool IsHPolarization
		{
			get { return m_IsHPolarization;}
			set { m_IsHPolarization = value;}
		}
		[XmlIgnore] public string TextPolarization
		{
			get { return (m_IsHPolarization)? "Horizontal": "Vertical";}
		}

		public bool IsHighBand
		{
			get { return m_IsHighBand;}
			set { m_IsHighBand = value;}
		}
		[XmlIgnore] public string TextBand
		{
			get { return (m_IsHighBand)? "High": "Low";}
		}

		public bool IsVoltCorrOn
		{
			get { return m_IsVoltCorrOn;}
			set { m_IsVoltCorrOn = value;}
		}
		[XmlIgnore] public string TextVoltCorr
		{
			get { return (m_IsVoltCorrOn)? "On": "Off";}
		}


	}
}
