using System;
using System.Collections.Generic;
using System.Net;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the current configuration of the ethernet port.
    /// </summary>
    public class IPConfigAllGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<IPConfigAllGetCommand> ResponseHandler;

        private string m_Hostname;
        /// <summary>
        /// Returns the hostname of the device.
        /// </summary>
        public string Hostname
        {
            get
            {
                return this.m_Hostname;
            }
        }

        private string m_Mac;
        /// <summary>
        /// Returns the mac address of the device.
        /// </summary>
        public string Mac
        {
            get { return m_Mac; }
        }

        private bool m_DHCP;
        /// <summary>
        /// Returns true if DHCP client is active.
        /// </summary>
        public bool DHCP
        {
            get
            {
                return this.m_DHCP;
            }
        }

        private string m_IPAddress;
        /// <summary>
        /// Returns the IP address of the device.
        /// </summary>
        public string IPAddress
        {
            get { return m_IPAddress; }
        }

        private string m_SubnetMask;
        /// <summary>
        /// Returns the IP subnet mask of the device.
        /// </summary>
        public string SubnetMask
        {
            get { return m_SubnetMask; }
        }

        private string m_Gateway;
        /// <summary>
        /// Returns the IP gateway address of the device.
        /// </summary>
        public string Gateway
        {
            get { return m_Gateway; }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"IP_CONFIG_ALL?";
            }
        }

        /// <summary>
        /// Parses the IP informations.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseIPConfig(List<string> Parameters)
        {
            // Whitespace is trimmed before the quotes, so a quote behind a leading blank is still
            // removed. Index 1 is not read; the MAC is taken from index 2.
            this.m_Hostname = Parameters[0].Trim().Trim('\"');
            this.m_Mac = Parameters[2].Trim().Trim('\"');
            // Case-sensitive substring test: any field containing "ON" means active, and "OFF"
            // does not match.
            this.m_DHCP = Parameters[3].Contains("ON");
            this.m_IPAddress = Parameters[4].Trim().Trim('\"');
            this.m_SubnetMask = Parameters[5].Trim().Trim('\"');
            this.m_Gateway = Parameters[6].Trim().Trim('\"');
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Any field count other than eight is a parser error, and all properties keep
                // their previous values.
                if (this.m_PreparserOutput.Count == 8)
                {
                    this.ParseIPConfig(this.m_PreparserOutput);
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }

            }
            catch (Exception)
            {
                // A missing or malformed field ends up here. Fields assigned before the failure
                // keep their new values.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // Runs on every path, so the preparsed list is dropped even after an error.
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
