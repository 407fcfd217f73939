/*
 * Implements the serial-port transport behind IProtocol. Open builds and configures a port from
 * the stored timeouts and terminator, and Write sends text commands. Read collects reply text up
 * to the terminator character, and ReadBinary runs the inherited block parser on top of the
 * Receive override. The per-call timeout overloads change the port's timeout for one call and then
 * set it back. A volatile abort flag stops the read loops between reads; AbortCommunication sets
 * it from any thread and only Open clears it. Close releases the port, and the I/O methods swallow
 * port exceptions, reporting failure through a ReturnCode or not at all.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Diagnostics;
using System.Threading;
using System.Text;

namespace Jalvanor.Demos_Utils.Framework.Communication.Protocol
{
    class Serial : CommReadWrite, IProtocol
    {
        /// <summary>
        /// Volatile because AbortCommunication may be called from another thread while a read loop
        /// polls this flag. Once set, it stays set until the next Open, so every read fails until
        /// then.
        /// </summary>
        private volatile bool m_AbortCommunication = false;
        /// <summary>
        /// Typed as this namespace's SerialPort subclass, not the framework class, so its Open and
        /// Dispose replacements run.
        /// </summary>
        private SerialPort m_SerialPort;
        private string m_PortName = string.Empty;
        private int m_Baudrate;
        /// <summary>
        /// Marks the end of a text reply in Read; it is never included in the returned text.
        /// </summary>
        private char m_TermChar = '\r';
        /// <summary>
        /// Shared by every read method, so two reads must not run at the same time on one instance.
        /// </summary>
        private Stopwatch m_Stopwatch = new Stopwatch();

        /// <summary>
        /// Default read and write timeouts in milliseconds. Open applies them to each new port, and
        /// the Write/ReadBinary timeout overloads restore them afterwards.
        /// </summary>
        private int m_ReadTimeOut = 3000;
        private int m_WriteTimeOut = 3000;

        // ======================================================================
        public Serial()
        {
        }

        // ======================================================================
        public int ReadTimeOut
        {
            get
            {
                return m_ReadTimeOut;
            }
            // Stores the value and also applies it to an existing port, so the change takes effect
            // without reopening.
            set
            {
                m_ReadTimeOut = value;
                if (m_SerialPort != null)
                {
                    m_SerialPort.ReadTimeout = value;
                }
            }
        }

        // ======================================================================
        public int WriteTimeOut
        {
            get
            {
                return m_WriteTimeOut;
            }
            // Same as ReadTimeOut: the stored value is also pushed to the live port if there is
            // one.
            set
            {
                m_WriteTimeOut = value;
                if (m_SerialPort != null)
                {
                    m_SerialPort.WriteTimeout = value;
                }
            }
        }

        // ======================================================================
        public bool CommunicationAborted
        {
            get
            {
                return m_AbortCommunication;
            }
        }

        // ======================================================================
        public void AbortCommunication()
        {
            // Only raises the flag; a ReadByte or Read call already blocking still waits for data
            // or its own timeout before the loop sees it.
            m_AbortCommunication = true;
        }

        // ======================================================================
        public ReturnCode Open(string PortName, int Baudrate, char TermChar)
        {
            ReturnCode Err = ReturnCode.NoError;

            // Releases any earlier port first, so calling Open twice does not leave the first port
            // held. Clearing the abort flag here re-enables reads after an abort.
            Close();
            m_AbortCommunication = false;

            m_SerialPort = new SerialPort();

            m_PortName = PortName;
            m_Baudrate = Baudrate;
            m_TermChar = TermChar;

            // Code page 1252 is a single-byte encoding, so each byte written or read as text
            // corresponds to one character.
            m_SerialPort.Encoding = Encoding.GetEncoding(1252);

            try
            {
                // Invalid settings throw from these setters; the catch turns that into
                // ErrorPortOpenError and a null port, which also skips the Open call below.
                m_SerialPort.PortName = PortName;
                m_SerialPort.BaudRate = Baudrate;
                m_SerialPort.Handshake = Handshake.None;
                m_SerialPort.ReadTimeout = m_ReadTimeOut;
                m_SerialPort.WriteTimeout = m_WriteTimeOut;
            }
            catch
            {
                m_SerialPort = null;
                Err = ReturnCode.ErrorPortOpenError;
            }

            try
            {
                // Open is attempted only when configuration succeeded.
                if (m_SerialPort != null)
                {
                    m_SerialPort.Open();
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Access denied by the OS means another process has the port open; that is
                // reported as ErrorPortInUse. Exception types not caught here propagate to the
                // caller.
                Err = ReturnCode.ErrorPortInUse;
                m_SerialPort = null;
            }
            catch (System.IO.IOException)
            {
                Err = ReturnCode.ErrorPortOpenError;
                m_SerialPort = null;
            }
            catch (ArgumentOutOfRangeException)
            {
                Err = ReturnCode.ErrorPortOpenError;
                m_SerialPort = null;
            }

            return Err;
        }

        // ======================================================================
        public void Close()
        {
            // Safe to call repeatedly and before Open: with no port it does nothing. Errors from
            // closing are ignored, and the port is always disposed and dropped.
            if (m_SerialPort != null)
            {
                if(m_SerialPort.IsOpen)
                {
                    try
                    {
                        m_SerialPort.Close();
                    }
                    catch
                    {
                    }
                }
                m_SerialPort.Dispose();
                m_SerialPort = null;
            }
        }

        // ======================================================================
        public void ClearRxBuffer()
        {
            // Discards bytes already received so that the next Read starts with the reply to the
            // next command. With no open port, any exception is swallowed and the call does
            // nothing.
            try
            {
                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.DiscardInBuffer();
                }
            }
            catch
            {
            }
        }

        // ======================================================================
        public void Write(string Tx)
        {
            try
            {
                // Sends the text encoded with code page 1252. Timeouts and all other errors are
                // swallowed, so the caller gets no sign that the write failed.
                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.Write(Tx);
                }
            }
            catch
            {
            }
        }

        // ======================================================================
        /// <summary>
        /// Sendet ein Kommando
        /// </summary>
        /// <param name="Tx">Der Kommandostring</param>
        /// <param name="TimeOut">Write TimeoOut ( ms)</param>
        public void Write(string Tx, int TimeOut)
        {
            try
            {
                if (m_SerialPort.IsOpen)
                {
                    // The per-call timeout applies to this write only.
                    m_SerialPort.WriteTimeout = TimeOut;
                    m_SerialPort.Write(Tx);
                }
            }
            catch
            {
            }

            try
            {
                // Restored to the stored default, not to the port's earlier value; the
                // WriteTimeOut setter keeps the two equal.
                m_SerialPort.WriteTimeout = m_WriteTimeOut;
            }
            catch (System.Exception)
            {
            }
        }

        // ======================================================================
        public ReturnCode Read(ref StringBuilder Rx)
        {
            // Appends to Rx without clearing it, so the caller must pass an empty builder to get
            // only this reply.
            bool IsStart = false;
            bool TermCharFound = false;
            int TermCharPos = 0;
            char c = ' ';
            string s = string.Empty;

            try
            {
                if (!m_SerialPort.IsOpen)
                {
                    return ReturnCode.ErrorReadError;
                }

                // Each pass blocks in ReadByte for one byte, up to the port's ReadTimeout. It then
                // takes everything already buffered, so a reply usually arrives in a few large
                // chunks rather than byte by byte.
                while (!TermCharFound && !m_AbortCommunication)
                {
                    // A timeout here throws, and the catch below reports it as ErrorReadError, not
                    // ErrorReadTimeOut.
                    c = (char)m_SerialPort.ReadByte();
                    s = c.ToString();
                    s += m_SerialPort.ReadExisting();   // Lese weiteres aus der Queue

                    if (s != string.Empty)
                    {
                        // Example with '\r' as terminator: a chunk "OK\rX" appends "OK" and ends
                        // the read. Text after the terminator in the same chunk is dropped, not
                        // kept for the next call.
                        TermCharPos = s.IndexOf(m_TermChar);
                        if (TermCharPos >= 0)
                        {
                            s = s.Substring(0, TermCharPos);
                            Rx.Append(s);
                            TermCharFound = true;
                            break;
                        }
                        Rx.Append(s);
                        IsStart = false;
                    }
                    else
                    {
                        if (!IsStart)
                        {
                            IsStart = true;
                            m_Stopwatch.Reset();
                            m_Stopwatch.Start();
                        }
                        else if (Convert.ToInt32(m_Stopwatch.ElapsedMilliseconds) > m_ReadTimeOut)
                        {
                            break;
                        }
                        Thread.Sleep(5);
                    }
                }
            }
            catch
            {
                return ReturnCode.ErrorReadError;
            }
            finally
            {
                m_Stopwatch.Stop();
            }

            // A loop that ends without the terminator, as after an abort, returns
            // ErrorReadTimeOut.
            if (TermCharFound)
            {
                return ReturnCode.NoError;
            }
            else
            {
                return ReturnCode.ErrorReadTimeOut;
            }
        }

        // ======================================================================
        public ReturnCode Read(ref StringBuilder Rx, int TimeOut)
        {
            bool IsStart = false;
            bool TermCharFound = false;
            int TermCharPos = 0;
            int OldTimeOut = 0;
            char c = ' ';
            string s = string.Empty;

            try
            {
                if (!m_SerialPort.IsOpen)
                {
                    return ReturnCode.ErrorReadError;
                }

                // The caller's timeout governs each ReadByte for this call. The port's previous
                // value is saved so that both the error path and the normal path can put it back.
                OldTimeOut = m_SerialPort.ReadTimeout;
                m_SerialPort.ReadTimeout = TimeOut;

                while (!TermCharFound && !m_AbortCommunication)
                {
                    c = (char)m_SerialPort.ReadByte();
                    s = c.ToString();
                    s += m_SerialPort.ReadExisting();   // Lese weiteres aus der Queue

                    if (s != string.Empty)
                    {
                        TermCharPos = s.IndexOf(m_TermChar);
                        if (TermCharPos >= 0)
                        {
                            s = s.Substring(0, TermCharPos);
                            Rx.Append(s);
                            TermCharFound = true;
                            break;
                        }
                        Rx.Append(s);
                        IsStart = false;
                    }
                    else
                    {
                        if (!IsStart)
                        {
                            IsStart = true;
                            m_Stopwatch.Reset();
                            m_Stopwatch.Start();
                        }
                        else if (Convert.ToInt32(m_Stopwatch.ElapsedMilliseconds) > TimeOut)
                        {
                            break;
                        }
                        Thread.Sleep(5);
                    }
                }
            }
            catch
            {
                try
                {
                    // Restores the timeout before reporting the error, because the finally block
                    // does not restore it.
                    m_SerialPort.ReadTimeout = OldTimeOut;
                }
                catch (System.Exception)
                {
                }
                return ReturnCode.ErrorReadError;
            }
            finally
            {
                m_Stopwatch.Stop();
            }

            try
            {
                // Normal-path restore; a failure while restoring is ignored so that the read
                // result is still returned.
                m_SerialPort.ReadTimeout = OldTimeOut;
            }
            catch (System.Exception)
            {
            }

            if (TermCharFound)
            {
                return ReturnCode.NoError;
            }
            else
            {
                return ReturnCode.ErrorReadTimeOut;
            }
        }

        // ======================================================================
        protected override int Receive(byte[] buffer, int size)
        {
            bool IsStart = false;
            int AnzRead = 0;
            int AnzSumRead = 0;

            try
            {
                while (AnzSumRead < size)
                {
                    // Checked before every read attempt; the thrown exception reaches
                    // ReadBinInternal, which reports it as ErrorReadTimeOut.
                    if (m_AbortCommunication)
                    {
                        throw new Exception("Communication aborted!");
                    }

                    // Blocks until at least one byte arrives or the port's ReadTimeout expires; a
                    // timeout throws TimeoutException, which is rethrown below.
                    AnzRead = m_SerialPort.Read(buffer, AnzSumRead, size - AnzSumRead);
                    AnzSumRead += AnzRead;

                    if (AnzRead < 1)
                    {
                        if (!IsStart)
                        {
                            IsStart = true;
                            m_Stopwatch.Reset();
                            m_Stopwatch.Start();
                        }
                        else if (Convert.ToInt32(m_Stopwatch.ElapsedMilliseconds) > m_SerialPort.ReadTimeout)
                        {
                            AnzSumRead = 0;
                            throw new Exception();
                        }
                        Thread.Sleep(5);
                    }
                    else
                    {
                        IsStart = false;
                    }
                }
            }
            catch (Exception ex)
            {
                AnzSumRead = 0;
                // Rethrows so that ReadBinInternal's catch turns every failure into
                // ErrorReadTimeOut.
                throw ex;
            }
            finally
            {
                m_Stopwatch.Stop();
            }

            return AnzSumRead;
        }

        // ======================================================================
        public ReturnCode ReadBinary(out byte[] Data)
        {
            Data = null;
            ReturnCode Err = ReturnCode.ErrorReadError;

            try
            {
                // ReadBinInternal is reached only with an open port; with no port, the exception
                // becomes ErrorReadError.
                if (m_SerialPort.IsOpen)
                {
                    Err = ReadBinInternal(out Data);
                }
            }
            catch
            {
                Err = ReturnCode.ErrorReadError;
            }

            return Err;
        }

        // ======================================================================
        public ReturnCode ReadBinary(out byte[] Data, int TimeOut)
        {
            Data = null;
            ReturnCode Err = ReturnCode.ErrorReadError;

            try
            {
                if (m_SerialPort.IsOpen)
                {
                    // Receive reads this port value, so it bounds the wait for each chunk of the
                    // header and the data.
                    m_SerialPort.ReadTimeout = TimeOut;
                    Err = ReadBinInternal(out Data);
                }
            }
            catch
            {
                Err = ReturnCode.ErrorReadError;
            }

            try
            {
                // Puts back the stored default afterwards, whether the read succeeded or not.
                m_SerialPort.ReadTimeout = m_ReadTimeOut;
            }
            catch (System.Exception)
            {
            }

            return Err;
        }
    }
}
