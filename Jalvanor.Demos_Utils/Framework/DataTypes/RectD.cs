namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// This structure is used by all of the methods and properties that operate on Rectangles.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public struct RectD
    {
        /// <summary>
        /// Represents an Empty rectangle
        /// </summary>
        public static readonly RectD Empty;
        /// <summary>
        /// Only position and size are stored; Right and Bottom are derived from them. The default
        /// value of the struct, which is also Empty, has all four at zero.
        /// </summary>
        private double m_X;
        private double m_Y;

        private double m_Width;
        private double m_Height;

        /// <summary>
        /// Creates a Rectangle from a PointD and a Size
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="size"></param>
        public RectD(PointD pt, SizeD size)
        {
            m_X = pt.X;
            m_Y = pt.Y;
            m_Width = size.Width;
            m_Height = size.Height;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="rect"></param>
        public RectD(RectD rect)
        {
            this.m_X = rect.X;
            this.m_Width = rect.Width;
            this.m_Y = rect.Y;
            this.m_Height = rect.Height;
        }

        /// <summary>
        /// Reports whether Rectangle is the Empty Rectangle.
        /// </summary>
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // Zero width or height counts as empty whatever the position. A negative size is
                // not empty, so normalize first if that matters.
                return this.Width == 0 || this.Height == 0;
            }
        }

        /// <summary>
        /// Left
        /// </summary>
        public double X
        {
            get
            {
                return m_X;
            }
            set { m_X = value; }
        }

        /// <summary>
        /// Left (same as X)
        /// </summary>
        [XmlIgnore]
        public double Left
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
        /// Top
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
        /// Top (same as Y)
        /// </summary>
        [XmlIgnore]
        public double Top
        {
            get
            {
                return m_Y;
            }
            set
            {
                this.m_Y = value;
            }
        }

        /// <summary>
        /// Right, Bottom, Left and Top are XmlIgnore, so only X, Y, Width and Height are
        /// serialized.
        /// </summary>
        [XmlIgnore]
        public double Right
        {
            get
            {
                return this.m_X + this.m_Width;
            }
            set
            {
                // Setting Right keeps X and changes Width. With X = 10, setting Right = 4 gives
                // Width = -6.
                m_Width = value - m_X;
            }
        }

        [XmlIgnore]
        public double Bottom
        {
            get
            {
                return this.m_Y + this.m_Height;
            }
            set
            {
                // Setting Bottom keeps Y and changes Height, which goes negative when Bottom is
                // above Y.
                m_Height = value - m_Y;
            }
        }

        public double Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        public double Height
        {
            get
            {
                return m_Height;
            }
            set { m_Height = value; }
        }

        /// <summary>
        /// Location of the rectangle
        /// </summary>
        [XmlIgnore]
        public PointD Location
        {
            set
            {
                this.m_X = value.X;
                this.m_Y = value.Y;
            }
            get
            {
                // A new point is returned, so changing it does not move the rectangle. Assign
                // Location instead.
                return new PointD(this.Left, this.Top);
            }
        }

        /// <summary>
        /// Normalizes the Rectangle
        /// </summary>
        public void Normalize()
        {
            double yTemp = 0;
            if (this.Left > this.Right)
            {
                // Left must be set before Right, because the Right setter subtracts the new X. For
                // X = 10 and Width = -6: yTemp = 10, Left = 4, then Right = 10 gives Width = 6.
                yTemp = Left;
                Left = Right;
                Right = yTemp;
            }
            if (Top > Bottom)
            {
                // Same order for the vertical pair: Top before Bottom, so Height is computed from
                // the new Y.
                yTemp = Top;
                Top = Bottom;
                Bottom = yTemp;
            }
        }
    }
}
