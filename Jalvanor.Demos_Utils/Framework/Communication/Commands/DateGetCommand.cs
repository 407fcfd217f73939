using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the internal date of the device.
    /// </summary>
    public class DateGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<DateGetCommand> ResponseHandler;

        /// <summary>
        /// This stays empty until a reply with the expected shape is parsed.
        /// </summary>
        private string m_Date = "";
        /// <summary>
        /// Returns the date of the device as string.
        /// </summary>
        public string Date
        {
            get
            {
                return this.m_Date;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"DATE?";
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Exactly two entries are required and only the first is read. The date is kept as
                // raw text without quotes, with no date parsing, so its format is whatever the
                // device sends.
                if (this.m_PreparserOutput.Count == 2)
                {   // Get DateString
                    this.m_Date = this.m_PreparserOutput[0].Trim().Trim('\"');
                }
                else
                {   // Data does not match format
                    this.m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);

                }
            }
            catch (Exception)
            {
                // Any exception, including a null preparser output, is reported as the same parser
                // error as a wrong count.
                this.m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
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
