/*
 * Queries the list of selectable averaging times and turns the reply into an array of value and
 * display-text pairs. Parse reads the item count from the first entry, sizes m_LevelAvgItems to it
 * and lets ParseLevelAvgItems fill each slot. Count and the indexer read that array, so a Parse
 * must have run first. Any parse failure records a parser error.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class LevelAvgListGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LevelAvgListGetCommand> ResponseHandler;
        
        private LevelAvgMethod m_AvgMethod;
        /// <summary>
        /// Stays null until the first Parse, so Count and the indexer throw a
        /// NullReferenceException before then.
        /// </summary>
        private LevelAvgItem[] m_LevelAvgItems;

        public LevelAvgMethod AvgMethod
        {
            get
            {
                return m_AvgMethod;
            }
        }

        /// <summary>
        /// Get the number of average items in the list
        /// </summary>
        public int Count
        {
            get
            {
                return m_LevelAvgItems.Length;
            }
        }


        public LevelAvgItem this[int Index]
        {
            get
            {
                return m_LevelAvgItems[Index];
            }
        }


        public override string Tx
        {
            get
            {
                return "LEVEL_AVG_LIST?";
            }
        }

        /// <summary>
        /// One list entry: a numeric value and the text shown for it.
        /// </summary>
        public class LevelAvgItem
        {
            /// <summary>
            /// Value of this list item
            /// </summary>
            public double Value;

            /// <summary>
            /// Get the string representation of this array element
            /// </summary>
            /// <returns>The DisplayString of this element</returns>
            public override string ToString()
            {
                return this.DisplayString;
            }

            /// <summary>
            /// How the value should be seen by the user, for example "3s"
            /// </summary>
            public string DisplayString = String.Empty;
        }

        private void ParseLevelAvgItems(List<string> Parameters)
        {
            for (int i = 0; i < m_LevelAvgItems.Length; i++)
            {
                m_LevelAvgItems[i] = new LevelAvgItem();
                // Item i takes entries 1+2i and 2+2i, because entry 0 is the count. For two items
                // that means entries 1–2 and 3–4. Surrounding whitespace and double quotes are
                // stripped from the text.
                m_LevelAvgItems[i].DisplayString = Parameters[1 + 2 * i].Trim().Trim(new char[] { '"' });
                m_LevelAvgItems[i].Value = double.Parse(Parameters[2 + 2 * i], NFI);

            }
        }

        protected override void Parse()
        {
            try
            {
                // Nothing ties the count to the number of entries. Surplus entries are ignored,
                // and missing ones throw, which ends as a parser error.
                int SAVGItems = int.Parse(m_PreparserOutput[0]);

                // The array is replaced before it is filled, so a failure part-way leaves the
                // later slots null.
                m_LevelAvgItems = new LevelAvgItem[SAVGItems];
                ParseLevelAvgItems(m_PreparserOutput);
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
