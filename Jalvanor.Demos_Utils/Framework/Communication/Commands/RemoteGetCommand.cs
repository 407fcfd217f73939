using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get status of remote connection.
    /// </summary>
    public class RemoteGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<RemoteGetCommand> ResponseHandler;

        /// <summary>
        /// Keeps its previous value when the reply cannot be parsed.
        /// </summary>
        private bool m_IsRemoteOn = false;
        /// <summary>
        /// Returns true if remote is ON.
        /// </summary>
        public bool IsRemoteOn
        {
            get
            {
                return this.m_IsRemoteOn;
            }
        }

        /// <summary>
        /// Returns always true because we wnat to parse an error response too.
        /// </summary>
        public override bool AllowErrors
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"REMOTE?";
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Exactly two entries are expected, and the state is in the first. Any other count
                // is a parser error and leaves IsRemoteOn unchanged.
                if (this.m_PreparserOutput.Count == 2)
                {
                    // Case-sensitive substring test, so "OFF" gives false and any token containing
                    // "ON" gives true.
                    this.m_IsRemoteOn = this.m_PreparserOutput[0].Contains("ON");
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
            // Having no handler is allowed: the response is then parsed but not reported.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
    }
}
