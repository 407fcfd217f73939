/*
 * Sends a rotary-knob turn by Distance to the instrument. Tx picks the command name by device
 * type, and Parse only drops the reply before ResponseHandler gets the command.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Turn the rotary knob
    /// </summary>
    public class LiveRotaryKnobSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LiveRotaryKnobSetCommand> ResponseHandler;

        public short Distance;

        public override string Tx
        {
            get 
            {
                // SRM devices take "SEND_ROT_KNOB", and every other device type takes the "Live_"
                // form. Distance is written as a plain integer, so 3 gives "SEND_ROT_KNOB 3".
                if (Device == DeviceTypes.SRM)
                    return "SEND_ROT_KNOB " + this.Distance.ToString();
                else    
                    return "Live_SEND_ROT_KNOB " + this.Distance.ToString(); 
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
