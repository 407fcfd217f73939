namespace Jalvanor.Demos_Utils.Framework.Features.Preamp
{
	/// <summary>
	/// Handles a change of the preamp state.
	/// </summary>
	/// <param name="sender">The preamp feature.</param>
	/// <param name="e">The new state of the preamp.</param>
	public delegate void PreampStateEventHandler(object sender, PreampStateEventArgs e);
}
