/*
 * Immutable event data for one connection-state transition: the state before, the state after and
 * the error code reported with it. All three are set once by the three-argument constructor and
 * exposed read-only.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication
{
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        private CommunicationManager.ConnectionStates m_OldState;
        private CommunicationManager.ConnectionStates m_NewState;
        private CommunicationManager.ErrorCode m_ErrorCode;

        /// <summary>
        /// Leaves all three values at their enum defaults, the member whose numeric value is zero.
        /// </summary>
        public ConnectionStateChangedEventArgs()
        {
        }

        public ConnectionStateChangedEventArgs(CommunicationManager.ConnectionStates OldState, CommunicationManager.ConnectionStates NewState, CommunicationManager.ErrorCode ErrorCode)
        {
            m_OldState = OldState;
            m_NewState = NewState;
            m_ErrorCode = ErrorCode;
        }

        public CommunicationManager.ConnectionStates OldState
        {
            get { return m_OldState; }
        }

        public CommunicationManager.ConnectionStates NewState
        {
            get { return m_NewState; }
        }

        public CommunicationManager.ErrorCode ErrorCode
        {
            get { return m_ErrorCode; }
        }

        /// <summary>
        /// Yields only the new state's name; the old state and the error code do not appear in the
        /// text.
        /// </summary>
        public override string ToString()
        {
            return m_NewState.ToString();
        }

    }
}
