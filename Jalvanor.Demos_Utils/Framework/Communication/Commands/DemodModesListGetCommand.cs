/*
 * Requests the available demod modes and keeps them upper-cased in an array, read through Count
 * and the indexer. Parse takes the count from entry 0 and reads that many following entries,
 * stripping whitespace and quotes from each. A short list, a non-number or a negative count throws
 * and becomes a parser CommandError. The array stays null until Parse creates it, so Count and the
 * indexer only work after a reply has been parsed.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class DemodModesListGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<DemodModesListGetCommand> ResponseHandler = null;
        private string[] m_DemodModes;

        public int Count
        {
            get { return m_DemodModes.Length; }
        }

        public string this[int Index]
        {
            get { return m_DemodModes[Index]; }
        }


        public override string Tx
        {
            get
            {
                return "DEMOD_MODE_LIST?";
            }
        }

        protected override void Parse()
        {
            try
            {
                int NumberOfValues = int.Parse(m_PreparserOutput[0]);
                m_DemodModes = new string[NumberOfValues];
                for (int I = 0; I < NumberOfValues; I++)
                {
                    m_DemodModes[I] = m_PreparserOutput[I + 1].Trim().Trim(new char[] { '\"' }).ToUpper();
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
