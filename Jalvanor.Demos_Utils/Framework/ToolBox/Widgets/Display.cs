/*
 * Shows up to four caption and value rows in a fixed 250 by 85 pixel panel. Each row pairs a gray
 * caption label at x=4 with a white value label at x=117, which is anchored left and right so it
 * widens when the control is resized. Rows sit 20 pixels apart at y=4, 24, 44 and 64. The public
 * properties forward to those labels, setting text, visibility or colors, and then invalidate the
 * control. Colors come in two groups: BackColor and ForeColor reach the captions, while
 * BackColorValues and ForeColorValues reach the value fields.
 */
#region Using directives
using System.Drawing;

using System.Windows.Forms;
using System.ComponentModel;
#endregion

    namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
    {
        /// <summary>
        /// Description of Display.
        /// </summary>
        public partial class Display : System.Windows.Forms.UserControl
        {

            #region Overrides

            /// <summary>
            /// Overridden so the four caption labels follow the control's background; the value
            /// labels keep their own color, which is set through BackColorValues.
            /// </summary>
            public override Color BackColor
            {
                get
                {
                    return base.BackColor;
                }
                set
                {
                    // InitializeComponent assigns BackColor only after it has created the labels,
                    // which is why the label fields are not null when this setter first runs; an
                    // assignment made before the labels exist would throw a
                    // NullReferenceException.
                    base.BackColor = value;
                    this.lblDValue01.BackColor = value;
                    this.lblDValue02.BackColor = value;
                    this.lblDValue03.BackColor = value;
                    this.lblDValue04.BackColor = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Works the same way as BackColor: only the four captions take the text color, not the
            /// value labels.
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
                    this.lblDValue01.ForeColor = value;
                    this.lblDValue02.ForeColor = value;
                    this.lblDValue03.ForeColor = value;
                    this.lblDValue04.ForeColor = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Background of the four value fields. The getter reads row 01 only, which matches the
            /// other rows as long as the value labels are colored through this setter.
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
            /// Text color of the four value fields; like BackColorValues, the getter reports row 01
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
            #region Propertys

            /// <summary>
            /// Backing flag kept beside the labels. The getter returns this field rather than a
            /// label's Visible, because a child's Visible reads false whenever its parent is not
            /// shown, while this field keeps the requested state.
            /// </summary>
            private bool m_Value01Visible = true;
            /// <summary>
            /// Hides or shows the caption and value of row 01 together. Rows keep their fixed
            /// positions, so hiding row 01 leaves a 20 pixel blank band at the top instead of
            /// moving the other rows up.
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
                    this.lblDValue01.Visible = value;
                    this.lblValue01.Visible = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Caption of row 01, stored only in lblDValue01's Text; the designer starts it as
            /// "Value01:".
            /// </summary>
            public string Value01Designator
            {
                get
                {
                    return this.lblDValue01.Text;
                }
                set
                {
                    this.lblDValue01.Text = value;
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Value shown in row 01, stored only in lblValue01's Text, so the getter returns
            /// whatever was last written there, including the empty string left by Clear or
            /// ClearAll.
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
            /// Rows 02 to 04 repeat the row 01 members one for one, each bound to its own pair of
            /// labels at y=24, 44 and 64.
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
                    this.lblDValue02.Visible = value;
                    this.lblValue02.Visible = value;
                    this.Invalidate();
                }
            }

            public string Value02Designator
            {
                get
                {
                    return this.lblDValue02.Text;
                }
                set
                {
                    this.lblDValue02.Text = value;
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
                    this.lblDValue03.Visible = value;
                    this.lblValue03.Visible = value;
                    this.Invalidate();
                }
            }

            public string Value03Designator
            {
                get
                {
                    return this.lblDValue03.Text;
                }
                set
                {
                    this.lblDValue03.Text = value;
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
                    this.lblDValue04.Visible = value;
                    this.lblValue04.Visible = value;
                    this.Invalidate();
                }
            }

            public string Value04Designator
            {
                get
                {
                    return this.lblDValue04.Text;
                }
                set
                {
                    this.lblDValue04.Text = value;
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
            /// Empties the four value fields but keeps captions, colors and visibility flags, so
            /// the same layout can be filled again; it writes the label Text directly instead of
            /// going through the ValueNNText properties.
            /// </summary>
            public void Clear ()
            {
                this.lblValue01.Text = string.Empty;
                this.lblValue02.Text = string.Empty;
                this.lblValue03.Text = string.Empty;
                this.lblValue04.Text = string.Empty;
            }

            /// <summary>
            /// Empties the captions as well as the values. Nothing puts the designer captions
            /// "Value01:" to "Value04:" back afterwards, so they must be set again through the
            /// ValueNNDesignator properties.
            /// </summary>
            public void ClearAll ()
            {
                this.lblDValue01.Text = string.Empty;
                this.lblDValue02.Text = string.Empty;
                this.lblDValue03.Text = string.Empty;
                this.lblDValue04.Text = string.Empty;

                this.lblValue01.Text = string.Empty;
                this.lblValue02.Text = string.Empty;
                this.lblValue03.Text = string.Empty;
                this.lblValue04.Text = string.Empty;
            }
            #endregion
            #region Contructors

            /// <summary>
            /// InitializeComponent must run first, because every property and method here
            /// dereferences the label fields that it creates.
            /// </summary>
            public Display()
            {
                InitializeComponent();
            }
            #endregion Contructors
        }
    }
