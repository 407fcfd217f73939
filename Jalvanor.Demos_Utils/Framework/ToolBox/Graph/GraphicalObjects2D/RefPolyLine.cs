/*
 * Represents a line drawn through its pixel points, whose data is meant to come from an
 * IDataReference rather than the Points setter. It also stores a pixel compression mode and a
 * trace index, neither of which is used here. InitializeCalcPoints sizes the pixel array, and
 * Paint draws whatever it holds. Visibility ignores the range, and hit tests never match.
 */
using System;
using System.Drawing;
using Jalvanor.Demos_Utils.Framework.DataTypes;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
    public class RefPolyLine : GraphicalObject2D, IRefPixelCompression
	{
		private PixelCompressionMode	m_PixelCompressed;
		private IDataReference			m_DataReference;

		public int		TraceIndex;

		public RefPolyLine()
		{
			m_aPoints = new PointD[0];
			m_aCalcPoints = new PointF[0];
		}

		/// <summary>
		/// Copies only the pixel points and visibility, and clones Pen and Brush so the copy owns
		/// its own tools. The real points, DataReference, compression mode and TraceIndex are not
		/// copied.
		/// </summary>
		public RefPolyLine(RefPolyLine ObjectToCopy) : this()
		{
			if (ObjectToCopy != null)
			{
				m_aCalcPoints = new PointF[ObjectToCopy.CalcPoints.Length];
				for (int i = 0; i < ObjectToCopy.CalcPoints.Length; i++)
				{
					m_aCalcPoints[i].X = ObjectToCopy.CalcPoints[i].X;
					m_aCalcPoints[i].Y = ObjectToCopy.CalcPoints[i].Y;
				}

				Brush = (Brush)ObjectToCopy.Brush.Clone();
				Pen = (Pen)ObjectToCopy.Pen.Clone();
				Visible = ObjectToCopy.Visible;
			}
		}

		public PixelCompressionMode PixelCompressed
		{
			get {return m_PixelCompressed;}
			set {m_PixelCompressed = value;}
		}
		public IDataReference DataReference
		{
			get {return m_DataReference;}
			set {m_DataReference = value;}
		}
        /// <summary>
        /// Hides the base property rather than overriding it, so only calls made through a
        /// RefPolyLine reference reach this throwing setter.
        /// </summary>
        public PointD[] Points
        {
            get
            {
                return m_aPoints;
            }
            set { throw new Exception("This GraphicalObject2D needs a IDataReference."); }
        }

		/// <summary>
		/// Any visible instance counts as being in range.
		/// </summary>
		public override bool IsVisible(double XMin, double XMax, double YMin, double YMax)
		{
			if (! Visible)
				return false;

			return true;
		}

		/// <summary>
		/// Never reports a hit, and neither does the tolerance version below.
		/// </summary>
		public override bool RealPointIsSubset(PointD RealPoint)
		{
            return false;
		}

		public override bool RealPointIsNearOrSubset(PointD RealPoint, double XTolerance, double YTolerance)
		{
            return false;
		}

		/// <summary>
		/// Die Anzahl der Pixel auf die das RefPolyLineObject komprimiert werden soll, wird an dieser Stelle festgelegt.
		/// </summary>
		/// <param name="NumberOfValues">Anzahl der noetigen Calculation Points.</param>
		public void InitializeCalcPoints(int NumberOfValues)
		{
			// Reallocates only when the size changes, so repeated calls with the same count keep
			// the existing array and its values.
			if (m_aCalcPoints == null ||
				m_aCalcPoints.Length != NumberOfValues)
			{
				m_aCalcPoints = null;
				m_aCalcPoints = new PointF[NumberOfValues];
			}
		}

		public override void Paint(Graphics g, ref System.Drawing.Rectangle ClientRect)
		{
			// Needs at least two points to draw.
			if ((! Visible)||
				m_aCalcPoints == null ||
				m_aCalcPoints.Length < 2)
				return;

			// Tension 0 makes DrawCurve draw straight segments between consecutive points.
			g.DrawCurve(PenCurrent, m_aCalcPoints, 0); 
		}
	}
}
