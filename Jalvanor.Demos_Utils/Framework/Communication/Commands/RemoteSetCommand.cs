using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command for switching remote on/off.
    /// </summary>
    public class RemoteSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<RemoteSetCommand> ResponseHandler;
        /// <summary>
        /// Set to true for switching remote on.
        /// </summary>
        public bool RemoteOn = false;

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                // The trailing space separates the keyword from ON or OFF.
                string tx = "REMOTE ";
                // RemoteOn defaults to false, so an instance left unset sends REMOTE OFF.
                if (this.RemoteOn == true)
                    tx += "ON";
                else
                    tx += "OFF";
                return tx;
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
