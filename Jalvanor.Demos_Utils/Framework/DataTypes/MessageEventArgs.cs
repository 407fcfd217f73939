using System;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    /// <summary>
    /// MessageBox-Text oder Exception-Object
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        #region private
        /// <summary>
        /// Exception-Klasse
        /// </summary>
        private Exception m_Error;
        /// <summary>
        /// Message-Text
        /// </summary>
        private string m_Message = String.Empty;
        #endregion

        #region public

        /// <summary>
        /// Leaves Message empty and Error null.
        /// </summary>
        public MessageEventArgs()
        { }

        /// <param name="Message"><see cref="string"/>-Nachricht</param>
        public MessageEventArgs(string Message)
        {
            m_Message = Message;
            m_Error = null;
        }

        /// <param name="Error"><see cref="System.Exception"/>-Klasse für das aufzutretende Event</param>
        public MessageEventArgs(Exception Error)
        {
            // Message is read from the exception once, here. Error must not be null.
            m_Message = Error.Message;
            m_Error = Error;
        }

        #endregion


        /// <summary>
        /// zu übertragende Nachticht
        /// </summary>
        public string Message
        {
            get { return m_Message; }
        }

        /// <summary>
        /// zu übertragener Fehler
        /// </summary>
        public Exception Error
        {
            // This is null when the instance was built from a plain text, which tells a message
            // apart from an error.
            get { return m_Error; }
        }
    }
}
