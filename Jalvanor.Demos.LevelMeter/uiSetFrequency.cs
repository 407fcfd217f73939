/*
 * Shows one center-frequency input in a user input panel titled "Center frequency". It exposes the
 * entered value as Fcent for reading and writing, and confirms the panel when Enter is pressed in
 * the field.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Jalvanor.Demos.LevelMeter
{
   public partial class uiSetFrequency : Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.UserInputBase
    {
        private NumberFormatInfo m_NFI = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();

        // Public constructors -----------------------------------------------
        //
        public uiSetFrequency()
        {
            InitializeComponent();

            this.Title = "Center frequency";
            this.fiCenterFrequency.Value = 0f;
        }
        /// <summary>
        /// Starts the field at the given frequency instead of 0.
        /// </summary>
        public uiSetFrequency(double Fcent)
        {
            InitializeComponent();

            this.Title = "Center frequency";
            this.fiCenterFrequency.Value = Fcent;
        }

        // Public properties -------------------------------------------------
        //
        public double Fcent
        {
            get { return this.fiCenterFrequency.Value; }
            set { this.fiCenterFrequency.Value = value; }
        }

        // Private methods ---------------------------------------------------
        //
        private void fiCenterFrequency_EnterKeyPressed(object sender, EventArgs e)
        {
            // Routes Enter in the frequency field to the base class's confirm-and-close path.
            this.OnConfirmClose();
        }
    }
}
