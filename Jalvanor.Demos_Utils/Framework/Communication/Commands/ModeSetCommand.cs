using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command for setting the mode of the device.
    /// </summary>
    public class ModeSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<ModeSetCommand> ResponseHandler;

        /// <summary>
        /// Mode that should be used.
        /// </summary>
        public string Mode = string.Empty;

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                // Mode is sent without a check; the default empty string gives "MODE " with only a
                // trailing space.
                return @"MODE " + this.Mode;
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
