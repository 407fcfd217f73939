/*
 * Sends "SCOPE_STATE?" and parses a text reply that carries scope status but no trace data. Parse
 * accepts exactly eight parameters, and ParseScopeState reads the first seven into fields exposed
 * as read-only properties. Any other count, or a failing parse, sets a command parser error
 * instead. This class stands apart from ScopeBaseGetCommand, so it keeps its own copies of these
 * fields and its own ResponseHandler.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Derives from AbstractCommand directly, so these properties are plain, not overrides of the
    /// scope base.
    /// </summary>
    public class ScopeStateGetCommand : AbstractCommand
    {
        #region PUBLIC Properties

        /// <summary>
        /// 
        /// </summary>
        public ResponseHandlerDelegate<ScopeStateGetCommand> ResponseHandler = null;

        /// <summary>
        /// 
        /// </summary>
        public uint CurrentNewValues
        {
            get
            {
                return m_CurrentNewValues;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public uint MaxValues
        {
            get
            {
                return m_MaxValues;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public uint CompletedRuns
        {
            get
            {
                return m_CompletedRuns;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public uint TriggerCounter
        {
            get
            {
                return m_TriggerCounter;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ScopeTriggerMode TriggerMode
        {
            get
            {
                return m_TriggerMode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ScopeTriggerState TrigggerState
        {
            get
            {
                return m_TrigggerState;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsGaplessMode
        {
            get
            {
                return m_IsGaplessMode;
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
        private bool m_IsGaplessMode;

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                return "SCOPE_STATE?";
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private void ParseScopeState(List<string> Parameters)
        {
            /* General Infos */
            m_CurrentNewValues = uint.Parse(Parameters[0]);
            m_MaxValues        = uint.Parse(Parameters[1]);
            m_CompletedRuns    = uint.Parse(Parameters[2]);
            m_TriggerCounter   = uint.Parse(Parameters[3]);
            // Mode and state texts are stripped of spaces and quotes and upper-cased before
            // Enum.Parse. An unknown name throws, and Parse turns that into a parser error.
            m_TriggerMode      = (ScopeTriggerMode)Enum.Parse(typeof(ScopeTriggerMode), Parameters[4].Trim().Trim(new char[] { '"' }).ToUpper());
            m_TrigggerState    = (ScopeTriggerState)Enum.Parse(typeof(ScopeTriggerState), Parameters[5].Trim().Trim(new char[] { '"' }).ToUpper());
            // Gapless is on when the upper-cased text contains "ON". Element 7 is not read here,
            // though Parse requires it to exist.
            m_IsGaplessMode    = Parameters[6].ToUpper().Contains("ON");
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
                // The reply must have exactly 8 elements, indices 0 to 7. With 7 or 9 elements
                // every field keeps its previous value and the error is set.
                if (m_PreparserOutput.Count == 8)
                {
                    ParseScopeState(m_PreparserOutput);
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
            }
            catch (Exception)
            {
                // Fields assigned before the failing element keep their new values.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // The parameter list is dropped after parsing in every case.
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
            // Passes the command to the handler, with its status properties as parsed.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
        #endregion
    }
}
