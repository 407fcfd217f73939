using System;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph
{
	/// <summary>
	/// Event data of a zoom rectangle the user has drawn on the GraphPane2D, in real coordinates.
	/// </summary>
	public class GP2DUserZoomEventArgs : EventArgs
	{
		/// <summary>
		/// The borders are set once in the constructor and exposed only through getters, so every
		/// handler of one zoom sees the same values.
		/// </summary>
		private double							m_XMin;
		private double							m_XMax;
		private double							m_YMin;
		private double							m_YMax;

		/// <summary>
		/// Creates the event data of a user zoom.
		/// </summary>
		public GP2DUserZoomEventArgs(double XMin, double XMax, double YMin, double YMax)
		{
			m_XMin = XMin;
			m_XMax = XMax;
			m_YMin = YMin;
			m_YMax = YMax;
		}

		/// <summary>
		/// Gets the left border of the zoom rectangle.
		/// </summary>
		public double XMin
		{
			get {return m_XMin;}
		}
		/// <summary>
		/// Gets the right border of the zoom rectangle.
		/// </summary>
		public double XMax
		{
			get {return m_XMax;}
		}
		/// <summary>
		/// Gets the bottom border of the zoom rectangle.
		/// </summary>
		public double YMin
		{
			// GraphPane2D fills this from the bottom corner of the dragged rectangle, because
			// screen y grows downward.
			get {return m_YMin;}
		}
		/// <summary>
		/// Gets the top border of the zoom rectangle.
		/// </summary>
		public double YMax
		{
			get {return m_YMax;}
		}
	}
}
