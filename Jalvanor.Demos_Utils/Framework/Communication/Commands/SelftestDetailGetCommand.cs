using System;
using System.Collections.Generic;
using System.Text;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get detailed result of selftest
    /// </summary>
    public class SelftestDetailGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<SelftestDetailGetCommand> ResponseHandler;

        /// <summary>
        /// List of all selftest detail items.
        /// </summary>
        private List<SelftestDetailItem> m_SelftestDetailItems = new List<SelftestDetailItem>();
        /// <summary>
        /// Returns the number of selftest detail items.
        /// </summary>
        public int Count
        {
            get
            {
                return this.m_SelftestDetailItems.Count;
            }
        }
        /// <summary>
        /// Returns a selftest detail item.
        /// </summary>
        /// <param name="Index">The index of the selftest detail item.</param>
        /// <returns></returns>
        public SelftestDetailItem this[int Index]
        {
            get
            {
                return this.m_SelftestDetailItems[Index];
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"SELFTEST_DETAIL?";
            }
        }

        /// <summary>
        /// Parses all selftest detail items.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseSelftestDetailItems(List<string> Parameters)
        {
            // Starts at 1 because entry 0 is the leading count.
            int j = 1;
            // The loop stops once fewer than two entries remain, so the last entry never starts an
            // item. With 14 entries, items use entries 1 to 6 and 7 to 12, and entry 13 is left
            // over.
            while (j < (Parameters.Count - 1))
            {	// Number, Name, Step, State, (Comment, NumberOfErrors) (2 to N)	
                // The constructor always reads six entries, comment and error count included. A
                // shorter final item throws, and then the whole response becomes a parser error.
                this.m_SelftestDetailItems.Add(new SelftestDetailItem(Parameters, ref j));
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            // The leading count is only checked for being numeric. Its value is discarded, and the
            // item loop runs by list length instead.
            try
            {
                // First parameter is number of bytes to transfer.
                int.Parse(this.m_PreparserOutput[0]);
                // Parse all selftest detail items.
                this.ParseSelftestDetailItems(this.m_PreparserOutput);
            }
            catch (Exception)
            {
                // Items parsed before the failure stay in the list even though the error is set.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                m_PreparserOutput = null; // Clean up
            }
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            // Without a handler, the items are only reachable through Count and the indexer.
            if (this.ResponseHandler != null)
            {
                this.ResponseHandler(this);
            }
        }

        /// <summary>
        /// Provides access to a single values of a SelftestDetailItem of the result of a selftest.
        /// </summary>
        public class SelftestDetailItem
        {
            private string m_Name = string.Empty;
            /// <summary>
            /// Returns the name of the selftest.
            /// </summary>
            public string Name
            {
                get
                {
                    return this.m_Name;
                }
            }

            private string m_Step = string.Empty;
            /// <summary>
            /// Returns the name of the check of a selftest.
            /// </summary>
            public string Step
            {
                get
                {
                    return this.m_Step;
                }
            }

            private int m_Number;
            /// <summary>
            /// Returns the identifier of the selftest.
            /// </summary>
            public int Number
            {
                get
                {
                    return this.m_Number;
                }
            }

            private bool m_State;
            /// <summary>
            /// Returns true if selftest has passed.
            /// </summary>
            public bool State
            {
                get
                {
                    return this.m_State;
                }
            }

            private string m_Comment = string.Empty;
            /// <summary>
            /// Returns the result of a selftest.
            /// </summary>
            public string Comment
            {
                get
                {
                    return this.m_Comment;
                }
            }

            private int m_ErrorNo;
            /// <summary>
            /// Returns the number of sub errors.
            /// </summary>
            public int ErrorNo
            {
                get
                {
                    return this.m_ErrorNo;
                }
            }

            /// <summary>
            /// Creates a new instance of SelftestDetailItem. SelftestDetailItems cannot be instanced without an known Result from an selftest.
            /// </summary>
            public SelftestDetailItem()
            {
            }

            /// <summary>
            /// Creates a new instance of a SelftestDetailItem.
            /// </summary>
            public SelftestDetailItem(List<string> Parameters, ref int ActualIndex)
            {
                // Entry order is number, name, step, state, comment and error count. ActualIndex
                // ends six entries further on.
                this.m_Number = int.Parse(Parameters[ActualIndex++].Trim(), NFI);
                this.m_Name = Parameters[ActualIndex++].Trim().Trim('\"');
                this.m_Step = Parameters[ActualIndex++].Trim().Trim('\"');
                // This is a case-sensitive substring test on the raw entry, so surrounding quotes
                // or spaces do not change the result.
                this.m_State = Parameters[ActualIndex++].Contains("OK");
                this.m_Comment = Parameters[ActualIndex++].Trim().Trim('\"');
                // A non-numeric error count throws out of the constructor, and the caller reports
                // this as a parser error.
                this.m_ErrorNo = int.Parse(Parameters[ActualIndex++].Trim(), NFI);
            }

            /// <summary>
            /// Returns the header for the values of the selftest.
            /// </summary>
            /// <returns></returns>
            public static string GetHeadline()
            {
                // The tab-separated columns follow the same order as ToString, so the two lines
                // align.
                return "Selftest:\tName:\tStep:\tState:\tComment:\tErrorNo:";
            }

            /// <summary>
            /// Returns a string of the result.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                StringBuilder ToStr = new StringBuilder();
                ToStr.Append(this.Number.ToString() + "\t");
                ToStr.Append(this.Name + "\t");
                ToStr.Append(this.Step + "\t");
                // The state is shown as OK or Failed, no matter what text the device sent.
                ToStr.Append((this.State ? "OK" : "Failed") + "\t");
                ToStr.Append(this.Comment + "\t");
                ToStr.Append(this.ErrorNo.ToString());
                return ToStr.ToString();
            }
        }

    }
}
