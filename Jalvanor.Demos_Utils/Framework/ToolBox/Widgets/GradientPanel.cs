/*
 * Paints a Panel's background either solid in BackColor or, in LinearGradient mode, as a gradient
 * between two colors over DisplayRectangle. The solid brush lives as long as the panel and follows
 * BackColor. The gradient brush is built only when a paint needs it and cached in
 * m_BaseBackground. ClearBGBrush disposes it whenever the mode, direction, colors, size or scroll
 * position change, so the next paint rebuilds it for the current geometry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    /// <summary>
    /// Summary description for GradientPanel.
    /// </summary>
    public class GradientPanel : Panel
    {
        public enum BGDrawingMode
        {
            Solid = 1,
            LinearGradient = 2
        }

        /// <summary>
        /// Default constructor; sets default properties
        /// </summary>
        public GradientPanel() : base()
        {
            // The BackColor setter writes into this brush, so it is created here from the
            // inherited color.
            this.m_BGBrush = new SolidBrush(this.BackColor);
        }

		#region Declarations
		#region Private Variables
		/// <summary>
		/// Cached gradient brush. Null means it is rebuilt at the next paint.
		/// </summary>
		private Brush	m_BaseBackground			= null;
        private SolidBrush m_BGBrush = null;
		private BGDrawingMode			m_BGDrawingMode		= BGDrawingMode.Solid;
		private LinearGradientMode		m_GradientMode		= LinearGradientMode.ForwardDiagonal;
		private Color					m_GradientColor1	= Color.Gainsboro;
		private Color					m_GradientColor2	= Color.Black;
        #endregion
		#endregion

		#region Properties
		#region Public Properties
		[Localizable(true)]
        [DefaultValue(typeof(BGDrawingMode), "Solid")]
		public BGDrawingMode BackgroundDrawingMode
		{
			get{return m_BGDrawingMode;}
			set
			{
				// assign variable
				m_BGDrawingMode = value;
				ClearBGBrush();
				// redraw
				this.Invalidate();
			}
		}

		public LinearGradientMode GradientMode
		{
			get{return m_GradientMode;}
			set
			{
				// assign variable
				m_GradientMode = value;
				ClearBGBrush();
				// redraw
				this.Invalidate();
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
                // Keeps the solid brush in step with the color.
                m_BGBrush.Color = value;
                base.BackColor = value;
            }
        }

		[Localizable(true)]
        [DefaultValue(typeof(Color), "DimGray")]
		public Color GradientColor1
		{
			get{return m_GradientColor1;}
			set
			{
				// assign variable
				m_GradientColor1 = value;
				ClearBGBrush();
				// redraw
				this.Invalidate();
			}
		}

		[Localizable(true)]
		[DefaultValue(typeof(Color), "Black")]
		public Color GradientColor2
		{
			get{return m_GradientColor2;}
			set
			{
				// assign variable
				m_GradientColor2 = value;
				ClearBGBrush();
				// redraw
				this.Invalidate();
			}
		}
        #endregion
	    #endregion

        /// <summary>
        /// Disposes and drops the cached gradient. Does nothing when none is cached.
        /// </summary>
        private void ClearBGBrush()
        {
            if (m_BaseBackground != null) { m_BaseBackground.Dispose(); m_BaseBackground = null; }
        }

        #region Overrides
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
	        // sizing of client changed, need new gradient brush
            ClearBGBrush();
	        // redraw
	        Invalidate();
        }

        /// <summary>
        /// Scrolling moves DisplayRectangle, which bounds the gradient, so the brush must be
        /// rebuilt.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se) 
        {
	        base.OnScroll(se);
	        // sizing of client changed, need new gradient brush
	        ClearBGBrush();
	        // redraw
	        Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!ClientRectangle.IsEmpty)
            {
                // The solid fill always covers the client area first, so in gradient mode it shows
                // wherever DisplayRectangle does not reach. Base background painting is not
                // called.
                e.Graphics.FillRectangle(m_BGBrush, ClientRectangle);
            }
            if (m_BGDrawingMode == BGDrawingMode.LinearGradient)
            {
                // The empty check matters because LinearGradientBrush throws for a rectangle with
                // zero width or height.
                if (!DisplayRectangle.IsEmpty)
	            {
		            if (m_BaseBackground == null)
		            {
			            // make gradient brush
			            m_BaseBackground = new LinearGradientBrush(DisplayRectangle, m_GradientColor1, m_GradientColor2, m_GradientMode);
		            }
		            // draw background
		            e.Graphics.FillRectangle(m_BaseBackground, DisplayRectangle);
	            }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        #endregion
    }
}
