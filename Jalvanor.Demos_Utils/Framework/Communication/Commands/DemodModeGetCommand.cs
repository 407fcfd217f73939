/*
 * Asks for the demod mode and keeps it as text. Parse accepts only a reply of exactly two entries
 * and takes the first after trimming whitespace, then quotes, then upper-casing, so ' "abc" '
 * becomes ABC. The list command upper-cases the same way, so results from both can be compared
 * directly. A different count or any exception records a parser CommandError, and the entry list
 * is dropped either way.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class DemodModeGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<DemodModeGetCommand> ResponseHandler = null;
        private string m_DemodMode;

        public string DemodMode
        {
            get
            {
                return m_DemodMode;
            }
        }

        public override string Tx
        {
            get
            {
                return "DEMOD_MODE?";
            }
        }

        protected override void Parse()
        {
            try
            {
                if (m_PreparserOutput.Count == 2)
                {
                    m_DemodMode = m_PreparserOutput[0].Trim().Trim(new char[] { '\"' }).ToUpper();
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
                return;
            }
            catch (Exception){ m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError); }
            finally { m_PreparserOutput = null; }
        }

        #region IQueueable Members
        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }

        #endregion
    }
}
