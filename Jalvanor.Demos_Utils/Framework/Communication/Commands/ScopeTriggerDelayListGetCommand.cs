/*
 * Sends "SCOPE_TRIGGER_DELAY_LIST?" and parses a reply made of an item count followed by four
 * elements per item. The four elements are a relative display text, an absolute display text, a
 * relative value and an absolute value. Parse reads the count into m_NumberOfValues, and
 * ParseScopeAvgItems walks the list from element 1, appending one ScopeTriggerDelayItem per group.
 * Callers read the items through Count and the indexer.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ScopeTrigerDelayListGetCommand : AbstractCommand
    {
        #region Public Eventhanlder Members

        /// <summary>
        /// 
        /// </summary>
        public ResponseHandlerDelegate<ScopeTrigerDelayListGetCommand> ResponseHandler = null;

        #endregion

        #region PUBLIC Containers

        /// <summary>
        /// 
        /// </summary>
        public class ScopeTriggerDelayItem
        {
            public String DisplayStringRel = String.Empty;
            public String DisplayStringAbs = String.Empty;
            public double ValueRel;
            public double ValueAbs;

            public override string ToString()
            {
                // Example: display texts "A" and "B" give "A (B)".
                return DisplayStringRel + " (" + DisplayStringAbs + ")";
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int Count
        {
            get
            {
                return m_ScopeTriggerDelayItems.Count;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ScopeTriggerDelayItem this[int Index]
        {
            get
            {
                // Throws ArgumentOutOfRangeException for an index outside 0..Count-1.
                return m_ScopeTriggerDelayItems[Index];
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private List<ScopeTriggerDelayItem> m_ScopeTriggerDelayItems = new List<ScopeTriggerDelayItem>();

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private int m_NumberOfValues;

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                return "SCOPE_TRIGGER_DELAY_LIST?";
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private void ParseScopeAvgItems(List<string> Parameters,
                                        ref int       ActualIndex)
        {
            // build new items
            for (int i = 0; i < m_NumberOfValues; i++)
            {
                // Item i uses elements 1 + 4i to 4 + 4i; with a count of 2, the items take
                // elements 1..4 and 5..8. A count of zero or less adds nothing. ActualIndex is
                // passed by reference, so it ends one past the last element read.
                ScopeTriggerDelayItem row = new ScopeTriggerDelayItem();
                row.DisplayStringRel = Parameters[ActualIndex++].Trim().Trim(new char[] { '"' });
                row.DisplayStringAbs = Parameters[ActualIndex++].Trim().Trim(new char[] { '"' });
                // The values are parsed with NFI and, unlike the display texts, are not stripped
                // of quotes first.
                row.ValueRel   = double.Parse(Parameters[ActualIndex++], NFI);
                row.ValueAbs   = double.Parse(Parameters[ActualIndex++], NFI);
                m_ScopeTriggerDelayItems.Add(row);
            }
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            // Element 0 holds the count, so the items start at element 1.
            int Index = 1;
            try
            {
                // A reply shorter than the count implies throws partway through; items added
                // before that stay in the list while the error is set.
                m_NumberOfValues = int.Parse(m_PreparserOutput[0]);
                ParseScopeAvgItems(m_PreparserOutput, ref Index);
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


        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected internal override void OnResponse()
        {
            // Passes the command to the handler once the list is filled or the error is set.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
        #endregion

    }
}
