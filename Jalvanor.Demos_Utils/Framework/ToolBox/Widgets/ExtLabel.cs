/*
 * A Label whose OnPaint does all of the drawing itself: a gradient fill, then the border lines
 * selected by flags, then the text. The graphics are rotated so that the text reads horizontally,
 * upside down, or along either side. Every property setter stores its value and invalidates the
 * control, so each change takes effect on the next paint. The text placement follows the Label's
 * own TextAlign, applied inside the rotated text rectangle.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    /// <summary>
    /// A label with a gradient background and the chosen border lines, whose text is drawn
    /// horizontally or rotated as TextDrawMode says (e.g. as a y-axis caption).
    /// </summary>
    public class ExtLabel : Label
    {
        #region Private Variables
        /// <summary>
        /// Tested bit by bit in OnPaint, so any combination of Left, Right, Top and Bottom can be
        /// drawn.
        /// </summary>
        private BorderLines m_Border = BorderLines.None;
        private Color m_BorderColor = Color.Black;
        private Color m_GradientColor1 = Color.Gainsboro;
        private Color m_GradientColor2 = Color.Black;
        private LinearGradientMode m_GradientMode = LinearGradientMode.ForwardDiagonal;
        private TextRenderingHint m_RenderMode = TextRenderingHint.SystemDefault;
        private TextDrawingMode m_DrawMode = TextDrawingMode.Horizontal;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the drawn border lines.
        /// </summary>
        [Category("Border")]
        [DefaultValue(typeof(BorderLines), "None")]
        [Description("Specifies the drawn ExtLabel control border lines.")]
        public BorderLines Border
        {
            get { return m_Border; }
            // Invalidate forces a repaint, so the new value shows without the caller doing
            // anything else.
            set { m_Border = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the color of the border lines.
        /// </summary>
        [Category("Border")]
        [DefaultValue(typeof(Color), "Black")]
        [Description("Gets or sets the color of the border lines.")]
        public Color BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the start color of the background gradient.
        /// </summary>
        [DefaultValue(typeof(Color), "Gainsboro")]
        [Description("Gets or sets the start color of the controls background gradient.")]
        public Color GradientColor1
        {
            get { return m_GradientColor1; }
            set { m_GradientColor1 = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the end color of the background gradient.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [Description("Gets or sets the end color of the controls background gradient.")]
        public Color GradientColor2
        {
            get { return m_GradientColor2; }
            set { m_GradientColor2 = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the direction of the background gradient.
        /// </summary>
        [DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        [Description("Gets or sets the direction of the background gradient.")]
        public LinearGradientMode LinGradientMode
        {
            get { return m_GradientMode; }
            set { m_GradientMode = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the text rendering mode.
        /// </summary>
        [Category("Properties")]
        [Description("Gets or sets the graphics rendering mode.")]
        public TextRenderingHint RenderingMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the way the text is drawn (horizontal, vertical, flipped).
        /// </summary>
        [Category("Properties")]
        [Description("Gets or sets the way, the text becomes drawn.")]
        public TextDrawingMode TextDrawMode
        {
            get { return m_DrawMode; }
            set { m_DrawMode = value; Invalidate(); }
        }
        #endregion

        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RectangleF rect = ClientRectangle;
            // A zero-size client area skips painting entirely, because a LinearGradientBrush
            // cannot be built on an empty rectangle.
            if ((rect.Width <= 0) || (rect.Height <= 0))
            {
                return;
            }

            //Draw background.
            using (Brush brush = new LinearGradientBrush(rect, m_GradientColor1, m_GradientColor2, m_GradientMode))
            {
                g.FillRectangle(brush, rect);
            }

            //Draw borders.
            using (Pen pen = new Pen(m_BorderColor))
            {
                // Lines sit on the last pixel row and column inside the client area; Right and
                // Bottom themselves lie one pixel outside it.
                float right = rect.Right - 1;
                float bottom = rect.Bottom - 1;
                if ((m_Border & BorderLines.Left) != 0)
                {
                    g.DrawLine(pen, 0, 0, 0, bottom);
                }
                if ((m_Border & BorderLines.Right) != 0)
                {
                    g.DrawLine(pen, right, 0, right, bottom);
                }
                if ((m_Border & BorderLines.Top) != 0)
                {
                    g.DrawLine(pen, 0, 0, right, 0);
                }
                if ((m_Border & BorderLines.Bottom) != 0)
                {
                    g.DrawLine(pen, 0, bottom, right, bottom);
                }
            }

            //Set graphics transformation.
            RectangleF textRect = rect;
            switch (m_DrawMode)
            {
                case TextDrawingMode.HorizontalFlipped:
                    // Rotating 180° about the origin moves the drawing off-screen, so the origin
                    // is first moved to the bottom-right corner, turning the text upside down in
                    // place.
                    g.TranslateTransform(rect.Width, rect.Height);
                    g.RotateTransform(180);
                    break;
                case TextDrawingMode.Vertical:
                    // After translating to the top-right corner and rotating 90°, text runs
                    // downward. The text rectangle swaps width and height, so a 20x100 control
                    // lays text out in 100x20.
                    g.TranslateTransform(rect.Width, 0);
                    g.RotateTransform(90);
                    textRect = new RectangleF(0, 0, rect.Height, rect.Width);
                    break;
                case TextDrawingMode.VerticalFlipped:
                    // Translating to the bottom-left corner and rotating 270° makes the text read
                    // upward; the text rectangle is again swapped to height by width.
                    g.TranslateTransform(0, rect.Height);
                    g.RotateTransform(270);
                    textRect = new RectangleF(0, 0, rect.Height, rect.Width);
                    break;
            }

            //Draw text aligned as TextAlign says.
            TextRenderingHint saveTextHint = g.TextRenderingHint;
            g.TextRenderingHint = m_RenderMode;
            // ContentAlignment values encode rows as hex digits: Top is 0x1/0x2/0x4, Middle is
            // 0x10/0x20/0x40, and Bottom is 0x100/0x200/0x400.
            int align = (int)TextAlign;
            using (StringFormat format = new StringFormat())
            using (Brush textBrush = new SolidBrush(ForeColor))
            {
                // The row comes from magnitude. Values below 0x10 are top, values below 0x100 are
                // middle, and the rest are bottom.
                format.LineAlignment = (align < 0x10) ? StringAlignment.Near : ((align < 0x100) ? StringAlignment.Center : StringAlignment.Far);
                // The column comes from masks. 0x111 marks left and 0x222 marks center. For
                // example, MiddleRight (0x40) matches neither mask, so it gives Far; its row is
                // Center.
                format.Alignment = ((align & 0x111) != 0) ? StringAlignment.Near : (((align & 0x222) != 0) ? StringAlignment.Center : StringAlignment.Far);
                g.DrawString(Text, Font, textBrush, textRect, format);
            }

            //Remove graphics transformation.
            g.ResetTransform();
            // The saved hint is restored so that later painting on the same Graphics is
            // unaffected.
            g.TextRenderingHint = saveTextHint;
        }
        #endregion
    }
}
