/*
 * A fixed-size IPv4 entry control built from four ByteBox fields separated by dot labels.
 * bibIpPart03 sits on the left and holds the first octet; bibIpPart00 sits on the right and holds
 * the last. The address is kept in m_Value and written into the boxes by SetTextFromIP. Text
 * coming back from the boxes, the clipboard or the Text property is joined and parsed by
 * ValidateParseText, which records a failure in LastException instead of throwing. While the
 * control writes into its own boxes, m_EventsSuspended is raised so the box event handlers return
 * early. AddressEntryCompleted is raised after programmatic changes, on validation, and when the
 * rightmost box receives three digits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    /// <summary>
    /// Defines a control to enter valid IPv4 addresses as four dot-separated parts.
    /// The value always remains valid as the settable value type as
    /// well as the parsable text value of the control.
    /// </summary>
    public class IPBox : UserControl
    {
        /// <summary>
        /// Set while the control writes into its own boxes; the ThreeDigitsEntered and shortcut
        /// handlers check it and return early.
        /// </summary>
        private volatile bool m_EventsSuspended;
        private System.Net.IPAddress m_Value = new IPAddress(0);
        private bool m_AllowEmpty;
        /// <summary>
        /// Raw empty flag; IsEmpty reports it only when AllowEmpty is also on.
        /// </summary>
        private bool m_IsEmpty;
        private bool m_ReadOnly;
        /// <summary>
        /// Holds the exception from the last failed parse, or null. It is exposed through
        /// LastException and Error.
        /// </summary>
        private Exception m_LastException;
        private System.ComponentModel.IContainer components;
        private Label label3;
        private Label label2;
        private Label label1;
        private ByteBox bibIpPart00;
        private ByteBox bibIpPart01;
        private ByteBox bibIpPart02;
        private ByteBox bibIpPart03;

        /// <summary>
        /// Initializes a new instance of <see cref="IPBox"/> class.
        /// </summary>
        public IPBox()
        {
            this.InitializeComponent();
            this.Initialize();
        }

        /// <summary>
        /// Gets or sets whether the control is readonly.
        /// </summary>
        [DefaultValue(false)]
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        public bool ReadOnly
        {
            get
            {
                return this.m_ReadOnly;
            }
            set
            {
                this.m_ReadOnly = value;
                this.bibIpPart03.ReadOnly = value;
                this.bibIpPart02.ReadOnly = value;
                this.bibIpPart01.ReadOnly = value;
                this.bibIpPart00.ReadOnly = value;
            }

        }

        /// <summary>
        /// Gets the text rendering of the IP address.
        /// </summary>
        [Bindable(false), EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false), DefaultValue("0.0.0.0.")]
        public override string Text
        {
            get
            {
                if (this.IsEmpty)
                {
                    return string.Empty;
                }
                else
                {
                    return this.m_Value.ToString();
                }
            }
            set
            {
                // The parse result is not used here. Invalid text leaves the old address in place
                // and sets LastException, and AddressEntryCompleted is still raised.
                this.ValidateParseText(value);
                this.Invalidate();
                this.OnAddressEntryCompleted();
            }
        }

        /// <summary>
        /// Gets or sets the control's value as a valid IPv4 address.
        /// </summary>
        /// <value>The address value of the control.</value>
        [Bindable(true)]
        [DefaultValue(0)]
        public IPAddress Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                // Suspension keeps the box handlers from reacting while the boxes are filled. The
                // address must not be null and must be IPv4, because SetTextFromIP splits its
                // dotted text into four parts.
                m_EventsSuspended = true;
                // Assigning a value always clears the empty state, even when AllowEmpty is on.
                this.m_IsEmpty = false;
                this.m_Value = value;
                this.SetTextFromIP(value);
                m_EventsSuspended = false;
                this.Invalidate();
                this.OnAddressEntryCompleted();
            }
        }

        /// <summary>
        /// Allow empty values flag.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowEmpty
        {
            get
            {
                return this.m_AllowEmpty;
            }
            set
            {
                this.m_AllowEmpty = value;
                this.bibIpPart03.AllowEmpty = value;
                this.bibIpPart02.AllowEmpty = value;
                this.bibIpPart01.AllowEmpty = value;
                this.bibIpPart00.AllowEmpty = value;
            }
        }

        /// <summary>
        /// Returns a value indicating whether <see cref="AllowEmpty"/>
        /// is set <see langword="true"/> and the text box is empty.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if <see cref="AllowEmpty"/> is set 
        /// <see langword="true"/> and the text box is empty, otherwise <see langword="false"/>.
        /// </value>
        [DefaultValue(false)]
        public bool IsEmpty
        {
            get
            {
                return this.m_AllowEmpty && this.m_IsEmpty;
            }
            set
            {
                m_EventsSuspended = true;
                // With AllowEmpty off, the assignment is ignored and no event is raised. Setting
                // false only clears the flag and does not rewrite the boxes.
                if (m_AllowEmpty)
                {
                    this.m_IsEmpty = value;

                    if (value) this.SetTextEmpty();
                    this.OnAddressEntryCompleted();
                }
                m_EventsSuspended = false;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Resets the value of the IPv4 to 0.0.0.0 IP address and marks the control empty.
        /// </summary>
        public void Clear()
        {
            m_LastException = null;
            // Resetting through Value and then IsEmpty raises AddressEntryCompleted once for the
            // address and, when AllowEmpty is on, once more for the empty state. With AllowEmpty
            // off, the control ends up showing 0.0.0.0.
            Value = new IPAddress(0);
            IsEmpty = true;
            Invalidate();
        }

        /// <summary>
        /// Overrides <see cref="M:Control.ToString"/> for this type (<see cref="Text">IPBox.Text</see>).
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the text rendering of the address.
        /// </returns>
        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Gets the exeption occured at the last set Text.
        /// </summary>
        public Exception LastException
        {
            get { return m_LastException; }
        }

        /// <summary>
        /// Gets the message of the exception occured at the last set Text.
        /// </summary>
        public string Error
        {
            get { return m_LastException == null ? string.Empty : m_LastException.Message; }
        }

        /// <summary>
        /// Initializes control's paramters.
        /// </summary>
        private void Initialize()
        {
            m_LastException = null;
        }

        /// <summary>
        /// Clears the text box and sets <see cref="IsEmpty"/> <see langword="true"/>.
        /// </summary>
        private void SetTextEmpty()
        {
            // Does nothing unless AllowEmpty is on, so with AllowEmpty off the current address and
            // box text stay as they are.
            if (this.m_AllowEmpty)
            {
                this.m_LastException = null;
                this.m_Value = new IPAddress(0);

                this.bibIpPart03.Text = string.Empty;
                this.bibIpPart02.Text = string.Empty;
                this.bibIpPart01.Text = string.Empty;
                this.bibIpPart00.Text = string.Empty;

                this.m_IsEmpty = true;

            }
        }

        private void SetTextFromIP(IPAddress Address)
        {
            string[] parts = Address.ToString().Split('.');
            this.bibIpPart03.Text = parts[0];
            this.bibIpPart02.Text = parts[1];
            this.bibIpPart01.Text = parts[2];
            this.bibIpPart00.Text = parts[3];
        }

        /// <summary>
        /// Occurs when a valid address is entered.
        /// </summary>
        public event EventHandler AddressEntryCompleted;

        protected virtual void OnAddressEntryCompleted()
        {
            // Subscribers run synchronously, inside whichever setter or handler called this
            // method.
            if (AddressEntryCompleted != null)
            {
                AddressEntryCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Typing a full octet moves focus one box to the right. The rightmost box raises
        /// AddressEntryCompleted instead of moving focus.
        /// </summary>
        private void bibIpPart03_ThreeDigitsEntered(object sender, EventArgs e)
        {
            if (m_EventsSuspended)
                return;

            this.bibIpPart02.Focus();
        }

        private void bibIpPart02_ThreeDigitsEntered(object sender, EventArgs e)
        {
            if (m_EventsSuspended)
                return;

            this.bibIpPart01.Focus();
        }

        private void bibIpPart01_ThreeDigitsEntered(object sender, EventArgs e)
        {
            this.bibIpPart00.Focus();
        }

        private void bibIpPart00_ThreeDigitsEntered(object sender, EventArgs e)
        {
            if (m_EventsSuspended)
                return;

            // Raised as soon as the rightmost box has three digits, without first parsing the four
            // boxes.
            this.OnAddressEntryCompleted();
        }

        private void UserInput_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Validates and parses the supplied string for valid IP address text.
        /// </summary>
        /// <param name="IPText">Text to be parsed as an IP value.</param>
        /// <returns>The truth value of the parser passing the text supplied as a valid address.</returns>
        bool ValidateParseText(string IPText)
        {
            // Returns true on success. Any exception, including the one that a null IPText causes
            // at Replace, is caught, stored in m_LastException and turned into false. A Parse
            // failure leaves m_Value unchanged.
            bool b = true;
            m_LastException = null;
            System.Net.IPAddress tempValue = new IPAddress(0);
            // Cleared at the start; only the empty branch below sets it back to true, so a failed
            // parse also leaves the control non-empty.
            m_IsEmpty = false;

            // The previous suspension state is restored in finally rather than reset to false, so
            // an outer suspension survives this call.
            bool wasSuspended = m_EventsSuspended;
            m_EventsSuspended = true;
            try
            {
                // Quotes are stripped, so the pair of double quotes that the copy handler writes
                // for an empty control pastes back as an empty string.
                IPText = IPText.Replace("\"", "");

                // Text made only of dots counts as empty; four blank boxes joined by dots give
                // three dots, which leave nothing once the dots are removed.
                if (m_AllowEmpty && string.IsNullOrEmpty(IPText.Replace(".", "")))
                {
                    SetTextEmpty();
                }
                else
                {

                    // IPAddress.Parse throws on bad text, and the catch below records it. The
                    // boxes are then rewritten from the parsed address, so they show its standard
                    // dotted form.
                    tempValue = IPAddress.Parse(IPText);

                    m_Value = tempValue;
                    SetTextFromIP(tempValue);
                }

            }
            catch (Exception exc)
            {
                b = false;
                m_LastException = exc;
            }
            finally
            {
                m_EventsSuspended = wasSuspended;
            }

            this.Invalidate();

            return b;
        }

        /// <summary>
        /// Gets notified by ByteBox control about Ctrl+C shortcut being recognized.
        /// </summary>
        private void bibIp_ShortcutCopy(object sender, EventArgs e)
        {
            if (m_EventsSuspended)
                return;

            // Rebuilds the address from the boxes first, so the clipboard gets what is on screen.
            // If that parse fails, the previous address is copied.
            ValidateParseText(bibIpPart03.Text + "." + bibIpPart02.Text + "." + bibIpPart01.Text + "." + bibIpPart00.Text);

            // An empty control copies two double-quote characters, which ValidateParseText turns
            // back into an empty control on paste.
            if (IsEmpty)
                Clipboard.SetText("\"\"");
            else
                Clipboard.SetText(this.Text);
        }

        /// <summary>
        /// Gets notified by ByteBox control about Ctrl+V shortcut being recognized.
        /// </summary>
        private void bibIp_ShortcutPaste(object sender, EventArgs e)
        {
            if (m_EventsSuspended)
                return;

            // Goes through the Text setter, so bad clipboard text is recorded in LastException and
            // AddressEntryCompleted is still raised.
            Text = Clipboard.GetText();
        }


        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {

            // Unless AllowEmpty is on and all four boxes are blank, blank boxes are filled with 0.
            // For example, 192, 168 and two blank boxes validate as 192.168.0.0.
            if ((this.m_AllowEmpty == false) || (string.IsNullOrEmpty(this.bibIpPart03.Text) == false) || (string.IsNullOrEmpty(this.bibIpPart02.Text) == false) || (string.IsNullOrEmpty(this.bibIpPart01.Text) == false) || (string.IsNullOrEmpty(this.bibIpPart00.Text) == false))
            {
                if (string.IsNullOrEmpty(this.bibIpPart03.Text)) this.bibIpPart03.Text = "0";
                if (string.IsNullOrEmpty(this.bibIpPart02.Text)) this.bibIpPart02.Text = "0";
                if (string.IsNullOrEmpty(this.bibIpPart01.Text)) this.bibIpPart01.Text = "0";
                if (string.IsNullOrEmpty(this.bibIpPart00.Text)) this.bibIpPart00.Text = "0";
            }

            // The result is not used and e.Cancel is never set, so validation never keeps focus
            // here. A parse failure shows only through LastException and Error.
            this.ValidateParseText(this.bibIpPart03.Text + "." + this.bibIpPart02.Text + "." + this.bibIpPart01.Text + "." + this.bibIpPart00.Text);
            base.OnValidating(e);
            // Raised after every validation, whether or not the parse succeeded.
            this.OnAddressEntryCompleted();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bibIpPart00 = new ByteBox();
            this.bibIpPart01 = new ByteBox();
            this.bibIpPart02 = new ByteBox();
            this.bibIpPart03 = new ByteBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(110, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 20);
            this.label3.TabIndex = 20;
            this.label3.Text = ".";
            this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(70, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 20);
            this.label2.TabIndex = 19;
            this.label2.Text = ".";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(30, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 20);
            this.label1.TabIndex = 18;
            this.label1.Text = ".";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // bibIpPart00
            // 
            this.bibIpPart00.Increment = 1;
            this.bibIpPart00.InterceptArrowKeys = false;
            this.bibIpPart00.Location = new System.Drawing.Point(120, 0);
            this.bibIpPart00.Maximum = 255;
            this.bibIpPart00.Minimum = 0;
            this.bibIpPart00.Name = "bibIpPart00";
            this.bibIpPart00.Size = new System.Drawing.Size(30, 20);
            this.bibIpPart00.TabIndex = 17;
            this.bibIpPart00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.bibIpPart00.Value = 0;
            this.bibIpPart00.ValueChanged += new System.EventHandler(this.UserInput_ValueChanged);
            this.bibIpPart00.ThreeDigitsEntered += new System.EventHandler(this.bibIpPart00_ThreeDigitsEntered);
            this.bibIpPart00.ShortcutCopy += new System.EventHandler(this.bibIp_ShortcutCopy);
            this.bibIpPart00.ShortcutPaste += new System.EventHandler(this.bibIp_ShortcutPaste);
            // 
            // bibIpPart01
            // 
            this.bibIpPart01.Increment = 1;
            this.bibIpPart01.InterceptArrowKeys = false;
            this.bibIpPart01.Location = new System.Drawing.Point(80, 0);
            this.bibIpPart01.Maximum = 255;
            this.bibIpPart01.Minimum = 0;
            this.bibIpPart01.Name = "bibIpPart01";
            this.bibIpPart01.Size = new System.Drawing.Size(30, 20);
            this.bibIpPart01.TabIndex = 16;
            this.bibIpPart01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.bibIpPart01.Value = 0;
            this.bibIpPart01.ValueChanged += new System.EventHandler(this.UserInput_ValueChanged);
            this.bibIpPart01.ThreeDigitsEntered += new System.EventHandler(this.bibIpPart01_ThreeDigitsEntered);
            this.bibIpPart01.ShortcutCopy += new System.EventHandler(this.bibIp_ShortcutCopy);
            this.bibIpPart01.ShortcutPaste += new System.EventHandler(this.bibIp_ShortcutPaste);
            // 
            // bibIpPart02
            // 
            this.bibIpPart02.Increment = 1;
            this.bibIpPart02.InterceptArrowKeys = false;
            this.bibIpPart02.Location = new System.Drawing.Point(40, 0);
            this.bibIpPart02.Maximum = 255;
            this.bibIpPart02.Minimum = 0;
            this.bibIpPart02.Name = "bibIpPart02";
            this.bibIpPart02.Size = new System.Drawing.Size(30, 20);
            this.bibIpPart02.TabIndex = 15;
            this.bibIpPart02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.bibIpPart02.Value = 0;
            this.bibIpPart02.ValueChanged += new System.EventHandler(this.UserInput_ValueChanged);
            this.bibIpPart02.ThreeDigitsEntered += new System.EventHandler(this.bibIpPart02_ThreeDigitsEntered);
            this.bibIpPart02.ShortcutCopy += new System.EventHandler(this.bibIp_ShortcutCopy);
            this.bibIpPart02.ShortcutPaste += new System.EventHandler(this.bibIp_ShortcutPaste);
            // 
            // bibIpPart03
            // 
            this.bibIpPart03.Increment = 1;
            this.bibIpPart03.InterceptArrowKeys = false;
            this.bibIpPart03.Location = new System.Drawing.Point(0, 0);
            this.bibIpPart03.Maximum = 255;
            this.bibIpPart03.Minimum = 0;
            this.bibIpPart03.Name = "bibIpPart03";
            this.bibIpPart03.Size = new System.Drawing.Size(30, 20);
            this.bibIpPart03.TabIndex = 14;
            this.bibIpPart03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.bibIpPart03.Value = 0;
            this.bibIpPart03.ValueChanged += new System.EventHandler(this.UserInput_ValueChanged);
            this.bibIpPart03.ThreeDigitsEntered += new System.EventHandler(this.bibIpPart03_ThreeDigitsEntered);
            this.bibIpPart03.ShortcutCopy += new System.EventHandler(this.bibIp_ShortcutCopy);
            this.bibIpPart03.ShortcutPaste += new System.EventHandler(this.bibIp_ShortcutPaste);
            // 
            // IPBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bibIpPart00);
            this.Controls.Add(this.bibIpPart01);
            this.Controls.Add(this.bibIpPart02);
            this.Controls.Add(this.bibIpPart03);
            this.MaximumSize = new System.Drawing.Size(150, 20);
            this.MinimumSize = new System.Drawing.Size(150, 20);
            this.Name = "IPBox";
            this.Size = new System.Drawing.Size(150, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
