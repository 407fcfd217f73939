namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    using System.Globalization;

    /// <summary>
    /// A point with double precision coordinates (the double counterpart of System.Drawing.PointF)
    /// </summary>
    public struct PointD
    {
        private double m_X;
        private double m_Y;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public PointD(double X, double Y)
        {
            m_X = X;
            m_Y = Y;
        }

        /// <summary>
        /// Get/set the X coordinate
        /// </summary>
        public double X
        {
            get
            {
                return m_X;
            }
            set
            {
                m_X = value;
            }
        }

        /// <summary>
        /// Get/set the Y coordinate
        /// </summary>
        public double Y
        {
            get
            {
                return m_Y;
            }
            set
            {
                m_Y = value;
            }
        }

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static bool operator ==(PointD pt1, PointD pt2)
        {
            // Coordinates are compared exactly, so a point holding NaN is unequal to itself under
            // == and Equals.
            return pt1.X == pt2.X && pt1.Y == pt2.Y;
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static bool operator !=(PointD pt1, PointD pt2)
        {
            return !(pt1 == pt2);
        }

        /// <summary>
        /// Reports whether obj is a PointD with the same coordinates
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return obj is PointD && (PointD)obj == this;
        }

        /// <summary>
        /// Hash code of the coordinates
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Y is shifted so that (1, 2) and (2, 1) do not always collapse to the same hash, as a
            // plain XOR would.
            return m_X.GetHashCode() ^ (m_Y.GetHashCode() << 1);
        }

        /// <summary>
        /// Returns the point as text
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The current culture sets the decimal separator, so German settings give "{X=1,5,
            // Y=2}". The text is meant for display, not for parsing.
            return "{X=" + m_X.ToString(CultureInfo.CurrentCulture) + ", Y=" + m_Y.ToString(CultureInfo.CurrentCulture) + "}";
        }
    }
}
