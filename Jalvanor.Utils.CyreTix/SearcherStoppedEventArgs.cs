using System;

namespace Jalvanor.Utils.CyreTix
{
    /// <summary>
    /// Data of the end of a search.
    /// </summary>
    public class SearcherStoppedEventArgs : EventArgs
    {
        #region Private Variables
        /// <summary>
        /// Null after a normal end (timeout or StopAll); otherwise it holds the exception caught in
        /// Searcher.Search.
        /// </summary>
        private Exception m_Error;
        #endregion

        /// <summary>
        /// Creates the event data.
        /// </summary>
        /// <param name="Error">The exception that ended the search, null if it ended normally.</param>
        public SearcherStoppedEventArgs(Exception Error)
        {
            // Null is allowed and means the search ended without error.
            m_Error = Error;
        }

        #region Properties
        /// <summary>
        /// Gets the exception that ended the search, null if it ended normally.
        /// </summary>
        public Exception Error
        {
            get { return m_Error; }
        }
        #endregion
    }
}
