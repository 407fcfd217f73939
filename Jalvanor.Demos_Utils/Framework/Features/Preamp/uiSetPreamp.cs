/*
 * A preamp settings control that lets the user switch the preamp on or off. When built with a
 * PreampFeature, it takes its initial state from the feature's ConfigData. It then subscribes to
 * PreampStateChanged, and every event is passed to the State setter, which updates the radio
 * buttons, the panel, the "unplugged" label and the confirm button. OnParentFormClosing removes
 * that subscription. The State getter reads the state back from the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using System.Globalization;
using Jalvanor.Demos_Utils.Framework.Features.Demod;

namespace Jalvanor.Demos_Utils.Framework.Features.Preamp
{
    public class uiSetPreamp : UserInputBase
    {
        /// <summary>
        /// While true, a change to the On radio button returns without calling CheckControls.
        /// </summary>
        bool m_EventsSuspended;
        /// <summary>
        /// The getter falls back to this when On is unchecked and the panel is disabled, so
        /// NOT_SUPPORTED is returned until a supported state is set.
        /// </summary>
        PreampGetCommand.Preamp_States m_State = PreampGetCommand.Preamp_States.NOT_SUPPORTED;
        PreampFeature m_ParentFeature;
        private Panel pnlControls;
        private NumberFormatInfo m_NFI = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();
        private Panel pnlPreamplifierOnOff;
        private RadioButton rdbPreamplifierOff;
        private RadioButton rdbPreamplifierOn;
        private Label lbl_Not_available;

        /// <summary>
        /// No feature is attached here, so no event is subscribed and State is never assigned. The
        /// designer leaves the panel enabled and Off checked, so the getter reports OFF.
        /// </summary>
        public uiSetPreamp()
        {
            InitializeComponent();
            Title = "Preamp";
        }
        public uiSetPreamp(PreampFeature ParentFeature)
        {
            m_ParentFeature = ParentFeature;
            InitializeComponent();
            Title = "Preamp";
            // This runs after InitializeComponent because the setter writes to controls that must
            // already exist.
            State = m_ParentFeature.ConfigData.State;
            m_ParentFeature.PreampStateChanged += new PreampStateEventHandler(PFeature_PreampStateChanged);
            
        }

        public PreampGetCommand.Preamp_States State
        {
            // For example, with On unchecked and the panel disabled by an earlier NOT_SUPPORTED,
            // neither branch applies and the stored NOT_SUPPORTED is returned.
            get
            {
                if (rdbPreamplifierOn.Checked)
                {
                    m_State = PreampGetCommand.Preamp_States.ON;
                }
                else if (pnlPreamplifierOnOff.Enabled)
                {
                    m_State = PreampGetCommand.Preamp_States.OFF;
                }
                return m_State;
            }
            // Any value other than ON or OFF checks Off, disables the panel, shows the unplugged
            // warning and hides the confirm button, so the user can't choose a state the device
            // can't take.
            set
            {
                m_State = value;
                if (value == PreampGetCommand.Preamp_States.ON)
                {
                    rdbPreamplifierOn.Checked = true;
                    pnlPreamplifierOnOff.Enabled = true;
                    lbl_Not_available.Visible = false;
                    ConfirmButtonVisible = true;
                }
                else if (value == PreampGetCommand.Preamp_States.OFF)
                {
                    rdbPreamplifierOff.Checked = true;
                    pnlPreamplifierOnOff.Enabled = true;
                    lbl_Not_available.Visible = false;
                    ConfirmButtonVisible = true;
                }
                else
                {
                    rdbPreamplifierOff.Checked = true;
                    pnlPreamplifierOnOff.Enabled = false;
                    lbl_Not_available.Visible = true;
                    ConfirmButtonVisible = false;

                }
                OnUpdateGUI();
                CheckControls();
            }
        }

        public override void OnParentFormClosing()
        {
            // The null check is needed because the parameterless constructor leaves
            // m_ParentFeature unset. Unsubscribing stops the feature from calling into a control
            // whose form is closing.
            if (m_ParentFeature != null)
            {
                m_ParentFeature.PreampStateChanged -= PFeature_PreampStateChanged;
            }
        }

        #region Helper Functions
        void CheckControls()
        {
        }
        #endregion

        #region EventFunctions
        private void rdbPreampOn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_EventsSuspended)
            {
                return;
            }
            else
            {
                CheckControls();
            }
        }
        void PFeature_PreampStateChanged(object sender, PreampStateEventArgs e)
        {
            // Going through the setter means a state pushed by the feature updates the controls
            // the same way as the constructor's initial assignment.
            State = e.State;
        }
        #endregion
        #region Windows Forms Designer support code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlControls = new System.Windows.Forms.Panel();
            this.lbl_Not_available = new System.Windows.Forms.Label();
            this.pnlPreamplifierOnOff = new System.Windows.Forms.Panel();
            this.rdbPreamplifierOff = new System.Windows.Forms.RadioButton();
            this.rdbPreamplifierOn = new System.Windows.Forms.RadioButton();
            this.pnlControls.SuspendLayout();
            this.pnlPreamplifierOnOff.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.lbl_Not_available);
            this.pnlControls.Controls.Add(this.pnlPreamplifierOnOff);
            this.pnlControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlControls.Location = new System.Drawing.Point(5, 5);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(305, 71);
            this.pnlControls.TabIndex = 0;
            // 
            // lbl_Not_available
            // 
            this.lbl_Not_available.AutoSize = true;
            this.lbl_Not_available.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Not_available.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Not_available.Location = new System.Drawing.Point(0, 25);
            this.lbl_Not_available.Name = "lbl_Not_available";
            this.lbl_Not_available.Size = new System.Drawing.Size(176, 13);
            this.lbl_Not_available.TabIndex = 64;
            this.lbl_Not_available.Text = "Antenna handle is unplugged!";
            this.lbl_Not_available.Visible = false;
            // 
            // pnlPreamplifierOnOff
            // 
            this.pnlPreamplifierOnOff.Controls.Add(this.rdbPreamplifierOff);
            this.pnlPreamplifierOnOff.Controls.Add(this.rdbPreamplifierOn);
            this.pnlPreamplifierOnOff.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPreamplifierOnOff.Location = new System.Drawing.Point(0, 0);
            this.pnlPreamplifierOnOff.Name = "pnlPreamplifierOnOff";
            this.pnlPreamplifierOnOff.Size = new System.Drawing.Size(305, 25);
            this.pnlPreamplifierOnOff.TabIndex = 63;
            // 
            // rdbPreamplifierOff
            // 
            this.rdbPreamplifierOff.AutoSize = true;
            this.rdbPreamplifierOff.Checked = true;
            this.rdbPreamplifierOff.Location = new System.Drawing.Point(12, 1);
            this.rdbPreamplifierOff.Name = "rdbPreamplifierOff";
            this.rdbPreamplifierOff.Size = new System.Drawing.Size(39, 17);
            this.rdbPreamplifierOff.TabIndex = 0;
            this.rdbPreamplifierOff.TabStop = true;
            this.rdbPreamplifierOff.Text = "Off";
            this.rdbPreamplifierOff.UseVisualStyleBackColor = true;
            // 
            // rdbPreamplifierOn
            // 
            this.rdbPreamplifierOn.AllowDrop = true;
            this.rdbPreamplifierOn.AutoSize = true;
            this.rdbPreamplifierOn.Location = new System.Drawing.Point(56, 1);
            this.rdbPreamplifierOn.Name = "rdbPreamplifierOn";
            this.rdbPreamplifierOn.Size = new System.Drawing.Size(39, 17);
            this.rdbPreamplifierOn.TabIndex = 1;
            this.rdbPreamplifierOn.Text = "On";
            this.rdbPreamplifierOn.UseVisualStyleBackColor = true;
            this.rdbPreamplifierOn.CheckedChanged += new System.EventHandler(this.rdbPreampOn_CheckedChanged);
            // 
            // uiSetPreamp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlControls);
            this.Name = "uiSetPreamp";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(315, 113);
            this.pnlControls.ResumeLayout(false);
            this.pnlControls.PerformLayout();
            this.pnlPreamplifierOnOff.ResumeLayout(false);
            this.pnlPreamplifierOnOff.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
