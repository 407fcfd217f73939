/*
 * Fetches a screenshot sent as hexadecimal text. Parse expects three pre-parsed entries and takes
 * the byte count from the first and the hex text from the second. ParseImage turns the text into
 * bytes, checks how many there are, and decodes them into an independent Bitmap stored in
 * m_Screenshot. A count mismatch or a bad character records a parser error.
 */
using System;
using System.Drawing;
using System.IO;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class LiveScreenGetCommand : LiveScreenBaseGetCommand
    {
        /// <summary>
        /// Positions in the pre-parsed reply. NumberOfParameters is the entry count a valid reply
        /// must have.
        /// </summary>
        private enum ReturnValues
        {
            NumberOfBytes = 0,
            PixelData = 1,
            NumberOfParameters = 3
        }

        public override string Tx
        {
            get 
            {
                if (Device == DeviceTypes.SRM)
                    return "LIVESCREEN? 0";
                else
                    return "Live_SCREEN? 0"; 
            }
        }

        public LiveScreenGetCommand()
        {
            ReadTimeOut = 15000; // Took the 10+ sec. for SMR... --> that is too long for a normal transaction
        }

        private void ParseImage(int NumberOfBytes, string Data)
        {
            string hex = String.Empty;

            using (MemoryStream oStream = new MemoryStream())
            {
                int dataLength = Data.Length;
                for (int i = 0; i < dataLength; i++)
                {
                    // Line breaks inside the hex text are skipped, so "1F\r\n8B" yields the two
                    // bytes 0x1F and 0x8B.
                    if (Data[i] != '\r' && Data[i] != '\n')
                    {
                        hex += Data[i];
                        // Every second hex digit completes a byte, and a trailing odd digit is
                        // never written. A non-hex character makes byte.Parse throw, which Parse
                        // turns into a parser error.
                        if (hex.Length > 1)
                        {
                            oStream.WriteByte(byte.Parse(hex, System.Globalization.NumberStyles.HexNumber));
                            hex = String.Empty;
                        }
                    }
                }

                // The decoded length must equal the count the instrument sent; otherwise no image
                // is built.
                if (oStream.Length == NumberOfBytes)
                {
                    oStream.Position = 0;
                    // Copying into a new Bitmap gives an image that no longer needs the stream, so
                    // the stream and the temporary image can both be disposed.
                    using (Image oImage = Image.FromStream(oStream))
                        m_Screenshot = new Bitmap(oImage);
                }
                else
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);    
            }
        }

        protected override void Parse()
        {
            try
            {
                // The old image is disposed first, so a failed parse leaves Screenshot null.
                if (m_Screenshot != null)
                {
                    m_Screenshot.Dispose();
                    m_Screenshot = null;
                }
                
                if (m_PreparserOutput.Count == (int)ReturnValues.NumberOfParameters)
                {
                    ParseImage(int.Parse(m_PreparserOutput[(int)ReturnValues.NumberOfBytes]), m_PreparserOutput[(int)ReturnValues.PixelData]);
                }
                else
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                m_PreparserOutput = null;
            }
        }
    }
}
