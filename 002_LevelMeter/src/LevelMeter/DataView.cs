using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
namespace Jalvanor.Demos.LevelMeter
{
    public class DataView : UserControl
    {
        public System.Globalization.NumberFormatInfo NFI;
        public string InfoLabelText { get; set; }
        public System.Drawing.Color InfoLabelBackColor { get; set; }
        public System.Drawing.Color InfoLabelForeColor { get; set; }
        public int Updates;
        public void ResetDisplayControls() { }
        public void OnNewValues(LevelGetCommand Command, string Unit, bool ParametersChanged, ref bool AddDataSuccess) { Updates++; AddDataSuccess = true; }
    }
}
