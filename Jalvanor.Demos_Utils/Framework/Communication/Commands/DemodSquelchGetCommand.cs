/*
 * Asks for the squelch value and keeps it as a double. Parse accepts only a reply of exactly two
 * entries. It trims whitespace from the first entry, then its quotes, and parses it with NFI. A
 * different count or any exception, such as a null list or a non-numeric value, records a parser
 * CommandError. The entry list is set to null either way, and OnResponse calls the handler if one
 * is set.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class DemodSquelchGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<DemodSquelchGetCommand> ResponseHandler = null;

        private double m_DemodSquelch;

        public double DemodSquelch
        {
            get
            {
                return m_DemodSquelch;
            }
        }

        public override string Tx
        {
            get
            {
                return "DEMOD_SQUELCH?";
            }
        }

        protected override void Parse()
        {
            try
            {
                if (m_PreparserOutput.Count == 2)
                {
                    m_DemodSquelch = Double.Parse(m_PreparserOutput[0].Trim().Trim(new char[] { '\"' }), NFI);
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
                return;
            }
            catch (Exception) { m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError); }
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
