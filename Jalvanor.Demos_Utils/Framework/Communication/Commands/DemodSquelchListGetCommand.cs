/*
 * Requests the selectable squelch steps and turns the reply into DemodSquelchItem objects, each
 * with a relative and an absolute display text and value. Parse reads the item count from entry 0.
 * ParseDemodAvgItems then consumes four entries per item through a shared by-ref index. Results
 * are read through Count and the indexer, and OnResponse passes the command to the handler if one
 * is set.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class DemodSquelchListGetCommand : AbstractCommand
    {
        #region Nested types

        public class DemodSquelchItem
        {
            #region constructors

            public DemodSquelchItem()
            {
                DisplayStringRel = string.Empty;
                DisplayStringAbs = string.Empty;
                ValueRel = 0.0;
                ValueAbs = 0.0;
            }

            public DemodSquelchItem(DemodSquelchItem ObjectToCopy)
            {
                DisplayStringRel = ObjectToCopy.DisplayStringRel;
                DisplayStringAbs = ObjectToCopy.DisplayStringAbs;
                ValueRel = ObjectToCopy.ValueRel;
                ValueAbs = ObjectToCopy.ValueAbs;
            }

            #endregion

            #region data members

            public double ValueRel;
            public double ValueAbs;
            public string DisplayStringRel = string.Empty;
            public string DisplayStringAbs = string.Empty;

            #endregion

            #region public member functions

            /// <summary>
            /// Shows the relative text followed by the absolute text in parentheses, so texts a and
            /// b give "a (b)".
            /// </summary>
            public override string ToString()
            {
                return DisplayStringRel + " (" + DisplayStringAbs + ")";
            }

			#endregion
		}

		#endregion Nested types

        public ResponseHandlerDelegate<DemodSquelchListGetCommand> ResponseHandler = null;

        private int m_NumberOfValues = 0;
		private List<DemodSquelchItem> m_DemodSquelchItems = new List<DemodSquelchItem>();

        public int Count
        {
            get { return m_DemodSquelchItems.Count; }
        }

        public DemodSquelchItem this[int Index]
        {
            get { return this.m_DemodSquelchItems[Index]; }
        }

        public override string Tx
        {
            get
            {
                return "DEMOD_SQUELCH_LIST?";
            }
        }

        /// <summary>
        /// Each item takes four entries in fixed order: relative text, absolute text, relative
        /// value, absolute value. With a count of 1 and ActualIndex 1, entries 1 to 4 are used and
        /// the index ends at 5. Only the two texts are stripped of quotes, so the values must
        /// arrive unquoted.
        /// </summary>
        private void ParseDemodAvgItems(List<string> Parameters, ref Int32 ActualIndex)
        {
            for (Int32 i = 0; i < m_NumberOfValues; i++)
            {
                DemodSquelchItem DemodAvgItem = new DemodSquelchItem();
                DemodAvgItem.DisplayStringRel = Parameters[ActualIndex++].Trim().Trim(new char[] { '\"' });
                DemodAvgItem.DisplayStringAbs = Parameters[ActualIndex++].Trim().Trim(new char[] { '\"' });
                DemodAvgItem.ValueRel = double.Parse(Parameters[ActualIndex++], NFI);
                DemodAvgItem.ValueAbs = double.Parse(Parameters[ActualIndex++], NFI);
                this.m_DemodSquelchItems.Add(DemodAvgItem);
            }
        }

        protected override void Parse()
        {
            // Items start at 1 because entry 0 holds the count. A failure partway through is
            // caught below as a parser error, but items already added remain. A zero or negative
            // count gives an empty list and no error.
            Int32 ActualIndex = 1;
            try
            {
                m_NumberOfValues = Int32.Parse(m_PreparserOutput[0]);
                ParseDemodAvgItems(m_PreparserOutput, ref ActualIndex);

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
