using System;
using System.Net;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command for settings the ethernet port.
    /// </summary>
    public class IPConfigSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<IPConfigSetCommand> ResponseHandler;

        /// <summary>
        /// Set to true for activating DHCP client.
        /// </summary>
        public bool DHCP = true;
        /// <summary>
        /// IPAdress that should be assigned to the device.
        /// </summary>
        public string IPAddress = "0.0.0.0";
        /// <summary>
        /// IP subnet mask that should be assigned to the device.
        /// </summary>
        public string SubnetMask = "0.0.0.0";
        /// <summary>
        /// IP gateway address that should be assigned to the device.
        /// </summary>
        public string Gateway = "0.0.0.0";

        /// <summary>
        /// Creates a new instance of IPConfigSetCommand, where the setting can be repeatedly sent two the device.
        /// </summary>
        public IPConfigSetCommand() { }

        /// <summary>
        /// Creates a new instance of IPConfigSetCommand with IP settings of an IPConfigAllGetCommand.
        /// </summary>
        /// <param name="LastData"></param>
        public IPConfigSetCommand(IPConfigAllGetCommand LastData)
        {
            if (LastData != null)
            {
                DHCP = LastData.DHCP;
                IPAddress = LastData.IPAddress;
                SubnetMask = LastData.SubnetMask;
                Gateway = LastData.Gateway;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                string Dhcp;
                // Only true gives ON; false gives OFF.
                if (DHCP == true)
                    Dhcp = @"ON";
                else
                    Dhcp = @"OFF";

                // The three addresses are sent even when DHCP is ON. Each one is quoted and
                // preceded by ParameterSeparator, in the fixed order address, subnet mask,
                // gateway. The strings are not checked here, so whatever text they hold is sent.
                return @"IP_CONFIG " + Dhcp + ParameterSeparator +
                    '\"' + IPAddress + '\"' + ParameterSeparator + '\"' + SubnetMask + '\"' + ParameterSeparator + '\"' + Gateway + '\"';
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            // The reply carries no fields to read, so the preparser output is only dropped.
            m_PreparserOutput = null; // Clean up
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            // The handler is optional; with none assigned, the response is ignored.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
    }
}
