/*
 * Fetches a screenshot as raw image bytes rather than text. The two overrides mark the reply as
 * binary and skip the binary pre-parser, so Parse finds the bytes in BinaryOutput. Parse decodes
 * them with Image.FromStream into m_Screenshot, which the base class exposes as Screenshot.
 */
using System.IO;
using System.Drawing;
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Create an image from a binary data stream
    /// </summary>
    public class LiveScreenBinaryGetCommand : LiveScreenBaseGetCommand
    {
        /// <summary>
        /// Create the command
        /// </summary>
        public LiveScreenBinaryGetCommand()
        {
            ReadTimeOut = 15000; // Took the 10+ sec. for SMR... --> that is too long for a normal transaction
        }

        public override string Tx
        {
            // The mode is sent as the name of its LiveScreenModes value.
            get { return "LIVE_SCREEN_BINARY? " + this.LiveScreenMode.ToString(); }
        }

        public override bool ResponseIsBinary
        {
            get
            {
                return true;
            }
        }

        public override bool OmitBinaryPreParser
        {
            get
            {
                return true;
            }
        }

        protected override void Parse()
        {
            try
            {
                // The old image is disposed before decoding, so after a failed parse Screenshot is
                // null rather than stale.
                if (m_Screenshot != null)
                {
                    m_Screenshot.Dispose();
                    m_Screenshot = null;
                }

                if (BinaryOutput.Length != 0)
                {
                    // The stream is left open because Image.FromStream needs its source stream for
                    // as long as the image is in use.
                    MemoryStream BinaryMemory = new MemoryStream(BinaryOutput);
                    m_Screenshot = Image.FromStream(BinaryMemory);
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                m_PreparserOutput = null;
                // Both buffers are released whether decoding worked or not.
                BinaryOutput = null;
            }
        }
    }
}
