/*
 * Sends a new averaging time to the instrument as "Level_AVG_CONFIG " followed by TimeAvgValue
 * formatted with NFI. The reply carries no values, so Parse only discards the pre-parsed output
 * before ResponseHandler is called.
 */
namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Set a new configuration for SAVG
    /// </summary>
    public class LevelAvgConfigSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LevelAvgConfigSetCommand> ResponseHandler;

        private LevelAvgMethod m_AvgMethod;
        /// <summary>
        /// Set this before the command is sent, because Tx reads it each time the line is built.
        /// </summary>
        public double TimeAvgValue;

        public LevelAvgMethod AvgMethod
        {
            get
            {
                return m_AvgMethod;
            }
        }

        public override string Tx
        {
            get 
            {
                return "Level_AVG_CONFIG " + TimeAvgValue.ToString(NFI);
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
