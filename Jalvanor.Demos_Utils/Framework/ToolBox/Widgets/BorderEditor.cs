/*
 * Provides a drop-down editor in the property grid for BorderLines flag values. EditValue gets the
 * Windows Forms editor service from the provider, shows a BorderSelector in its drop-down, and
 * returns the selector's Borders after the drop-down closes. BorderSelector paints a bar along
 * each of its four edges, black where that flag is set and light grey where it is clear, and draws
 * an outline between the bars. A click on a side region toggles that flag and repaints. The
 * selector edits its own copy of the value, and the editor reads that copy back only once, at the
 * end.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    /// <summary>
    /// Edits the BorderLines properties
    /// </summary>
    public sealed class BorderEditor : UITypeEditor
    {
        /// <summary>
        /// Instantiates a new BorderEditor
        /// </summary>
        public BorderEditor()
        {
        }

        /// <summary>
        /// Displays the editor dialog
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = null;
            if (provider != null)
                edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // If there is no provider, or it has no editor service, the incoming value is returned
            // unchanged, so the grid records no edit.
            if (edSvc != null)
            {
                // The cast requires the incoming value to be a BorderLines, and the selector
                // starts from it.
                BorderSelector select = new BorderSelector(edSvc, (BorderLines)value);
                // DropDownControl blocks until the drop-down closes, so reading Borders afterwards
                // picks up every toggle the user made.
                edSvc.DropDownControl(select);
                value = select.Borders;
            }
            return value;
        }

        /// <summary>
        /// Called to render the model to the property grid window editor
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown makes the grid show an arrow button, which opens the editor through
            // EditValue.
            return UITypeEditorEditStyle.DropDown;
        }
     }
 
    /// <summary>
    /// Allows the selection of BorderLines
    /// </summary>
    class BorderSelector : UserControl
    {
        #region Declarations

        #region Private
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// m_PaintRect is the inner outline. m_BorderSideRect is scratch space that PaintState
        /// refills for each side bar.
        /// </summary>
        private Rectangle               m_PaintRect;
        private Rectangle               m_BorderSideRect;
        /// <summary>
        /// Working flags. They start as the value handed in and are changed only by OnClick.
        /// </summary>
        private BorderLines             m_Borders;
        #endregion 
        #endregion


        #region Private
        #region Private Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BorderSelector
            // 
            this.Name = "BorderSelector";
            this.Size = new System.Drawing.Size(40, 120);
            this.ResumeLayout(false);

        }
        #endregion
       
        /// <summary>
        /// Instantiates a new BorderSelector
        /// </summary>
        public BorderSelector(IWindowsFormsEditorService editor_service, BorderLines startup)
        {
            m_Borders   = startup;
            InitializeComponent();
            BackColor   = Color.White;
        }

        #endregion

        #endregion

        #region Public

        #region Public Properties

        /// <summary>
        /// Gets the Borders
        /// </summary>
        public BorderLines Borders
        {
            get
            {
                return m_Borders;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Fills the box from (x1,y1), sized by the absolute differences of the coordinates. It is
        /// black if any bit of v is set in m_Borders, otherwise Gainsboro.
        /// </summary>
        private void PaintState(Graphics g, int x1, int y1, int x2, int y2, BorderLines v)
        {
            m_BorderSideRect.X = x1;
            m_BorderSideRect.Y = y1;
            m_BorderSideRect.Width  = Math.Abs(x2 - x1);
            m_BorderSideRect.Height = Math.Abs(y2 - y1);
           
            if ((m_Borders & v) != 0)
            {
                g.FillRectangle(Brushes.Black, m_BorderSideRect);
            }
            else
            {
                g.FillRectangle(Brushes.Gainsboro, m_BorderSideRect);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // An empty clip leaves nothing to draw, so only the base painting runs.
            if (e.ClipRectangle.IsEmpty)
            {
                base.OnPaint(e);
                return;
            }
            Graphics g  = e.Graphics;

            // Bar thickness is a sixth of the clip size. At the default 40x120, w=6 and h=20, so
            // the left bar covers x 0..6 and y 20..100. After Invalidate() the clip is the whole
            // control.
            int w       = e.ClipRectangle.Width  / 6;
            int h       = e.ClipRectangle.Height / 6;

            PaintState(g, 0, h, w, e.ClipRectangle.Height - h, BorderLines.Left);
            PaintState(g, e.ClipRectangle.Width - w, h, e.ClipRectangle.Width, e.ClipRectangle.Height - h, BorderLines.Right);
            PaintState(g, w, 0, e.ClipRectangle.Width - w, h, BorderLines.Top);
            PaintState(g, w, e.ClipRectangle.Height - h, e.ClipRectangle.Width - w, e.ClipRectangle.Height, BorderLines.Bottom);

            // The outline fills the space inside the bars. At 40x120 it is 28x80 at (6,20). It is
            // skipped when the bars use up the full width or height.
            m_PaintRect.Width   = e.ClipRectangle.Width  - 2 * w;
            m_PaintRect.Height  = e.ClipRectangle.Height - 2 * h;

            if (!m_PaintRect.IsEmpty)
            {
                m_PaintRect.X = w;
                m_PaintRect.Y = h;
                g.DrawRectangle(Pens.LightSteelBlue, m_PaintRect);
            }
            base.OnPaint(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // Click carries no coordinates, so the cursor position is read and converted to client
            // coordinates.
            Point loc   = PointToClient(Control.MousePosition);
            // Hit regions use thirds, not the sixths used for painting. At 40x120, w=13 and h=40,
            // so Left is x<=13 with 40<y<80. Corners and the centre fall through to base.OnClick.
            int w       = this.Width  / 3;
            int h       = this.Height / 3;
            if (loc.X <= w && loc.Y > h && loc.Y < h * 2)
            {
                // XOR flips only this side's flag and keeps the others.
                m_Borders ^= BorderLines.Left;
            }
            else if (loc.Y < h && loc.X > w && loc.X < w * 2)
            {
                m_Borders ^= BorderLines.Top;
            }
            else if (loc.X > w * 2 && loc.Y > h && loc.Y < h * 2)
            {
                m_Borders ^= BorderLines.Right;
            }
            else if (loc.Y > h * 2 && loc.X > w && loc.X < w * 2)
            {
                m_Borders ^= BorderLines.Bottom;
            }
            else
            {
                base.OnClick(e);
            }
            // Repaints even when no side was hit.
            this.Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // A quick second click arrives as DoubleClick, so routing it to OnClick lets it toggle
            // too.
            OnClick(e);
        }
        #endregion

        #endregion
    }    
};
