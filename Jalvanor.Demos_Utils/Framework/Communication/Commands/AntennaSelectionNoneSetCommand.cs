using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command to unselect the currently selected antenna.
    /// </summary>
    public class AntennaSelectionNoneSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<AntennaSelectionNoneSetCommand> ResponseHandler;

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                // The command takes no parameters, so Tx is a fixed literal and one instance can
                // be sent again unchanged.
                return @"ANT_SEL_NO";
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
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
    }
}
