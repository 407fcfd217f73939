/*
 * Asks for the audio volume and keeps it as a double. Parse accepts only a reply of exactly two
 * entries. It strips whitespace from the first entry, then its surrounding quotes, and parses it
 * with the NFI format provider, so ' "50" ' becomes 50. A different count, or any exception such
 * as a null list or a non-number, records a parser CommandError. The entry list is set to null
 * either way, and OnResponse calls the handler if one is set.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class AudioVolumeGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<AudioVolumeGetCommand> ResponseHandler = null;

        private double m_AudioVolume;

        public double AudioVolume
        {
            get
            {
                return m_AudioVolume;
            }
        }

        public override string Tx
        {
            get
            {
                return "AUDIO_VOLUME?";
            }
        }

        protected override void Parse()
        {
            try
            {
                if (m_PreparserOutput.Count == 2)
                {
                    m_AudioVolume = Double.Parse(m_PreparserOutput[0].Trim().Trim(new char[] { '\"' }), NFI);
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
                return;
            }
            catch (Exception) { m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError); }
            finally { m_PreparserOutput = null; }
        }

        #region IQueueable Members
        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }

        #endregion
    }
}
