using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Jalvanor.Demos_Utils.Framework.Communication.Protocol
{
    #region TCPIP class 

    internal class TCPIP : CommReadWrite, IProtocol
    {
        #region constructor

        public TCPIP()
        {
        }

        #endregion

        #region Member Properties

        /// <summary>
        /// Milliseconds. A live socket gets the new value at once; otherwise the next Open applies
        /// it.
        /// </summary>
        public int ReadTimeOut
        {
            get 
            { 
                return m_ReadTimeOut; 
            }

            set 
            { 
                m_ReadTimeOut = value;

                if (m_ClientSocket != null)
                {
                    m_ClientSocket.ReceiveTimeout = value; 
                }
            }
        }

        /// <summary>
        /// Milliseconds. A live socket gets the new value at once; otherwise the next Open applies
        /// it.
        /// </summary>
        public int WriteTimeOut
        {
            get 
            { 
                return m_WriteTimeOut; 
            }

            set 
            { 
                m_WriteTimeOut = value;

                if (m_ClientSocket != null)
                {
                    m_ClientSocket.SendTimeout = value; 
                }
            }
        }

        public bool CommunicationAborted
        {
            get
            {
                return m_AbortCommunication;
            }
        }

        #endregion

        #region member functions

        /// <summary>
        /// Only sets a volatile flag, so another thread can stop a Read or Receive in progress. The
        /// flag stays set until the next Open.
        /// </summary>
        public void AbortCommunication()
        {
            m_AbortCommunication = true;
        }

        /// <summary>
        /// Any earlier connection is closed and the abort flag cleared before the arguments are
        /// checked, so a failed Open leaves no socket. NoError is returned only after Connect
        /// succeeded.
        /// </summary>
        public ReturnCode Open(IPAddress Address, int Port, char TermChar)
        {
            ReturnCode RC = ReturnCode.NoError;

            // make sure current connection is closed ...
            this.Close();

            m_AbortCommunication = false;

            // A port outside 0 to 65535 would make IPEndPoint throw; checking it here returns
            // ErrorPortOpenError instead.
            if ((Address == null) || (Port < 0) || (Port > 65535))
            {
                return ReturnCode.ErrorPortOpenError;
            }

            // First create socket
            m_ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Set as blocking socket
            m_ClientSocket.Blocking = true;

            // save the address, port and terminal char
            m_Address = Address;
            m_Port = Port;
            m_TermChar = TermChar;

            // try to connect to the remote endpoint
            try
            {
                IPEndPoint EndPoint = new IPEndPoint(Address, Port);

                // Buffer size and timeouts are set before Connect, so they are in effect from the
                // first transfer.
                m_ClientSocket.ReceiveBufferSize = 204800;
                m_ClientSocket.ReceiveTimeout = m_ReadTimeOut;
                m_ClientSocket.SendTimeout = m_WriteTimeOut;

                // contact remote...
                m_ClientSocket.Connect(EndPoint);
            }
            catch (SocketException SockEx)
            {
                // check error code ..
                switch (SockEx.ErrorCode)
                {
                    // ErrorCode holds the Winsock error number; codes not listed map to
                    // ErrorPortOpenError.
                    case 10061: // connection refused
                        RC = ReturnCode.ErrorConnectionRefused;
                        break;

                    case 10051:  // remote Adress unreacheable .. no run through ...
                    case 10060:  // host might be behind a fireweall ...
                    case 10065:  // ICMP unreachable - no real answer .. target host might not exist ..
                        RC = ReturnCode.ErrorUnreachable;
                        break;

                    default:
                        RC = ReturnCode.ErrorPortOpenError;
                        break;
                }

                // reset socket on error
                m_ClientSocket = null;
            }
            catch
            {
                // reports only an open error
                RC = ReturnCode.ErrorPortOpenError;

                // reset socket on error
                m_ClientSocket = null;

            }

            // return result ...
            return RC;
        }

        /// <summary>
        /// Shutdown may throw when the peer is already gone, so it is guarded; Close and the reset
        /// to null run regardless. Does nothing when no socket is open.
        /// </summary>
        public void Close()
        {
            // check if client is still connected ...
            if (m_ClientSocket != null)
            {
                try
                {
                    if (m_ClientSocket.Connected)
                    {
                        m_ClientSocket.Shutdown(SocketShutdown.Both);
                    }
                }
                catch
                {
                    // do nothing ...
                }

                // close socket 
                m_ClientSocket.Close();

                // reset socket
                m_ClientSocket = null;
            }
        }

        /// <summary>
        /// Discards only bytes that have already arrived; later data is not affected. Errors,
        /// including no open socket, are ignored.
        /// </summary>
        public void ClearRxBuffer()
        {
            byte[] Dummy = null;

            try
            {
                // check if we are still connected ...
                if (m_ClientSocket.Connected)
                {
                    // get number of valid bytes ...
                    int BytesAvail = m_ClientSocket.Available;

                    // check if there are any...
                    if (BytesAvail > 0)
                    {
                        // create buffer and read them all
                        // and discard them ...
                        Dummy = new byte[BytesAvail];
                        m_ClientSocket.Receive(Dummy);
                    }
                }
            }
            catch
            {
                // do nothing ...
            }
            finally
            { 
                //init dummy ...
                Dummy = null;   
            }
        }

        /// <summary>
        /// Errors and a missing connection are swallowed, so the caller gets no sign that nothing
        /// was sent. Characters above U+00FF are encoded as '?'.
        /// </summary>
        public void Write(String Tx)
        {
            byte[] Dummy = null;

            try
            {
                // check if client is still connected ...
                if (m_ClientSocket.Connected == true)
                {
                    // convert command string to an array of bytes...
                    // use a ISO-8859-1 encoding to support 8-bit chars...
                    Dummy = Encoding.GetEncoding("ISO-8859-1").GetBytes(Tx);

                    // send bytes to remote
                    m_ClientSocket.Send(Dummy);
                }
            }
            catch 
            {
                // do nothing ...
            }
            finally 
            {
                // try to recover some memory..
                Dummy = null;
            }
        }

        /// <summary>
        /// TimeOut in milliseconds applies to this send only. Afterwards SendTimeout is set to
        /// WriteTimeOut, not to its value before the call.
        /// </summary>
        public void Write(String Tx, int TimeOut)
        {
            byte[] Dummy = null;

            try
            {
                // check if the clientb is still connected ...
                if (m_ClientSocket.Connected == true)
                {
                    // convert command string to an array of bytes...
                    // use a ISO-8859-1 encoding to support 8-bit chars...
                    Dummy = Encoding.GetEncoding("ISO-8859-1").GetBytes(Tx);

                    // set timeout
                    m_ClientSocket.SendTimeout = TimeOut;

                    // write tx to remote
                    m_ClientSocket.Send(Dummy);
                }
            }
            catch 
            {
                // do nothing ..
            }
            finally 
            {
                // clear the memory  
                Dummy = null;
            }

            try
            {
                // reset to default ...
                m_ClientSocket.SendTimeout = m_WriteTimeOut;
            }
            catch (System.Exception) {}
        }

        public ReturnCode Read(ref StringBuilder Rx)
        {
            #region variable declarations

            bool TerminalCharFound = false;

            #endregion

            #region read from remote and append to Rx string

            // If Open failed, the socket is null; the exception is caught below and reported as
            // ErrorReadError.
            try
            {
                // check if we are still connected ...
                if (m_ClientSocket.Connected == false)
                {
                    return ReturnCode.ErrorReadError;
                }
                       
                // Rx is appended to and not cleared, so text from earlier calls stays in front.
                // The abort flag is checked only between polls, so an abort can wait out one full
                // poll timeout.
                while ((!TerminalCharFound) && (!(m_AbortCommunication)) )
                {
                    // poll until time out reached, if data received, then ...
                    if (m_ClientSocket.Poll(m_ClientSocket.ReceiveTimeout * 1000, SelectMode.SelectRead))
                    {
                        // get number of valid bytes ...
                        int BytesAvail = m_ClientSocket.Available;

                        // check if there are any...
                        if (BytesAvail <= 0)
                        {
                            // Poll also reports readable when the peer has closed the connection.
                            // Available is then 0, and the read ends as ErrorReadTimeOut.
                            break;
                        }

                        //create a byte array to hold read bytes ...
                        byte[] Raw = new byte[BytesAvail];

                        Int32 NumberOfByteReceived = m_ClientSocket.Receive(Raw);
                        for (int i = 0; i < NumberOfByteReceived; i++)
                        {
                            // Zero bytes are dropped. Each byte maps one to one to a char from 0
                            // to 255, matching the ISO-8859-1 encoding used by Write, so a
                            // terminal char above U+00FF never matches.
                            if (Raw[i] > 0)
                            {
                                // interpret bytes as chars...
                                if (Raw[i] == m_TermChar)
                                {
                                    TerminalCharFound = true;
                                    // The terminal char is not appended. Bytes after it in the
                                    // same chunk are neither appended nor kept for the next read.
                                    break;
                                }
                                else
                                {
                                    Rx.Append((char)Raw[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        // time out reached without an answer
                        break;
                    }
                }
            }
            catch 
            {
                return ReturnCode.ErrorReadError;
            }

            #endregion

            // return read status ...
            if (TerminalCharFound)
            {
                return ReturnCode.NoError;
            }
            else
            {
                return ReturnCode.ErrorReadTimeOut;
            }
        }

        /// <summary>
        /// Works like Read, but TimeOut in milliseconds applies to this call only. The previous
        /// ReceiveTimeout is restored afterwards.
        /// </summary>
        public ReturnCode Read(ref StringBuilder Rx, int TimeOut)
        {
            #region variable declaration

            bool TerminalCharFound = false;
            int PrevTimeOut = 0;

            #endregion

            #region read from remote and append to Rx string

            try
            {
                // check if client is still connected ..
                if (m_ClientSocket.Connected == false)
                {
                    return ReturnCode.ErrorReadError;
                }

                // save current Timeout ...
                PrevTimeOut = m_ClientSocket.ReceiveTimeout;

                // set timeout ...
                m_ClientSocket.ReceiveTimeout = TimeOut;

                while (!(TerminalCharFound) && (!(m_AbortCommunication)))
                {
                    // poll until timeout reached, if data received, then .. .
                    if (m_ClientSocket.Poll(m_ClientSocket.ReceiveTimeout * 1000, SelectMode.SelectRead))
                    {
                        // get number of valid bytes ...
                        int BytesAvail = m_ClientSocket.Available;

                        // check if there are any...
                        if (BytesAvail <= 0)
                        {
                            break;
                        }

                        //create a byte array to hold read bytes ...
                        byte[] Raw = new byte[BytesAvail];

                        // read them ...
                        Int32 NumberOfByteReceived = m_ClientSocket.Receive(Raw);
                        for (int i = 0; i < NumberOfByteReceived; i++)
                        {
                            if (Raw[i] > 0)
                            {
                                // interpret bytes as chars ...
                                if (Raw[i] == m_TermChar)
                                {
                                    TerminalCharFound = true;
                                    break;
                                }
                                else
                                {
                                    Rx.Append((char)Raw[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        // time out reached without an answer
                        break;
                    }
                }
            }
            catch 
            {
                return ReturnCode.ErrorReadError;
            }

            // restore time out ...
            try
            {
                m_ClientSocket.ReceiveTimeout = PrevTimeOut;
            }
            catch (System.Exception){}

            #endregion

            // return read status ...
            if (TerminalCharFound)
            {
                return ReturnCode.NoError;
            }
            else
            {
                return ReturnCode.ErrorReadTimeOut;
            }
        }

        /// <summary>
        /// Returns exactly size bytes or throws. Any chunk of data resets the timer. A further
        /// empty read more than ReceiveTimeout ms after the first empty one throws SocketException.
        /// Setting the abort flag also throws.
        /// </summary>
        protected override int Receive(byte[] buffer, int size)
        {
            #region Variable declaration

            bool timedOut = false;
            int bytesRead = 0;
            int num = 0;

            #endregion

            #region try to read <size> bytes

            try
            {
                while (num < size) // check if got enough bytes ...
                {
                    // check if communication is aborted
                    if (m_AbortCommunication) throw new Exception("Communication aborted!");

                    // Reads into buffer at offset num, so partial chunks accumulate in order.
                    bytesRead = m_ClientSocket.Receive(buffer, num, size - num, SocketFlags.None);
                    num += bytesRead;

                    // check if we got no data ...
                    if (bytesRead < 1)
                    {
                        // if this is the first read with no data startthe timer ...
                        if (timedOut == false)
                        {
                            // Timing starts at the first empty read, so the limit is measured from
                            // there, not from the start of the call.
                            timedOut = true;
                            m_Stopwatch.Reset();
                            m_Stopwatch.Start();
                        }
                        else
                        {
                            // check if overall timeout is reached ..
                            if (Convert.ToInt32(m_Stopwatch.ElapsedMilliseconds) > m_ClientSocket.ReceiveTimeout)
                            {
                                num = 0;
                                throw new SocketException();
                            }
                        }

                        // give network a bit of time ...
                        Thread.Sleep(5);
                    }
                    else
                    {
                        // if we got some data - don't timeout ..
                        timedOut = false;
                    }
                }
            }

            catch (Exception ex)
            {
                num = 0;
                throw ex;
            }

            finally
            {
                // The stopwatch is a member, so Receive must not run on two threads at once.
                m_Stopwatch.Stop();
            }

            #endregion

            // return the number of bytes read ...
            return num;
        }

        /// <summary>
        /// Returns ErrorReadError with Data null when not connected or when no socket is open.
        /// </summary>
        public ReturnCode ReadBinary(out byte[] Data)
        {
            Data = null;
            ReturnCode rc = ReturnCode.ErrorReadError;

            try
            {
                if (m_ClientSocket.Connected)
                {
                    rc = ReadBinInternal(out Data);
                }
            }
            catch
            {
                rc = ReturnCode.ErrorReadError;
            }
            return rc;
        }

        /// <summary>
        /// After the read, ReceiveTimeout is reset to ReadTimeOut, not to the value it had before
        /// the call.
        /// </summary>
        public ReturnCode ReadBinary(out byte[] Data, int TimeOut)
        {
            Data = null;
            ReturnCode rc = ReturnCode.ErrorReadError;

            try
            {
                if (m_ClientSocket.Connected)
                {
                    // set new timeout...
                    m_ClientSocket.ReceiveTimeout = TimeOut;
                    rc = ReadBinInternal(out Data); 
                }
            }
            catch (System.Exception)
            {
                rc = ReturnCode.ErrorReadError;
            }

            // restore default timeout ...
            try
            {
                m_ClientSocket.ReceiveTimeout = m_ReadTimeOut;
            }
            catch (System.Exception) {}

            return rc;
        }

        #endregion

        #region member variables

        private volatile bool m_AbortCommunication = false;

        private Socket m_ClientSocket = null;   // Client Socket we're working with

        private IPAddress m_Address = null;     // IP Address of host we're connected to
        private int m_Port = 0;                 // Port number we're connected to

        /// <summary>
        /// Default only; Open replaces it with the caller's terminal char.
        /// </summary>
        private char m_TermChar = '\r';         // terminal char...

        private System.Diagnostics.Stopwatch m_Stopwatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Default timeouts in milliseconds, applied to the socket by Open.
        /// </summary>
        private int m_ReadTimeOut = 3000;
        private int m_WriteTimeOut = 3000;

        #endregion
    }

    #endregion TCPIP class
}
