/*
 * Sends a full measurement setup to the instrument. The five public fields start at fixed defaults
 * or are copied from a LevelConfigGetCommand, so a caller can change one value and resend the rest
 * unchanged. Tx joins them into one command line, and Parse only discards the reply.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Send new configuration to the instrument
    /// </summary>
    public class LevelConfigSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LevelConfigSetCommand> ResponseHandler;

        /// <summary>
        /// Defaults are 800 × 10^6 and 5 × 10^6 for the two frequencies, video bandwidth off at 0,
        /// and a reference level of 20.
        /// </summary>
        public double Fcent = 800 * Math.Pow(10,6) ;
        public double RBW = 5 * Math.Pow(10,6);
        public bool IsVBWOn = false;
        public double VBW = 0;
        public double RL = 20;

        public LevelConfigSetCommand()
        {
        }
        
        public LevelConfigSetCommand(LevelConfigGetCommand LastConfiguration)
        {   
            Fcent = LastConfiguration.Fcent;
            RL = LastConfiguration.RL;
            RBW = LastConfiguration.RBW;
            IsVBWOn = LastConfiguration.IsVBWOn;
            VBW = LastConfiguration.VBW;
        }

        public override string Tx
        {
            get
                {
                // Values go out in the order Fcent, RBW, ON/OFF, VBW, RL, which is the same order
                // LevelConfigGetCommand reads them back.
                return "Level_CONFIG " + Fcent.ToString(NFI) + ParameterSeparator +
                                    RBW.ToString(NFI) + ParameterSeparator +
                                    (IsVBWOn ? "ON" : "OFF") + ParameterSeparator +
                                    VBW.ToString(NFI) + ParameterSeparator +
                                    RL.ToString(NFI);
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
