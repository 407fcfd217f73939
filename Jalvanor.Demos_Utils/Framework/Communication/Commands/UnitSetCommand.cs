using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command for setting the unit of the values of the device.
    /// </summary>
    public class UnitSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<UnitSetCommand> ResponseHandler;

        /// <summary>
        /// Unit that should be used.
        /// </summary>
        public string Unit = string.Empty;

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            // The reply carries no fields to read, so the preparser output is only dropped.
            m_PreparserOutput = null; // Clean up
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                // Unit is sent without a check; the default empty string gives "UNIT " with only a
                // trailing space.
                return @"UNIT " + Unit;
            }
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
