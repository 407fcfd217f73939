/*
 * A four-row readout in which each caption is a Button instead of a label, so a row can also act
 * as a clickable command beside its value field. The buttons are 20 pixels tall at y=2, 22, 42 and
 * 62, and the value labels are 16 tall at y=4, 24, 44 and 64, so each pair shares a centre line
 * (button 2 to 22 and label 4 to 20 both centre at 12). The ValueNNIsButton properties switch a
 * caption between a raised, enabled button and a flat, disabled one drawn in the control's
 * background. Only enabled buttons raise Click, and the private handlers forward each Click as the
 * public ValueNNClick event. Text, visibility and color properties forward to the child controls
 * in the same way as in Display.
 */
#region Using directives
using System;
using System.Drawing;

using System.Windows.Forms;
using System.ComponentModel;
#endregion

    namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
    {
        /// <summary>
        /// Description of DisplayButtons.
        ///  A control that has for values which a constructed
        /// in buttons and a little display field. Every of the 4 values
        /// and the textfield is to hide. Also can make the buttons to an
        /// flat design button.
        /// </summary>
        public partial class DisplayButtons : System.Windows.Forms.UserControl
        {

            #region Overrides

            /// <summary>
            /// Paints the control and all four caption buttons, including those in button mode.
            /// Setting BackColor after ValueNNIsButton = true therefore replaces the
            /// SystemColors.Control that the IsButton setter assigned, and the order of the two
            /// assignments decides the final button color.
            /// </summary>
            public override Color BackColor
            {
                get
                {
                    return base.BackColor;
                }
                set
                {
                    // InitializeComponent sets BackColor to Gainsboro only after the buttons
                    // exist, so the button fields are not null when this setter first runs.
                    base.BackColor = value;
                    this.btnDValue01.BackColor = value;
                    this.btnDValue02.BackColor = value;
                    this.btnDValue03.BackColor = value;
                    this.btnDValue04.BackColor = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Text color of the four caption buttons; the value labels are colored through
            /// ForeColorValues instead.
            /// </summary>
            public override Color ForeColor
            {
                get
                {
                    return base.ForeColor;
                }
                set
                {
                    base.ForeColor = value;
                    this.btnDValue01.ForeColor = value;
                    this.btnDValue02.ForeColor = value;
                    this.btnDValue03.ForeColor = value;
                    this.btnDValue04.ForeColor = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Background of the value labels. The getter reads row 01 only, which matches the
            /// others as long as the labels are colored through this setter.
            /// </summary>
            public System.Drawing.Color BackColorValues
            {
                get
                {
                    return this.lblValue01.BackColor;
                }
                set
                {
                    this.lblValue01.BackColor = value;
                    this.lblValue02.BackColor = value;
                    this.lblValue03.BackColor = value;
                    this.lblValue04.BackColor = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Text color of the value labels; like BackColorValues, the getter reports row 01
            /// alone.
            /// </summary>
            public System.Drawing.Color ForeColorValues
            {
                get
                {
                    return this.lblValue01.ForeColor;
                }
                set
                {
                    this.lblValue01.ForeColor = value;
                    this.lblValue02.ForeColor = value;
                    this.lblValue03.ForeColor = value;
                    this.lblValue04.ForeColor = value;
                    this.Invalidate();
                }
            }
                
            #endregion

            #region Events

            /// <summary>
            /// Each event is raised when its caption button is clicked. The sender is the button,
            /// not this control, because the handlers below pass their own sender through
            /// unchanged.
            /// </summary>
            public event System.EventHandler Value01Click;
            public event System.EventHandler Value02Click;
            public event System.EventHandler Value03Click;
            public event System.EventHandler Value04Click;

            #endregion

            #region Propertys

            /// <summary>
            /// The getter returns this field rather than the button's Visible, which reads false
            /// whenever the parent control is not shown.
            /// </summary>
            private bool m_Value01Visible = true;
            /// <summary>
            /// Hides the button and value of row 01 together. The rows do not move up, so hiding a
            /// row leaves a blank band in its place.
            /// </summary>
            public bool Value01Visible
            {
                get
                {
                    return m_Value01Visible;
                }
                set
                {
                    m_Value01Visible = value;
                    this.btnDValue01.Visible = value;
                    this.lblValue01.Visible = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// This flag alone changes nothing. The button's FlatStyle, Enabled and BackColor
            /// change only when the setter runs, so until then the button keeps its designer
            /// settings, where row 01 starts disabled and rows 02 to 04 start enabled.
            /// </summary>
            private bool m_Value01IsButton = true;
            public bool Value01IsButton
            {
                get
                {
                    return m_Value01IsButton;
                }
                set
                {
                    m_Value01IsButton = value;
                    // Button mode gives the standard raised look, makes the button clickable and
                    // sets the system control color, so it stands out from the Gainsboro panel.
                    if (value)
                    {
                        this.btnDValue01.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                        this.btnDValue01.Enabled = true;
                        this.btnDValue01.BackColor = System.Drawing.SystemColors.Control;
                    }
                    else
                    {
                        // Caption mode: Flat combined with the designer's
                        // FlatAppearance.BorderSize = 0 draws no border. Disabling the button
                        // stops Click, so Value01Click cannot fire, and a disabled button draws
                        // its text grayed.
                        this.btnDValue01.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                        this.btnDValue01.Enabled = false;
                        // BackColor here is this control's own property, so the flat caption
                        // blends into the panel; a later BackColor change updates it again through
                        // the override.
                        this.btnDValue01.BackColor = BackColor;
                    }
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Caption of row 01, held in the button's Text; the designer starts it as "Value01:".
            /// </summary>
            public string Value01Designator
            {
                get
                {
                    return this.btnDValue01.Text;
                }
                set
                {
                    this.btnDValue01.Text = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Value of row 01, held only in lblValue01.Text, so Clear and ClearAll change what
            /// this getter returns.
            /// </summary>
            public string Value01Text
            {
                get
                {
                    return this.lblValue01.Text;
                }
                set
                {
                    this.lblValue01.Text = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Rows 02 to 04 repeat the row 01 members one for one, each bound to its own button,
            /// label and event.
            /// </summary>
            private bool m_Value02Visible = true;
            public bool Value02Visible
            {
                get
                {
                    return m_Value02Visible;
                }
                set
                {
                    m_Value02Visible = value;
                    this.btnDValue02.Visible = value;
                    this.lblValue02.Visible = value;
                    this.Invalidate();
                }
            }
            /// <summary>
            /// Same switch as Value01IsButton for row 02. Here the designer leaves the button
            /// enabled, which agrees with the initial true flag.
            /// </summary>
            private bool m_Value02IsButton = true;
            public bool Value02IsButton
            {
                get
                {
                    return m_Value02IsButton;
                }
                set
                {
                    m_Value02IsButton = value;
                    if (value)
                    {
                        this.btnDValue02.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                        this.btnDValue02.Enabled = true;
                        this.btnDValue02.BackColor = System.Drawing.SystemColors.Control;
                    }
                    else
                    {
                        this.btnDValue02.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                        this.btnDValue02.Enabled = false;
                        this.btnDValue02.BackColor = BackColor;
                    }
                    this.Invalidate();
                }
            }

            public string Value02Designator
            {
                get
                {
                    return this.btnDValue02.Text;
                }
                set
                {
                    this.btnDValue02.Text = value;
                    this.Invalidate();
                }
            }

            public string Value02Text
            {
                get
                {
                    return this.lblValue02.Text;
                }
                set
                {
                    this.lblValue02.Text = value;
                    this.Invalidate();
                }
            }

            private bool m_Value03Visible = true;
            public bool Value03Visible
            {
                get
                {
                    return m_Value03Visible;
                }
                set
                {
                    m_Value03Visible = value;
                    this.btnDValue03.Visible = value;
                    this.lblValue03.Visible = value;
                    this.Invalidate();
                }
            }

            private bool m_Value03IsButton = true;
            public bool Value03IsButton
            {
                get
                {
                    return m_Value03IsButton;
                }
                set
                {
                    m_Value03IsButton = value;
                    if (value)
                    {
                        this.btnDValue03.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                        this.btnDValue03.Enabled = true;
                        this.btnDValue03.BackColor = System.Drawing.SystemColors.Control;
                    }
                    else
                    {
                        this.btnDValue03.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                        this.btnDValue03.Enabled = false;
                        this.btnDValue03.BackColor = BackColor;
                    }
                    this.Invalidate();
                }
            }

            public string Value03Designator
            {
                get
                {
                    return this.btnDValue03.Text;
                }
                set
                {
                    this.btnDValue03.Text = value;
                    this.Invalidate();
                }
            }

            public string Value03Text
            {
                get
                {
                    return this.lblValue03.Text;
                }
                set
                {
                    this.lblValue03.Text = value;
                    this.Invalidate();
                }
            }

            private bool m_Value04Visible = true;
            public bool Value04Visible
            {
                get
                {
                    return m_Value04Visible;
                }
                set
                {
                    m_Value04Visible = value;
                    this.btnDValue04.Visible = value;
                    this.lblValue04.Visible = value;
                    this.Invalidate();
                }
            }

            private bool m_Value04IsButton = true;
            public bool Value04IsButton
            {
                get
                {
                    return m_Value04IsButton;
                }
                set
                {
                    m_Value04IsButton = value;
                    if (value)
                    {
                        this.btnDValue04.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                        this.btnDValue04.Enabled = true;
                        this.btnDValue04.BackColor = System.Drawing.SystemColors.Control;
                    }
                    else
                    {
                        this.btnDValue04.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                        this.btnDValue04.Enabled = false;
                        this.btnDValue04.BackColor = BackColor;
                    }
                    this.Invalidate();
                }
            }

            public string Value04Designator
            {
                get
                {
                    return this.btnDValue04.Text;
                }
                set
                {
                    this.btnDValue04.Text = value;
                    this.Invalidate();
                }
            }

            public string Value04Text
            {
                get
                {
                    return this.lblValue04.Text;
                }
                set
                {
                    this.lblValue04.Text = value;
                    this.Invalidate();
                }
            }
            #endregion Propertys

            #region PUblic Method

            /// <summary>
            /// Empties the value labels only; captions, button modes, colors and visibility stay as
            /// they are.
            /// </summary>
            public void Clear()
            {
                this.lblValue01.Text = string.Empty;
                this.lblValue02.Text = string.Empty;
                this.lblValue03.Text = string.Empty;
                this.lblValue04.Text = string.Empty;
            }

            /// <summary>
            /// Also empties the caption buttons. A button still in button mode stays enabled and
            /// clickable, now with no text.
            /// </summary>
            public void ClearAll()
            {
                this.btnDValue01.Text = string.Empty;
                this.btnDValue02.Text = string.Empty;
                this.btnDValue03.Text = string.Empty;
                this.btnDValue04.Text = string.Empty;

                this.lblValue01.Text = string.Empty;
                this.lblValue02.Text = string.Empty;
                this.lblValue03.Text = string.Empty;
                this.lblValue04.Text = string.Empty;
            }
            #endregion

            #region Contructors

            /// <summary>
            /// InitializeComponent creates the child controls and attaches each button's Click to
            /// its handler below; the properties and events depend on both.
            /// </summary>
            public DisplayButtons()
            {
                InitializeComponent();
            }

            #endregion Contructors
			
            /// <summary>
            /// Forwards the click to the Value01Click subscribers; with no subscribers the click is
            /// ignored. The handler is reached only while the button is enabled.
            /// </summary>
            private void btnDValue01_Click(object sender, System.EventArgs e)
            {
                if (this.Value01Click != null)
                {
                    this.Value01Click.Invoke(sender, e);
                }
            }
			
            /// <summary>
            /// Same forwarding for row 02. Declared without an access modifier, the method is
            /// private by default, like the other handlers.
            /// </summary>
            void btnDValue02_Click(object sender, System.EventArgs e)
            {
                if (this.Value02Click != null)
                {
                    this.Value02Click.Invoke(sender, e);
                }
            }
			
            /// <summary>
            /// Same forwarding for row 03, reached only while btnDValue03 is enabled.
            /// </summary>
            private void btnDValue03_Click(object sender, System.EventArgs e)
            {
                if (this.Value03Click != null)
                {
                    this.Value03Click.Invoke(sender, e);
                }
            }
			
            /// <summary>
            /// Same forwarding for row 04, reached only while btnDValue04 is enabled.
            /// </summary>
            private void btnDValue04_Click(object sender, System.EventArgs e)
            {
                if (this.Value04Click != null)
                {
                    this.Value04Click.Invoke(sender, e);
                }
            }           
        }
    }
