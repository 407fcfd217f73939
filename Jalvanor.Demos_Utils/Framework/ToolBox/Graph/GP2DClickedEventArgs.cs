/*
 * Carries the details of a mouse click on a 2D graph pane to event handlers. It holds the button
 * pressed, the click position in real-world coordinates and in pane pixel coordinates, and,
 * optionally, the graphical object that was hit. All values are fixed at construction and exposed
 * read-only.
 */
using System;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph
{
	public class GP2DClickedEventArgs : EventArgs
	{
		private MouseButtons					m_Button;
		private PointD							m_RealPoint;
		private System.Drawing.PointF			m_PanePoint;
		private GraphicalObject2D				m_GraphicalObject;

		/// <summary>
		/// Leaves every field at its default, so GraphicalObject is null and Button is
		/// MouseButtons.None.
		/// </summary>
		public GP2DClickedEventArgs()
		{}

		/// <summary>
		/// Leaves GraphicalObject null, for clicks that hit no object.
		/// </summary>
		public GP2DClickedEventArgs(MouseButtons Button, PointD RealPoint, System.Drawing.PointF PanePoint)
		{
			m_Button = Button;
			m_RealPoint = RealPoint;
			m_PanePoint = PanePoint;
		}

        public GP2DClickedEventArgs(MouseButtons Button, PointD RealPoint, System.Drawing.PointF PanePoint, GraphicalObject2D GraphicalObject)
		{
			m_Button = Button;
			m_RealPoint = RealPoint;
			m_PanePoint = PanePoint;
			m_GraphicalObject = GraphicalObject;
		}

		public MouseButtons Button
		{
			get {return m_Button;}
		}
		public PointD RealPoint
		{
			get {return m_RealPoint;}
		}
		public System.Drawing.PointF PanePoint
		{
			get {return m_PanePoint;}
		}
		public GraphicalObject2D GraphicalObject
		{
			get {return m_GraphicalObject;}
		}
		/// <summary>
		/// Returns only the real point's text, so the button and pane position don't appear.
		/// </summary>
		public override string ToString()
		{
			return m_RealPoint.ToString();
		}
	}
}
