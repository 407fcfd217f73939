using System;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Shell;

namespace Jalvanor.Demos.SpectrumMultiView
{
    /// <summary>
    /// Start of the SpectrumMultiView demo.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point: args "&lt;ip&gt; &lt;port&gt;" connect over TCP/IP, "&lt;port name&gt;" over the serial line.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // The command-line arguments go straight to MainGUI, which hosts a new MainControl;
            // Run blocks until that form closes.
            Application.Run(new MainGUI(args, new MainControl(), false, true));
        }
    }
}
