/*
 * Base for LNB set commands. It supplies a shared ResponseHandler and a Parse that just drops the
 * reply, while each subclass builds its own Tx.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public abstract class LnbCtrlBaseSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LnbCtrlBaseSetCommand> ResponseHandler;

        protected override void Parse()
        {
            m_PreparserOutput = null;
        }

        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }
}
