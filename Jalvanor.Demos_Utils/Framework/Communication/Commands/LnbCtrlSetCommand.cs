namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Power the LNB (low noise block down-converter) on or off
    /// </summary>
    public class LnbCtrlSetCommand : LnbCtrlBaseSetCommand
    {
        /// <summary>
        /// Should the LNB be powered on
        /// </summary>
        public bool PowerOn = false;

        public override string Tx 
        { 
            get
            {
                // Builds LNB_CTRL ON or LNB_CTRL OFF. PowerOn defaults to false, so an unmodified
                // instance switches the LNB off.
                string retValue = "LNB_CTRL ";
                if (PowerOn)
                    retValue += "ON";
                else
                    retValue += "OFF";
                return retValue;
            }
        }
               
        protected override void Parse()
        {
            m_PreparserOutput = null;
        }

        protected internal override void OnResponse()
        {
            // Invokes the handler declared on LnbCtrlBaseSetCommand.
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }
}
