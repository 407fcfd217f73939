/*
 * Sends the public DemodMode field exactly as set, without trimming or upper-casing. A null field
 * gives "DEMOD_MODE " with nothing after the space. Parse discards the reply entries and sets no
 * error.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class DemodModeSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<DemodModeSetCommand> ResponseHandler = null;

        public string DemodMode;

        public override string Tx
        {
            get
            {
                return "DEMOD_MODE " + this.DemodMode;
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
