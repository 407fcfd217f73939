/*
 * Resets the result types. The reply carries no data, so Parse only drops it before
 * ResponseHandler gets the command.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Reset the result types
    /// </summary>
    /// <remarks>
    /// For SRM 3000 the command "RESULT_TYPE_RESET" is used.
    /// </remarks>
    public class ResultTypeResetAllCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ResultTypeResetAllCommand> ResponseHandler;

        public override string Tx
        {
            get 
            {
                // Only the SRM device type gets the underscored name; all other types get
                // "RESULTTYPE_RESET".
                if (Device == DeviceTypes.SRM)
                    return "RESULT_TYPE_RESET";
                else
                    return "RESULTTYPE_RESET"; 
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
