/*
 * Sends the mute state the caller chose and expects no value back. Tx is built from the public
 * IsMuted field each time it is read, so true gives "AUDIO_MUTE ON". Parse just discards the reply
 * entries and sets no error.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class AudioMuteSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<AudioMuteSetCommand> ResponseHandler = null;
        public bool IsMuted; 

        public override string Tx
        {
            get
            {
                return "AUDIO_MUTE " + (this.IsMuted ? "ON" : "OFF");
            }
        }

        protected override void Parse()
        {
            m_PreparserOutput = null;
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
