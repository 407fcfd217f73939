using System;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    /// <summary>
    /// Text mit Markierung (bool)
    /// </summary>
    public class CheckedText
    {
        #region private fields
        /// <summary>
        /// Markierung
        /// </summary>
        private bool m_Checked;
        /// <summary>
        /// normaler Text
        /// </summary>
        private string m_Text = String.Empty;
        #endregion

        #region construction / destruction
        /// <summary>
        /// The default instance is unchecked and has empty text, never null.
        /// </summary>
        public CheckedText()
        {
        }
        /// <param name="Checked">markiert?</param>
        /// <param name="Text">Text des Elements</param>
        public CheckedText(bool Checked, string Text)
        {
            m_Checked = Checked;
            m_Text = Text;
        }
        /// <param name="ObjectToCopy">Object das kopiert werden soll</param>
        public CheckedText(CheckedText ObjectToCopy)
        {
            // Both values are copied, so later changes to the copy's Checked or Text leave the
            // source unchanged.
            m_Checked = ObjectToCopy.Checked;
            m_Text = ObjectToCopy.Text;

        }
        #endregion

        #region properties
        /// <summary>
        /// Markierung
        /// </summary>
        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; }
        }
        /// <summary>
        /// normaler Text
        /// </summary>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
        #endregion

        #region methods
        /// <returns>Text dieses Element</returns>
        public override string ToString()
        {
            // Returns only the text, without the mark. CheckedTextList relies on this when it
            // joins texts and collects checked items.
            return m_Text;
        }
        #endregion
    }
}
