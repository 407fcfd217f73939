/*
 * A TextBox that accepts only digits up to Maximum. OnTextChanged checks every change and either
 * records the parsed number and the text, or puts the last accepted text back. The Value setter
 * only writes clamped text; m_Value is updated through that same text-change path.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    //--------------------------------------------------------------------------
    //-- IntegerBox ------------------------------------------------------------
    //--------------------------------------------------------------------------
    /// <summary>
    /// A text box taking a non-negative integer (digits only) up to <see cref="Maximum"/>.
    /// </summary>
    public class IntegerBox : System.Windows.Forms.TextBox
    {
        #region IntegerBox Restrictions and Properties
        private int m_Maximum = int.MaxValue;
        /// <summary>
        /// Gets or sets the largest value the control takes.
        /// </summary>
        [DefaultValue(int.MaxValue)]
        [RefreshProperties(RefreshProperties.All)]
        public int Maximum
        {
            get
            {
                return m_Maximum;
            }
            set
            {
                m_Maximum = value;
                // Lowering Maximum pulls an existing larger value down to the new limit.
                if (Value > value)
                {
                    Value = value;
                }
            }
        }

        private int m_Value = 0;
        private string m_OldText = string.Empty;
        /// <summary>
        /// Gets or sets the value; it is kept in step with the text.
        /// </summary>
        [DefaultValue(0)]
        [Bindable(true)]
        public int Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                if (value > m_Maximum)
                {
                    value = m_Maximum;
                }
                else if (value < 0)
                {
                    value = 0;
                }
                // Writing the text raises OnTextChanged, which stores m_Value and m_OldText.
                base.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }
        #endregion //IntegerBox Restrictions and Properties

        protected override void OnTextChanged(EventArgs e)
        {
            int newValue = 0;
            // NumberStyles.None allows digits only, with no sign, spaces or separators. Empty text
            // is accepted as value 0. Numbers beyond int range fail to parse and are rejected.
            if (String.IsNullOrEmpty(base.Text) ||
                (int.TryParse(base.Text, NumberStyles.None, CultureInfo.InvariantCulture, out newValue) && newValue <= m_Maximum))
            {
                m_Value = newValue;
                m_OldText = base.Text;
                base.OnTextChanged(e);
            }
            else
            {
                // Restoring the old text raises OnTextChanged again, this time with text that
                // passes. For example, with Maximum 100, typing "3" after "12" reverts the text to
                // "12" and selects it.
                base.Text = m_OldText;
                SelectAll();
            }
        }
    }
}
