/*
 * An abstract base for drawable 2D objects. It holds real-world points and their pixel
 * counterparts, pens and brushes for the normal and selected states, and flags for visibility,
 * selection and sort order. Subclasses size the point arrays and implement the visibility test,
 * the hit tests against a real point, and Paint. PenCurrent and BrushCurrent choose the selected
 * or normal drawing tools according to the Selected flag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Jalvanor.Demos_Utils.Framework.DataTypes;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D
{
    public abstract class GraphicalObject2D
    {
        protected string m_Name = string.Empty;
        protected PointD[] m_aPoints;
        /// <summary>
        /// Pixel positions relative to the client rectangle, read by Paint; none of the shown
        /// classes derives them from m_aPoints.
        /// </summary>
        protected PointF[] m_aCalcPoints;

        /// <summary>
        /// The defaults are shared stock pens and brushes, so the same instances are reused across
        /// objects.
        /// </summary>
        protected Pen m_Pen = Pens.Black;
        protected Brush m_Brush = Brushes.Black;

        protected Pen m_PenSelected = Pens.Yellow;
        protected Brush m_BrushSelected = Brushes.Red;

        protected bool m_Visible = true;
        protected bool m_Selected;
        /// <summary>
        /// Starts false, unlike Visible.
        /// </summary>
        protected bool m_Enabled;

        protected int m_SortID;

        public GraphicalObject2D()
		{
			m_aPoints = null;
			m_aCalcPoints = null;
		}

		public string Name
		{
			get {return m_Name;}
			set {m_Name = value;}
		}
		public bool Visible
		{
			get {return m_Visible;}
			set {m_Visible = value;}
		}
		public bool Selected
		{
			get {return m_Selected;}
			set {m_Selected = value;}
		}
		public bool Enabled
		{
			get {return m_Enabled;}
			set {m_Enabled = value;}
		}
		public PointD[] Points
		{
			get 
			{
				return m_aPoints;
			}
			// Rejects null and, once an array exists, any array of a different length, so a
			// subclass keeps its point count. The array is stored by reference, not copied.
			set 
			{
				if (value == null)
				{
					throw new NullReferenceException("This property can't be null!");
				}

				if(m_aPoints != null)
				{
					if(value.Length != m_aPoints.Length)
					{
						throw new ArgumentOutOfRangeException("Points", value, "The size of the array assigned to the property is not equal to the property array size.");
					}
				}

				m_aPoints = value;
			}
		}
		/// <summary>
		/// Returns the array itself, so callers can still change its elements in place.
		/// </summary>
		public PointF[] CalcPoints
		{
			get {return m_aCalcPoints;}
		}
		public Pen Pen
		{
			get {return m_Pen;}
			set {m_Pen = value;}
		}
		public Brush Brush
		{
			get {return m_Brush;}
			set {m_Brush = value;}
		}
		public Pen PenSelected
		{
			get {return m_PenSelected;}
			set {m_PenSelected = value;}
		}
		public Brush BrushSelected
		{
			get {return m_BrushSelected;}
			set {m_BrushSelected = value;}
		}
		public int SortID
		{
			get {return m_SortID;}
			set {m_SortID = value;}
		}

		/// <summary>
		/// Selection swaps only the drawing tools; nothing else in painting depends on Selected.
		/// </summary>
		protected Pen PenCurrent
		{
			get
			{
				if (m_Selected)
					return m_PenSelected;
				else
					return m_Pen;
			}
		}
		protected Brush BrushCurrent
		{
			get
			{
				if (m_Selected)
					return m_BrushSelected;
				else
					return m_Brush;
			}
		}
		
		public void ClearPoints()
		{
			m_aPoints = null;
			m_aCalcPoints = null;
		}

		/// <summary>
		/// Also nulls the pens and brushes, so painting afterwards receives null drawing tools
		/// until new ones are assigned. GraphicalLayer2D.Clear calls this on each object.
		/// </summary>
		public void Clear()
		{
			m_Name = string.Empty;
			ClearPoints();
			m_Pen = null;
			m_Brush = null;
			m_PenSelected = null;
			m_BrushSelected = null;
        }
        public abstract bool IsVisible(double XMin, double XMax, double YMin, double YMax);
		/// <summary>
		/// A convenience overload that tests against the pane's current X and Y range.
		/// </summary>
		public bool IsVisible(GraphPane2D Pane)
		{
			return (IsVisible(Pane.XMin, Pane.XMax, Pane.YMin, Pane.YMax));
		}


        /// <summary>
        /// Hit tests in real coordinates: this one checks exact membership, and the next widens it
        /// by a tolerance on each axis.
        /// </summary>
        public abstract bool RealPointIsSubset(PointD RealPoint);
        public abstract bool RealPointIsNearOrSubset(PointD RealPoint, double XTolerance, double YTolerance);

        public abstract void Paint(Graphics g, ref System.Drawing.Rectangle ClientRect);
	}
}
