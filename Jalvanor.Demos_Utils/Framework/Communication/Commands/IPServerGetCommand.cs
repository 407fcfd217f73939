using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the settings of the TCP/IP server.
    /// </summary>
    public class IPServerGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<IPServerGetCommand> ResponseHandler;

        /// <summary>
        /// m_Type starts as "REMOTE" and is sent in Tx. After a successful parse, Tx sends the type
        /// the device returned instead.
        /// </summary>
        private string m_Type = "REMOTE", m_SocketMode = "";
        private uint m_Port, m_Clients, m_SocketTime;
        /// <summary>
        /// Returns the type of the server (Remote).
        /// </summary>
        public string Type
        {
            get
            {
                return this.m_Type;
            }
        }

        /// <summary>
        /// Returns the port of the remote server.
        /// </summary>
        public uint Port
        {
            get { return m_Port; }
        }

        /// <summary>
        /// Returns the maximum clients of to the remote server.
        /// </summary>
        public uint Clients
        {
            get { return m_Clients; }
        }

        /// <summary>
        /// Returns the socket mode of the remote server (DYN).
        /// </summary>
        public string SocketMode
        {
            get { return m_SocketMode; }
        }

        /// <summary>
        /// Returns the socket time of the remote server.
        /// </summary>
        public uint SocketTime
        {
            get { return m_SocketTime; }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get { return @"IP_SERVER? " + this.m_Type;}
        }

        /// <summary>
        /// Parses the settings of the TCP/IP server.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseIPServer(List<string> Parameters)
        {
            // Only whitespace is trimmed here, so a quoted type keeps its quotes, and they go out
            // in the next Tx.
            this.m_Type = Parameters[0].Trim();
            // Convert.ToUInt32 throws on negative, non-numeric or above-uint text. Parse turns
            // that into a parser error.
            this.m_Port = Convert.ToUInt32(Parameters[1].Trim().Trim('\"'));
            this.m_Clients = Convert.ToUInt32(Parameters[2].Trim().Trim('\"'));
            this.m_SocketMode = Parameters[3].Trim().Trim('\"');
            this.m_SocketTime = Convert.ToUInt32(Parameters[4].Trim().Trim('\"'));
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Six fields are required, and only indices 0 to 4 are read.
                if (this.m_PreparserOutput.Count == 6)
                {
                    this.ParseIPServer(this.m_PreparserOutput);
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }

            }
            catch (Exception)
            {
                // Fields parsed before the failing one keep their new values.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // The preparsed list is always dropped, whether parsing succeeded or not.
                m_PreparserOutput = null; // Clean up
            }
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
    }
}
