/*
 * Represents a bar whose real corners are derived from a left X, a width, a base and a value: one
 * corner at (X, YBottom + YOffset) and the other at (X + Width, YOffset + Value). Every setter
 * except Index stores its value and calls RecalcRealWorldPoints, so Points follows the properties.
 * Hit tests use these real corners. Paint uses the two pixel points in CalcPoints, which this
 * class copies but never computes.
 */
using System;
using System.Drawing;
using Jalvanor.Demos_Utils.Framework.DataTypes;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
    public class SingleBar : GraphicalObject2D
    {
        /// <summary>
        /// Only stored and copied; no geometry depends on it.
        /// </summary>
        private int m_Index;
        private double m_X;
        /// <summary>
        /// The height of the value corner, measured from YOffset.
        /// </summary>
        private double m_Value;
        /// <summary>
        /// Shifts both the base and the value corner vertically by the same amount.
        /// </summary>
        private double m_YOffset;
        private double m_YBottom;
        private double m_Width = 1;

        /// <summary>
        /// The points keep their default value until a setter runs.
        /// </summary>
        public SingleBar()
        {
            m_aPoints = new PointD[2];
            m_aCalcPoints = new PointF[2];
        }

        /// <summary>
        /// Copies the fields and arrays element by element, replacing the arrays made by this(),
        /// but shares the same Pen and Brush instances.
        /// </summary>
        public SingleBar(SingleBar ObjectToCopy)
            : this()
        {
            if (ObjectToCopy != null)
            {
                m_Index = ObjectToCopy.Index;
                m_X = ObjectToCopy.X;
                m_Value = ObjectToCopy.Value;
                m_YOffset = ObjectToCopy.YOffset;
                m_YBottom = ObjectToCopy.YBottom;
                m_Width = ObjectToCopy.Width;

                m_aPoints = new PointD[ObjectToCopy.Points.Length];
                for (int i = 0; i < ObjectToCopy.Points.Length; i++)
                {
                    m_aPoints[i].X = ObjectToCopy.Points[i].X;
                    m_aPoints[i].Y = ObjectToCopy.Points[i].Y;
                }

                m_aCalcPoints = new PointF[ObjectToCopy.CalcPoints.Length];
                for (int i = 0; i < ObjectToCopy.CalcPoints.Length; i++)
                {
                    m_aCalcPoints[i].X = ObjectToCopy.CalcPoints[i].X; ;
                    m_aCalcPoints[i].Y = ObjectToCopy.CalcPoints[i].Y; ;
                }

                Brush = ObjectToCopy.Brush;
                Pen = ObjectToCopy.Pen;
                Visible = ObjectToCopy.Visible;
            }
        }

        /// <summary>
        /// Unlike the other setters, this one does not recalculate the points.
        /// </summary>
        public int Index
        {
            get { return m_Index; }
            set
            {
                m_Index = value;
            }
        }
        public double X
        {
            get { return m_X; }
            set
            {
                m_X = value;
                RecalcRealWorldPoints();
            }
        }
        /// <summary>
        /// Setting it keeps the width; for example, width 1 and XCentre 5 gives X 4.5.
        /// </summary>
        public double XCentre
        {
            get { return m_X + Width / 2; }
            set
            {
                m_X = value - Width / 2;
                RecalcRealWorldPoints();
            }
        }
        /// <summary>
        /// For example, YBottom 0, YOffset 2 and Value 7 give corners at Y 2 and Y 9. A Value below
        /// YBottom puts the value corner under the base, and the Min and Max tests below still
        /// handle it.
        /// </summary>
        public double Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                RecalcRealWorldPoints();
            }
        }
        public double YOffset
        {
            get { return m_YOffset; }
            set
            {
                m_YOffset = value;
                RecalcRealWorldPoints();
            }
        }
        public double YBottom
        {
            get { return m_YBottom; }
            set
            {
                m_YBottom = value;
                RecalcRealWorldPoints();
            }
        }
        public double Width
        {
            get { return m_Width; }
            set
            {
                if (value > 0)
                {
                    m_Width = value;
                    RecalcRealWorldPoints();
                }
                else
                {
                    // Throws for zero or negative values, leaving the old width and the points
                    // unchanged.
                    throw new ArgumentOutOfRangeException("Width", value, "The value assigned to the property must be greater than 0.");
                }
            }
        }

        /// <summary>
        /// Ignores the range, so any visible bar with two points counts as visible.
        /// </summary>
        public override bool IsVisible(double XMin, double XMax, double YMin, double YMax)
        {
            if (!Visible || m_aPoints == null || m_aPoints.Length < 2)
                return false;

            return true;
        }

        /// <summary>
        /// An inclusive box test. Min and Max let it handle a bar whose value corner lies below its
        /// base.
        /// </summary>
        public override bool RealPointIsSubset(PointD RealPoint)
        {
            double dXMin, dXMax, dYMin, dYMax;

            dXMin = Math.Min(m_aPoints[0].X, m_aPoints[1].X);
            dXMax = Math.Max(m_aPoints[0].X, m_aPoints[1].X);
            dYMin = Math.Min(m_aPoints[0].Y, m_aPoints[1].Y);
            dYMax = Math.Max(m_aPoints[0].Y, m_aPoints[1].Y);

            return ((RealPoint.X >= dXMin &&
                    RealPoint.X <= dXMax) &&
                    (RealPoint.Y >= dYMin &&
                    RealPoint.Y <= dYMax));
        }

        /// <summary>
        /// Widens each side by its tolerance; for example, corners at X 4..5 with XTolerance 0.2
        /// accept X 5.2.
        /// </summary>
        public override bool RealPointIsNearOrSubset(PointD RealPoint, double XTolerance, double YTolerance)
        {
            double dXMin, dXMax, dYMin, dYMax;

            dXMin = Math.Min(m_aPoints[0].X, m_aPoints[1].X) - XTolerance;
            dXMax = Math.Max(m_aPoints[0].X, m_aPoints[1].X) + XTolerance;
            dYMin = Math.Min(m_aPoints[0].Y, m_aPoints[1].Y) - YTolerance;
            dYMax = Math.Max(m_aPoints[0].Y, m_aPoints[1].Y) + YTolerance;

            return ((RealPoint.X >= dXMin &&
                    RealPoint.X <= dXMax) &&
                    (RealPoint.Y >= dYMin &&
                    RealPoint.Y <= dYMax));
        }

        public override void Paint(Graphics g, ref System.Drawing.Rectangle ClientRect)
        {
            if (!Visible)
                return;

            // Builds the pixel box from the two calculated points in either order.
            float fX = Math.Min(m_aCalcPoints[0].X, m_aCalcPoints[1].X);
            float fY = Math.Min(m_aCalcPoints[0].Y, m_aCalcPoints[1].Y);
            float fWidth = Math.Abs(m_aCalcPoints[1].X - m_aCalcPoints[0].X);
            float fHeight = Math.Abs(m_aCalcPoints[1].Y - m_aCalcPoints[0].Y);

            // Draws nothing when either pixel dimension is zero, for example when the value corner
            // maps to the same pixel row as the base.
            if (fWidth != 0 && fHeight != 0)
            {
                // Fills first and then outlines, both with the selection-dependent tools.
                g.FillRectangle(BrushCurrent, fX + ClientRect.X,
                                              fY + ClientRect.Y,
                                              fWidth,
                                              fHeight);
                g.DrawRectangle(PenCurrent, fX + ClientRect.X,
                                            fY + ClientRect.Y,
                                            fWidth,
                                            fHeight);
            }
        }
        /// <summary>
        /// Puts the base corner first and the value corner second. It must run after any change to
        /// X, Value, YOffset, YBottom or Width.
        /// </summary>
        protected void RecalcRealWorldPoints()
        {
            m_aPoints[0] = new PointD(m_X,
                                      m_YBottom + m_YOffset);
            m_aPoints[1] = new PointD(m_X + m_Width,
									  m_YOffset + m_Value);
        }
    }
}
