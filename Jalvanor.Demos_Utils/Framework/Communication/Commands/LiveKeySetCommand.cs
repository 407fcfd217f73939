using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class LiveKeySetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LiveKeySetCommand> ResponseHandler;

        /// <summary>
        /// String containing the key "value". All keys are sent as Up/Down. This must be prepended manually.
        /// For example: "F1Up"
        /// </summary>
        public string Key = String.Empty;

        public override string Tx
        {
            get {
                // SRM takes SEND_KEY and every other device type gets the Live_ prefix. Key is
                // appended unchecked, so an empty Key sends the command with a trailing space.
                if (Device == DeviceTypes.SRM)
                    return "SEND_KEY " + this.Key ;
                else
                    return "Live_SEND_KEY " + this.Key ;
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
