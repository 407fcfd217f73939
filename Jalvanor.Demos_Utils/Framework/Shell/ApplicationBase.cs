/*
 * Base UserControl for an application hosted in the MainGUI shell. It receives the shell and a
 * CommunicationManager through write-only properties. It exposes virtual properties and hooks that
 * describe the connect options, background colour, sizing, full-screen support, configuration data
 * and key handling. Most defaults describe an application with no special needs. The Pending
 * setters and the connection-state handler throw until a derived control overrides them.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell
{
    using System;
    using System.Collections;   // contains IEnumerator interface
    using System.Collections.Generic;
    using System.ComponentModel;    // contains designtime components
    using System.Diagnostics;   // contains trace handling
    using System.Drawing;
    using System.Windows.Forms;

    using Jalvanor.Demos_Utils.Framework.DataTypes;
    using Jalvanor.Demos_Utils.Framework.Communication;

    /// <summary>
    /// Base class including all necessary functionality for a *good* application shell.
    /// </summary>
    public class IShellControlBase : UserControl
    {
        /// <summary>
        /// Mainform
        /// </summary>
        protected MainGUI m_Shell;

        /// <summary>
        /// Communication manager object
        /// </summary>
        protected CommunicationManager m_CommManager;

        /// <summary>
        /// Each of these setters throws NotImplementedException in the base class, so a derived
        /// control must override any of them that will be assigned.
        /// </summary>
        public virtual bool PendingDisconnect { set { throw new NotImplementedException("Youe must override the IShellControlBase-Property 'PendingDisconnect'!"); } }
        public virtual bool PendingShutdown { set { throw new NotImplementedException("Youe must override the IShellControlBase-Property 'PendingShutdown'!"); } }
        public virtual bool PendingFormClosing { set { throw new NotImplementedException("Youe must override the IShellControlBase-Property 'PendingFormClosing'!"); } }

        public virtual bool SendRemoteOn { get { return true; } }
        public virtual bool SendRemoteOff { get { return true; } }

        #region Properties

        /// <summary>
        /// If SniDevice is set or this application has a connect new device functionality
        /// </summary>
        public DeviceTypes Device
        {
            get
            {
                // Until a CommunicationManager is assigned, the device is reported as UNKNOWN.
                if (m_CommManager == null)
                    return DeviceTypes.UNKNOWN;
                return m_CommManager.Device;
            }
        }

        public virtual bool RemoteOnDemand { get { return false; } }

        /// <summary>
        /// CommunicationManager
        /// </summary>
        public CommunicationManager CommunicationManager
        {
            set
            {
                m_CommManager = value;
                // The value must not be null, because the handler is attached at once. Assigning a
                // new manager attaches to it without detaching from the previous one. The handler
                // below throws unless it is overridden.
                m_CommManager.ConnectionStateChanged += new ConnectionStateChangedEventHandler(m_CommManager_ConnectionStateChanged);
            }
        }

        public virtual bool IsOnDemandConnection { get { return false; } }

        /// <summary>
        /// Derived controls override this to react to connection changes reported by the assigned
        /// manager.
        /// </summary>
        protected virtual void m_CommManager_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Shell
        /// </summary>
        public MainGUI Shell
        {
            set
            {
                m_Shell = value;
            }
        }

        /// <summary>
        /// Both connect options are reported as visible unless a derived control overrides these.
        /// </summary>
        public virtual bool ConnectSerialVisible { get { return true; } }
        public virtual bool ConnectTCPIPVisible { get { return true; } }
        #endregion



        #region Methods

        public virtual Color ShellBackColor { get { return SystemColors.Control; } }
        public virtual bool IsSizeable { get { return true; } }

        public virtual bool AllowFullscreen { get { return false; } }
        public virtual void OnFullscreenChanged(bool IsFullscreen) { }
        public virtual void OnFirstShown() { }

        /// <summary>
        /// A null type means the application has no data of this kind. The matching data setter
        /// throws unless overridden, so the type and the data should be overridden together; the
        /// user configuration pair below works the same way.
        /// </summary>
        public virtual Type ApplConfigurationDataType { get { return null; } }
        public virtual object ApplConfigurationData
        {
            get { return null; }
            set { throw new NotImplementedException("The application doesn't support 'ApplicationConfigurationData' in the current version."); }
        }

        public virtual Type UserConfigurationDataType { get { return null; } }
        public virtual object UserConfigurationData
        {
            get { return null; }
            set { throw new NotImplementedException("The application doesn't support 'UserConfigurationData' in the current version."); }
        }

        /// <summary>
        /// Empty hooks for passing key events to the application; override only the ones needed.
        /// </summary>
        public virtual void OnShellKeyDown(KeyEventArgs e) { }
        public virtual void OnShellKeyPress(KeyPressEventArgs e) { }
        public virtual void OnShellKeyUp(KeyEventArgs e) { }

        #endregion

        /// <summary>
        /// Sets a zero margin and a default size of 946 by 541 while layout is suspended.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // IShellControlBase
            // 
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "IShellControlBase";
            this.Size = new System.Drawing.Size(946, 541);
            this.ResumeLayout(false);

        }
    }

}
