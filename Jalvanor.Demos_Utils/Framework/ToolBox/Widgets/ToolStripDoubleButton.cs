/*
 * Splits a menu item into two push buttons drawn side by side with ButtonRenderer, showing Text on
 * the left and Text2 on the right. The layout is recomputed on every paint. Mouse move marks each
 * button Hot or Normal and records the cursor. Mouse down marks the button under the pointer
 * Pressed, and it is then drawn on a smaller inset rectangle. Click and double-click are routed to
 * the left or right events using the last recorded cursor position.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;


namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    public class ToolStripDoubleButton : ToolStripMenuItem
    {
        #region Private Fields
        private Rectangle m_Button1Rect     = Rectangle.Empty;
        /// <summary>
        /// Pressed rectangles are the button rectangles shrunk by 10% on each side.
        /// </summary>
        private Rectangle m_Button1PressedRect = Rectangle.Empty;
        private Rectangle m_Button2Rect     = Rectangle.Empty;
        private Rectangle m_Button2PressedRect = Rectangle.Empty;
        private PushButtonState m_Button1State = PushButtonState.Normal;
        private PushButtonState m_Button2State = PushButtonState.Normal;

        private string m_Text2 = "Text";
        private Point m_MouseCursor = Point.Empty;
        #endregion

        #region Events
        public event EventHandler ClickLeftButton;
        public event EventHandler DoubleClickLeftButton;

        public event EventHandler ClickRightButton;
        public event EventHandler DoubleClickRightButton;
        #endregion

        #region Public Methods
        public ToolStripDoubleButton()
        {
        }
        #endregion

        #region Properties
        public string Text2
        {
            get
            {
                return m_Text2;
            }
            set
            {
                m_Text2 = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Subtracts 25 px left, 25 px right and a 5 px middle gap, then halves the rest. Example:
        /// content 200x22 at X 0 gives width (200-55)/2 = 72, with button 1 at X 25 and button 2 at
        /// X 102. The pressed inset is Convert.ToInt32(7.2) = 7 across and 2 down, giving 58x18. Y
        /// of the button rectangles is never set and stays 0.
        /// </summary>
        private void CalcBounds()
        {
            const int cGap_Left = 25;
            const int cGap_Right = 25;
            const int cGap_Middle = 5;
            try
            {
                int Width = (ContentRectangle.Width - cGap_Left - cGap_Middle - cGap_Right) / 2;
                int Height = ContentRectangle.Height;

                m_Button1Rect.X = ContentRectangle.X + cGap_Left;
                m_Button1Rect.Width = Width;
                m_Button1Rect.Height = Height;

                m_Button1PressedRect.X = m_Button1Rect.X + Convert.ToInt32(0.1 * Width);
                m_Button1PressedRect.Y = m_Button1Rect.Y + Convert.ToInt32(0.1 * Height);
                m_Button1PressedRect.Width = Width - Convert.ToInt32(0.2 * Width);
                m_Button1PressedRect.Height = Height - Convert.ToInt32(0.2 * Height);

                m_Button2Rect.X = ContentRectangle.X + cGap_Left + Width + cGap_Middle;
                m_Button2Rect.Width = Width;
                m_Button2Rect.Height = Height;

                m_Button2PressedRect.X = m_Button2Rect.X + Convert.ToInt32(0.1 * Width);
                m_Button2PressedRect.Y = m_Button2Rect.Y + Convert.ToInt32(0.1 * Height);
                m_Button2PressedRect.Width = Width - Convert.ToInt32(0.2 * Width);
                m_Button2PressedRect.Height = Height - Convert.ToInt32(0.2 * Height);

            }
            catch (Exception)
            { }
        }
        #endregion

        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            CalcBounds();
            if (m_Button1State == PushButtonState.Pressed)
            {
                // Pressing changes the item's own BackColor, to Azure under visual styles or the
                // parent's color otherwise. Nothing here changes it back.
                BackColor = Application.RenderWithVisualStyles ? Color.Azure : Parent.BackColor;
                ButtonRenderer.DrawButton(e.Graphics, m_Button1PressedRect, Text, Font, true, m_Button1State);
            }
            else
            {
                ButtonRenderer.DrawButton(e.Graphics, m_Button1Rect, Text, Font, false, m_Button1State);
            }

            if (m_Button2State == PushButtonState.Pressed)
            {
                BackColor = Application.RenderWithVisualStyles ? Color.Azure : Parent.BackColor;
                ButtonRenderer.DrawButton(e.Graphics, m_Button2PressedRect, Text2, Font, true, m_Button2State);
            }
            else
            {
                ButtonRenderer.DrawButton(e.Graphics, m_Button2Rect, Text2, Font, false, m_Button2State);
            }

        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The buttons do not overlap, and the first match returns. A press in the gaps changes
            // nothing.
            if (m_Button1Rect.Contains(e.Location))
            {
                m_Button1State = PushButtonState.Pressed;
                this.Invalidate();
                return;
            }
            if (m_Button2Rect.Contains(e.Location))
            {
                m_Button2State = PushButtonState.Pressed;
                this.Invalidate();
                return;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            m_MouseCursor = e.Location;
            // Every move recomputes Hot or Normal, which also replaces Pressed. Moving the pointer
            // therefore ends the pressed look, even while the button is held down.
            if (m_Button1Rect.Contains(m_MouseCursor))
            {
                m_Button1State = PushButtonState.Hot;
            }
            else
            {
                m_Button1State = PushButtonState.Normal;
            }

            if (m_Button2Rect.Contains(m_MouseCursor))
            {
                m_Button2State = PushButtonState.Hot;
            }
            else
            {
                m_Button2State = PushButtonState.Normal;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Leaving the item resets both buttons so none stays Hot or Pressed.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_Button1State = PushButtonState.Normal;
            m_Button2State = PushButtonState.Normal;
            this.Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Uses the position from the last mouse move, because Click carries no coordinates. A
            // click in a gap raises only the base Click.
            if (m_Button1Rect.Contains(m_MouseCursor))
            {
                if (ClickLeftButton != null)
                {
                    ClickLeftButton(this, e);
                }
            }
            else if (m_Button2Rect.Contains(m_MouseCursor))
            {
                if (ClickRightButton != null)
                {
                    ClickRightButton(this, e);
                }
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Same routing as OnClick, to the double-click events.
            if (m_Button1Rect.Contains(m_MouseCursor))
            {
                if (DoubleClickLeftButton != null)
                {
                    DoubleClickLeftButton(this, e);
                }
            }
            else if (m_Button2Rect.Contains(m_MouseCursor))
            {
                if (DoubleClickRightButton != null)
                {
                    DoubleClickRightButton(this, e);
                }
            }
        }
        #endregion
    }
};
