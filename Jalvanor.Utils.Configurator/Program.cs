using System;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Shell;

namespace Jalvanor.Utils.Configurator
{
    /// <summary>
    /// Start of the Configurator.
    /// </summary>
    static class Program
    {
        #region Properties
        /// <summary>
        /// Gets or sets the IP address last read from or written to the device.
        /// </summary>
        public static string SelectedIP { get; set; }

        /// <summary>
        /// Gets or sets the TCP port last read from or written to the device.
        /// </summary>
        public static string SelectedPort { get; set; }
        #endregion

        /// <summary>
        /// The main entry point: args "&lt;ip&gt; &lt;port&gt;" connect over TCP/IP, "&lt;port name&gt;" over the serial line.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles have to be enabled before the first window is created, or the controls
            // keep the classic look.
            Application.EnableVisualStyles();
            // The command-line arguments go to the shell unchanged. Run returns only when the main
            // window has closed.
            Application.Run(new MainGUI(args, new MainControl(), false, true));
        }
    }
}
