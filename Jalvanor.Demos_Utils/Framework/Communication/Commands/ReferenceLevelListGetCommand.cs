using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Get a list with all reference levels
    /// </summary>
    public class ReferenceLevelListGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ReferenceLevelListGetCommand> ResponseHandler;
        
        /// <summary>
        /// Stays null until Parse runs, so Count and the indexer throw if read before a response
        /// has been parsed.
        /// </summary>
        private RL[] m_RLs;

        public ReferenceLevelListGetCommand()
        {
            ReadTimeOut = 10000; // This is quite a complex result
        }
        /// <summary>
        /// Get the number of RLs in the list
        /// </summary>
        public int Count
        {
            get
            {
                return m_RLs.Length;
            }
        }

        /// <summary>
        /// Get access to the RL-item
        /// </summary>
        public RL this[int Index]
        {
            get
            {
                return m_RLs[Index];
            }
        }


        public override string Tx
        {
            get
            {
                // SRM devices answer to a different keyword, but the reply is parsed with the same
                // layout either way.
                if (Device == DeviceTypes.SRM)
                    return "MR_LIST?";
                else
                    return "RL_LIST?"; 
            }
        }

        public class RL
        {
            /// <summary>
            /// Value of this RL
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
            /// How the value should be seen by the user, for example "abc mV"
            /// </summary>
            public string DisplayString = String.Empty;
        }
 
        /// <summary>
        /// Expects entry 0 to hold the count, followed by one pair per item: display text, then
        /// value. With a count of 2, items come from entries 1,2 and 3,4.
        /// </summary>
        private void ParseRLs(List<string> Parameters)
        {
            for (int i = 0; i < m_RLs.Length; i++)
            {
                m_RLs[i] = new RL();
                // Outer whitespace is trimmed first so that the surrounding quotes become the
                // first and last characters and can be removed.
                m_RLs[i].DisplayString = Parameters[2 * i + 1].Trim().Trim(new char[] { '"' });
                // Parsed with NFI rather than the current culture, so the decimal separator does
                // not depend on the local settings.
                m_RLs[i].Value = double.Parse(Parameters[2 * i + 2], NFI);

            }
        }


        protected override void Parse()
        {
            try
            {
                // First parameter is the number of list elements
                int NoOfRLs = int.Parse(m_PreparserOutput[0]);

                // A negative count throws here, and a count larger than the pairs present throws
                // inside ParseRLs. Both end up as a parser error, and the array may then hold null
                // items.
                m_RLs = new RL[NoOfRLs];
                ParseRLs(m_PreparserOutput);
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // Cleared on every path, so the same raw output is never parsed twice.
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
