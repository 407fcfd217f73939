/*
 * Pairs a display text with a value string: ToString returns the display text and Value returns
 * the value.
 */
namespace Jalvanor.Demos.SpectrumMultiView
{
    public class ResultTypeItem
    {
        #region  class variables

        private string m_Display = "";
        private string m_Value = "";

        #endregion

        #region  constructor
        public ResultTypeItem(string Display, string Value)
        {
            m_Display = Display;
            m_Value = Value;
        }
        #endregion

        #region  properties
        public string Value { get { return m_Value; } }
        #endregion

        #region  public methods

        /// <summary>
        /// Controls that list objects by their ToString text show this display string.
        /// </summary>
        public override string ToString()
        {
            return m_Display;
        }

        #endregion
    }
}
