/*
 * Sends the value held in the public DemodSquelch field. Tx formats it with NFI each time it is
 * read, so it reflects the field at that moment. Parse discards the reply entries and sets no
 * error.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class DemodSquelchSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<DemodSquelchSetCommand> ResponseHandler = null;
        public double DemodSquelch;

        public override string Tx
        {
            get
            {
                return "DEMOD_SQUELCH " + this.DemodSquelch.ToString(NFI);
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
