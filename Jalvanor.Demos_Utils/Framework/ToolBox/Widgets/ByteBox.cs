/*
 * Restricts a TextBox to a byte value between Minimum and Maximum. Every text change passes
 * through OnTextChanged, which restores the last accepted text (m_OldText) when ValidateText
 * rejects the new text. Value holds the parsed number clamped to the range. ParseTextToValue moves
 * typed text into Value when focus is lost and before each arrow-key step. Up and Down step by
 * Increment. The period key, or three accepted characters, raise ThreeDigitsEntered. Ctrl+C,
 * Ctrl+V and the context menu go to the ShortcutCopy and ShortcutPaste handlers when any are
 * attached, and to the clipboard otherwise.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    //--------------------------------------------------------------------------
    //-- ByteBox ---------------------------------------------------------------
    //--------------------------------------------------------------------------
    public class ByteBox : System.Windows.Forms.TextBox
    {
        #region IntegerBox Restrictions and Properties
        /// <summary>
        /// Step used by UpButton and DownButton. The setter rejects 0 with
        /// ArgumentOutOfRangeException.
        /// </summary>
        private byte m_Increment = 1;
        [DefaultValue(1)]
        public byte Increment
        {
            get
            {
                return m_Increment;
            }
            set
            {
                if (value > 0)
                {
                    m_Increment = value;
                    return;
                }
                throw new ArgumentOutOfRangeException("Increment", value, "The assigned value is not a positive number.");
            }
        }

        private bool m_InterceptArrowKeys = true;
        /// <summary>
        /// Datermines whether the control intercepts the key events for the up and down arrows.
        /// </summary>
        [DefaultValue(true)]
        public bool InterceptArrowKeys
        {
            get
            {
                return m_InterceptArrowKeys;
            }
            set
            {
                m_InterceptArrowKeys = value;
            }
        }

        /// <summary>
        /// When false, ValidateText rejects empty text, and empty text parses to Value 0, clamped
        /// up to Minimum.
        /// </summary>
        private bool m_AllowEmpty = false;
        /// <summary>
        /// Determines whether the control allows an empty value.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowEmpty
        {
            get
            {
                return m_AllowEmpty;
            }
            set
            {
                m_AllowEmpty = value;
            }
        }

        [DefaultValue(false)]
        public bool IsEmpty
        {
            // True only when empty text is allowed and the text is empty. With AllowEmpty false
            // this always reads false.
            get { return ( m_AllowEmpty && String.IsNullOrEmpty(Text) ); }
            set 
            {
                // Assignments are ignored unless AllowEmpty is set. Only assigning true changes
                // state: it zeroes m_Value and clears the text, which OnTextChanged accepts
                // because empty text is allowed. Both cases of a real change repaint and raise
                // ValueChanged.
                if (m_AllowEmpty) 
                {
                    if (value != IsEmpty)
                    {
                        m_EventsSuspended = true;
                        if (value)
                        {
                            m_Value = 0;
                            base.Text = String.Empty;
                            m_OldText = base.Text;
                        }
                        m_EventsSuspended = false;
                        Invalidate();
                        OnValueChanged();
                    }
                }
            }
        }

        private byte m_Maximum = 255;
        [DefaultValue(255)]
        [RefreshProperties(RefreshProperties.All)]
        public byte Maximum
        {
            get
            {
                return m_Maximum;
            }
            set
            {
                // Lowering Maximum below Minimum pulls Minimum down with it, and the current Value
                // is clamped through its setter, which may raise ValueChanged. Example: Minimum 10
                // and Value 50, then Maximum = 5, gives Minimum 5 and Value 5.
                m_Maximum = value;
                if (m_Minimum > value)
                {
                    m_Minimum = value;
                }
                if (Value > value)
                {
                    Value = value;
                }
                Invalidate();
            }
        }
        

        private byte m_Minimum;
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.All)]
        public byte Minimum
        {
            get
            {
                return m_Minimum;
            }
            set
            {
                // Mirror of Maximum. Raising Minimum above Maximum pushes Maximum up, and Value is
                // lifted to at least the new Minimum.
                m_Minimum = value;
                if (m_Maximum < value)
                {
                    m_Maximum = value;
                }

                if (Value < value)
                {
                    Value = value;
                }
                Invalidate();
            }
        }
        #endregion //IntegerBox Restrictions and Properties

        #region Overload and bloat control removal
        /// <summary>
        /// Hidden from the designer. The setter silently drops text that ValidateText rejects, so
        /// "300" changes nothing. Accepted text goes through ParseTextToValue, so "42" becomes
        /// Value 42 within range, and base.Text is rewritten from that number.
        /// </summary>
        [Bindable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue("0")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (ValidateText(value))
                {
                    ParseTextToValue(value);
                }
            }
        }

        [DefaultValue(0)]
        [Bindable(true)]
        public byte Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // Out-of-range input is clamped, not rejected.
                if (value > Maximum)
                {
                    value = Maximum;
                }
                else if (value < Minimum)
                {
                    value = Minimum;
                }

                // base.Text is rewritten even when the number is unchanged, so typed text such as
                // "007" is normalised to "7". ValueChanged fires only when the number itself
                // differs.
                base.Text = value.ToString();

                if (value != m_Value)
                {
                    m_Value = value;
                    // Keeps the revert target in OnTextChanged equal to the committed value.
                    m_OldText = Text;
                    Invalidate();
                    OnValueChanged();
                }
            }
        }

        public event EventHandler ValueChanged;

        public event EventHandler ThreeDigitsEntered;

        public event EventHandler ShortcutCopy;

        public event EventHandler ShortcutPaste;

        /// <summary>
        /// Re-parses the text first, so typed but uncommitted digits become the starting point.
        /// Going below 0 (2 - 5) makes Convert.ToByte throw, and the exception is swallowed. A step
        /// that would pass Minimum is refused rather than clamped: Minimum 3, Value 4, Increment 2
        /// leaves the value at 4.
        /// </summary>
        public void DownButton()
        {
            // only change the value if the arrow keys are intercepted.
            if( InterceptArrowKeys )
            {
                try
                {
                    ParseTextToValue( Text );
                    byte NewValue = Convert.ToByte( m_Value - m_Increment );
                    if ( NewValue >= m_Minimum ) { Value = NewValue; }
                }
                catch ( Exception )
                { }
            }
        }

        /// <summary>
        /// Same as DownButton, upwards. 250 + 10 overflows and is swallowed. With Maximum 100,
        /// Value 95 and Increment 10, the result 105 is refused and the value stays 95.
        /// </summary>
        public void UpButton()
        {
            // only change the value if the arrow keys are intercepted.
            if( InterceptArrowKeys )
            {
                try
                {
                    ParseTextToValue( Text );
                    byte NewValue = Convert.ToByte( m_Value + m_Increment );
                    if ( NewValue <= m_Maximum ) { Value = NewValue; }
                }
                catch ( Exception )
                { }
            }
        }


        #region ContextMenue
        
        /// <summary>
        /// Context menu items, built in Initialize.
        /// </summary>
        private ContextMenuStrip cmsMenue;
        private ToolStripMenuItem tsmiUndo;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmiCopy;
        private ToolStripMenuItem tsmiPaste;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmiSelectAll;

        #endregion ContextMenue

        /// <summary>
        /// Returns the current value as a string.
        /// </summary>
        /// <returns>Current value.</returns>
        public override string ToString()
        {
            return Text;
        }

        // internals

        private volatile bool               m_EventsSuspended;

        public ByteBox()
        {
            Initialize();
        }

        [Description("Text")]
        public override bool Multiline
        {
            get
            {
                return base.Multiline;
            }
            set
            {
                // Always throws, so the control cannot be switched to multiline.
                throw new NotImplementedException("In the ByteBox Control, the Multiline.Set property is not implemented!");
            }
        }

        [Localizable(true)]
        [DefaultValue(3)]
        public override int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            set
            {
                // Limited to 1..3 characters because a byte has at most three digits.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("MaxLength", value, "The value assigned to the property is less than 1.");
                }
                if (value > 3)
                {
                    throw new ArgumentOutOfRangeException("MaxLength", value, "The value assigned to the property is greater than 3.");
                }
                base.MaxLength = value;
            }
        }

        private void Initialize()
        {
            this.cmsMenue = new System.Windows.Forms.ContextMenuStrip();
            this.tsmiUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMenue.SuspendLayout();
            this.SuspendLayout();
            
            // cmsMenue
            
            this.cmsMenue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiUndo,
            this.toolStripSeparator1,
            this.tsmiCopy,
            this.tsmiPaste});
            this.cmsMenue.Name = "cmsMenue";
            this.cmsMenue.Size = new System.Drawing.Size(153, 148);
            
            // tsmiUndo
            
            this.tsmiUndo.Name = "tsmiUndo";
            this.tsmiUndo.Size = new System.Drawing.Size(152, 22);
            this.tsmiUndo.Text = "Undo";
            this.tsmiUndo.Click += new System.EventHandler(this.tsmiUndo_Click);
          
            // toolStripSeparator1
          
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            
            // tsmiCopy
          
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.Size = new System.Drawing.Size(152, 22);
            this.tsmiCopy.Text = "Copy";
            this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopy_Click);
           
            // tsmiPaste
            
            this.tsmiPaste.Name = "tsmiPaste";
            this.tsmiPaste.Size = new System.Drawing.Size(152, 22);
            this.tsmiPaste.Text = "Paste";
            this.tsmiPaste.Click += new System.EventHandler(this.tsmiPaste_Click);

            // ByteBox
            
            this.ContextMenuStrip = cmsMenue;
            // Goes through the overridden Text setter and ParseTextToValue. "0" matches the
            // initial m_Value, so no ValueChanged fires during construction.
            this.Text = "0";          
            this.Width = 30;
            this.MaxLength = 3;
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmsMenue.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private void tsmiUndo_Click( object sender, EventArgs e )
        {
            // This is TextBox's own undo. The restored text still passes validation in
            // OnTextChanged.
            Undo();
        }

        private void tsmiCopy_Click( object sender, EventArgs e )
        {
            // An attached ShortcutCopy handler replaces the clipboard copy entirely.
            if (ShortcutCopy != null)
            {
                ShortcutCopy(this, new EventArgs());
                return;
            }

            // Empty text puts nothing on the clipboard.
            if ( !String.IsNullOrEmpty( Text ) ) { Clipboard.SetText( Text ); }
        }

        private void tsmiPaste_Click( object sender, EventArgs e )
        {
            // The fallback paste goes through the Text setter, so clipboard text that is not a
            // byte within Maximum is dropped.
            if ( ShortcutPaste != null ) ShortcutPaste(this, new EventArgs());
            else { Text = Clipboard.GetText(); }
        }

        protected override void OnClick( EventArgs e )
        {
            // Selecting everything on click means typing replaces the whole number.
            SelectAll();
            base.OnClick( e );
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            if( e.KeyCode == Keys.Down )
            {
                DownButton();
                e.Handled = true;
            }
            else if( e.KeyCode == Keys.Up )
            {
                UpButton();
                e.Handled = true;
            }
            else if ( e.KeyCode == Keys.OemPeriod )
            {
                // The period key raises ThreeDigitsEntered and is marked handled.
                OnThreeDigitsEntered();
                e.Handled = true;
            }
            else if ( e.Control && e.KeyCode == Keys.C && ShortcutCopy != null )
            {
                OnShortcutCopy( new EventArgs() );
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if ( e.Control && e.KeyCode == Keys.V && ShortcutPaste != null )
            {
                OnShortcutPaste( new EventArgs() );
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if ( e.Control && e.KeyCode == Keys.X )
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else { e.Handled = false; }
            // Base KeyDown still runs for every key, with e.Handled set as chosen above.
            base.OnKeyDown( e );
        }

        /// <summary>
        /// Mirrors OnKeyDown. For the intercepted Ctrl combinations base.OnKeyUp is skipped, so
        /// KeyUp subscribers never see them.
        /// </summary>
        protected override void OnKeyUp( KeyEventArgs e )
        {
            if ( e.Control && e.KeyCode == Keys.C && ShortcutCopy != null )
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if ( e.Control && e.KeyCode == Keys.V && ShortcutPaste != null )
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if ( e.Control && e.KeyCode == Keys.X )
            {
                e.Handled = true;
            }
            else { base.OnKeyUp( e ); }
        }

        /// <summary>
        /// The parameter shadows the Text property, and the local shadows Value, hence this.Value.
        /// Empty text sets IsEmpty when allowed, and Value 0 otherwise. Unparsable text also
        /// becomes 0. Both go through clamping, so with Minimum 5 the result is 5.
        /// </summary>
        private void ParseTextToValue( string Text )
        {
            byte Value = 0;
            if ( String.IsNullOrEmpty( Text ) ) 
            {
                if ( m_AllowEmpty ) { IsEmpty = true; }
                else { this.Value = Value; }
            }
            else
            {
                if (!byte.TryParse(Text, out Value)) { Value = 0; }
                this.Value = Value;
            }
        }

        protected override void OnLostFocus( EventArgs e )
        {
            // Commits whatever was typed when focus leaves, normalising and clamping it.
            ParseTextToValue( Text );
            base.OnLostFocus( e );
        }

        protected virtual void OnValueChanged()
        {
            if ( ValueChanged != null )
            {
                ValueChanged( this, new EventArgs() );
            }
        }

        protected virtual void OnThreeDigitsEntered()
        {
            if ( ThreeDigitsEntered != null )
            {
                ThreeDigitsEntered( this, new EventArgs() );
            }
        }
        
        protected virtual void OnShortcutCopy( EventArgs e )
        {
            if ( ShortcutCopy != null )
            {
                ShortcutCopy( this, e );
            }
        }

        protected virtual void OnShortcutPaste( EventArgs e )
        {
            if ( ShortcutPaste != null )
            {
                ShortcutPaste( this, e );
            }
        } 

        // IntegerBox Restrictions

        private byte    m_Value = 0;
        private string  m_OldText = "0";

        /// <summary>
        /// Empty text passes only when AllowEmpty is set. Other text must parse as a byte and not
        /// exceed Maximum. Minimum is not checked here, so "1" is accepted while typing and lifted
        /// to Minimum on commit.
        /// </summary>
        private bool ValidateText( string Text )
        {
            bool ret = false;
            if ( String.IsNullOrEmpty( Text ) )
            {
                if( m_AllowEmpty ) ret = true;
            }
            else
            {
                byte newValue = 0;
                if ( byte.TryParse( Text, out newValue ) )
                {
                    if ( newValue <= m_Maximum ) ret = true;
                }
            }
            return ret;
        }

        protected override void OnTextChanged( EventArgs e )
        {
            // Rejected text restores m_OldText and selects it all. The TextChanged event is raised
            // only for accepted text.
            if( ValidateText( base.Text ) ) 
            {
                // Three accepted characters raise ThreeDigitsEntered, and anything longer is cut
                // to three first.
                if ( base.Text.Length >= 3 ) 
                { 
                    base.Text = base.Text.Substring( 0, 3 ); 
                    OnThreeDigitsEntered();
                }
                m_OldText = base.Text;
                base.OnTextChanged( e );
            }
            else
            {
                base.Text = m_OldText;
                SelectAll();
            }
        }
        #endregion
    }
};
