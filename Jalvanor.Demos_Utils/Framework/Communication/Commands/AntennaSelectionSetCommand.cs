using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command to select an antenna.
    /// </summary>
    public class AntennaSelectionSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<AntennaSelectionSetCommand> ResponseHandler;

        /// <summary>
        /// The long name of the antenna that should be selected.
        /// </summary>
        public string LongName = "";

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                // LongName is sent inside double quotes so spaces stay within one value, e.g. "Ant
                // 1" gives ANT_SEL "Ant 1". The default empty name gives ANT_SEL "".
                return @"ANT_SEL " + '\"' + this.LongName + '\"';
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
