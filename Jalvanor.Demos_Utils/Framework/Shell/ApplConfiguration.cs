/*
 * User-definable shell settings that XmlSerializer reads and writes under a Shell root element,
 * one element per property. They cover the last network and serial connection and how log lines
 * are shown. Initialize, required by IDataClass, assigns a fixed value to every field.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// General class for user definable application settings
    /// </summary>
    [XmlRoot("Shell")]
    public class ApplConfiguration : IDataClass
    {
        #region Properties

        bool m_ShowRawLogData;
        bool m_ShowAllLogLines;
        bool m_ShowLastLogLine;
        /// <summary>
        /// Field initialisers set the values a new or deserialised object starts with; settings
        /// whose elements are missing from the XML keep these values.
        /// </summary>
        string m_LastIP = "192.168.128.128";
        int m_LastTcpIpPort = 5555;
        string m_SerialPortName = "COM1";
        int m_NumberOfLogLines = 1;

        [XmlElement("LastIP")]
        public string LastIP
        {
            get { return m_LastIP; }
            set { m_LastIP = value; }
        }

        [XmlElement("LastTcpIpPort")]
        public int LastTcpIpPort
        {
            get { return m_LastTcpIpPort; }
            set { m_LastTcpIpPort = value; }
        }

        /// <summary>
        /// Stored under the element LastSerialPort but kept in m_SerialPortName.
        /// </summary>
        [XmlElement("LastSerialPort")]
        public string LastSerialPort
        {
            get { return m_SerialPortName; }
            set { m_SerialPortName = value; }
        }

        [XmlElement("ShowRawLogData")]
        public bool ShowRawLogData
        {
            get { return m_ShowRawLogData; }
            set { m_ShowRawLogData = value; }
        }

        [XmlElement("ShowAllLogLines")]
        public bool ShowAllLogLines
        {
            get { return m_ShowAllLogLines; }
            set { m_ShowAllLogLines = value; }
        }

        [XmlElement("ShowLastLogLine")]
        public bool ShowLastLogLine
        {
            get { return m_ShowLastLogLine; }
            set { m_ShowLastLogLine = value; }
        }

        /// <summary>
        /// Serialised as NumberOfLines, so stored files use that element name rather than the
        /// property name.
        /// </summary>
        [XmlElement("NumberOfLines")]
        public int NumberOfLogLines
        {
            get { return m_NumberOfLogLines; }
            set { m_NumberOfLogLines = value; }
        }

        #endregion

        #region IDataClass Implementation

        /// <summary>
        /// Overwrites every setting, including any loaded from XML, with a fixed value.
        /// </summary>
        public void Initialize()
        {
            m_LastIP = "192.168.128.128";
            m_LastTcpIpPort = 55555;
            m_SerialPortName = "COM1";

            m_ShowRawLogData = false;
            m_ShowAllLogLines = false;
            m_ShowLastLogLine = false;

            m_NumberOfLogLines = 1;
        }

        #endregion
    }
}
