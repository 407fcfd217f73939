/*
 * Draws a horizontal line across the full client width and a vertical line across the full client
 * height, crossing at a single point. The class keeps exactly one real point and one pixel point.
 * Visibility and hit tests use the real point, while Paint uses the pixel point, which this class
 * only copies and never computes.
 */
using System;
using System.Drawing;
using Jalvanor.Demos_Utils.Framework.DataTypes;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
	public class Crosshair : GraphicalObject2D
	{
		public Crosshair()
		{
			m_aPoints = new PointD[1];
			m_aCalcPoints = new PointF[1];
		}

		/// <summary>
		/// Copies the coordinates by value into the arrays created by this(), but shares the same
		/// Pen and Brush instances.
		/// </summary>
		public Crosshair(Crosshair ObjectToCopy) : this()
		{
			if (ObjectToCopy != null)
			{
				m_aPoints[0].X = ObjectToCopy.Points[0].X;
				m_aPoints[0].Y = ObjectToCopy.Points[0].Y;

				m_aCalcPoints[0].X = ObjectToCopy.CalcPoints[0].X;
				m_aCalcPoints[0].Y = ObjectToCopy.CalcPoints[0].Y;

				Brush = ObjectToCopy.Brush;
				Pen = ObjectToCopy.Pen;
				Visible = ObjectToCopy.Visible;
			}
		}

		public override bool IsVisible(double XMin, double XMax, double YMin, double YMax)
		{
			if (! Visible)
				return false;
			if (m_aPoints == null ||
				m_aPoints.Length < 1)
				return false;

			return ((m_aPoints[0].X >= XMin && m_aPoints[0].X <= XMax) &&
					(m_aPoints[0].Y >= YMin && m_aPoints[0].Y <= YMax));
		}

		public override bool RealPointIsSubset(PointD RealPoint)
		{
			// Uses exact equality only, so a click must land precisely on the point;
			// RealPointIsNearOrSubset adds the tolerance.
			return (m_aPoints[0] == RealPoint);
		}

		/// <summary>
		/// True when the point lies within ±XTolerance and ±YTolerance of the centre, with the
		/// bounds included.
		/// </summary>
		public override bool RealPointIsNearOrSubset(PointD RealPoint, double XTolerance, double YTolerance)
		{
			return (
					RealPoint.X <= m_aPoints[0].X + XTolerance &&
					RealPoint.X >= m_aPoints[0].X - XTolerance &&
					RealPoint.Y <= m_aPoints[0].Y + YTolerance && 
					RealPoint.Y >= m_aPoints[0].Y - YTolerance );
		}

		public override void Paint(Graphics g, ref System.Drawing.Rectangle ClientRect)
		{
			if (!Visible)
				return;

			try
			{
				float fX;
				// A pixel X at or beyond the client width is moved one pixel left; for example,
				// width 200 and X 200 draws at 199.
				if (m_aCalcPoints[0].X >= ClientRect.Width)
					fX = m_aCalcPoints[0].X - 1;
				else
					fX = m_aCalcPoints[0].X;

				// Pixel points are relative to ClientRect, so its origin is added to each
				// coordinate.
				g.DrawLine(PenCurrent,
							fX + ClientRect.X,
							ClientRect.Y,
							fX + ClientRect.X,
							ClientRect.Bottom - 1);

				g.DrawLine(PenCurrent,
							ClientRect.X,
							m_aCalcPoints[0].Y + ClientRect.Y,
							ClientRect.Right - 1,
							m_aCalcPoints[0].Y + ClientRect.Y);
			}
			catch (Exception) { }
		}
	}
}
