/*
 * Reads the instrument's full return-code list. Parse takes the count from entry 0 and reads that
 * many ReturnCodeItems one after another, each consuming three entries. The items go into a list
 * exposed by Count and the indexer.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ReturnCodeListGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ReturnCodeListGetCommand> ResponseHandler;

        private List<ReturnCodeItem> m_ReturnCodeList = new List<ReturnCodeItem>();

        public int Count
        {
            get
            {
                return m_ReturnCodeList.Count;
            }
        }

        public ReturnCodeItem this[int Index]
        {
            get
            {
                return m_ReturnCodeList[Index];
            }
        }

        public override string Tx
        {
            get { return "RETURN_CODE_LIST?"; }
        }

        protected override void Parse()
        {
            try
            {
                int numberOfReturnCodes = int.Parse(m_PreparserOutput[0]);
                // Item k uses entries 1+3k to 3+3k, so two codes use entries 1–3 and 4–6.
                int actualIndex = 1;
                // Clearing happens after the count is read. A bad count therefore keeps the old
                // list, while a failure inside the loop leaves the items read so far.
                m_ReturnCodeList.Clear();
                for (int i=0; i<numberOfReturnCodes;i++)
                {
                    m_ReturnCodeList.Add(new ReturnCodeItem(m_PreparserOutput, ref actualIndex));
                }
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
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
