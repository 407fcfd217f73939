#region "Imports"

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Jalvanor.Demos_Utils.Framework.DataTypes;


#endregion

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
	/// <summary>
	/// Line made of straight sections between consecutive world points. CalcPoints hold the
	/// matching drawing positions, which PaintNormal shifts by the client origin.
	/// </summary>
	public class PolyLine : GraphicalObject2D
	{
		public PolyLine()
		{
			m_aPoints = new PointD[0];
			m_aCalcPoints = new PointF[0];
		}

		/// <summary>
		/// A null argument leaves the new line empty, with zero world and zero calculated points.
		/// </summary>
		public PolyLine(PolyLine ObjectToCopy) : this()
		{
			if (ObjectToCopy != null) {
				//Copy world points.
				m_aPoints = new PointD[ObjectToCopy.Points.Length];

				for (int i = 0; i <= ObjectToCopy.Points.Length-1; i++) {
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
			}
		}

		/// <summary>
		/// The setter accepts only arrays of two or more points and replaces CalcPoints with a new
		/// array of the same length, so earlier calculated positions are dropped.
		/// </summary>
		public PointD[] Points {
			get { return m_aPoints; }
			set {
				if (value == null) {
					throw new NullReferenceException("This property can't be null!");
				} else if (value.Length < 2) {
					throw new ArgumentOutOfRangeException("Points", value, "The array size of this property must be greater than or equal to 2.");
				} else {
					m_aPoints = value;
					m_aCalcPoints = new PointF[value.Length];
				}
			}
		}

		/// <summary>
		/// The quick checks treat the first point as the leftmost and the last as the rightmost.
		/// They only hold when points are ordered by ascending X.
		/// </summary>
		public override bool IsVisible(double XMin, double XMax, double YMin, double YMax)
		{
			if (!Visible || (m_aPoints == null) || m_aPoints.Length < 2) {
				//Object isn't visible.
				//Or array is not initialized.
				return false;
			}

			int lngCacheIndex = m_aPoints.Length;

			//Create a quick check.

			//Not visible if the first point in array is out of right border of visible X area.
			if (m_aPoints[0].X > XMax) {
				return false;
			}

			//Not visible if the last point in array is out of left border of visible X area.
			if (m_aPoints[lngCacheIndex - 1].X < XMin) {
				return false;
			}

			//Check for at least on point in visible Y area.
			for (int i = 0; i <= lngCacheIndex - 1; i++) {
				if ((m_aPoints[i].Y >= YMin) || (m_aPoints[i].Y <= YMax)) {
					return true;
				}
			}

			//By elemination it must be invisible.
			return false;
		}

		/// <summary>
		/// Every section is tested without an early exit and the results are OR-ed. All comparisons
		/// are exact with no tolerance, so use RealPointIsNearOrSubset for hit testing within a
		/// margin.
		/// </summary>
		public override bool RealPointIsSubset(PointD RealPoint)
		{
			if (m_aPoints == null) {
				return false;
			}
			
			bool lngResult = false;

			if (m_aPoints.Length > 1) {
				for (int i = 1; i < m_aPoints.Length; i++) {
					PointD sngCurrPoint = m_aPoints[i-1];
					PointD sngNextPoint = m_aPoints[i];

					double lngDeltaY = sngNextPoint.Y - sngCurrPoint.Y;
					double lngDeltaX = sngNextPoint.X - sngCurrPoint.X;

					// Vertical sections are handled first, so the slope below never divides by
					// zero.
					if (lngDeltaX == 0) {
						//The section is a vertical line.
						//Test, if real point lies on this straight line section.
						double lngStartY = Math.Min(sngCurrPoint.Y, sngNextPoint.Y);
						double lngEndY = Math.Max(sngCurrPoint.Y, sngNextPoint.Y);
						//lngResult will be true, if to conditions are true:
						//  1. X values of RealPoint and the lne are the same.
						//  2. Y value of RealPoint lies between start and end point of teh section.

						lngResult |= (RealPoint.X == sngCurrPoint.X) && (RealPoint.Y >= lngStartY) && (RealPoint.Y <= lngEndY);
					} else {
						//Create Y = b + m * X equation.

						if (lngDeltaY == 0) {
							//The section is a horizontal line.
							//Test, if real point lies on this straight line section.
							double lngStartX = Math.Min(sngCurrPoint.X, sngNextPoint.X);
							double lngEndX = Math.Max(sngCurrPoint.X, sngNextPoint.X);
							//lngResult will be true, if to conditions are true:
							//  1. Y values of RealPoint and the lne are the same.
							//  2. X value of RealPoint lies between start and end point of teh section.

							lngResult |= (RealPoint.Y == sngCurrPoint.Y) && (RealPoint.X >= lngStartX) && (RealPoint.X <= lngEndX);
						} else {
							// For (0,0) to (2,4), M = 2 and B = 0, and point (1,2) gives 2*1+0 =
							// 2, so it lies on the line.
							double M = lngDeltaY / lngDeltaX;
							double B = sngCurrPoint.Y - (M * sngCurrPoint.X);

							//Check, if the RealPoint lies on this straight line section.
							if ((M * RealPoint.X + B) == RealPoint.Y) {
								//RealPoint.X lies on straight line section.
								//Check, if this section is between start and end point.
								double sngSectionLeft = Math.Min(sngCurrPoint.X, sngNextPoint.X);
								double sngSectionRight = Math.Max(sngCurrPoint.X, sngNextPoint.X);

								double sngSectionTop = Math.Min(sngCurrPoint.Y, sngNextPoint.Y);
								double sngSectionBottom = Math.Max(sngCurrPoint.Y, sngNextPoint.Y);

								lngResult |= RealPoint.X >= sngSectionLeft && RealPoint.X <= sngSectionRight && RealPoint.Y >= sngSectionTop && RealPoint.Y <= sngSectionBottom;
							}
						}

					}
				}
				return lngResult;
			} else if (m_aPoints.Length > 0) {
				// A single point matches only when it is equal to RealPoint.
				return (m_aPoints[0] == RealPoint);
			} else {
				return false;
			}
		}

		/// <summary>
		/// The tolerances widen each section's bounding box. For sloped sections, YTolerance is the
		/// vertical distance from the line, not the perpendicular one.
		/// </summary>
		public override bool RealPointIsNearOrSubset(PointD RealPoint, double XTolerance, double YTolerance)
		{
			if (m_aPoints == null) {
				return false;
			}

			bool lngResult = false;

			if (m_aPoints.Length > 1) {
				for (int i = 1; i < m_aPoints.Length; i++) {
					PointD sngCurrPoint = m_aPoints[i - 1];
					PointD sngNextPoint = m_aPoints[i];

					double lngDeltaY = sngNextPoint.Y - sngCurrPoint.Y;
					double lngDeltaX = sngNextPoint.X - sngCurrPoint.X;

					if (lngDeltaX == 0) {
						//The section is a vertical line.
						//Test, if real point lies on this straight line section.
						double lngStartY = Math.Min(sngCurrPoint.Y, sngNextPoint.Y) - YTolerance;
						double lngEndY = Math.Max(sngCurrPoint.Y, sngNextPoint.Y) + YTolerance;
						//lngResult will be true, if to conditions are true:
						//  1. X values of RealPoint and the lne are the same.
						//  2. Y value of RealPoint lies between start and end point of teh section.

						lngResult |= (RealPoint.X >= sngCurrPoint.X - XTolerance) && (RealPoint.X <= sngCurrPoint.X + XTolerance) && (RealPoint.Y >= lngStartY) && (RealPoint.Y <= lngEndY);
					} else {
						//Create Y = b + m * X equation.

						if (lngDeltaY == 0) {
							//The section is a horizontal line.
							//Test, if real point lies on this straight line section.
							double lngStartX = Math.Min(sngCurrPoint.X, sngNextPoint.X) - XTolerance;
							double lngEndX = Math.Max(sngCurrPoint.X, sngNextPoint.X) + XTolerance;
							//lngResult will be true, if to conditions are true:
							//  1. Y values of RealPoint and the lne are the same.
							//  2. X value of RealPoint lies between start and end point of teh section.

							lngResult |= (RealPoint.Y >= sngCurrPoint.Y - YTolerance) && (RealPoint.Y <= sngCurrPoint.Y + YTolerance) && (RealPoint.X >= lngStartX) && (RealPoint.X <= lngEndX);
						} else {
							double M = lngDeltaY / lngDeltaX;
							double B = sngCurrPoint.Y - (M * sngCurrPoint.X);
							// For (0,0) to (2,4) with YTolerance 0.5, point (1,2.3) has line Y 2.
							// That is within 0.5, so it counts if it is also inside the widened
							// box.
							double lngPointY = (M * RealPoint.X + B);

							//Check, if the RealPoint lies on this straight line section.
							if ((lngPointY >= RealPoint.Y - YTolerance) && (lngPointY <= RealPoint.Y + YTolerance)) {
								//RealPoint.X lies on straight line section.
								//Check, if this section is between start and end point.
								double sngSectionLeft = Math.Min(sngCurrPoint.X, sngNextPoint.X) - XTolerance;
								double sngSectionRight = Math.Max(sngCurrPoint.X, sngNextPoint.X) + XTolerance;

								double sngSectionTop = Math.Min(sngCurrPoint.Y, sngNextPoint.Y) - YTolerance;
								double sngSectionBottom = Math.Max(sngCurrPoint.Y, sngNextPoint.Y) + YTolerance;

								lngResult |= (RealPoint.X >= sngSectionLeft) && (RealPoint.X <= sngSectionRight) && (RealPoint.Y >= sngSectionTop) && (RealPoint.Y <= sngSectionBottom);
							}
						}
					}
				}
				return lngResult;
			} else if (m_aPoints.Length > 0) {
				return (m_aPoints[0] == RealPoint);
			} else {
				return false;
			}
		}

		/// <summary>
		/// Reallocation happens only on a size change, so values survive when the size already
		/// matches.
		/// </summary>
		public void InitializeCalcPoints(int NumberOfValues)
		{
			if ((m_aCalcPoints == null) || (m_aCalcPoints.Length != NumberOfValues)) {
				//m_aCalcPoints is not initialized or CalcPoints Array has the wrong size.
				m_aCalcPoints = null;
				m_aCalcPoints = new PointF[NumberOfValues];
			}
		}

		public override void Paint(System.Drawing.Graphics g, ref Rectangle ClientRect)
		{
			if (!Visible) {
				//Object isn't visible.
				return;
			}

			PaintNormal(g, ref ClientRect);
		}

		//Paint curve normal (without smothing).
		private void PaintNormal(System.Drawing.Graphics g, ref Rectangle ClientRect)
		{
			// Points left of the client area are skipped, except the one just before the first
			// visible point, so the line reaches the left border. The first point past the right
			// border is added and ends the loop. This also assumes ascending X.
			int lngNumberOfPoints = m_aCalcPoints.Length;
			List<PointF> aValues = new List<PointF>(lngNumberOfPoints);
			bool NewStartValue = true;

			for (int lngIndex = 0; lngIndex <= lngNumberOfPoints - 1; lngIndex++) {
				if (m_aCalcPoints[lngIndex].X >= ClientRect.X && m_aCalcPoints[lngIndex].X <= ClientRect.X + ClientRect.Width) {
					//The PointF is in visible client area.
					if (NewStartValue) {
						//Add the lat PointF which wasn't visible.
						if (lngIndex > 0) {
							aValues.Add(new PointF((m_aCalcPoints[lngIndex - 1].X + ClientRect.X), (m_aCalcPoints[lngIndex - 1].Y + ClientRect.Y)));
						}

						//This is no longer the first visible PointF.
						NewStartValue = false;
					}

					aValues.Add(new PointF((m_aCalcPoints[lngIndex].X + ClientRect.X), (m_aCalcPoints[lngIndex].Y + ClientRect.Y)));
				} else if ((m_aCalcPoints[lngIndex].X) > (ClientRect.X + ClientRect.Width)) {
					//The PointF is behind of ClientRect.X.
					//If until now there was no visible point, add the last PointF which wasn't visible.
					if (NewStartValue && lngIndex > 0) {
						aValues.Add(new PointF((m_aCalcPoints[lngIndex - 1].X + ClientRect.X), (m_aCalcPoints[lngIndex - 1].Y + ClientRect.Y)));
					}
					//Add This PointF and...
					aValues.Add(new PointF((m_aCalcPoints[lngIndex].X + ClientRect.X), (m_aCalcPoints[lngIndex].Y + ClientRect.Y)));
					//...leave loop.
					break;
				}
			}

			// DrawLines needs at least two points.
			if (aValues.Count > 1) {
				//NOTE:	There must be at least 2 points!

				//Draw line, the standard way.
				g.DrawLines(PenCurrent, aValues.ToArray());
			}
		}
	}

}
