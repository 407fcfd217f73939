using System;

namespace Jalvanor.Demos.SpectrumMultiView
{
	/// <summary>
	/// Asks for a frequency range: start and stop frequency.
	/// </summary>
	public partial class uiSetFminFmax : Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.UserInputBase
	{
//____________________________________________________________________________
		/// <summary>
		/// Creates the dialog showing the given range.
		/// </summary>
		public uiSetFminFmax(double Fmin, double Fmax)
		{
			// InitializeComponent must run first so the inputs exist; it sets both to 0, which the
			// given range then overwrites.
			InitializeComponent();
			this.Title = "Frequency range";
			fiFmin.Value = Fmin;
			fiFmax.Value = Fmax;
		}

//____________________________________________________________________________
		/// <summary>
		/// Gets the start frequency [Hz].
		/// </summary>
		public double Fmin
		{
			get{return fiFmin.Value;}
		}

//____________________________________________________________________________
		/// <summary>
		/// Gets the stop frequency [Hz].
		/// </summary>
		public double Fmax
		{
			get{return fiFmax.Value;}
		}

//____________________________________________________________________________
		private void fiFrequency_EnterKeyPressed(object sender, EventArgs e)
		{
			// Enter in either field confirms like OK. Nothing here checks that Fmin is below Fmax.
			OnConfirmClose();
		}
	}
}
