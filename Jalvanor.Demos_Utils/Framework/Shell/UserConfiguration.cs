/*
 * Holds the shell's user settings as an XML-serializable object with root element "Shell": last IP
 * address, TCP port, serial port name and log display options. Each public property reads and
 * writes one private field under the XML element name given in its attribute. Field initializers
 * supply the defaults when an object is constructed. Initialize, from IDataClass, resets every
 * field to a default value.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell
{
    #region Using directives

    using System.Net;
    using System.Xml;
    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// User Configuration Class
    /// </summary>
    [XmlRootAttribute("Shell")]
    public class UserConfiguration : IDataClass
    {
        #region Private Member Variables

        private bool m_ShowRawLogData;
        private bool m_ShowAllLogLines;
        private bool m_ShowLastLogLine;
        private string m_LastIP = IPAddress.Any.ToString();
        private int m_LastTcpIpPort = 5555;
        private string m_SerialPortName = "COM1";
        private int m_NumberOfLogLines = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances.
        /// </summary>
        public UserConfiguration()
            : base()
        {
        }

        #endregion

        #region Public Properties

        [XmlElement("LastIP")]
        public string LastIP
        {
            get
            {
                return m_LastIP;
            }

            set
            {
                m_LastIP = value;
            }
        }

        [XmlElement("LastTcpIpPort")]
        public int LastTcpIpPort
        {
            get
            {
                return m_LastTcpIpPort;
            }

            set
            {
                m_LastTcpIpPort = value;
            }
        }

        /// <summary>
        /// Serialized as the LastSerialPort element but stored in m_SerialPortName.
        /// </summary>
        [XmlElement("LastSerialPort")]
        public string LastSerialPort
        {
            get
            {
                return m_SerialPortName;
            }

            set
            {
                m_SerialPortName = value;
            }
        }

        [XmlElement("ShowRawLogData")]
        public bool ShowRawLogData
        {
            get
            {
                return m_ShowRawLogData;
            }

            set
            {
                m_ShowRawLogData = value;
            }
        }

        [XmlElement("ShowAllLogLines")]
        public bool ShowAllLogLines
        {
            get
            {
                return m_ShowAllLogLines;
            }

            set
            {
                m_ShowAllLogLines = value;
            }
        }

        [XmlElement("ShowLastLogLine")]
        public bool ShowLastLogLine
        {
            get
            {
                return m_ShowLastLogLine;
            }

            set
            {
                m_ShowLastLogLine = value;
            }
        }

        /// <summary>
        /// The XML element is NumberOfLines rather than the property name, so saved files must use
        /// that tag.
        /// </summary>
        [XmlElement("NumberOfLines")]
        public int NumberOfLogLines
        {
            get
            {
                return m_NumberOfLogLines;
            }

            set
            {
                m_NumberOfLogLines = value;
            }
        }

        #endregion

        #region IDataClass Members

        /// <summary>
        /// Overwrites all seven fields, discarding any loaded or previously assigned values.
        /// </summary>
        public void Initialize()
        {
            m_LastIP = IPAddress.Any.ToString();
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
