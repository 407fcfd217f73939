using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to change the setting of the TCP/IP server.
    /// </summary>
    public class IPServerSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<IPServerSetCommand> ResponseHandler;

        /// <summary>
        /// Type of the server (Remote).
        /// </summary>
        public string Type = "REMOTE";
        /// <summary>
        /// TCP/IP port number.
        /// </summary>
        public uint Port = 55555;
        /// <summary>
        /// Maximum number of client connections.
        /// </summary>
        public uint Clients = 1;
        /// <summary>
        /// Socket mode (DYN).
        /// </summary>
        public string SocketMode = "DYN";
        /// <summary>
        /// Socket operation mode. 0 = Auto, 1 to 3600 = Sec
        /// </summary>
        public uint SocketTime = 0;

        /// <summary>
        /// Creates a new instance of IPServerSetCommand, where the settings can be repeatedly sent two the device.
        /// </summary>
        public IPServerSetCommand() { }

        /// <summary>
        /// Creates a new instance of IPServerSetCommand with the settings of an another IPServerGetCommand.
        /// </summary>
        /// <param name="LastData"></param>
        public IPServerSetCommand(IPServerGetCommand LastData)
        {
            // A null source keeps the defaults: REMOTE, port 55555, 1 client, DYN and socket time
            // 0.
            if (LastData != null)
            {
                Type = LastData.Type;
                Port = LastData.Port;
                Clients = LastData.Clients;
                SocketMode = LastData.SocketMode;
                SocketTime = LastData.SocketTime;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {	// Socket Operation Mode: 0 = Auto, 1 to 3600 = Sec
            get
            {
                // The fields go out in the fixed order type, port, clients, socket mode, socket
                // time, joined by ParameterSeparator. Type and SocketMode are not quoted. The uint
                // values print as plain digits, and SocketTime is not limited to 0 to 3600 here.
                string Tx = "IP_SERVER " + Type + ParameterSeparator + Port.ToString() + ParameterSeparator + Clients.ToString() + ParameterSeparator + SocketMode + ParameterSeparator + SocketTime.ToString();
                return Tx;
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
