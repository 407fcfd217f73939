/*
 * Holds the trace data and scope status shared by the scope query commands. The status properties
 * are virtual and return zero or fixed defaults until a subclass overrides them. A subclass's
 * Parse fills the protected m_Traces list and sets the m_ContainsI, m_ContainsQ, m_Overdriven and
 * m_IsGaplessMode flags. It does so either through the TraceItem constructor that walks a text
 * parameter list, or by building TraceItem objects directly from binary samples. Callers then read
 * traces by position or by type name, and OnResponse hands the finished command to ResponseHandler
 * when one is set.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Abstract base whose constructor creates an empty trace list, so NoOfTraces reads 0 and the
    /// trace indexers work before any response has been parsed.
    /// </summary>
    public abstract class ScopeBaseGetCommand : AbstractCommand
    {
        #region PUBLIC Properties

        /// <summary>
        /// 
        /// </summary>
        public ResponseHandlerDelegate<ScopeBaseGetCommand> ResponseHandler = null;

        /// <summary>
        /// 
        /// </summary>
        public bool ContainsI
        {
            get { return m_ContainsI; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool ContainsQ
        {
            get { return m_ContainsQ; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool ContainsIQ
        {
            get { return m_ContainsI || ContainsQ; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int NoOfTraces
        {
            // Counts the traces currently held in m_Traces, whichever parser added them.
            get { return m_Traces.Count; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int SynCount;

        /// <summary>
        /// 
        /// </summary>
        public bool Overdriven
        {
            get { return m_Overdriven; }
        }

        #endregion

        #region PUBLIC Properties (readonly)

        /// <summary>
        /// 
        /// </summary>
        public bool IsGaplessMode
        {
            get { return m_IsGaplessMode; }
        }

        #endregion

        #region PUBLIC Classes

        /// <summary>
        /// 
        /// </summary>
        public class TraceItem : IMinMaxValues
        {
            #region PUBLIC Properties

            /// <summary>
            /// 
            /// </summary>
            public string TraceType
            {
                get { return m_TraceType; }
                set { m_TraceType = value; }
            }

            /// <summary>
            /// 
            /// </summary>
            public bool Overdriven
            {
                get { return m_Overdriven; }
            }

            /// <summary>
            /// 
            /// </summary>
            public uint NoOfValues
            {
                get { return m_NoOfValues; }
            }

            /// <summary>
            /// 
            /// </summary>
            public double[] m_Values;

            /// <summary>
            /// 
            /// </summary>
            public double this[int Index]
            {
                get { return m_Values[Index]; }
            }

            #endregion

            #region PRIVATE Properties

            /// <summary>
            /// 
            /// </summary>
            protected string m_TraceType = "ACT";

            /// <summary>
            /// 
            /// </summary>
            protected bool m_Overdriven = false;

            /// <summary>
            /// 
            /// </summary>
            protected uint m_NoOfValues = 0;

            #endregion

            #region CONSTRUCTORS

            /// <summary>
            /// 
            /// </summary>
            public TraceItem(string TraceType, bool Overdriven, uint NoOfValues)
            {
                // Builds a trace of the given length whose values all start at 0; the binary
                // parser fills them afterwards through m_Values.
                m_TraceType = TraceType;
                m_Overdriven = Overdriven;
                m_NoOfValues = NoOfValues;
                m_Values = new double[NoOfValues];
            }

            /// <summary>
            /// 
            /// </summary>
            public TraceItem(List<string> Parameters,
                             ref int     ActualIndex,
                             ref bool    ContainsI,
                             ref bool    ContainsQ,
                             ref bool    Overdriven)
            {
                /* RESULT TYPE */
                m_TraceType = Parameters[ActualIndex++].Trim().Trim(new char[] { '"' }).ToUpper();
                // The type is trimmed of spaces and double quotes and upper-cased, so "\"i\""
                // becomes "I". This constructor only ever sets the caller's ContainsI and
                // ContainsQ flags and never clears them, so they collect across every trace parsed
                // into the same command.
                ContainsI = ContainsI || m_TraceType.Equals("I");
                ContainsQ = ContainsQ || m_TraceType.Equals("Q");

                /* OVERDRIVEN */
                m_Overdriven = Parameters[ActualIndex++].Contains("YES");
                // The overdriven text counts as set when it contains "YES" (case-sensitive). The
                // caller's flag is ORed, so one overdriven trace marks the whole command
                // overdriven.
                Overdriven = Overdriven || m_Overdriven;

                /* NO OF VALUES */
                m_NoOfValues = uint.Parse(Parameters[ActualIndex++]);
                // Each trace takes its type, its overdriven text, its count and then that many
                // values, so ActualIndex moves on by 3 + count. Example: at index 9 with "ACT",
                // "NO", "2", "1.5", "2.5", the trace holds [1.5, 2.5] and ActualIndex ends at 14.
                // A bad count or a value past the end of the list throws to the caller.
                m_Values = new double[m_NoOfValues];

                /* READ VALUES */
                for (int i = 0; i < m_NoOfValues; ++i)
                {
                    // Each value is parsed with NFI, as every numeric parse and format in these
                    // commands is.
                    m_Values[i] = double.Parse(Parameters[ActualIndex++], NFI);
                }
            }

            #endregion

            public override string ToString()
            {
                // Shows the trace by its type name, such as "ACT" or "MAX".
                return m_TraceType.ToString();
            }

            /// <summary>
            /// Find maximum and minimum values to scale the vertical axis.
            /// Forward building of min, max values.
            /// </summary>
            /// <param name="YMinValue">Reference to last min value since start of measurement.</param>
            /// <param name="YMaxValue">Reference to last max value since start of measurement.</param>
            public void GetRefMinMaxYValue(ref double YMinValue, ref double YMaxValue)
            {
                // Widens the caller's running range in place, so the same pair can be carried
                // through several traces and repeated calls. Values at or below -999 never lower
                // the minimum but can still raise the maximum. Example: starting from min 0 and
                // max 0, the values [-1000, -3, 7] give min -3 and max 7.
                for (int i = 0; i < m_Values.Length; ++i)
                {
                    // Min
                    if ((m_Values[i] > -999) && (m_Values[i] < YMinValue))
                        YMinValue = m_Values[i];

                    // Max
                    if (m_Values[i] > YMaxValue)
                        YMaxValue = m_Values[i];
                }
            }

        }

        #endregion

        #region PUBLIC Properties

        /// <summary>
        /// 
        /// </summary>
        public TraceItem this[int Index]
        {
            // Positional access; an index outside 0..NoOfTraces-1 throws
            // ArgumentOutOfRangeException from the list.
            get { return m_Traces[Index]; }
        }

        /// <summary>
        /// 
        /// </summary>
        public TraceItem this[string ResultType]
        {
            // Returns the first trace whose type equals the given text exactly, or null when none
            // matches. The comparison is case-sensitive, so "act" does not find "ACT".
            get { return m_Traces.Find(delegate(TraceItem TI) { return TI.TraceType == ResultType; }); }
        }

        #endregion

        #region PROTECTED Members

        /// <summary>
        /// 
        /// </summary>
        protected List<TraceItem> m_Traces;

        /// <summary>
        /// 
        /// </summary>
        protected bool m_ContainsI;

        /// <summary>
        /// 
        /// </summary>
        protected bool m_ContainsQ;

        /// <summary>
        /// 
        /// </summary>
        protected bool m_Overdriven;

        /// <summary>
        /// 
        /// </summary>
        protected bool m_IsGaplessMode;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        public ScopeBaseGetCommand()
        {
            // Subclass parsers append traces to this list, and nothing in this class removes them.
            m_Traces = new List<TraceItem>();
        }

        #endregion

        #region PUBLIC Virtual Members

        /// <summary>
        /// This property refers to the number of scope values markes as new since the last OPEN_SCOPE or the last
        /// SCOPE? / SCOPE_BINARY? / SCOPE_STATE?
        /// </summary>
        public virtual uint CurrentNewValues
        {
            // Default for commands that carry no status; the binary and text scope commands
            // override it, along with the other virtual properties below.
            get { return 0; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual uint MaxValues
        {
            get { return 0; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual uint CompletedRuns
        {
            get { return 0; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual uint TriggerCounter
        {
            get { return 0; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ScopeTriggerMode TriggerMode
        {
            // Default mode reported when a subclass does not override it.
            get { return ScopeTriggerMode.FREE_RUN; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual ScopeTriggerState TrigggerState
        {
            get { return ScopeTriggerState.NO; }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual double TimeRes
        {
            get { return 0; }
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected internal override void OnResponse()
        {
            // Invokes the handler synchronously on the thread running OnResponse, passing the
            // command as its base type.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
        #endregion
    }
}
