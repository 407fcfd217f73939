/*
 * Holds the shell's persisted settings, namely the last IP address and TCP port, a serial port
 * name, three log display flags and a log line count, as public read-write properties that
 * XmlSerializer maps to elements under a root named Shell. Values start from the field
 * initializers and are replaced by whatever elements the loaded XML supplies.
 */
using System.Xml.Serialization;

namespace Jalvanor.Demos_Utils.Framework.Shell
{
    [XmlRoot("Shell")] 
    public class ApplConfiguration : IDataClass
    {
        /// <summary>
        /// When loaded XML lacks an element, the matching initial value here stays in place,
        /// because XmlSerializer only sets properties whose elements it finds.
        /// </summary>
        private bool m_ShowRawLogData = false;
        private bool m_ShowAllLogLines = false;
        private bool m_ShowLastLogLine = false;
        private string m_LastIP = "192.168.128.128";
        private int m_LastTcpIpPort = 5555;
        private string m_SerialPortName = "COM1";
        private int m_NumberOfLogLines = 1;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// fills the properties.
        /// </summary>
        public ApplConfiguration()
        {}

        [XmlElement("LastIP")]
        public string LastIP
        {
            get { return this.m_LastIP; }
            set { this.m_LastIP = value; }
        }
        [XmlElement("LastTcpIpPort")]
        public int LastTcpIpPort
        {
            get { return this.m_LastTcpIpPort; }
            set { this.m_LastTcpIpPort = value; }
        }
        /// <summary>
        /// Saved files contain the element name LastSerialPort, so changing it would stop files
        /// already written from restoring this value.
        /// </summary>
        [XmlElement("LastSerialPort")]
        public string LastSerialPort
        {
            get { return this.m_SerialPortName; }
            set { this.m_SerialPortName = value; }
        }

        [XmlElement("ShowRawLogData")]
        public bool ShowRawLogData
        {
            get { return this.m_ShowRawLogData; }
            set { this.m_ShowRawLogData = value; }
        }
        [XmlElement("ShowAllLogLines")]
        public bool ShowAllLogLines
        {
            get { return this.m_ShowAllLogLines; }
            set { this.m_ShowAllLogLines = value; }
        }
        [XmlElement("ShowLastLogLine")]
        public bool ShowLastLogLine
        {
            get { return this.m_ShowLastLogLine; }
            set { this.m_ShowLastLogLine = value; }
        }
        /// <summary>
        /// Stored as NumberOfLines, a name that differs from the property's.
        /// </summary>
        [XmlElement("NumberOfLines")]
        public int NumberOfLogLines
        {
            get { return this.m_NumberOfLogLines; }
            set { this.m_NumberOfLogLines = value; }
        }

        /// <summary>
        /// Assigns fixed values to every field, discarding anything set or deserialized before.
        /// </summary>
        public void Initialize()
        {
            this.m_LastIP = "192.168.128.128";
            this.m_LastTcpIpPort = 55555;
            this.m_SerialPortName = "COM1";
            this.m_ShowRawLogData = false;
            this.m_ShowAllLogLines = false;
            this.m_ShowLastLogLine = false;
            this.m_NumberOfLogLines = 1;
        }
    }
}
