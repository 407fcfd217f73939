/*
 * Input panel for a single time value, built on UserInputBase around a TimeValueInput field.
 * TimeValue reads and writes that field, and pressing Enter in it calls OnConfirmClose.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace Jalvanor.Demos.Scope
{
	public partial class uiSetTimeValue : Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.UserInputBase
	{
		private NumberFormatInfo m_NFI = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();

//____________________________________________________________________________
		public uiSetTimeValue()
		{
			InitializeComponent();
			this.Title = "Time";
			tviTime.Value = 0;
		}

//____________________________________________________________________________
		public uiSetTimeValue(string Title, double Time)
		{
			InitializeComponent();
			this.Title = Title;
			// This constructor sets the label from the caption plus a colon, so the title "Delay"
			// shows "Delay:". The parameterless constructor keeps the label text set in
			// InitializeComponent.
			this.lblTime.Text = Title + ":";
			tviTime.Value = Time;
		}

//____________________________________________________________________________
		public double TimeValue
		{
			get{return tviTime.Value;}
			set{tviTime.Value = value;}
		}

//____________________________________________________________________________
		private void tviTime_EnterKeyPressed(object sender, EventArgs e)
		{
			OnConfirmClose();
		}

	}
}
