/*
 * Paints a horizontal ruler with evenly spaced tick marks and numeric labels from 0 up to, but not
 * including, Maximum, splitting the range into Division steps. Colours are held in cached GDI+
 * objects. The BackColor and ForeColor setters recolour a fill brush, a text brush and a line pen
 * in place. The gradient brush is disposed by ClearBGBrush whenever its mode, colours or the
 * control size change, and is rebuilt on the next background paint. OnPaintBackground always lays
 * down the solid colour first and draws the gradient over it only in LinearGradient mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    public class Scale : System.Windows.Forms.Control
    {
        /// <summary>
        /// Never assigned in this class, so it stays 0; Maximum has to stay above it.
        /// </summary>
        private double m_Minimum;
        private double m_Maximum = 100f;
        private double m_Division = 10f;
        private BGDrawingMode m_BGDrawingMode = BGDrawingMode.Solid;
        /// <summary>
        /// Cached gradient brush sized to ClientRectangle. It is null until the first gradient
        /// paint and again after each ClearBGBrush.
        /// </summary>
        private System.Drawing.Brush m_BaseBackground;
        private LinearGradientMode m_GradientMode = LinearGradientMode.ForwardDiagonal;
        private Color m_GradientColor1 = Color.Gainsboro;
        private Color m_GradientColor2 = Color.Black;
        private StringFormat m_LeftTextFormat = new StringFormat();
        private StringFormat m_RightTextFormat = new StringFormat();
        private RectangleF m_TextRect;
        /// <summary>
        /// These brushes and the pen are created once in the constructor and recoloured by the
        /// colour setters rather than replaced.
        /// </summary>
        private SolidBrush m_BGBrush;
        private SolidBrush m_FGBrush;
        private Pen m_LinePen;

        private bool m_MinMaxVisible = true;

        /// <summary>
        /// Layout values for one paint, recomputed at the start of every OnPaint.
        /// </summary>
        private int m_ScaleHeight;
        private float m_ScaleTextYPos;
        private int m_XPos;
        private double m_DivStep;

        /// <summary>
        /// Initializes a new instance of the <see cref="Scale"/> class.
        /// </summary>
        public Scale()
        {
            // The overridden colour setters write into these objects, so they must exist before
            // those setters are used.
            m_BGBrush = new SolidBrush(this.BackColor);
            m_FGBrush = new SolidBrush(this.ForeColor);
            m_LinePen = new Pen(this.ForeColor);
            m_LeftTextFormat.LineAlignment = StringAlignment.Far;
            m_LeftTextFormat.Alignment = StringAlignment.Near;
            m_RightTextFormat.LineAlignment = StringAlignment.Far;
            m_RightTextFormat.Alignment = StringAlignment.Far;
        }

        /// <summary>
        /// Gets or sets the scale division.
        /// </summary>
        /// <value>The scale division.</value>
        [DefaultValue(10)]
        [System.ComponentModel.Description("Gets or sets the scale division.")]
        public double Division
        {
            get
            {
                return m_Division;
            }
            set
            {
                // Zero or negative divisions throw, which also keeps OnPaint from dividing Maximum
                // by zero.
                if (value > 0)
                {
                    m_Division = value;
                    Invalidate();
                }
                else
                    throw new ArgumentOutOfRangeException("Division", value, "The assigned value is not a positive number.");
            }
        }

        /// <summary>
        /// Gets the minimum allowed value for the Scale.
        /// </summary>
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [DefaultValue(0)]
        [System.ComponentModel.Description("Gets the minimum allowed value for the Scale.")]
        public double Minimum
        {
            get { return m_Minimum; }
        }

        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [DefaultValue(100)]
        public double Maximum
        {
            get
            {
                return m_Maximum;
            }
            set
            {
                // Values at or below Minimum (0) are ignored without an exception.
                if (value > Minimum)
                {
                    m_Maximum = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the minimum and maximum values 
        /// become displayed in the Scale.
        /// </summary>
        /// <value>
        /// <c>true</c> if minimum and maximum values are to be displayed, otherwise <c>false</c>.
        /// </value>
        [Localizable(true)]
        [DefaultValue(true)]
        [System.ComponentModel.Description("Gets or sets a value indicating whether the minimum and maximum values become displayed in the Scale.")]
        public bool MinMaxVisible
        {
            get
            {
                return m_MinMaxVisible;
            }
            set
            {
                m_MinMaxVisible = value;
            }
        }

        /// <summary>
        /// Determines the background drawing mode of the scale; a gradient is drawn when set 
        /// to <see cref="BGDrawingMode.LinearGradient"/>.
        /// </summary>
        [Localizable(true)]
        [DefaultValue(typeof(BGDrawingMode), "Solid")]
        public BGDrawingMode BackgroundDrawingMode
        {
            get
            {
                return m_BGDrawingMode;
            }
            set
            {
                m_BGDrawingMode = value;
                // The cached gradient brush depends on the drawing mode, so it is dropped and
                // rebuilt on the next paint.
                this.ClearBGBrush();
                Invalidate();
            }
        }

        public LinearGradientMode GradientMode
        {
            get
            {
                return m_GradientMode;
            }
            set
            {
                m_GradientMode = value;
                this.ClearBGBrush();
                Invalidate();
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The cached brush is recoloured in place, so the next background paint uses the
                // new colour.
                m_BGBrush.Color = value;
                base.BackColor = value;
                return;
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // The text and the tick lines both follow ForeColor through the shared brush and
                // pen.
                base.ForeColor = value;
                m_FGBrush.Color = value;
                m_LinePen.Color = value;
            }
        }

        /// <summary>
        /// Changing either gradient colour drops the cached brush. The colours are painted only
        /// when BackgroundDrawingMode is LinearGradient.
        /// </summary>
        [Localizable(true)]
        [DefaultValue(typeof(Color), "DimGray")]
        public Color GradientColor1
        {
            get
            {
                return m_GradientColor1;
            }
            set
            {
                m_GradientColor1 = value;
                this.ClearBGBrush();
                Invalidate();
            }
        }

        [Localizable(true)]
        [DefaultValue(typeof(Color), "Black")]
        public Color GradientColor2
        {
            get
            {
                return m_GradientColor2;
            }
            set
            {
                m_GradientColor2 = value;
                this.ClearBGBrush();
                Invalidate();
            }
        }

        private void ClearBGBrush()
        {
            if (m_BaseBackground != null)
            {
                // The brush is disposed before the reference is dropped, so its GDI+ resources are
                // released at once rather than at finalization.
                m_BaseBackground.Dispose();
                m_BaseBackground = null;
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // The gradient brush was built for the old ClientRectangle, so it has to be rebuilt at
            // the new size.
            this.ClearBGBrush();
            this.Invalidate();
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // There is nothing to fill for a zero-size control; returning here also avoids
            // building a LinearGradientBrush over an empty rectangle, which it rejects.
            if (ClientRectangle.IsEmpty)
                return;

            // The solid fill is painted in every mode; in gradient mode it lies underneath the
            // gradient.
            e.Graphics.FillRectangle(m_BGBrush, this.ClientRectangle);

            if (m_BGDrawingMode == BGDrawingMode.LinearGradient)
            {
                // Built from the current ClientRectangle and reused until ClearBGBrush drops it.
                if (this.m_BaseBackground == null)
                {
                    m_BaseBackground = new LinearGradientBrush(ClientRectangle, m_GradientColor1, m_GradientColor2, m_GradientMode);
                }

                e.Graphics.FillRectangle(m_BaseBackground, ClientRectangle);

            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (ClientRectangle.IsEmpty)
            {
                base.OnPaint(e);
                return;
            }

            try
            {
                m_TextRect = this.ClientRectangle;
                // These use integer division: a 24-pixel-high scale gets 8-pixel ticks, and its
                // labels start 6 pixels down.
                m_ScaleHeight = this.Height / 3;
                m_ScaleTextYPos = this.Height / 4;
                if (this.Division > 0 && this.Maximum > 0)
                {
                    // This is the width of one step in value units. Maximum 100 with Division 5
                    // gives 20, so ticks are drawn at 0, 20, 40, 60 and 80. Maximum itself gets no
                    // tick because the loop stops below it.
                    this.m_DivStep = this.Maximum / this.Division;
                    
                    for( double i = 0; i < this.Maximum; i += m_DivStep )
                    {   
                        // Maps the value to a pixel column: at a width of 200, i = 20 of 100 lands
                        // at x = 40.
                        m_XPos = System.Convert.ToInt32(System.Math.Round(System.Convert.ToDouble(this.Width) * i / this.Maximum, 0));
                        e.Graphics.DrawLine(m_LinePen, m_XPos, 0, m_XPos, m_ScaleHeight);
                        // Labels use one decimal in the invariant culture, such as 20.0, with the
                        // label's top-left corner at the tick's x position.
                        e.Graphics.DrawString(
                            i.ToString("F1", System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                            this.Font,
                            this.m_FGBrush,
                            m_XPos,
                            m_ScaleTextYPos
                        );

                    }
                }
            }
            catch (Exception)
            {
            }

            // Any exception while drawing is swallowed above, so the base paint and the Paint
            // event still run.
            base.OnPaint(e);
        }

        /// <summary>
        /// Specifies the type of the background drawing mode of the scale.
        /// </summary>
        public enum BGDrawingMode
        {
            /// <summary>
            /// Indicates solid (continuous) background color.
            /// </summary>
            Solid = 0x01,

            /// <summary>
            /// Indicates a gradient-colored background.
            /// </summary>
            LinearGradient = 0x02
        }
    }
}
