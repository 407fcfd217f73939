/*
 * Reads the names of the available service devices. Parse takes the count from entry 0, and
 * ParseSRVs copies that many following entries, trimmed and unquoted, into m_SrvList. Count and
 * the indexer read that list. Any failure records a parser error.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Get a list with available service devices
    /// </summary>
    public class SrvListGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<SrvListGetCommand> ResponseHandler;
        
        /// <summary>
        /// Starts empty, so before the first Parse Count is 0 and the indexer throws.
        /// </summary>
        private List<string> m_SrvList = new List<string>();

        /// <summary>
        /// Get the number of items in the list
        /// </summary>
        public int Count
        {
            get
            {
                return m_SrvList.Count;
            }
        }

        /// <summary>
        /// Direct access to an item in the list
        /// </summary>
        public string this[int Index]
        {
            get
            {
                return m_SrvList[Index];
            }
        }

        public override string Tx
        {
            get { return "SRV_LIST?"; }
        }

        private void ParseSRVs(List<string> Parameters, int count)
        {
            m_SrvList.Clear();

            for (int i = 0; i < count; i++)
            {
                // Names start at entry 1 because entry 0 is the count. A reply of "2", "\"A\"",
                // "\"B\"" gives A and B.
                m_SrvList.Add(Parameters[i+1].Trim().Trim(new char[] { '"' }));
            }
        }

        protected override void Parse()
        {
            try
            {
                // A count that does not parse throws before ParseSRVs clears the list, so the
                // previous names remain. A count larger than the number of entries throws part-way
                // and keeps the names added so far.
                int NoOfSrvCards = int.Parse(m_PreparserOutput[0]);
                ParseSRVs(m_PreparserOutput, NoOfSrvCards);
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
