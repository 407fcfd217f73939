#region "Imports"

using System;
using System.Drawing;
using Jalvanor.Demos_Utils.Framework.DataTypes;


#endregion

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
	public class TextPoint : GraphicalObject2D
	{

		private Font m_Font = SystemFonts.DefaultFont;
		private StringAlignment m_VerticalAlign;
		private StringAlignment m_HorizontalAlign;
		private string m_Text = string.Empty;

		public TextPoint()
		{
			//Numer of objects.
			m_aPoints = new PointD[1];
			m_aCalcPoints = new PointF[1];
		}

		public TextPoint(TextPoint ObjectToCopy)
		{
			//Numer of objects.
			m_aPoints = new PointD[1];
			m_aCalcPoints = new PointF[1];
			
			if (ObjectToCopy != null) {
				//Copy world points.
				m_aPoints[0].X = ObjectToCopy.Points[0].X;
				m_aPoints[0].Y = ObjectToCopy.Points[0].Y;

				//Copy calculated points.
				m_aCalcPoints[0].X = ObjectToCopy.CalcPoints[0].X;
				m_aCalcPoints[0].Y = ObjectToCopy.CalcPoints[0].Y;
				
				//Copy brush settings.
				Brush = ObjectToCopy.Brush;
				
				//Copy pen settings.
				Pen =ObjectToCopy.Pen;
				
				//Copy visible flag.
				Visible = ObjectToCopy.Visible;

				//Copy text settings.
				m_Text = ObjectToCopy.Text;
				m_Font = ObjectToCopy.Font;
				m_VerticalAlign = ObjectToCopy.VerticalAlignment;
				m_HorizontalAlign = ObjectToCopy.HorizontalAlignment;
			}
		}

		public Font Font {
			get { return m_Font; }
			set { m_Font = value; }
		}

		public StringAlignment VerticalAlignment {
			get { return m_VerticalAlign; }
			set { m_VerticalAlign = value; }
		}

		public StringAlignment HorizontalAlignment {
			get { return m_HorizontalAlign; }
			set { m_HorizontalAlign = value; }
		}

		public string Text {
			get { return m_Text; }
			set { m_Text = value; }
		}

		public override bool IsVisible(double XMin, double XMax, double YMin, double YMax)
		{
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

		public override bool RealPointIsSubset(PointD RealPoint)
		{
			return (m_aPoints[0] == RealPoint);
		}

		public override bool RealPointIsNearOrSubset(PointD RealPoint, double XTolerance, double YTolerance)
		{
			return RealPoint.X <= m_aPoints[0].X+XTolerance && RealPoint.X >= m_aPoints[0].X-XTolerance && RealPoint.Y <= m_aPoints[0].Y+YTolerance && RealPoint.Y >= m_aPoints[0].Y-YTolerance;
		}

		public override void Paint(System.Drawing.Graphics g, ref Rectangle ClientRect)
		{
			if (!Visible) {
				//Object isn't visible.
				return;
			}

			if (m_aCalcPoints[0].X < 0 || m_aCalcPoints[0].X > ClientRect.Right || m_aCalcPoints[0].Y < 0 || m_aCalcPoints[0].Y > ClientRect.Bottom) {
				//Point is outside visible area.
				return;
			}

			//Instantiate new string alignment and set alignment.
			StringFormat objFormat = new StringFormat();
			objFormat.Alignment = m_HorizontalAlign;
			objFormat.LineAlignment = m_VerticalAlign;

			//Draw string.
			g.DrawString(m_Text, m_Font, BrushCurrent, (m_aCalcPoints[0].X + ClientRect.X), (m_aCalcPoints[0].Y + ClientRect.Y), objFormat);

			//Dispose string alignment.
			objFormat.Dispose();
		}
	}
}
