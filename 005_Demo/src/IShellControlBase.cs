/*
 * Serves as the base UserControl hosted by the shell window, exposing virtual properties whose
 * defaults a derived control overrides to tell the shell about itself: which connect options to
 * show, back color, sizing, fullscreen support and configuration data. The shell hands in itself
 * and a CommunicationManager through write-only setters, and assigning the manager subscribes to
 * its connection state event. Several members throw NotImplementedException in this class, so a
 * derived control must override each one that gets called on it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Jalvanor.Demos_Utils.Framework.Communication;

namespace Jalvanor.Demos_Utils.Framework.Shell
{
	public class IShellControlBase:UserControl
	{
		#region Las modificaciones de 18-07-08

        protected MainGUI m_Shell;
        protected CommunicationManager m_CommManager;

        /// <summary>
        /// Setting this on a control that does not override it throws; the same holds for
        /// PendingShutdown and PendingFormClosing.
        /// </summary>
        public virtual bool PendingDisconnect
        {
         set 
            { 
                throw new System.NotImplementedException("Youe must override the IShellControlBase-Property 'PendingDisconnect'!");
            }
        }

        public virtual bool PendingShutdown
        {
            set 
            { 
                throw new System.NotImplementedException("Youe must override the IShellControlBase-Property 'PendingShutdown'!");
            }
        }

        public virtual bool PendingFormClosing
        {
            set 
            { 
                throw new System.NotImplementedException("Youe must override the IShellControlBase-Property 'PendingFormClosing'!");
            }
        }

        public virtual bool SendRemoteOn
        {
            get { return true; }
        }
        public virtual bool SendRemoteOff
        {
            get { return true; }
        }
        public virtual bool RemoteOnDemand
        {
            get { return false; }
        }

        // Indicates if this is an on-demand device
        public virtual bool IsOnDemandConnection
        {
        	get { return false; }
        }

        /// <summary>
        /// Reports UNKNOWN until a CommunicationManager has been assigned, then returns the
        /// manager's own device type.
        /// </summary>
        public Jalvanor.Demos_Utils.Framework.Communication.DeviceTypes Device
        {
        	get
        	{
        		if (this.m_CommManager == null)
        		{
        			return Jalvanor.Demos_Utils.Framework.Communication.DeviceTypes.UNKNOWN;
        		}
        		else
        		{
        			return this.m_CommManager.Device;
        		}
        	}
        }

        public CommunicationManager CommunicationManager
        {
            set
            {
                // A null value throws NullReferenceException on the next line when its event is
                // accessed. Each assignment adds one subscription, and nothing here removes one.
                this.m_CommManager = value;
                this.m_CommManager.ConnectionStateChanged += new ConnectionStateChangedEventHandler(this.m_CommManager_ConnectionStateChanged);
            }
        }

        /// <summary>
        /// Runs for every connection state change once a manager is assigned, and throws unless a
        /// derived class overrides it.
        /// </summary>
        protected virtual void m_CommManager_ConnectionStateChanged(object sender, Communication.ConnectionStateChangedEventArgs e)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Write-only; stored in m_Shell so derived controls can call back into the shell.
        /// </summary>
        public MainGUI Shell
        {
            set{this.m_Shell = value;}
        }

        #endregion

        public virtual bool ConnectSerialVisible
        {
            get { return true; }
        }
        public virtual bool ConnectTCPIPVisible
        {
            get { return true; }
        }

        public virtual Color ShellBackColor
        {
        	get { return System.Drawing.SystemColors.Control; }
        }
        public virtual bool IsSizeable
        {
        	get { return true; }
        }
        public virtual bool AllowFullscreen
        {
        	get { return false; }
        }
        public virtual void OnFullscreenChanged(bool IsFullscreen)
        {
        }

        public virtual void OnFirstShown()
        {
        }

        /// <summary>
        /// Defaults to a null type and a null value; a control that provides application
        /// configuration must override the type, the getter and the setter, since the base setter
        /// throws. User configuration below follows the same pattern.
        /// </summary>
        public virtual Type ApplConfigurationDataType
        {
        	get { return null; }
        }
        public virtual object ApplConfigurationData
        {
        	get { return null; }
        	set
        	{
                throw new NotImplementedException("The application doesn't support 'ApplicationConfigurationData' in the current version.");
        	}
        }

        public virtual Type UserConfigurationDataType
        {
        	get {return null;}
        }

        public virtual object UserConfigurationData
        {
        	get { return null; }
        	set
        	{
                throw new NotImplementedException("The application doesn't support 'UserConfigurationData' in the current version.");
        	}
        }

		/// <summary>
		/// These key hooks do nothing unless a derived control overrides them.
		/// </summary>
		public virtual void OnShellKeyDown(KeyEventArgs e)
		{}

		public virtual void OnShellKeyPress(KeyPressEventArgs e)
		{}

		public virtual void OnShellKeyUp(KeyEventArgs e)
		{}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
		#endregion
    }
}
