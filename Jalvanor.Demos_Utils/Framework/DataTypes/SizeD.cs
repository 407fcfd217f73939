namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    using System.ComponentModel;

    /// <summary>
    /// This is a reference type without an Equals override, so == compares references. Two separate
    /// 2 x 3 sizes are not equal under it.
    /// </summary>
    public class SizeD
    {
        /// <summary>
        /// Empty is one shared instance with settable Width and Height. A write through it is seen
        /// everywhere Empty is used.
        /// </summary>
        public static readonly SizeD Empty = new SizeD(0, 0);
        
        private double m_Width;
        private double m_Height;

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="size"></param>
        public SizeD(SizeD size)
        {
            // A null size throws here.
            this.m_Width = size.Width;
            this.m_Height = size.Height;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public SizeD(double width, double height)
        {
            m_Width = width;
            m_Height = height;
        }
    
        /// <summary>
        /// Get/set the Height
        /// </summary>
        public double Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }

        /// <summary>
        /// Reports whether Size is the Empty Size
        /// </summary>
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // The check is exact, so -0.0 counts as empty but 1e-300 does not.
                return m_Width == 0 && m_Height == 0;
            }
        }

        /// <summary>
        /// Get/set the Width
        /// </summary>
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

        // --------------------- Static Variables and Methods ---------------------

        /// <summary>
        /// Subtraction
        /// </summary>
        /// <param name="sz1"></param>
        /// <param name="sz2"></param>
        /// <returns></returns>
        public static SizeD operator -(SizeD sz1, SizeD sz2)
        {
            // The operators and Add/Subtract always return a new instance and leave both operands
            // unchanged.
            return new SizeD(sz1.Width - sz2.Width, sz1.Height - sz2.Height);
        }

        /// <summary>
        /// Addition
        /// </summary>
        /// <param name="sz1"></param>
        /// <param name="sz2"></param>
        /// <returns></returns>
        public static SizeD operator +(SizeD sz1, SizeD sz2)
        {
            return new SizeD(sz1.Width + sz2.Width, sz1.Height + sz2.Height);
        }

        /// <summary>
        /// Adds 2 sizes
        /// </summary>
        /// <param name="sz1"></param>
        /// <param name="sz2"></param>
        /// <returns></returns>
        public static SizeD Add(SizeD sz1, SizeD sz2)
        {
            return new SizeD(sz1.Width + sz2.Width, sz1.Height + sz2.Height);
        }

        /// <summary>
        /// Subtracts 2 sizes
        /// </summary>
        /// <param name="sz1"></param>
        /// <param name="sz2"></param>
        /// <returns></returns>
        public static SizeD Subtract(SizeD sz1, SizeD sz2)
        {
            return new SizeD(sz1.Width - sz2.Width, sz1.Height - sz2.Height);
        }
    }
}
