/*
 * Edits a non-negative duration in seconds, held in m_Value. The duration is shown either as a
 * TimeSpan string under the "hh:mm:ss" entry or as a number under s, ms, µs, ns or ps. ParseValue
 * writes m_Value into the controls, showing durations of a second or more as hh:mm:ss and shorter
 * ones in the thousand-step unit that fits their size. ParseText reads text and unit back into
 * seconds. GetExponent and GetUnitName translate between list entries and powers of 1000 through
 * positions in TimeUnits. m_EventsSuspended and m_TextChangedByUser gate the handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets 
{
    public class TimeValueInput : UserControl
    {

        #region *** public Props ***
        bool m_HasError = false;
        bool m_EventsSuspended = false;
        bool m_TextChangedByUser = false;
        double m_Value = 0.0;
        System.Globalization.NumberFormatInfo m_NFI = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();
        /// <summary>
        /// Position i stands for 1000^-i seconds, so "µs" at 2 is 1e-6 s. GetUnitName never picks
        /// "s", because it maps exponent 0 to "hh:mm:ss".
        /// </summary>
        static string[] TimeUnits = new string[] {"s", "ms", "µs", "ns", "ps"};

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(false)]
        public System.Globalization.NumberFormatInfo NFI
        {
            get { return m_NFI; }
            set
            {
                if (value == null) { m_NFI = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone(); }
                else { m_NFI = value; } ParseValue(); Invalidate();
            }
        }

        public bool HasError { get { return m_HasError; } }
	    #endregion public Props

		#region *** Construction and Setup ***
        public TimeValueInput()
	    {
            InitializeComponent();
            m_EventsSuspended = true;
            cbxUnits.Items.Clear();
            
            if (TimeUnits != null)
            {
                // The TimeSpan entry is added first, so index 0 selected below is "hh:mm:ss".
                cbxUnits.Items.Add("hh:mm:ss");
                for (int i = 0 ; i < TimeUnits.Length; i++)
                {
                    cbxUnits.Items.Add( TimeUnits[i] );
                }

                cbxUnits.SelectedIndex = 0;
            }
            m_EventsSuspended = false;
        }
	    #endregion Construction and Setup

        #region *** Settings Properties ***

        [DefaultValue("0.0")]
        public double Value
        {
            // Parses under suspension, so a pending edit is taken in without raising ValueChanged;
            // the caller's suspension state is restored afterwards.
            get
            {
                bool suspended = m_EventsSuspended;
                m_EventsSuspended = true;
                ParseText();
                m_EventsSuspended = suspended;
                return m_Value;
            }
            set
            {
                // Negative values are ignored silently.
                if (value < 0.0) { return; }
                m_Value = value;
                ParseValue();
                Invalidate();
            }
        }
		#endregion Settings Properties

        #region *** Value Control ***


        /// <summary>
        /// Exponents -1 to -4 give ms, µs, ns and ps; 0 and above give "hh:mm:ss"; -5 and below
        /// give an empty string.
        /// </summary>
        string GetUnitName(int Exponent)
        {
            string UnitName = string.Empty;
            try
            {

                if (Exponent < 0)
                {
                    Exponent = Math.Abs(Exponent);
                    if (Exponent < TimeUnits.Length)
                    {
                        UnitName = TimeUnits[Exponent];
                    }
                }
                else
                {
                    UnitName = "hh:mm:ss";

                }
            }
            catch (Exception) { }
            return UnitName;
        }
        
        /// <summary>
        /// Example: 0.0025 s gives log1000 ≈ -0.87, exponent -1, unit "ms" and text "2.5". 90 s
        /// gives exponent 0 and the text "00:01:30", and zero shows as "00:00:00". Below 1e-12 s,
        /// no entry matches, so the text is scaled but the list selection is left unchanged.
        /// </summary>
        void ParseValue()
        {
            m_EventsSuspended = true;
            int selectedUnitIndex = -1;
            double exponent = 0.0;
            double scaledValue = 0.0;
            string unitName = string.Empty;
            
            try
            {
                if (m_Value == 0) { exponent = 0; }
                else
                {
                    exponent = Math.Floor(Math.Log(m_Value) / Math.Log(1000.0));
                    if (exponent > 3) { exponent = 3; }
                }
                unitName = GetUnitName(Convert.ToInt32(exponent));
                if (unitName.Equals("hh:mm:ss"))
                {
                   
                    // TimeSpan.FromSeconds throws for values beyond TimeSpan's range; the catch
                    // then empties the text and selects the first entry.
                    TimeSpan span = TimeSpan.FromSeconds(m_Value);
                    

                    this.txbTime.Text = span.ToString();

                }
                else
                {
                    scaledValue = m_Value / Math.Pow(1000, exponent);

                    this.txbTime.Text = scaledValue.ToString(m_NFI);
                }
                
                for (int i = 0; i < cbxUnits.Items.Count; i++)
                {
                    if (cbxUnits.Items[i].Equals(unitName)) { selectedUnitIndex = i; break; }
                }

                if (selectedUnitIndex >= 0) { cbxUnits.SelectedIndex = selectedUnitIndex; }
            }
            catch (Exception) { txbTime.Text = string.Empty; cbxUnits.SelectedIndex = 0; }

            m_EventsSuspended = false;
        }

        /// <summary>
        /// Returns -i for the entry's position, so "ns" gives -3. "hh:mm:ss" or any other text
        /// gives 0, so a plain number under "hh:mm:ss" counts as seconds.
        /// </summary>
        int GetExponent(string Unit)
        {
            int exponent = 0;
            try
            {
                for(int i =0; i < TimeUnits.Length; i++)
                {
                    if (TimeUnits[i].Equals(Unit))
                    {
                        exponent = i * -1;
                        break;
                    }
                }

            }
            catch (Exception) { }
            return exponent;
        }

        /// <summary>
        /// Text containing ':' is parsed as a TimeSpan whatever unit is selected. Otherwise the
        /// number is scaled by 1000^exponent, so "250" with "µs" gives 250e-6 s. ValueChanged fires
        /// after each successful parse, even when the value is unchanged, unless the caller had
        /// events suspended. On failure, m_Value and the user-edit flag stay as they were.
        /// </summary>
        bool ParseText()
        {
            bool retVal = false;
            double exponent = 0.0;
            double parsedValue = 0.0;

            bool wasSuspended = m_EventsSuspended;
            m_EventsSuspended = true;
            try
            {
                if (string.IsNullOrEmpty(txbTime.Text)) { txbTime.Text = "0"; }

                if (txbTime.Text.Contains(":"))
                {
                    parsedValue = TimeSpan.Parse(txbTime.Text).TotalSeconds;
                    m_Value = parsedValue;
                }
                else
                {
                    parsedValue = double.Parse(txbTime.Text, m_NFI);
                    exponent = GetExponent(cbxUnits.Text);
                    parsedValue *= Math.Pow(1000, exponent);
                    m_Value = parsedValue;
                }
                retVal = true;
                m_TextChangedByUser = false;
            }
            catch (Exception) { }

            m_EventsSuspended = wasSuspended;
            if (retVal) { OnValueChanged(); }
            return retVal;
        }
		#endregion Value Control

        #region *** Event Handling ***

        /// <summary>
        /// The filter is the same as for a plain number, plus ':', which the empty branch lets
        /// through so hh:mm:ss text can be typed. A second '.' is still rejected.
        /// </summary>
        private void txbTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_EventsSuspended) { return; }

            if (e.KeyChar == '\r')
            {
                if (ParseText()) { OnEnterKeyPressed(); e.Handled = true; }
            }
            else if (e.KeyChar == ',' || e.KeyChar == '.')
            {
                if (!txbTime.Text.Contains("."))
                {
                    e.KeyChar = '.';
                }
                else { e.Handled = true; }
            }
            else if (e.KeyChar == ':')
            {

            }
            else if (!char.IsControl(e.KeyChar) && !char.IsNumber(e.KeyChar) || (e.KeyChar == '-'))
            {
                e.Handled = true;
            }
        }

        private void txbTime_TextChanged(object sender, EventArgs e)
        {
            if (m_EventsSuspended) { return; }
            // Marks a user edit, so a following unit change reparses the text instead of rescaling
            // m_Value.
            m_TextChangedByUser = true;
        }

        private void txbTime_Leave(object sender, EventArgs e)
        {
            if (m_EventsSuspended) { return; }
            if (!ParseText()) { ParseValue(); }
        }

        /// <summary>
        /// Without a pending edit, the stored seconds are shown in the new unit, so 0.0025 s under
        /// µs becomes "2500"; a ':' in the entry text marks the TimeSpan entry. With a pending
        /// edit, the typed text is reparsed in the newly chosen unit.
        /// </summary>
        private void cbxUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_EventsSuspended) { return; }
            
            if (!m_TextChangedByUser)  //Value wurde über die Property auf dem Control geändert
            {
                double exponent = 0.0;
                double scaledValue = 0.0;

                m_EventsSuspended = true;
                try
                {
                    if (cbxUnits.Text.Contains(":"))
                    {
                        TimeSpan span = TimeSpan.FromSeconds(m_Value);


                        txbTime.Text = span.ToString();
                    }
                    else
                    {
                        exponent = GetExponent(cbxUnits.Text);

                        scaledValue = m_Value / Math.Pow(1000, exponent);
                        txbTime.Text = scaledValue.ToString(m_NFI);
                    }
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
            // Enter in the unit list also commits the text; this handler does not check
            // m_EventsSuspended.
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
        private System.Windows.Forms.TextBox txbTime;
        private System.Windows.Forms.ComboBox cbxUnits;
        private System.Windows.Forms.Panel pnlSpacer01;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txbTime = new System.Windows.Forms.TextBox();
            this.cbxUnits = new System.Windows.Forms.ComboBox();
            this.pnlSpacer01 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // txbTime
            // 
            this.txbTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbTime.Location = new System.Drawing.Point(0, 0);
            this.txbTime.Name = "txbTime";
            this.txbTime.Size = new System.Drawing.Size(127, 20);
            this.txbTime.TabIndex = 0;
            this.txbTime.TextChanged += new System.EventHandler(this.txbTime_TextChanged);
            this.txbTime.Leave += new System.EventHandler(this.txbTime_Leave);
            this.txbTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txbTime_KeyPress);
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
            // TimeValueInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbTime);
            this.Controls.Add(this.pnlSpacer01);
            this.Controls.Add(this.cbxUnits);
            this.Name = "TimeValueInput";
            this.Size = new System.Drawing.Size(227, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer
    }
}
