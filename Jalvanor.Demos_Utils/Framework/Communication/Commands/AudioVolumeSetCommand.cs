/*
 * Sends the volume held in the public AudioVolume field. Tx formats it with NFI each time it is
 * read, so the value can still change until the text is taken. Parse discards the reply entries
 * and sets no error.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class AudioVolumeSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<AudioVolumeSetCommand> ResponseHandler = null;
        public double AudioVolume;

        public override string Tx
        {
            get
            {
                return "AUDIO_VOLUME " + this.AudioVolume.ToString(NFI);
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
