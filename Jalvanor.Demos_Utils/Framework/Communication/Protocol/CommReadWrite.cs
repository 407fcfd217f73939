/*
 * Reads a binary block framed as '#', one digit n, then n ASCII digits giving the byte count, then
 * that many raw bytes. All input comes through the overridable Receive, which a transport subclass
 * must replace because the base version throws. ReadBinInternal resets its parse state on every
 * call and reports the outcome as a ReturnCode instead of throwing.
 */
using System;
using System.IO.Ports;

namespace Jalvanor.Demos_Utils.Framework.Communication.Protocol
{
    public class CommReadWrite
    {
        private char m_BinChar;
        private char m_NumChar;
        private int m_ByteSize;
        /// <summary>
        /// Holds the two-byte prefix and then the length digits; ten bytes are enough for the
        /// largest single-digit count, nine.
        /// </summary>
        private byte[] m_InBuffer = new byte[10];
        private string m_ByteSizeStr = string.Empty;

        public CommReadWrite()
        {
        }

        protected virtual int Receive(byte[] buffer, int size)
        {
            throw new NotImplementedException();
        }

        protected ReturnCode ReadBinInternal(out byte[] Data)
        {
            Data = null;
            ReturnCode Err = ReturnCode.ErrorReadError;
            m_ByteSize = 0;
            m_ByteSizeStr = string.Empty;

            try
            {
                Receive(m_InBuffer, 2);

                m_BinChar = (char)m_InBuffer[0];
                m_NumChar = (char)m_InBuffer[1];
                // Example: a prefix "#3" gives 3, so the next three bytes, say "128", are read and
                // parsed, and 128 data bytes follow. A prefix "#0" reads no digits, the empty
                // string fails to parse, and the call returns ErrorReadError.
                if (m_BinChar == '#' && int.TryParse(m_NumChar.ToString(), out m_ByteSize))
                {
                    Receive(m_InBuffer, m_ByteSize);

                    for (int i = 0; i < m_ByteSize; i++)
                    {
                        m_ByteSizeStr += ((char)m_InBuffer[i]).ToString();
                    }

                    if (int.TryParse(m_ByteSizeStr, out m_ByteSize))
                    {
                        Data = new byte[m_ByteSize];
                        Receive(Data, m_ByteSize);
                        Err = ReturnCode.NoError;
                    }
                }
            }
            catch (System.Exception)
            {
                // Any exception from Receive, including a subclass's timeout or abort, is reported
                // as ErrorReadTimeOut. A prefix without '#' or an unparsable count falls through
                // and leaves ErrorReadError instead.
                Err = ReturnCode.ErrorReadTimeOut;
            }

            return Err;
        }
    }
}
