/*
 * Input panel for a center frequency, built on UserInputBase around a FrequencyInput field. Fcent
 * reads and writes that field directly. Pressing Enter in the field calls OnConfirmClose, so the
 * input can be confirmed from the keyboard.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace Jalvanor.Demos.Scope
{
	public partial class uiSetFrequency : Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.UserInputBase
	{
//____________________________________________________________________________
		private NumberFormatInfo m_NFI = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();

//____________________________________________________________________________
		public uiSetFrequency()
		{
			// InitializeComponent must run first, because it creates fiCenterFrequency, which the
			// next lines set.
			InitializeComponent();

			this.Title = "Center frequency";
			fiCenterFrequency.Value = 0;
		}

//____________________________________________________________________________
		public uiSetFrequency(double Fcent)
		{
			InitializeComponent();
			this.Title = "Center frequency";
			fiCenterFrequency.Value = Fcent;
		}

//____________________________________________________________________________
		public double Fcent
		{
			get{return fiCenterFrequency.Value;}
			set{fiCenterFrequency.Value = value;}
		}

//____________________________________________________________________________
        private void fiCenterFrequency_EnterKeyPressed(object sender, EventArgs e)
        {
            // Enter in the field acts the same as confirming the panel.
            OnConfirmClose();
        }

	}
}
