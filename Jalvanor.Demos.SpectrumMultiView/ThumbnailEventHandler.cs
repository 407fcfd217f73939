namespace Jalvanor.Demos.SpectrumMultiView
{
	/// <summary>
	/// Handles an event of a thumbnail view, e.g. its selection.
	/// </summary>
	public delegate void ThumbnailEventHandler(object sender, ThumbnailEventArgs e);
}
