/*
 * Selects a service device by name; the reply is discarded.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Select a service device
    /// </summary>
    public class SrvSelSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<SrvSelSetCommand> ResponseHandler;

        public string LongName = string.Empty;

        public override string Tx
        {
            // The name is sent inside double quotes, so "A B" goes out as SRV_SEL "A B".
            get { return "SRV_SEL \"" + LongName + "\""; }
        }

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
