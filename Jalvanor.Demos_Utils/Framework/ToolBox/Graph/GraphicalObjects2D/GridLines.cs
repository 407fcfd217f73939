/*
 * Draws single grid lines on a 2D graph: XGridLine is a vertical line at one X value and YGridLine
 * a horizontal line at one Y value. Each line keeps one real point in m_aPoints and one pixel
 * point in m_aCalcPoints. Visibility, hit tests and painting use only the coordinate on the line's
 * own axis.
 */
namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D {
    public class XGridLine : GraphicalObject2D {
        public XGridLine() : base() {
            m_aPoints = new DataTypes.PointD[1];
            m_aCalcPoints = new System.Drawing.PointF[1];
        }

        /// <summary>
        /// Fresh one-element arrays are allocated before copying, so the copy never shares point
        /// storage with ObjectToCopy. A null source just keeps these arrays and the base defaults.
        /// </summary>
        public XGridLine(XGridLine ObjectToCopy) : base() {
            m_aPoints = new DataTypes.PointD[1];
            m_aCalcPoints = new System.Drawing.PointF[1];

            if (ObjectToCopy != null) {
                m_aPoints[0].X = ObjectToCopy.Points[0].X;
                m_aPoints[0].Y = ObjectToCopy.Points[0].Y;

                m_aCalcPoints[0].X = ObjectToCopy.CalcPoints[0].X;
                m_aCalcPoints[0].Y = ObjectToCopy.CalcPoints[0].Y;

                Brush = ObjectToCopy.Brush;
                Pen = ObjectToCopy.Pen;
                Visible = ObjectToCopy.Visible;
            }
        }

        public override bool IsVisible(double XMin, double XMax, double YMin, double YMax) {
            if ((!Visible) || (m_aPoints == null) || (m_aPoints.Length < 1)) {
                return false;
            }
            // Only the X range is checked because the line spans the whole plot height; X 5 is
            // visible for XMin 0 and XMax 10, whatever YMin and YMax are.
            if ((m_aPoints[0].X < XMin) || (m_aPoints[0].X > XMax)) {
                return false;
            }
            return true;
        }

        public override bool RealPointIsSubset(DataTypes.PointD RealPoint) {
            return RealPoint.X == m_aPoints[0].X;
        }

        /// <summary>
        /// With X 5 and XTolerance 0.5, any RealPoint.X from 4.5 to 5.5 counts, both ends included.
        /// </summary>
        public override bool RealPointIsNearOrSubset(DataTypes.PointD RealPoint, double XTolerance, double YTolerance) {
            return ((RealPoint.X <= m_aPoints[0].X + XTolerance) && (RealPoint.X >= m_aPoints[0].X - XTolerance));
        }

        public override void Paint(System.Drawing.Graphics g, ref System.Drawing.Rectangle ClientRect) {
            if (!Visible) { return; }
            // Rectangle.Bottom is Y plus Height, the first row outside, hence Bottom - 1. With
            // ClientRect.X 10 and a pixel X of 30, the line is drawn in column 40.
            g.DrawLine(PenCurrent,
                        m_aCalcPoints[0].X + ClientRect.X, ClientRect.Y,
                        m_aCalcPoints[0].X + ClientRect.X, ClientRect.Bottom - 1);
        }
    }
    public class YGridLine : GraphicalObject2D {
        public YGridLine() : base() {
            m_aPoints = new DataTypes.PointD[1];
            m_aCalcPoints = new System.Drawing.PointF[1];
        }

        public YGridLine(YGridLine ObjectToCopy) : base() {
            m_aPoints = new DataTypes.PointD[1];
            m_aCalcPoints = new System.Drawing.PointF[1];

            if (ObjectToCopy != null) {
                m_aPoints[0].X = ObjectToCopy.Points[0].X;
                m_aPoints[0].Y = ObjectToCopy.Points[0].Y;

                m_aCalcPoints[0].X = ObjectToCopy.CalcPoints[0].X;
                m_aCalcPoints[0].Y = ObjectToCopy.CalcPoints[0].Y;

                Brush = ObjectToCopy.Brush;
                Pen = ObjectToCopy.Pen;
                Visible = ObjectToCopy.Visible;
            }
        }

        public override bool IsVisible(double XMin, double XMax, double YMin, double YMax) {
            if ((!Visible) || (m_aPoints == null) || (m_aPoints.Length < 1)) {
                return false;
            }
            // Mirror of XGridLine: only the Y range matters, since the line spans the full width.
            if ((m_aPoints[0].Y < YMin) || (m_aPoints[0].Y > YMax)) {
                return false;
            }
            return true;
        }

        public override bool RealPointIsSubset(DataTypes.PointD RealPoint) {
            return RealPoint.Y == m_aPoints[0].Y;
        }

        public override bool RealPointIsNearOrSubset(DataTypes.PointD RealPoint, double XTolerance, double YTolerance) {
            return ((RealPoint.Y <= m_aPoints[0].Y + YTolerance) && (RealPoint.Y >= m_aPoints[0].Y - YTolerance));
        }

        public override void Paint(System.Drawing.Graphics g, ref System.Drawing.Rectangle ClientRect) {
            if (!Visible) { return; }
            // Right is exclusive like Bottom, so the line ends at Right - 1.
            g.DrawLine(PenCurrent,
                        ClientRect.X, m_aCalcPoints[0].Y + ClientRect.Y,
                        ClientRect.Right - 1, m_aCalcPoints[0].Y + ClientRect.Y);
        }
    }
}
