/*
 * Sends the value held in the public DemodBfo field. Tx formats it with NFI each time it is read,
 * so 0 gives "DEMOD_BFO 0". Parse discards the reply entries and sets no error.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class DemodBfoSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<DemodBfoSetCommand> ResponseHandler = null;
        public double DemodBfo;

        public override string Tx
        {
            get
            {
                return "DEMOD_BFO " + this.DemodBfo.ToString(NFI);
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
