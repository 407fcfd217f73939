#region "Imports"

using System;
using System.Drawing;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.DataTypes;


#endregion

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
	/// <summary>
	/// The two points are opposite corners in any order, so every test takes the min and max of
	/// both.
	/// </summary>
	public class FilledRectangle : GraphicalObject2D
	{
		private Padding m_Padding = new Padding(0);

		public FilledRectangle()
		{
			//Numer of objects.
			m_aPoints = new PointD[2];
			m_aCalcPoints = new PointF[2];
		}

		public FilledRectangle(FilledRectangle ObjectToCopy) : this()
		{
			// With null, the object keeps the two-point arrays from this().
			if (ObjectToCopy != null) {
				//Copy world points.
				m_aPoints = new PointD[ObjectToCopy.Points.Length];

				for (int i = 0; i <= ObjectToCopy.Points.Length - 1; i++) {
					m_aPoints[i].X = ObjectToCopy.Points[i].X;
					m_aPoints[i].Y = ObjectToCopy.Points[i].Y;
				}
				//Copy calculated points.
				m_aCalcPoints = new PointF[ObjectToCopy.CalcPoints.Length];

				for (int i = 0; i <= ObjectToCopy.CalcPoints.Length - 1; i++) {
					m_aCalcPoints[i].X = ObjectToCopy.CalcPoints[i].X;
					m_aCalcPoints[i].Y = ObjectToCopy.CalcPoints[i].Y;
				}
				//Copy brush settings.
				Brush = ObjectToCopy.Brush;
				
				//Copy pen settings.
				Pen =ObjectToCopy.Pen;
				
				//Copy visible flag.
				Visible = ObjectToCopy.Visible;
				
				//Copy padding.
				m_Padding = ObjectToCopy.Padding;
			}
		}

		public Padding Padding {
			get { return m_Padding; }
			set { m_Padding = value; }
		}

		public override bool IsVisible(double XMin, double XMax, double YMin, double YMax)
		{
			if (!Visible || (m_aPoints == null) || m_aPoints.Length < 2) {
				//Object isn't visible.
				return false;
			}

			//Get area borderlines.
			double lngAreaLeft = Math.Min(m_aPoints[0].X, m_aPoints[1].X);
			double lngAreaRight = Math.Max(m_aPoints[0].X, m_aPoints[1].X);

			double lngAreaTop = Math.Min(m_aPoints[0].Y, m_aPoints[1].Y);
			// The tests below use strict comparisons, so an area that only touches the visible
			// range still counts as visible.
			double lngAreaBottom = Math.Max(m_aPoints[0].Y, m_aPoints[1].Y);

			//Test for visibility.
			if (lngAreaRight < XMin) {
				//Right border of filled area is left of visible X area.
				return false;
			} else if (lngAreaLeft > XMax) {
				//Left border of filled area is right of visible X area.
				return false;
			} else if (lngAreaBottom < YMin) {
				//Bottom border of filled area is below visible Y area.
				return false;
			} else if (lngAreaTop > YMax) {
				//Top border of filled area is above visible Y area.
				return false;
			}

			//By elemination it must be visible.
			return true;
		}

		/// <summary>
		/// Points on the edges count as inside. Unlike IsVisible, this does not check for two
		/// points, so it needs them.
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
		/// Each side widens by its tolerance: X from 0 to 10 with XTolerance 1 accepts -1 to 11.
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

		public override void Paint(System.Drawing.Graphics g, ref Rectangle ClientRect)
		{
			if (!Visible) {
				//Object isn't visible.
				return;
			}

			//Create search borderlines.

			float lngLeft;
			float lngWidth;
			// Calculated points are relative to ClientRect and are offset by its position when
			// drawn.
			if (m_aCalcPoints[0].X <= m_aCalcPoints[1].X) {
				lngLeft = m_aCalcPoints[0].X;
				lngWidth = m_aCalcPoints[1].X - m_aCalcPoints[0].X;
			} else {
				lngLeft = m_aCalcPoints[1].X;
				lngWidth = m_aCalcPoints[0].X - m_aCalcPoints[1].X;
			}

			float lngTop;
			float lngHeight;
			if (m_aCalcPoints[0].Y <= m_aCalcPoints[1].Y) {
				lngTop = m_aCalcPoints[0].Y;
				lngHeight = m_aCalcPoints[1].Y - m_aCalcPoints[0].Y;
			} else {
				lngTop = m_aCalcPoints[1].Y;
				lngHeight = m_aCalcPoints[0].Y - m_aCalcPoints[1].Y;
			}

			//Respect padding.
			if (lngWidth > m_Padding.Left + m_Padding.Right) {
				// Padding shrinks the rectangle in pixels: a width of 10 with Left 3 and Right 4
				// moves left by 3 and leaves a width of 3.
				lngLeft += m_Padding.Left;
				lngWidth -= m_Padding.Left + m_Padding.Right;
			} else {
				// When the padding uses up the whole width, the width drops to 0 and nothing is
				// filled; the left edge stays unpadded.
				lngWidth = 0;
			}

			// The same rule applies vertically with Top and Bottom.
			if (lngHeight > m_Padding.Top + m_Padding.Bottom) {
				lngTop += m_Padding.Top;
				lngHeight -= m_Padding.Top + m_Padding.Bottom;
			} else {
				lngHeight = 0;
			}
			


			//Draw filled rectangle.
			g.FillRectangle(BrushCurrent, lngLeft + ClientRect.X, lngTop + ClientRect.Y, lngWidth, lngHeight);
		}
	}
}
