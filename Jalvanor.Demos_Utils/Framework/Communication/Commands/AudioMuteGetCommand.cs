/*
 * Asks the device for its mute state and turns the reply into a bool. Parse reads the preparser's
 * entry list and stores either the flag or a parser CommandError. In every case Parse then drops
 * the list. OnResponse hands the whole command to the subscribed handler, if there is one, so the
 * handler can read IsMuted.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class AudioMuteGetCommand : AbstractCommand
    {

        public ResponseHandlerDelegate<AudioMuteGetCommand> ResponseHandler = null;

        private bool m_IsMuted;

        public bool IsMuted
        {
            get { return m_IsMuted; }
        }

        public override bool AllowErrors
        {
            get 
            {
                return true;
            }
        }

        public override string Tx
        {
            get
            {
                return "AUDIO_MUTE?";
            }
        }

        protected override void Parse()
        {
            try
            {
                // Only a reply of exactly two entries is accepted, and the state is taken from the
                // first. Contains is case-sensitive and matches anywhere, so "ON" gives true with
                // or without quotes, and "OFF" gives false.
                if (m_PreparserOutput.Count == 2)
                {
                    m_IsMuted = this.m_PreparserOutput[0].Contains("ON");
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
