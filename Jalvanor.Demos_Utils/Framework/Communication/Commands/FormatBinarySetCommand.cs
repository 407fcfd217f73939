namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Command to set how the instrument should send binary data
    /// </summary>
    /// <remarks>
    /// This command should not be used. It is only here for backword compability
    /// </remarks>
    public class FormatBinarySetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<FormatBinarySetCommand> ResponseHandler;

        /// <summary>
        /// Defaults to true, so a new instance sends FORMAT_BINARY SWAPPED unless this is cleared
        /// first.
        /// </summary>
        public bool IsSwapped = true;

        public override string Tx
        {
            get
            {
                if (IsSwapped)
                    return "FORMAT_BINARY SWAPPED";
                else
                    return "FORMAT_BINARY NORMAL";
            }
        }

        protected override void Parse()
        {
            m_PreparserOutput = null;
        }

        /// <summary>
        /// Without a subscriber the response is dropped without notice.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }
}
