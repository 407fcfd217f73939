using System;
using System.Collections.Generic;
using System.Globalization;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get informations about the device.
    /// </summary>
    public class DeviceInfoGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<DeviceInfoGetCommand> ResponseHandler;

        private string m_ProductName = string.Empty;
        /// <summary>
        /// Returns the name of the device.
        /// </summary>
        public string ProductName
        {
            get
            {
                return this.m_ProductName;
            }
        }

        private string m_ProductId = string.Empty;
        /// <summary>
        /// Returns the identifier of the device.
        /// </summary>
        public string ProductId
        {
            get
            {
                return this.m_ProductId;
            }
        }

        private string m_SerialNo = string.Empty;
        /// <summary>
        /// Returns the serial number of the device.
        /// </summary>
        public string SerialNo
        {
            get
            {
                return this.m_SerialNo;
            }
        }

        private string m_DeviceId = string.Empty;
        /// <summary>
        /// Returns the (RS232-) Device Id of the device.
        /// </summary>
        public string DeviceId
        {
            get
            {
                return this.m_DeviceId;
            }
        }

        private string m_FirmwareVersionRaw = string.Empty;
        /// <summary>
        /// Returns the firmware version of the device as string.
        /// </summary>
        public string VersionRaw
        {
            get
            {
                return this.m_FirmwareVersionRaw;
            }
        }

        /// <summary>
        /// This is 0.0.0 until a successful parse. The DateTime fields stay at DateTime.MinValue
        /// until then.
        /// </summary>
        private Version m_FirmwareVersion = new Version(0, 0, 0);
        /// <summary>
        /// Returns the firmware version of the device.
        /// </summary>
        public Version FirmwareVersion
        {
            get
            {
                return this.m_FirmwareVersion;
            }
        }

        private DateTime m_FirmwareDate;
        /// <summary>
        /// Returns the date of the installed firmware of the device.
        /// </summary>
        public DateTime FirmwareDate
        {
            get
            {
                return this.m_FirmwareDate;
            }
        }

        private DateTime m_CalDate;
        /// <summary>
        /// Returns the date of the last calibration of the device.
        /// </summary>
        public DateTime CalDate
        {
            get
            {
                return this.m_CalDate;
            }
        }

        private DateTime m_NextCalDate;
        /// <summary>
        /// Returns the date of the next calibration of a device.
        /// </summary>
        public DateTime NextCalDate
        {
            get
            {
                return this.m_NextCalDate;
            }
        }

        /// <summary>
        /// A fixed culture makes ParseExact independent of the machine's regional settings. Because
        /// useUserOverride is true, user customisations still apply when the user's own culture is
        /// de-DE.
        /// </summary>
        private CultureInfo m_Culture = new CultureInfo("de-DE", true);

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"DEV_INFO?";
            }
        }

        /// <summary>
        /// Parses the information of the device.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseDevInfo(List<string> Parameters)
        {
            // Fields are assigned in order, so an exception on a later entry leaves the earlier
            // ones updated. For example, a bad firmware date still updates the name, ids, serial
            // number and version.
            this.m_ProductName = Parameters[0].Trim().Trim('\"');
            this.m_ProductId = Parameters[1].Trim().Trim('\"');
            this.m_SerialNo = Parameters[2].Trim().Trim('\"');
            this.m_DeviceId = Parameters[3].Trim().Trim('\"');
            // The raw text is kept next to the parsed Version, so the device's own string stays
            // available.
            this.m_FirmwareVersionRaw = Parameters[4].Trim().Trim('\"');
            this.m_FirmwareVersion = VersionGetCommand.ParseVersion(this.m_FirmwareVersionRaw);
            // ParseExact needs exactly two digits for day, month and year. "05.03.21" is 5 March
            // 2021, while "5.03.21" throws and makes the whole reply a parser error. With the
            // default calendar setting, two-digit years up to 49 map to 20xx and the rest to 19xx.
            this.m_FirmwareDate = DateTime.ParseExact(Parameters[5].Trim(), "dd.MM.yy", this.m_Culture);
            this.m_CalDate = DateTime.ParseExact(Parameters[6].Trim(), "dd.MM.yy", this.m_Culture);
            this.m_NextCalDate = DateTime.ParseExact(Parameters[7].Trim(), "dd.MM.yy", this.m_Culture);
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Exactly nine entries are required. ParseDevInfo reads indices 0 to 7 and never
                // reads the ninth.
                if (this.m_PreparserOutput.Count == 9)
                {
                    this.ParseDevInfo(this.m_PreparserOutput);
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }

            }
            catch (Exception)
            {
                // Any exception, including a date or version that fails to parse, is reported as
                // the same parser error as a wrong count.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                m_PreparserOutput = null; // Clean up
            }
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
    }
}
