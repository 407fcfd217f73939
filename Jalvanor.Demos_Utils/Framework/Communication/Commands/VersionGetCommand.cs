using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the version of the firmware.
    /// </summary>
    public class VersionGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<VersionGetCommand> ResponseHandler;

        private string m_FirmwareVersionRaw = string.Empty;
        /// <summary>
        /// Returns raw string of the version of the firmware.
        /// </summary>
        public string VersionRaw
        {   // Returning the Firmware Version string
            get
            {
                return this.m_FirmwareVersionRaw;
            }
        }

        /// <summary>
        /// Reports 0.0.0 until a reply has been parsed.
        /// </summary>
        private Version m_FirmwareVersion = new Version(0, 0, 0);
        /// <summary>
        /// Returns the version of the firmware.
        /// </summary>
        public Version FirmwareVersion
        {
            get
            {
                return this.m_FirmwareVersion;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"S?";
            }
        }

        /// <summary>
        /// Parses a version string with a short format like "1.0.3 Jul 15 2009" or "V1.0.3" into an object of type Version.
        /// </summary>
        /// <param name="VersionString">A version string with a short format like "1.0.3 Jul 15 2009" or "V1.0.3"</param>
        /// <returns></returns>
        public static Version ParseVersion(string VersionString)
        {
            // Components that are missing or not numeric stay 0, so malformed text gives 0.0.0
            // instead of throwing.
            int vmajor = 0, vminor = 0, vbuild = 0;

            // Remove a V from replace it with empty character
            string versionString = VersionString.Replace("V", "").Trim();
            // Everything from the first space on is dropped, so "1.0.3 Jul 15 2009" becomes
            // "1.0.3". Replace above removes every uppercase V, not only a leading one.
            int SpacePos = versionString.IndexOf(' ');
            if (SpacePos > 0)
            {
                versionString = versionString.Substring(0, SpacePos);
            }

            if (!string.IsNullOrEmpty(versionString))
            {	// Split the string into the version numbers
                string[] V = versionString.Split('.');
                if (V.Length >= 3)
                {
                    // TryParse sets the out value to 0 on failure, so one bad part becomes 0
                    // without affecting the others.
                    int.TryParse(V[0], out vmajor);
                    int.TryParse(V[1], out vminor);
                    int.TryParse(V[2], out vbuild);
                }
            }
            return new Version(vmajor, vminor, vbuild);
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Three entries are expected, and the version text is the second one (index 1),
                // not the first.
                if (m_PreparserOutput.Count == 3)
                {   // Get the version of the firmware as string and as type Version
                    this.m_FirmwareVersionRaw = m_PreparserOutput[1].Trim().Trim('\"');
                    this.m_FirmwareVersion = ParseVersion(this.m_FirmwareVersionRaw);
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
            }
            catch (Exception)
            {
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
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
    }
}
