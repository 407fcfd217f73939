/*
 * Draws a text-box look inside a menu item's content area using TextBoxRenderer, with the item's
 * Text shown inside. The field and text rectangles are recomputed on every paint. Mouse move
 * records the cursor, and a mouse down inside the field switches the drawn state to Assist. Click
 * and mouse up are overridden with empty bodies, so base handling for those does not run.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Drawing.Design;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    //--------------------------------------------------------------------------
    //-- NToolStripTextBox -----------------------------------------------------
    //--------------------------------------------------------------------------
    public class NToolStripTextBox : ToolStripMenuItem
    {
        #region Private Fields
        private TextFormatFlags m_TextFlags;
        private Rectangle m_TextBorder;
        private Rectangle m_TextRectangle;
        private StringBuilder m_TextMeasurements = new StringBuilder();
        private Point m_MouseCursor = Point.Empty;
        private TextBoxState m_CurrentState = TextBoxState.Normal;
        #endregion

        #region Public Methods
        public NToolStripTextBox()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Leaves 25 px on each side and insets the text 2 px inside the border. Example: content
        /// 200x22 at X 2 gives a border at X 27, width 150, and text at X 29, width 146, Y 2,
        /// height 18.
        /// </summary>
        private void CalcBounds()
        {
            const int cBorderSize = 2;
            const int cGap_Left = 25;
            const int cGap_Right = 25;

            int Width = ContentRectangle.Width - cGap_Left - cGap_Right;
            int Height = ContentRectangle.Height;

            m_TextBorder.X = ContentRectangle.X + cGap_Left;
            m_TextBorder.Width = Width;
            // Y is measured from the item's top, not from ContentRectangle.Y.
            m_TextBorder.Y = 0;
            m_TextBorder.Height = Height;

            m_TextRectangle.X = m_TextBorder.X + cBorderSize;
            m_TextRectangle.Width = Width - 2 * cBorderSize;
            m_TextRectangle.Y = cBorderSize;
            m_TextRectangle.Height = Height - 2 * cBorderSize;
        }
        #endregion

        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            CalcBounds();
            if (TextBoxRenderer.IsSupported)
            {
                TextBoxRenderer.DrawTextBox(e.Graphics, m_TextBorder, Text, Font, m_TextRectangle, m_TextFlags, m_CurrentState);
            }
            else
            {
                // Without visual-style support only a white box is drawn, with no text.
                e.Graphics.FillRectangle(Brushes.White, m_TextBorder);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
           
            m_MouseCursor = e.Location;
            this.Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Tests the position last recorded by OnMouseMove, not e.Location. Nothing shown
            // resets the state to Normal afterwards.
            if (m_TextBorder.Contains(m_MouseCursor))
            {
                m_CurrentState = TextBoxState.Assist;
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
        }

        #endregion
    }
};
