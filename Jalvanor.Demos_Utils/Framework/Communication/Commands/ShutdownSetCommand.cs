using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command to shutdown the device.
    /// </summary>
    public class ShutdownSetCommand : AbstractCommand
    {   // No data parsing available
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<ShutdownSetCommand> ResponseHandler;

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"POWER_OFF";
            }
        }

        /// <summary>
        /// Returns false. When device is switched off no response will be returned.
        /// </summary>
        public override bool HasResponse
        {
            get
            {
                // The device powers off on this command, so a reply cannot be expected.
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
            // Kept for the common command shape; with no reply expected, whether this runs depends
            // on the caller of OnResponse.
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
    }
}
