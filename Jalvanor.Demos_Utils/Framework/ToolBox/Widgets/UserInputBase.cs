/*
 * Base control for the content of an InputContainer dialog. The dialog reads Title, the button
 * settings and DialogIcon from it, and asks OnConfirm or OnCancel before closing. Subclasses call
 * OnUpdateGUI to have the dialog read those settings again. OnConfirmClose and OnCancelClose close
 * the dialog as if a button were pressed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    public class UserInputBase : UserControl
    {
        #region *** Events ***

        public event EventHandler GUIChanged;
        public event EventHandler ConfirmClose;
        public event EventHandler CancelClose;

        #endregion *** Events ***


        #region *** Public Props ***

        public UserInputBase()
        {
            InitializeComponent();
        }

        protected bool m_ConfirmButtonVisible = true;
        protected string m_Title = "UserInputBase";
        protected string m_ConfirmButtonText = "OK";
        protected string m_CancelButtonText = "Cancel";
        protected System.Drawing.Icon m_DialogIcon = null;

        /// <summary>
        /// Setting these properties raises no event; call OnUpdateGUI afterwards so an open dialog
        /// shows the change.
        /// </summary>
        public string Title 
        { 
            get { return m_Title; } 
            set { m_Title = value; }
        }

        public bool ConfirmButtonVisible 
        {
            get { return m_ConfirmButtonVisible; }
            set { m_ConfirmButtonVisible = value; }
        }

        public string ConfirmButtonText
        {
            get { return m_ConfirmButtonText; }
            set { m_ConfirmButtonText = value; }
        }

        public string CancelButtonText
        {
            get { return m_CancelButtonText; }
            set { m_CancelButtonText = value; }
        }

        public System.Drawing.Icon DialogIcon
        {
            get { return m_DialogIcon; }
            set { m_DialogIcon = value; }
        }

        #endregion *** Public Props ***
	
        #region *** Abstract or Virtual Methods ***

        /// <summary>
        /// Checked before the dialog closes with OK; returning false keeps it open.
        /// </summary>
        public virtual bool OnConfirm() { return true; }

        /// <summary>
        /// Checked before the dialog closes by cancel or by any other close; returning false keeps
        /// it open.
        /// </summary>
        public virtual bool OnCancel() { return true; }

        /// <summary>
        /// Called for closes not started by the buttons or close events, just before OnCancel is
        /// asked.
        /// </summary>
        public virtual void OnParentFormClosing() { }

        #endregion *** Abstract or Virtual Methods ***

        
        #region *** Event Methods ***

        protected void OnUpdateGUI()
        {
            if (GUIChanged != null) { GUIChanged(this, new EventArgs()); }
        }

        /// <summary>
        /// The hosting dialog still asks OnConfirm before it closes.
        /// </summary>
        protected void OnConfirmClose() 
        {
            if (ConfirmClose != null) { ConfirmClose(this, new EventArgs()); }
        }
        protected void OnCancelClose() 
        {
            if (CancelClose != null) { CancelClose(this, new EventArgs()); }
        }

		#endregion *** Event Methods ***

        #region *** Component Designer ***

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserInputBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "UserInputBase";
            this.Size = new System.Drawing.Size(158, 79);
            this.ResumeLayout(false);
        }

        #endregion *** Component Designer ***
    }
}
