using System;
using System.Windows.Forms;

namespace Jalvanor.Utils.CyreTix
{
    /// <summary>
    /// Start of CyreTix, the device finder.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // This must run before the main form is created so that its controls get visual
            // styles.
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}
