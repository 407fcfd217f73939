using System;
using System.IO;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Stubs;

namespace Jalvanor.Tests
{
    /// <summary>
    /// One program as its Program.Main joins it (MainGUI with the program's main control),
    /// started on the test UI thread against an in-process device stand-in.
    /// </summary>
    internal sealed class ProgramSession : IDisposable
    {
        #region Construction
        /// <summary>
        /// Starts the stand-in and the program; with Connect it passes "127.0.0.1 &lt;port&gt;" as the program arguments.
        /// </summary>
        public ProgramSession(Func<IShellControlBase> CreateMainControl, bool Connect = true, DeviceStandIn Device = null, bool KeepSettings = false)
        {
            this.Device = Device ?? new DeviceStandIn();
            if (Device == null)
            {
                this.Device.Start(0);
            }
            // Without Connect the program gets no arguments and starts unconnected.
            string[] args = Connect ? new string[] { "127.0.0.1", this.Device.Port.ToString() } : new string[0];
            Gui.Run(() =>
            {
                MainControl = CreateMainControl();
                // Deleting the settings file makes each program start from defaults. File.Delete
                // does nothing when the file is absent.
                if (!KeepSettings)
                {
                    File.Delete(SettingsFile(MainControl.GetType()));
                }
                Shell = new MainGUI(args, MainControl, false, true);
                Shell.Show();
            });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the device stand-in the program talks to.
        /// </summary>
        public DeviceStandIn Device { get; private set; }

        /// <summary>
        /// Gets the shell window.
        /// </summary>
        public MainGUI Shell { get; private set; }

        /// <summary>
        /// Gets the program's main control.
        /// </summary>
        public IShellControlBase MainControl { get; private set; }

        /// <summary>
        /// Gets the state of the program's connection.
        /// </summary>
        public CommunicationManager.ConnectionStates State
        {
            // This property marshals to the UI thread. Communication does not, and must be called
            // there.
            get { return Gui.Run(() => Communication.ConnectionState); }
        }

        /// <summary>
        /// Gets the program's communication manager (call on the UI thread).
        /// </summary>
        public CommunicationManager Communication
        {
            // The private field is read by name, so it must match the main control's field.
            get { return Gui.Field<CommunicationManager>(MainControl, "m_CommManager"); }
        }

        /// <summary>
        /// Gets the text of the status bar.
        /// </summary>
        public string StatusText
        {
            get { return Gui.Run(() => string.Join(" | ", Array.ConvertAll(StatusItems(), i => i.Text))); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The settings file MainGUI keeps for a program.
        /// </summary>
        public static string SettingsFile(Type MainControlType)
        {
            // The file sits beside MainGUI's assembly, named after the main control's assembly
            // plus ".confxml".
            string folder = Path.GetDirectoryName(typeof(MainGUI).Assembly.Location);
            return Path.Combine(folder, MainControlType.Assembly.GetName().Name + ".confxml");
        }

        private ToolStripItem[] StatusItems()
        {
            StatusStrip strip = Gui.Field<StatusStrip>(Shell, "statusStrip");
            // The items are copied to an array so Array.ConvertAll can map their texts.
            ToolStripItem[] items = new ToolStripItem[strip.Items.Count];
            strip.Items.CopyTo(items, 0);
            return items;
        }

        /// <summary>
        /// Gets a shell menu item by its field name (e.g. "toolStripMenuItemDisconnect").
        /// </summary>
        public ToolStripMenuItem ShellMenu(string Name)
        {
            return Gui.Run(() => Gui.Field<ToolStripMenuItem>(Shell, Name));
        }

        /// <summary>
        /// Clicks a menu item without waiting for what it opens.
        /// </summary>
        public void Click(ToolStripItem Item)
        {
            // The click is posted because a click that opens a modal dialog returns only when the
            // dialog closes. The test must stay free to answer it.
            Gui.Post(() => Item.PerformClick());
        }

        /// <summary>
        /// Gets a field of the main control (a control the designer created, or a feature).
        /// </summary>
        public T Control<T>(string Name)
        {
            return Gui.Run(() => Gui.Field<T>(MainControl, Name));
        }

        /// <summary>
        /// Waits until the program is connected.
        /// </summary>
        public void WaitConnected()
        {
            // No limit is passed here, so the wait's own default applies.
            Gui.WaitUntil(() => Communication.ConnectionState == CommunicationManager.ConnectionStates.Connected, "connected");
        }

        /// <summary>
        /// Closes the program (answering the close questions) and stops the stand-in.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // An open modal dialog would keep the shell from closing, so dialogs are cancelled
                // first.
                CloseStrayForms();
                if (!Gui.Run(() => Shell.IsDisposed))
                {
                    Gui.Post(() => Shell.Close());
                    DateTime end = DateTime.UtcNow.AddSeconds(15);
                    // For up to 15 seconds, each form titled "Connection" other than the shell is
                    // answered with Cancel, until the shell is gone or hidden.
                    while (!Gui.Run(() => Shell.IsDisposed || !Shell.Visible) && DateTime.UtcNow < end)
                    {
                        Form question = Gui.FindForm("Connection");
                        if (question != null && question != Shell)
                        {
                            Gui.ClickButton(question, "Cancel");
                        }
                        System.Threading.Thread.Sleep(50);
                    }
                }
                CloseStrayForms();
            }
            finally
            {
                Device.Stop();
            }
        }

        /// <summary>
        /// Closes every form a failed test left open.
        /// </summary>
        public static void CloseStrayForms()
        {
            Gui.Run(() =>
            {
                // The open forms are copied to a list so forms closing during the loop do not
                // change the collection being walked.
                foreach (Form form in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    if (form.Modal)
                    {
                        // Setting DialogResult on a modal form closes it. Modeless forms are left
                        // alone.
                        form.DialogResult = DialogResult.Cancel;
                    }
                }
            });
        }
        #endregion
    }
}
