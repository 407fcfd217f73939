using System;
using System.Collections.Generic;
using System.Text;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get results of selftest.
    /// </summary>
    public class SelftestGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<SelftestGetCommand> ResponseHandler;

        /// <summary>
        /// List of failed selftest identifiers (basically SelftestResult.Name).
        /// </summary>
        private List<int> m_SelftestItems = new List<int>();

        /// <summary>
        /// Returns the number of failed self test identifies.
        /// </summary>
        public int Count
        {
            get
            {
                return this.m_SelftestItems.Count;
            }
        }
        /// <summary>
        /// Provides access to failed identifiers.
        /// </summary>
        /// <param name="Index">Returns the index of a failed selftest identifier.</param>
        /// <returns></returns>
        public int this[int Index]
        {
            get
            {
                return this.m_SelftestItems[Index];
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"SELFTEST?";
            }
        }

        /// <summary>
        /// Parses the list of failed selftest identifiers (SelftestResult.Name) of the result after calling selftest.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseSelftestItems(List<string> Parameters)
        {
            // Index 0 holds the count and the last entry is never read, so only indices 1 to
            // Count-2 are parsed. With four entries [2, 4, 9, last] the list receives 4 and 9.
            int j = 1;
            while (j < (Parameters.Count - 1))
            {	// Value j is the list of failed test numbers (1 to N)
                // Items are appended one by one, so if int.Parse throws partway through, the items
                // already added stay in the list.
                this.m_SelftestItems.Add(int.Parse(Parameters[j++].Trim(), NFI));
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            // A malformed entry, an empty list or a null m_PreparserOutput throws inside the try
            // and ends as a parser error. The count must equal the number of entries minus two:
            // the count itself and the unread last entry.
            try
            {
                // First parameter is the number of failed test numbers that follow.
                if (int.Parse(this.m_PreparserOutput[0]) == (this.m_PreparserOutput.Count - 2))
                {   // Parse all selftest results.
                    this.ParseSelftestItems(this.m_PreparserOutput);
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // This runs on success and on failure, so a second Parse without new output fails
                // with a parser error.
                m_PreparserOutput = null; // Clean up
            }
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }

        /// <summary>
        /// Returns all failed selftest identifiers.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With no failures only the prefix is returned. Items 3 and 7 give "Failed test
            // numbers: 3, 7".
            StringBuilder ToStr = new StringBuilder();
            ToStr.Append("Failed test numbers: ");
            for (int i = 0; i < this.m_SelftestItems.Count; i++)
            {
                if (i > 0)
                {
                    ToStr.Append(", ");
                }
                ToStr.Append(this.m_SelftestItems[i].ToString());
            }
            return ToStr.ToString();
        }
    }
}
