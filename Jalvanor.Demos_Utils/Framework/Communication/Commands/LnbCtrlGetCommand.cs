/*
 * Reads whether the external LNB's power is on. Parse accepts a reply of exactly two entries and
 * sets m_IsPowerOn from the first. Any other reply, or an exception, records a parser error and
 * keeps the previous state.
 */
using System;
using System.Linq;



namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Command to get state of the external LNB (low noise block down-converter)
    /// </summary>
    public class LnbCtrlGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LnbCtrlGetCommand> ResponseHandler;

        /// <summary>
        /// LNBCTRLState is the index that is read. E is the entry count a valid reply must have.
        /// </summary>
        private enum ReturnValues
        {
            LNBCTRLState = 0,
            E = 2
        }

        private bool m_IsPowerOn;

        /// <summary>
        /// Is the LNB Power on (true), or off (false)
        /// </summary>
        public bool IsPowerOn
        {
            get
            {
                return m_IsPowerOn;
            }
        }

        public override string Tx
        {
            get { return "LNB_CTRL?"; }
        }
               
        protected override void Parse()
        {
            try
            {
                if (m_PreparserOutput.Count == (int)ReturnValues.E)
                {
                    // Text containing "ON" means powered, so "ON" gives true and "OFF" gives
                    // false.
                    m_IsPowerOn = (m_PreparserOutput[(int)ReturnValues.LNBCTRLState].Contains("ON"));
                }
                else
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);    
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // Clearing the reply here runs on every path, including errors.
                m_PreparserOutput = null;
            }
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
