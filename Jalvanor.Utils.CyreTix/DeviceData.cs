/*
 * Turns one raw device search result into a read-only record of device fields, can copy such a
 * record, and formats it as one tab-separated line. The parsing constructor is the only place raw
 * text is read, and TryParse wraps it so that callers get a success flag and the exception instead
 * of a throw. In the raw data the fields come in this order: model, PN, SN, firmware, MAC address,
 * host name, IP, TCP port, return code.
 */
using System;
using System.Net;

namespace Jalvanor.Utils.CyreTix {
    public class DeviceData {
        public enum DataHeader : int {
            HostName = 0,
            MacAddress = 1,
            IP = 2,
            TcpPort = 3,
            Model = 4,
            PN = 5,
            SN = 6,
            Firmware = 7,
            ReturnCode = 8
        }
        private uint m_TcpPort;
        private int m_ReturnCode;
        /// <summary>
        /// Until a constructor sets them, the fields hold empty strings, IPAddress.None and zero.
        /// The properties have no setters, so a record never changes after it is built.
        /// </summary>
        private string m_HostName = String.Empty;
        private IPAddress m_IPAddress = IPAddress.None;
        private string m_MacAddress = String.Empty;
        private string m_Model = String.Empty;
        private string m_PN = String.Empty;
        private string m_SN = String.Empty;
        private string m_Firmware = String.Empty;

        public DeviceData() {
        }

        public DeviceData(string RawData) {
            // Semicolons and carriage returns are removed before splitting. Each field then has
            // surrounding whitespace and double quotes trimmed, so " \"X1\"" becomes X1. If there
            // are fewer than nine fields, indexing throws.
            var n_Data = Jalvanor.Demos_Utils.Framework.ToolBox.Base.Split(
                RawData.Replace(";", "").Replace("\r", ""));
            m_Model = n_Data[0].Trim().Trim(new char[] { '\"' });
            m_PN = n_Data[1].Trim().Trim(new char[] { '\"' });
            m_SN = n_Data[2].Trim().Trim(new char[] { '\"' });
            m_Firmware = n_Data[3].Trim().Trim(new char[] { '\"' });
            m_MacAddress = n_Data[4].Trim().Trim(new char[] { '\"' });
            m_HostName = n_Data[5].Trim().Trim(new char[] { '\"' });
            // The IP, TCP port and return code are parsed strictly, so a malformed value, or a
            // negative port, throws out of the constructor.
            m_IPAddress = IPAddress.Parse(n_Data[6].Trim().Trim(new char[] { '\"' }));
            m_TcpPort = UInt32.Parse(n_Data[7].Trim().Trim(new char[] { '\"' }));
            m_ReturnCode = Int32.Parse(n_Data[8].Trim().Trim(new char[] { '\"' }));
        }

        public DeviceData(DeviceData ObjectToCopy) {
            m_HostName = ObjectToCopy.HostName;
            m_IPAddress = ObjectToCopy.IP;
            m_TcpPort = ObjectToCopy.TcpPort;
            m_MacAddress = ObjectToCopy.MacAddress;
            m_Model = ObjectToCopy.Model;
            m_PN = ObjectToCopy.PN;
            m_SN = ObjectToCopy.SN;
            m_Firmware = ObjectToCopy.Firmware;
            m_ReturnCode = ObjectToCopy.ReturnCode;
        }

        public string HostName {
            get { return m_HostName; }
        }
        public IPAddress IP {
            get { return m_IPAddress; }
        }
        public uint TcpPort {
            get { return m_TcpPort; }
        }
        public string MacAddress {
            get { return m_MacAddress; }
        }
        public string Model {
            get { return m_Model; }
        }
        public string PN {
            get { return m_PN; }
        }
        public string SN {
            get { return m_SN; }
        }
        public string Firmware {
            get { return m_Firmware; }
        }
        public int ReturnCode {
            get { return m_ReturnCode; }
        }

        /// <summary>
        /// Tries to parse device data.
        /// </summary>
        /// <param name="RawData">Raw search result of a device</param>
        /// <param name="Result">DeviceData object, null if failed</param>
        /// <param name="Error">Exception that lead to failure, null if success</param>
        /// <returns>Result of parsing</returns>
        public static bool TryParse(String RawData, out DeviceData Result, ref Exception Error) {
            // Error is cleared first, so a successful parse leaves it null. If the constructor
            // throws anything, Result is null, Error holds that exception and false is returned.
            Boolean n_returnvalue = false;
            Error = null;
            try {
                Result = new DeviceData(RawData);
                n_returnvalue = true;
            }
            catch (Exception ex) {
                Error = ex;
                Result = null;
            }
            return n_returnvalue;
        }

        public override string ToString() {
            var result = new System.Text.StringBuilder();
            // Writes eight fields in host, IP, port, MAC, model, PN, SN, firmware order.
            // ReturnCode is left out, and no tab follows the firmware.
            result.Append(this.HostName + "\t");
            result.Append(this.IP.ToString() + "\t");
            result.Append(this.TcpPort.ToString() + "\t");
            result.Append(this.MacAddress + "\t");
            result.Append(this.Model + "\t");
            result.Append(this.PN + "\t");
            result.Append(this.SN + "\t");
            result.Append(this.Firmware);
            return result.ToString();
        }
    }
}
