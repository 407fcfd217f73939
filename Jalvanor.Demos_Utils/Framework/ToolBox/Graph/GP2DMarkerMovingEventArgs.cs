using System;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph
{
	/// <summary>
	/// Event data of a marker moving on the GraphPane2D.
	/// </summary>
	public class GP2DMarkerMovingEventArgs : EventArgs
	{
	}
}
