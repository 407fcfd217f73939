using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the internal time of the device.
    /// </summary>
    public class TimeGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<TimeGetCommand> ResponseHandler;

        /// <summary>
        /// Starts empty, so Time does not return null before a reply has been parsed.
        /// </summary>
        private string m_Time = "";
        /// <summary>
        /// Returns the time of the device as string.
        /// </summary>
        public string Time
        {
            get
            {
                return this.m_Time;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"TIME?";
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Two entries are expected: the quoted time text and a trailing entry that is not
                // read. Only whitespace and surrounding double quotes are stripped. The time is
                // kept as text and is not turned into a date.
                if (this.m_PreparserOutput.Count == 2)
                {   // Get TimeString
                    this.m_Time = this.m_PreparserOutput[0].Trim().Trim('\"');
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
