using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Get a list of all video bandwidth items
    /// </summary>
    public class VBWListGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<VBWListGetCommand> ResponseHandler;

        /// <summary>
        /// Null until a reply has been parsed, so Count and the indexer throw if used before that.
        /// </summary>
        private VBW[] m_VBWs;

        /// <summary>
        /// Get the number of items in the list
        /// </summary>
        public int Count
        {
            get
            {
                return m_VBWs.Length;
            }
        }

        /// <summary>
        /// Direct access to an item in the list
        /// </summary>
        public VBW this[int Index]
        {
            get
            {
                return m_VBWs[Index];
            }
        }

        public override string Tx
        {
            get { return "VBW_LIST?"; }
        }

        public class VBW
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
            /// How the value should be seen by the user, for example "abc kHz"
            /// </summary>
            public string DisplayString = String.Empty;
        }
 
        private void ParseVBWs(List<string> Parameters)
        {
            for (int i = 0; i < m_VBWs.Length; i++)
            {
                m_VBWs[i] = new VBW();
                // After the count, entries come in pairs of display text then numeric value. Item
                // i reads indexes 2i+1 and 2i+2, so item 1 reads indexes 3 and 4.
                m_VBWs[i].DisplayString = Parameters[2  * i + 1].Trim().Trim(new char[] { '"' });
                // Parsed with NFI as the format provider. Missing or non-numeric text throws and
                // becomes a parser error.
                m_VBWs[i].Value = double.Parse(Parameters[2 * i + 2], NFI);

            }
        }

        protected override void Parse()
        {
            try
            {
                // First parameter is the number of list elements
                int NoOfVBW = int.Parse(m_PreparserOutput[0]);

                // A negative count makes the array constructor throw, which is reported as a
                // parser error. A count of zero gives an empty list.
                m_VBWs = new VBW[NoOfVBW];
                ParseVBWs(m_PreparserOutput);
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
