/*
 * Sends "Scope?" and parses the text reply. Parse reads the trace count from element 8. ParseScope
 * stores the eight status fields at elements 0 to 7, then builds TraceItem objects from element 9
 * onward. Each TraceItem reads its own type, overdriven text, value count and values, advances the
 * shared index, and ORs the inherited I, Q and overdriven flags. Any failure while parsing becomes
 * a command parser error.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ScopeGetCommand : ScopeBaseGetCommand
    {
        #region PUBLIC Properties (readonly)

        /// <summary>
        /// 
        /// </summary>
        public override uint CurrentNewValues
        {
            get
            {
                return m_CurrentNewValues;
            }
        }

        /// <summary>
        /// Get number of data points of trace arrays
        /// </summary>
        /// <returns>The Max number of scope data points</returns>
        public override uint MaxValues
        {
            get
            {
                return m_MaxValues;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override uint CompletedRuns
        {
            get
            {
                return m_CompletedRuns;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override uint TriggerCounter
        {
            get
            {
                return m_TriggerCounter;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override ScopeTriggerMode TriggerMode
        {
            get
            {
                return m_TriggerMode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override ScopeTriggerState TrigggerState
        {
            get
            {
                return m_TrigggerState;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override double TimeRes
        {
            get
            {
                return m_TimeRes;
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private uint m_CurrentNewValues;

        /// <summary>
        /// 
        /// </summary>
        private uint m_MaxValues;

        /// <summary>
        /// 
        /// </summary>
        private uint m_CompletedRuns;

        /// <summary>
        /// 
        /// </summary>
        private uint m_TriggerCounter;

        /// <summary>
        /// 
        /// </summary>
        private ScopeTriggerMode m_TriggerMode;

        /// <summary>
        /// 
        /// </summary>
        private ScopeTriggerState m_TrigggerState;

        /// <summary>
        /// 
        /// </summary>
        private double m_TimeRes;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        public ScopeGetCommand()
        {
            // Same read timeout value as ScopeBinaryGetCommand.
            ReadTimeOut = 25000;
        }

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                return "Scope?";
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private void ParseScope(List<string> Parameters,
                               int          NoOfTraces)
        {
            /* General Infos */
            m_CurrentNewValues = uint.Parse(Parameters[0]);
            // Stored as reported; it is not compared with the length of any trace.
            m_MaxValues        = uint.Parse(Parameters[1]);
            m_CompletedRuns    = uint.Parse(Parameters[2]);
            m_TriggerCounter   = uint.Parse(Parameters[3]);
            // Spaces and quotes are stripped and the text upper-cased before Enum.Parse, so
            // "\"free_run\"" becomes FREE_RUN. A name with no matching member throws, which Parse
            // turns into an error.
            m_TriggerMode      = (ScopeTriggerMode)Enum.Parse(typeof(ScopeTriggerMode), Parameters[4].Trim().Trim(new char[] { '"' }).ToUpper());
            m_TrigggerState    = (ScopeTriggerState)Enum.Parse(typeof(ScopeTriggerState), Parameters[5].Trim().Trim(new char[] { '"' }).ToUpper());
            // Gapless mode is on when the upper-cased text contains "ON" anywhere; the flag is the
            // one inherited from the base.
            m_IsGaplessMode    = Parameters[6].ToUpper().Contains("ON");
            m_TimeRes          = double.Parse(Parameters[7], NFI);
            /* Single Traces */
            int ActualIndex = 9;
            // Element 8 holds the trace count, so traces start at element 9. The loop runs while
            // at least two elements remain from ActualIndex, so a single trailing element is never
            // read as a trace. Example: with 15 elements and one two-value trace at 9..13,
            // ActualIndex becomes 14 and the loop stops.
            for (; ActualIndex < Parameters.Count - 1; )
            {
                // Traces are appended to the inherited list, and this class does not clear it
                // first.
                m_Traces.Add(new TraceItem(Parameters, ref ActualIndex, ref m_ContainsI, ref m_ContainsQ, ref m_Overdriven));
            }
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Element 8 must parse as an integer; a missing element also throws, and both are
                // caught below.
                int NoOfTraces = int.Parse(m_PreparserOutput[8]);
                ParseScope(m_PreparserOutput, NoOfTraces);
            }
            catch (Exception)
            {
                // Fields and traces already read before the exception keep their new values.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // The parameter list is released after parsing in every case.
                m_PreparserOutput = null;
            }
        }

        #endregion
    }
}
