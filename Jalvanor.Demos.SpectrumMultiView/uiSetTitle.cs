namespace Jalvanor.Demos.SpectrumMultiView
{
	/// <summary>
	/// Asks for the name of a thumbnail view.
	/// </summary>
	public partial class uiSetTitle : Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.UserInputBase
	{
//____________________________________________________________________________
		/// <summary>
		/// Creates the dialog showing the given name.
		/// </summary>
		public uiSetTitle(string Title)
		{
			InitializeComponent();
			this.Title = "Name of the view";
			tbxTitle.Text = Title;
		}

//____________________________________________________________________________
		/// <summary>
		/// Gets the name entered.
		/// </summary>
		public string ThumbnailTitle
		{
			// Returned as typed: not trimmed, and possibly empty.
			get{return tbxTitle.Text;}
		}
	}
}
