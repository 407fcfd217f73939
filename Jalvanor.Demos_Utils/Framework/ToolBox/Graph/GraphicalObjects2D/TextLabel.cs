/*
 * Represents a text label as an axis-aligned rectangle in world coordinates and paints it with an
 * optional background, border lines and text in one of four orientations. The position and size
 * setters keep two world corners in m_aPoints current through RecalcRealWorldPoints, and the hit
 * tests read those corners. Paint works instead from the screen points in m_aCalcPoints, which
 * this class reads but never writes, so they must be filled before painting. Paint fills the
 * background, draws the borders, then draws the text under a rotation chosen by the draw mode, and
 * restores the text hint and smoothing mode afterwards.
 */
#region "Imports"

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;


#endregion

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
	public class TextLabel : GraphicalObject2D
	{
		#region "ENUM"

		public enum BGDrawingMode
		{
			None,
			Solid,
			LinearGradient,
		}

		/// <summary>
		/// Values start at 1, so the zero value is not a member; Paint's switch has no default
		/// branch, so any unlisted value draws like Horizontal.
		/// </summary>
		public enum TextDrawingMode
		{
			Horizontal = 1,
			HorizontalFlipped = 2,
			Vertical = 3,
			VerticalFlipped = 4,
		}
		
		#endregion

		private double m_X;
		private double m_Y;
		/// <summary>
		/// Width and Height start at 1 so the setters' rule that both are greater than 0 holds
		/// before either is assigned.
		/// </summary>
		private double m_Width = 1;
		private double m_Height = 1;
		private Font m_Font = SystemFonts.DefaultFont;
		private Color m_FGColor = Color.Black;
		/// <summary>
		/// Starts at None, the enum's zero value, so no background is filled until this is set.
		/// </summary>
		private BGDrawingMode m_BGDrawingMode;
		private Color m_BackColor = Color.White;
		private Color m_GradientStartColor = Color.Gainsboro;
		private Color m_GradientStopColor = Color.Black;
		private LinearGradientMode m_GradientMode = LinearGradientMode.ForwardDiagonal;
		/// <summary>
		/// Read as bit flags in _PaintBorders; a value with no bits set draws no lines.
		/// </summary>
		private BorderLines m_Border;
		private TextRenderingHint m_RenderMode;
		private TextDrawingMode m_DrawMode = TextDrawingMode.Horizontal;
		private ContentAlignment m_TextAlign = ContentAlignment.MiddleLeft;
		/// <summary>
		/// Starts with StringFormat's defaults and changes only in the TextAlign setter, so the
		/// initial MiddleLeft in m_TextAlign is not applied here until TextAlign is assigned.
		/// </summary>
		private StringFormat m_TextFormat = new StringFormat();
		private string m_labelText = string.Empty;

		public TextLabel()
		{
			//Numer of objects.
			m_aPoints = new PointD[2];
			// The corners are not computed here; they keep the new array's initial values until X,
			// Y, Width or Height is set.
			m_aCalcPoints = new PointF[2];
		}

		public double X {
			get { return m_X; }
			set {
				m_X = value;
				RecalcRealWorldPoints();
			}
		}

		public double XCentre {
			// The centre is derived from the left edge, for example X 10 and Width 4 give 12;
			// setting 20 moves X to 18 and keeps the width.
			get { return m_X + Width / 2d; }
			set {
				m_X = value - Width / 2d;
				RecalcRealWorldPoints();
			}
		}

		public double Y {
			get { return m_Y; }
			set {
				m_Y = value;
				RecalcRealWorldPoints();
			}
		}

		public double YCentre {
			// Same as XCentre on the vertical axis: Y 5 and Height 2 give 6.
			get { return m_Y + m_Height / 2d; }
			set {
				m_Y = value - m_Height / 2d;
				RecalcRealWorldPoints();
			}
		}

		public double Width {
			get { return m_Width; }
			set {
				// Zero, negative and NaN values all fail this test and throw, leaving the old size
				// and corners unchanged.
				if (value > 0) {
					m_Width = value;
					RecalcRealWorldPoints();
				} else {
					throw new ArgumentOutOfRangeException("Width", value, "The value assigned to the property must be greater than 0.");
				}
			}
		}

		public double Height {
			get { return m_Height; }
			set {
				if (value > 0) {
					m_Height = value;
					RecalcRealWorldPoints();
				} else {
					throw new ArgumentOutOfRangeException("Height", value, "The value assigned to the property must be greater than 0.");
				}
			}
		}

		public Font Font {
			get { return m_Font; }
			set { m_Font = value; }
		}

		public Color FGColor {
			get { return m_FGColor; }
			set { m_FGColor = value; }
		}

		[Localizable(true)]
		[DefaultValue(typeof(BGDrawingMode), "Solid")]
		[Description("Gets or sets the background drawing mode.")]
		public BGDrawingMode BackgroundDrawingMode {
			get { return m_BGDrawingMode; }
			set { m_BGDrawingMode = value; }
		}

		[Localizable(true)]
		[DefaultValue(typeof(Color), "White")]
		[Description("Gets or sets the background color.")]
		public Color BackColor {
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}

		[Localizable(true)]
		[DefaultValue(typeof(Color), "DimGray")]
		[Description("Gets or sets the start color of the controls background gradient.")]
		public Color GradientStartColor {
			get { return m_GradientStartColor; }
			set { m_GradientStartColor = value; }
		}

		[Localizable(true)]
		[DefaultValue(typeof(Color), "Black")]
		[Description("Gets or sets the end color of the controls background gradient.")]
		public Color GradientEndColor {
			get { return m_GradientStopColor; }
			set { m_GradientStopColor = value; }
		}

		[Localizable(true)]
		[DefaultValue(typeof(BGDrawingMode), "Solid")]
		[Description("Gets or sets the background drawing mode.")]
		public LinearGradientMode LinGradientMode {
			get { return m_GradientMode; }
			set { m_GradientMode = value; }
		}

		[Category("Border")]
		[DefaultValue(typeof(BorderLines), "None")]
		[Description("Specifies the drawn ExtLabel control border lines.")]
		public BorderLines Border {
			get { return m_Border; }
			set { m_Border = value; }
		}

		[Category("Properties")]
		[Description("Gets or sets the graphics rendering mode.")]
		public TextRenderingHint RenderingMode {
			get { return m_RenderMode; }
			set { m_RenderMode = value; }
		}

		[Category("ExtLabel")]
		[Description("The text to be displayed in the control.")]
		public string Text {
			get { return m_labelText; }
			set { m_labelText = value; }
		}

		[Category("Properties")]
		[Description("Gets or sets the way, the text becomes drawn.")]
		public TextDrawingMode TextDrawMode {
			get { return m_DrawMode; }
			set { m_DrawMode = value; }
		}

		[Category("Properties")]
		[Description("Gets or sets the text alignment.")]
		public ContentAlignment TextAlign {
			get { return m_TextAlign; }
			set {
				m_TextAlign = value;

				//Precalculate StringFormat values.
				switch (value) {
					case ContentAlignment.BottomCenter:
						m_TextFormat.LineAlignment = StringAlignment.Far;
						m_TextFormat.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.BottomLeft:
						m_TextFormat.LineAlignment = StringAlignment.Far;
						m_TextFormat.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.BottomRight:
						m_TextFormat.LineAlignment = StringAlignment.Far;
						m_TextFormat.Alignment = StringAlignment.Far;
						break;
					case ContentAlignment.MiddleCenter:
						m_TextFormat.LineAlignment = StringAlignment.Center;
						m_TextFormat.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.MiddleLeft:
						m_TextFormat.LineAlignment = StringAlignment.Center;
						m_TextFormat.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.MiddleRight:
						m_TextFormat.LineAlignment = StringAlignment.Center;
						m_TextFormat.Alignment = StringAlignment.Far;
						break;
					case ContentAlignment.TopCenter:
						m_TextFormat.LineAlignment = StringAlignment.Near;
						m_TextFormat.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.TopLeft:
						m_TextFormat.LineAlignment = StringAlignment.Near;
						m_TextFormat.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.TopRight:
						m_TextFormat.LineAlignment = StringAlignment.Near;
						m_TextFormat.Alignment = StringAlignment.Far;
						break;
				}
			}
		}

		//Test, if the value is in visible area.
		public override bool IsVisible(double XMin, double XMax, double YMin, double YMax)
		{
			// Only the first corner (X, Y) is tested, with inclusive bounds, so a label whose
			// corner lies outside the range is reported not visible even if the rest of its
			// rectangle overlaps it.
			if (!Visible || (m_aPoints == null) || m_aPoints.Length < 1) {
				//Object isn't visible.
				//Or array is not initialized.
				return false;
			}

			//Create a quick check.

			//To be visible the Point must be between Xmin and Xmax.
			if (m_aPoints[0].X < XMin || m_aPoints[0].X > XMax) {
				return false;
			}

			//To be visible the Point must be between Ymin and Ymax.
			if (m_aPoints[0].Y < YMin || m_aPoints[0].Y > YMax) {
				return false;
			}

			//By elemination it must be visible.
			return true;
		}

		/// <summary>
		/// Min and Max make the test independent of which corner is larger. With corners (10,5) and
		/// (14,7), the point (14,6) is inside because the edges are inclusive.
		/// </summary>
		public override bool RealPointIsSubset(PointD RealPoint)
		{
			//Get area borderlines.
			double lngAreaLeft = Math.Min(m_aPoints[0].X, m_aPoints[1].X);
			double lngAreaRight = Math.Max(m_aPoints[0].X, m_aPoints[1].X);

			double lngAreaTop = Math.Min(m_aPoints[0].Y, m_aPoints[1].Y);
			double lngAreaBottom = Math.Max(m_aPoints[0].Y, m_aPoints[1].Y);

			//Test for point in filled area.
			return (RealPoint.X >= lngAreaLeft) && (RealPoint.X <= lngAreaRight) && (RealPoint.Y >= lngAreaTop) && (RealPoint.Y <= lngAreaBottom);
		}

		/// <summary>
		/// Each edge is pushed out by its tolerance, so with corners (10,5) and (14,7) and an X
		/// tolerance of 1 the accepted X range is 9 to 15.
		/// </summary>
		public override bool RealPointIsNearOrSubset(PointD RealPoint, double XTolerance, double YTolerance)
		{
			//Get area borderlines.
			double lngAreaLeft = Math.Min(m_aPoints[0].X, m_aPoints[1].X) - XTolerance;
			double lngAreaRight = Math.Max(m_aPoints[0].X, m_aPoints[1].X) + XTolerance;

			double lngAreaTop = Math.Min(m_aPoints[0].Y, m_aPoints[1].Y) - YTolerance;
			double lngAreaBottom = Math.Max(m_aPoints[0].Y, m_aPoints[1].Y) + YTolerance;

			//Test for point in filled area.
			return (RealPoint.X >= lngAreaLeft) && (RealPoint.X <= lngAreaRight) && (RealPoint.Y >= lngAreaTop) && (RealPoint.Y <= lngAreaBottom);
		}

		/// <summary>
		/// Each line is moved inward by half the pen width so the stroke, centred on its
		/// coordinate, stays inside the rectangle; a pen of width 2 moves the lines in by 1. The
		/// lines span the full edge, so adjacent lines overlap at the corners.
		/// </summary>
		private void _PaintBorders(Graphics g, RectangleF ClientRect)
		{
			//Change coordinates to draw borders in client area.
			float lngPenRadius = PenCurrent.Width / 2;

			float lngLeftPos = ClientRect.X + lngPenRadius;
			float lngRightPos = ClientRect.Right - lngPenRadius;
			float lngTopPos = ClientRect.Y + lngPenRadius;
			float lngBottomPos = ClientRect.Bottom - lngPenRadius;

			//Draw borders.
			if (((int)m_Border & (int)BorderLines.Left) > 0) {
				g.DrawLine(PenCurrent, lngLeftPos, ClientRect.Y, lngLeftPos, ClientRect.Bottom);
			}
			if (((int)m_Border & (int)BorderLines.Right) > 0) {
				g.DrawLine(PenCurrent, lngRightPos, ClientRect.Y, lngRightPos, ClientRect.Bottom);
			}
			if (((int)m_Border & (int)BorderLines.Top) > 0) {
				g.DrawLine(PenCurrent, ClientRect.X, lngTopPos, ClientRect.Right, lngTopPos);
			}
			if (((int)m_Border & (int)BorderLines.Bottom) > 0) {
				g.DrawLine(PenCurrent, ClientRect.X, lngBottomPos, ClientRect.Right, lngBottomPos);
			}
		}

		//This methods draws the background of the text label.
		private void _PaintBG(Graphics g, RectangleF ClientRect)
		{
			// A new brush is made on every call and disposed right after the fill; None leaves it
			// null so nothing is filled, and the default branch gives unlisted values a solid
			// fill.
			Brush objBrush = null;

			//Get brush to use.
			switch (m_BGDrawingMode) {
				case BGDrawingMode.Solid:
					objBrush = new SolidBrush(BackColor);
					break;
				case BGDrawingMode.LinearGradient:
					objBrush = new LinearGradientBrush(ClientRect, m_GradientStartColor, m_GradientStopColor, m_GradientMode);
					break;
				case BGDrawingMode.None:
					break;
				default:
					objBrush = new SolidBrush(BackColor);
					break;
			}
			//Fill background only, if a brush was selected.
			if (objBrush != null) {
				g.FillRectangle(objBrush, ClientRect);
				objBrush.Dispose();
			}
		}

		/// <summary>
		/// The drawing rectangle takes its size from the absolute differences of the two screen
		/// points, so their order does not matter, and it is offset by the client origin with its
		/// top edge placed one height below the first point's Y. ResetTransform at the end sets the
		/// identity matrix, not whatever transform the caller had before.
		/// </summary>
		public override void Paint(System.Drawing.Graphics g, ref Rectangle ClientRect)
		{
			if (!Visible) {
				//Object isn't visible.
				return;
			}

			//Save text hinting mode.
			TextRenderingHint saveTextHint = g.TextRenderingHint;

			//Save smothing mode.
			SmoothingMode saveSmoothingMode = g.SmoothingMode;

			//Set text hinting mode.
			g.TextRenderingHint = m_RenderMode;

			//Text label shouln't be distorted.
			g.SmoothingMode = SmoothingMode.HighQuality;

			//Get string dimensions.
			float lngWidth = Math.Abs(m_aCalcPoints[1].X - m_aCalcPoints[0].X);
			//Calculate heigth.
			float lngHeight = Math.Abs(m_aCalcPoints[1].Y - m_aCalcPoints[0].Y);

			//Create new rectangle for drawing.
			RectangleF objRect = new RectangleF((m_aCalcPoints[0].X + ClientRect.X), (m_aCalcPoints[0].Y + ClientRect.Y + lngHeight), lngWidth , lngHeight);
			//Create new rectangle for drawing.
			RectangleF objFlippendRect = objRect;

			//Draw background.
			_PaintBG(g, objRect);

			//Draw borders.
			_PaintBorders(g, objRect);

			//Set graphics transformation.
			switch (m_DrawMode) {
				// Moving the origin to the bottom-right corner and turning 180 degrees makes the
				// box at (0,0) with the same size land back on objRect, upside down.
				case TextDrawingMode.HorizontalFlipped:
					g.TranslateTransform(objRect.X + lngWidth, objRect.Y + lngHeight);
					g.RotateTransform(180);
					//Change rectangle for correct drawing.
					objFlippendRect = new RectangleF(0, 0, objRect.Width, objRect.Height);
					break;
				case TextDrawingMode.Vertical:
					// Moving to the top-right corner and turning 90 degrees sends local X downward
					// and local Y to the left, so the box with height and width swapped covers the
					// same screen area as objRect.
					g.TranslateTransform(objRect.X + lngWidth, objRect.Y);
					g.RotateTransform(90);
					//Change rectangle for correct drawing.
					objFlippendRect = new RectangleF(0, 0, objRect.Height, objRect.Width);
					break;
				case TextDrawingMode.VerticalFlipped:
					// Moving to the bottom-left corner and turning 270 degrees sends local X
					// upward and local Y to the right, so the swapped box again covers objRect.
					g.TranslateTransform(objRect.X, objRect.Y + lngHeight);
					g.RotateTransform(270);
					//Change rectangle for correct drawing.
					objFlippendRect = new RectangleF(0, 0, objRect.Height, objRect.Width);
					break;
				// objFlippendRect still equals objRect here, so the text is drawn in place.
				case TextDrawingMode.Horizontal:
					//Normal drawing no graphics transformation needed
					break;
			}


			//Draw text.
			g.DrawString(m_labelText, Font, BrushCurrent, objFlippendRect, m_TextFormat);

			//Remove graphics transformation
			g.ResetTransform();

			//Retore rendering hinting mode.
			g.TextRenderingHint = saveTextHint;

			//Retore smoothing mode.
			g.SmoothingMode = saveSmoothingMode;
		}

		/// <summary>
		/// Called from every position and size setter; X 10, Y 5, Width 4 and Height 2 give corners
		/// (10,5) and (14,7).
		/// </summary>
		protected void RecalcRealWorldPoints()
		{
			m_aPoints[0] = new PointD(m_X, m_Y);
			m_aPoints[1] = new PointD(m_X + m_Width, m_Y + m_Height);
		}
	}
}
