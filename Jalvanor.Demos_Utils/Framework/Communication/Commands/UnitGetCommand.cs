namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the unit of the values of the device.
    /// </summary>
    public class UnitGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<UnitGetCommand> ResponseHandler;

        /// <summary>
        /// Stays null until a reply with the expected format has been parsed.
        /// </summary>
        private string m_Unit;
        /// <summary>
        /// Returns the unit of the device.
        /// </summary>
        public string Unit
        {
            get
            {
                return this.m_Unit;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"UNIT?";
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Two entries are expected: the unit and a trailing entry that is not read. Any
                // other count is a parser error.
                if (this.m_PreparserOutput.Count == 2)
                {	// Get the value of the device unit
                    // Only whitespace is trimmed here. Surrounding quotes are not stripped as they
                    // are in the other string replies.
                    this.m_Unit = this.m_PreparserOutput[0].Trim();
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }

            }
            catch (System.Exception)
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
