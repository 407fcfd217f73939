/*
 * Sends the fixed, parameterless "SCOPE_TRIGGER_BREAK" command. Parse reads nothing from the reply
 * and only releases the parameter list. OnResponse passes the command to ResponseHandler when one
 * is set.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ScopeTriggerBreakCommand : AbstractCommand
    {
        #region Public Eventhanlder Members

        /// <summary>
        /// 
        /// </summary>
        public ResponseHandlerDelegate<ScopeTriggerBreakCommand> ResponseHandler = null;

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                return "SCOPE_TRIGGER_BREAK";
            }
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            // Nothing in the reply is read, so parsing never sets an error here.
            m_PreparserOutput = null;
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected internal override void OnResponse()
        {
            // Runs the handler with this command; with no handler set, nothing happens.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }

        #endregion

    }
}
