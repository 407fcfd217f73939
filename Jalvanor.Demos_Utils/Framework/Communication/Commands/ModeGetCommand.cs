using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query for get the actual mode of the device.
    /// </summary>
    public class ModeGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<ModeGetCommand> ResponseHandler;

        private string m_Mode = string.Empty;
        /// <summary>
        /// Returns the mode of the device.
        /// </summary>
        public string Mode
        {
            get
            {
                return this.m_Mode;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"MODE?";
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                if (this.m_PreparserOutput.Count == 2)
                {	// Get Mode
                    this.m_Mode = m_PreparserOutput[0].Trim();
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
