namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Reset the periode and sectord maximum memories
    /// </summary>
    /// <remarks>
    /// For SRM 3000 the command "RESULT_TYPE_RESET_MIN_MAX" is used.
    /// </remarks>
    public class ResultTypeResetMinMaxCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ResultTypeResetMinMaxCommand> ResponseHandler;

        public override string Tx
        {
            get 
            {
                // Device types other than SRM get RESULTTYPE_RESET_MIN_MAX, with no underscore
                // between RESULT and TYPE.
                if (Device == DeviceTypes.SRM)
                    return "RESULT_TYPE_RESET_MIN_MAX";
                else    
                    return "RESULTTYPE_RESET_MIN_MAX"; 
            }
        }

        protected override void Parse()
        {
            m_PreparserOutput = null;
        }

        protected internal override void OnResponse()
        {
            // The handler is optional. Without one, completion of the reset goes unreported.
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }
}
