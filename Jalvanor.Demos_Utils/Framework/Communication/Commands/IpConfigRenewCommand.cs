using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides s command to release the IP address und try to get an IP address from DHCP server.
    /// </summary>
    public class IpConfigRenewCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<IpConfigRenewCommand> ResponseHandler;

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"IP_CONFIG_RENEW";
            }
        }

        /// <summary>
        /// Returns false. Device may take several seconds to respond, or may hang if IP conflict occurs.
        /// </summary>
        public override bool HasResponse
        {
            get
            {   // It may time out for several seconds or may hang if there is an IP conflict
                // Reporting no response keeps the caller from depending on a reply that may come
                // late or never.
                return false;
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            // No reply is expected, so nothing is parsed and the preparser output is left as it
            // is.
            return;
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            // The handler is optional; with none assigned, nothing happens.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
    }
}
