/*
 * Shows a UserInputBase control in a modal dialog with confirm and cancel buttons and returns the
 * DialogResult. The static Show overloads allow one dialog at a time through m_Instance; each
 * creates the form, runs ShowDialog and disposes the form afterwards. While the dialog is open, it
 * copies the title, button texts and icon from the hosted control and copies them again on the
 * control's GUIChanged event. The control's ConfirmClose and CancelClose events act like the two
 * buttons. Each close path asks the control first through OnConfirm or OnCancel.
 * m_PendingCloseHandled stops FormClosing from asking again once a button or event path has
 * decided.
 */
using System;
using System.Windows.Forms;


namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    public class InputContainer : Form
    {
        #region *** Private ***
        /// <summary>
        /// Private, so outside code reaches the dialog only through Show, which keeps m_Instance in
        /// step. With a null control the dialog stays empty and both buttons close with Cancel.
        /// </summary>
        private InputContainer(UserInputBase GUI)
        {
            m_GUI = GUI;
            InitializeComponent();
            if (m_GUI != null)
            {
                this.pnlButtons.SuspendLayout();
                this.SuspendLayout();
                // The form is sized from the control, 20 pixels wider and 75 taller, leaving room
                // for the frame and the button panel docked below.
                this.Width = 20 + m_GUI.Width;
                this.Height = 75 + m_GUI.Height;

                this.pnlClient.Controls.Add(m_GUI);
                m_GUI.Location = new System.Drawing.Point(0, 0);
                m_GUI.Dock = System.Windows.Forms.DockStyle.Fill;
                m_GUI.Visible = true;
                m_GUI.TabIndex = 0;
                btnConfirm.TabIndex = 1;
                btnCancel.TabIndex = 2;

                this.pnlButtons.ResumeLayout(true);
                this.ResumeLayout(true);

                m_GUI.Select();
                Initialize();
                m_GUI.GUIChanged += m_GUI_GUIChanged;
                m_GUI.ConfirmClose += m_GUI_ConfirmClose;
                m_GUI.CancelClose += m_GUI_CancelClose;
            }
        }
        #endregion *** Private ***

        #region *** Public ***

        #region *** Static Interface ***
        private bool m_PendingCloseHandled = false;
        private UserInputBase m_GUI = null;
        /// <summary>
        /// Holds the open dialog or null; while it is set, each Show call returns DialogResult.None
        /// without showing anything.
        /// </summary>
        static private InputContainer m_Instance = null;

        /// <summary>
        /// The application's first open form, if any, becomes the owner, so the dialog centers on
        /// it (StartPosition is CenterParent).
        /// </summary>
        static public DialogResult Show(UserInputBase GUI)
        {
            DialogResult retVal = DialogResult.None;
            if (m_Instance != null) { return retVal; }

            try
            {
                FormCollection openForms = System.Windows.Forms.Application.OpenForms;

                if (openForms.Count > 0) { retVal = Show(openForms[0], GUI); }
                else { retVal = Show(null, GUI); }
            }
            catch (Exception) { }
            
            return retVal;
        }

        /// <summary>
        /// Exceptions during creation or display are swallowed and yield DialogResult.None. The
        /// finally block disposes the form and clears m_Instance so the next call can open a
        /// dialog.
        /// </summary>
        static public DialogResult Show(IWin32Window owner, UserInputBase GUI)
        {
            DialogResult retVal = DialogResult.None;
            if (m_Instance != null) { return retVal; }

            try
            {
                m_Instance = new InputContainer(GUI);
                if (owner != null) { retVal = m_Instance.ShowDialog(owner); }
                else { retVal = m_Instance.ShowDialog(); }
            }
            catch (Exception) { }
            finally
            {
                if (m_Instance != null) { m_Instance.Dispose(); m_Instance = null; }
            }
            return retVal;
        }

        /// <summary>
        /// The control is created here with new T() and handed back through GUI so the caller can
        /// read what was entered. GUI stays default(T) when another dialog is already open.
        /// </summary>
        static public DialogResult Show<T>(out T GUI) where T : UserInputBase, new()
        {
            DialogResult retVal = DialogResult.None;
            GUI = default(T);
            if (m_Instance != null) { return retVal; }

            try
            {
                FormCollection openForms = System.Windows.Forms.Application.OpenForms;
                if (openForms.Count > 0) { retVal = Show<T>(openForms[0], out GUI); }
                else { retVal = Show<T>(null, out GUI); }
            }
            catch (Exception) { }
            
            return retVal;
        }

        static public DialogResult Show<T>(IWin32Window owner, out T GUI) where T : UserInputBase, new()
        {
            GUI = default(T);
            DialogResult retVal = DialogResult.None;
            if (m_Instance != null) { return retVal; }

            try
            {
                GUI = new T();
                m_Instance = new InputContainer(GUI);
                if (owner != null) { retVal = m_Instance.ShowDialog(owner); }
                else { retVal = m_Instance.ShowDialog(); }
            }
            catch (Exception) { }
            finally
            {
                if (m_Instance != null) { m_Instance.Dispose(); m_Instance = null; }
            }
            return retVal;
        }

        #endregion Static Interface
        

        #region *** Dialog Behavior ***

        /// <summary>
        /// The icon is replaced only when the control supplies one; otherwise the form keeps its
        /// resource icon.
        /// </summary>
        void Initialize()
        {
            this.Text = m_GUI.Title;
            this.btnConfirm.Visible = m_GUI.ConfirmButtonVisible;
            this.btnConfirm.Text = m_GUI.ConfirmButtonText;
            this.btnCancel.Text = m_GUI.CancelButtonText;
            if (m_GUI.DialogIcon != null) { this.Icon = m_GUI.DialogIcon; }
            Invalidate();
        }

        void m_GUI_GUIChanged(object sender, EventArgs e)
        {
            Initialize();
        }
        
        /// <summary>
        /// Behaves like the confirm button: if OnConfirm returns false, the dialog stays open.
        /// </summary>
        void m_GUI_ConfirmClose(object sender, EventArgs e)
        {
            if (m_GUI == null)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                m_PendingCloseHandled = true;
                this.Close(); return;
            }

            if (m_GUI.OnConfirm())
            {
                // handled first: setting DialogResult may already raise FormClosing (Mono)
                m_PendingCloseHandled = true;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        void m_GUI_CancelClose(object sender, EventArgs e)
        {
            //CanCel ergibt immer das gleiche Ergebnis, außer es gab ein Event, das kundgetan hat
            //dass man sich besonnen hat.
            if (m_GUI == null || m_GUI.OnCancel())
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                m_PendingCloseHandled = true;
                this.Close();
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (m_GUI == null)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                m_PendingCloseHandled = true;
                this.Close(); return;
            }

            if (m_GUI.OnConfirm())
            {
                // handled first: setting DialogResult may already raise FormClosing (Mono)
                m_PendingCloseHandled = true;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            //Cancel ergibt immer das gleiche Ergebnis, außer es gab ein Event, das kundgetan hat
            //dass man sich besonnen hat.
            if (m_GUI == null || m_GUI.OnCancel())
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                m_PendingCloseHandled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Runs for any close not already decided by a button or control event, such as the title
        /// bar close box. The control is told through OnParentFormClosing, then OnCancel decides;
        /// if it returns false, the close is cancelled and the dialog stays open.
        /// </summary>
        private void InputContainer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_PendingCloseHandled) { return; }

            if (m_GUI != null) { m_GUI.OnParentFormClosing(); }

            if (m_GUI == null || m_GUI.OnCancel())
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else { e.Cancel = true; }
        }
        #endregion Dialog Behavior

        #endregion *** Public ***

        #region *** Windows Form Designer ***

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Panel pnlClient;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputContainer));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.pnlClient = new System.Windows.Forms.Panel();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnConfirm);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 61);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(220, 36);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(113, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.Location = new System.Drawing.Point(7, 5);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(100, 23);
            this.btnConfirm.TabIndex = 0;
            this.btnConfirm.Text = "OK";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // pnlClient
            // 
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(0, 0);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(220, 61);
            this.pnlClient.TabIndex = 1;
            // 
            // InputContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = false;
            this.ClientSize = new System.Drawing.Size(220, 97);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputContainer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "InputContainer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InputContainer_FormClosing);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer
    }
}
