/*
 * Switches the preamp by sending "ANT_HANDLE_PREAMP ON" or "ANT_HANDLE_PREAMP OFF", chosen by
 * PreampOn. The reply is discarded.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Set the preamp to on or off
    /// </summary>
    public class PreampSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<PreampSetCommand> ResponseHandler;

        public bool PreampOn = false;

        public override string Tx 
        { 
            get 
            {
                string retValue = "ANT_HANDLE_PREAMP ";
                if (PreampOn)
                    retValue += "ON";
                else
                    retValue += "OFF";
                return retValue;
            } 
        }

        /// <summary>
        /// Returns true, as PreampGetCommand does, so an error reply is allowed for this command.
        /// The handler can read the outcome from Error.
        /// </summary>
        public override bool AllowErrors
        {
            get
            {
                return true;
            }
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
