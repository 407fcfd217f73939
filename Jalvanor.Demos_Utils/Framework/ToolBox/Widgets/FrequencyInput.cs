/*
 * Edits a non-negative frequency, held in hertz in m_Value, as a number in a text box plus a
 * Hz/kHz/MHz/GHz unit list. ParseValue writes m_Value into the two controls, choosing the unit
 * from the value's power of 1000. ParseText reads the controls back and raises ValueChanged when
 * the hertz value changes. m_EventsSuspended is set around each programmatic change to the
 * controls so the handlers ignore the events those changes raise. m_TextChangedByUser decides
 * whether a unit switch rescales the shown text or reinterprets it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets {
    public class FrequencyInput : UserControl
    {
        #region *** public Props ***
        bool m_HasError = false;
        bool m_EventsSuspended = false;
        bool m_TextChangedByUser = false;
        double m_Value = 0.0;
        /// <summary>
        /// Cloned from the invariant culture, so numbers use '.' as the decimal separator, which is
        /// the character the key filter produces for ',' and '.'.
        /// </summary>
        System.Globalization.NumberFormatInfo m_NFI = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(false)]
        public System.Globalization.NumberFormatInfo NFI
        {
            get { return m_NFI; }
            // A null assignment falls back to a fresh invariant copy; either way the current value
            // is reformatted into the text box.
            set { if (value == null) { m_NFI = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone(); }
                else { m_NFI = value; } ParseValue(); Invalidate(); }
        }

        public bool HasError { get { return m_HasError; } }
	    #endregion public Props

	    #region *** Construction and Setup ***
        public FrequencyInput()
        {
            InitializeComponent();
            m_EventsSuspended = true;
            cbxUnits.Items.Clear();
            
            // The names are added in reverse, so the list reads GHz, MHz, kHz, Hz, and index 0
            // selected below is GHz.
            string[] UnitNames = Enum.GetNames(typeof(FrequencyUnits));
            if (UnitNames != null)
            {
                for (int i = UnitNames.Length - 1; i >= 0; i--)
                {
                    cbxUnits.Items.Add(UnitNames[i]);
                }

                cbxUnits.SelectedIndex = 0;
            }
            m_EventsSuspended = false;
        }
	    #endregion Construction and Setup

	    #region *** Settings Properties ***
        public enum FrequencyUnits
        {
            Hz = 0,
            kHz = 1,
            MHz = 2,
            GHz = 3
        }

        [DefaultValue("0.0")]
        public double Value
        {
            // Reading parses the text box first, so an uncommitted edit is taken in and can raise
            // ValueChanged from inside the getter.
            get { ParseText(); return m_Value; }
            set
            {
                // Negative values are ignored silently, leaving the value and the display as they
                // were.
                if (value < 0.0) { return; }
                m_Value = value;
                ParseValue();
                Invalidate();
            }
        }
	    #endregion Settings Properties

        #region *** Value Control ***

        /// <summary>
        /// The exponent is floor(log base 1000 of the value), clamped to 0..3 and used as the
        /// FrequencyUnits index. Example: 2,500,000 gives log1000 ≈ 2.13, exponent 2, text "2.5"
        /// and unit MHz; 0.5 gives -1, clamped to 0, so "0.5" Hz; 5e12 is clamped to GHz and shows
        /// "5000".
        /// </summary>
        void ParseValue()
        {
            m_EventsSuspended = true;
            int SelectedUnitIndex = -1;
            double Exponent = 0.0;
            double scaledValue = 0.0;
            string UnitName = string.Empty;

            // Any failure empties the text and selects the first list entry.
            try
            {
                // Zero is handled on its own because Math.Log(0) is negative infinity.
                if (m_Value == 0) { Exponent = 0; }
                else
                {
                    Exponent = Math.Floor(Math.Log(m_Value) / Math.Log(1000.0));
                    if (Exponent > (int)FrequencyUnits.GHz) { Exponent = (int)FrequencyUnits.GHz; }
                    if (Exponent < (int)FrequencyUnits.Hz) { Exponent = (int)FrequencyUnits.Hz; }
                }

                scaledValue = m_Value / Math.Pow(1000, Exponent);
                UnitName = Enum.GetName(typeof(FrequencyUnits), Convert.ToInt32(Exponent));

                this.txbFrequency.Text = scaledValue.ToString(m_NFI);

                // Entries are matched by name, not index, because the list is in reverse enum
                // order.
                for (int i = 0; i < cbxUnits.Items.Count; i++)
                {
                    if (cbxUnits.Items[i].Equals(UnitName)) { SelectedUnitIndex = i; break; }
                }

                if (SelectedUnitIndex >= 0) { cbxUnits.SelectedIndex = SelectedUnitIndex; }
            }
            catch (Exception) { txbFrequency.Text = string.Empty; cbxUnits.SelectedIndex = 0; }

            m_EventsSuspended = false;
        }

        /// <summary>
        /// Converts to hertz as number × 1000^(unit index), so "2.5" with MHz (index 2) gives
        /// 2,500,000. An empty box is first filled with "0". On a parse failure m_Value is kept and
        /// false is returned. On success the user-edit flag is cleared, and ValueChanged fires only
        /// if the value differs.
        /// </summary>
        bool ParseText()
        {
            bool retVal = false;
            double scaledValue = 0.0;
            double valueParsed = 0.0;
            double oldValue = m_Value;
            
            m_EventsSuspended = true;
            try
            {
                if (string.IsNullOrEmpty(txbFrequency.Text)) { txbFrequency.Text = "0"; }
                valueParsed = double.Parse(txbFrequency.Text, m_NFI);
                scaledValue = Convert.ToInt32(Enum.Parse(typeof(FrequencyUnits), cbxUnits.Text));

                valueParsed *= Math.Pow(1000, scaledValue);
                m_Value = valueParsed;
                retVal = true;
                m_TextChangedByUser = false;
            }
            catch (Exception) { }

            m_EventsSuspended = false;
            if (retVal && m_Value != oldValue) { OnValueChanged(); }
            return retVal;
        }
	    #endregion Value Control

        #region *** Event Handling ***

        /// <summary>
        /// Enter commits the text and raises EnterKeyPressed. ',' or '.' is entered as '.', but
        /// only while the text has no '.' yet. Other printable non-digits, including '-', are
        /// swallowed.
        /// </summary>
        private void txbFrequency_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_EventsSuspended) { return; }

            if (e.KeyChar == '\r')
            {
                if (ParseText()) { OnEnterKeyPressed(); e.Handled = true; }
            }
            else if (e.KeyChar == ',' || e.KeyChar == '.')
            {
                if (!txbFrequency.Text.Contains("."))
                {
                    e.KeyChar = '.';
                }
                else { e.Handled = true; }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsNumber(e.KeyChar) || (e.KeyChar == '-'))
            {
                e.Handled = true;
            }
        }

        private void txbFrequency_TextChanged(object sender, EventArgs e)
        {
            if (m_EventsSuspended) { return; }
            // Marks a user edit, so a later unit change reinterprets the typed number instead of
            // rescaling the stored value.
            m_TextChangedByUser = true;
        }

        private void txbFrequency_Leave(object sender, EventArgs e)
        {
            if (m_EventsSuspended) { return; }
            // If the text cannot be parsed when focus leaves, the display is restored from the
            // last good value.
            if (!ParseText()) { ParseValue(); }
        }

        /// <summary>
        /// Example: with m_Value 2,500,000 and no pending edit, picking kHz rewrites the text as
        /// "2500". With a pending edit of "3", picking kHz sets the value to 3,000 Hz.
        /// </summary>
        private void cbxUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_EventsSuspended) { return; }
            
            if (!m_TextChangedByUser)  //Value wurde über die Property auf dem Control geändert
            {
                double scaledValue = 0.0;
                double valueParsed = 0.0;

                m_EventsSuspended = true;
                try
                {
                    scaledValue = Convert.ToInt32(Enum.Parse(typeof(FrequencyUnits), cbxUnits.Text));

                    valueParsed = m_Value / Math.Pow(1000, scaledValue);
                    txbFrequency.Text = valueParsed.ToString(m_NFI);
                }
                catch (Exception) { }

                m_EventsSuspended = false;
            }
            else
            {
                if (!ParseText()) { ParseValue(); }
            }
        }

        private void cbxUnits_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Unlike the text box handler, this one does not check m_EventsSuspended.
            if (e.KeyChar == '\r')
            {
                if (ParseText()) { OnEnterKeyPressed(); e.Handled = true; }
            }
        }

        void OnValueChanged()
        {
            if (m_EventsSuspended) { return; }

            if (ValueChanged != null) { ValueChanged(this, new EventArgs()); }
        }

        void OnEnterKeyPressed()
        {
            if (m_EventsSuspended) { return; }

            if (EnterKeyPressed != null) { EnterKeyPressed(this, new EventArgs()); }
        }
        #endregion Event Handling

        #region *** Events ***

        public event EventHandler ValueChanged;

        public event EventHandler EnterKeyPressed;

        #endregion Events

        #region *** Component Designer ***

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txbFrequency;
        private System.Windows.Forms.ComboBox cbxUnits;
        private System.Windows.Forms.Panel pnlSpacer01;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txbFrequency = new System.Windows.Forms.TextBox();
            this.cbxUnits = new System.Windows.Forms.ComboBox();
            this.pnlSpacer01 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // txbFrequency
            // 
            this.txbFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbFrequency.Location = new System.Drawing.Point(0, 0);
            this.txbFrequency.Name = "txbFrequency";
            this.txbFrequency.Size = new System.Drawing.Size(127, 20);
            this.txbFrequency.TabIndex = 0;
            this.txbFrequency.TextChanged += new System.EventHandler(this.txbFrequency_TextChanged);
            this.txbFrequency.Leave += new System.EventHandler(this.txbFrequency_Leave);
            this.txbFrequency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txbFrequency_KeyPress);
            // 
            // cbxUnits
            // 
            this.cbxUnits.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUnits.FormattingEnabled = true;
            this.cbxUnits.Location = new System.Drawing.Point(142, 0);
            this.cbxUnits.Name = "cbxUnits";
            this.cbxUnits.Size = new System.Drawing.Size(85, 21);
            this.cbxUnits.TabIndex = 1;
            this.cbxUnits.SelectedIndexChanged += new System.EventHandler(this.cbxUnits_SelectedIndexChanged);
            this.cbxUnits.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbxUnits_KeyPress);
            // 
            // pnlSpacer01
            // 
            this.pnlSpacer01.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSpacer01.Location = new System.Drawing.Point(127, 0);
            this.pnlSpacer01.Name = "pnlSpacer01";
            this.pnlSpacer01.Size = new System.Drawing.Size(15, 21);
            this.pnlSpacer01.TabIndex = 6;
            // 
            // FrequencyInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbFrequency);
            this.Controls.Add(this.pnlSpacer01);
            this.Controls.Add(this.cbxUnits);
            this.Name = "FrequencyInput";
            this.Size = new System.Drawing.Size(227, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer
    }
}
