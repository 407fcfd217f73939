/*
 * Provides an Audio/Demod panel, built on UserInputBase, that shows and changes the demodulation
 * mode, squelch, BFO, volume and mute of an AudioDemodFeature. The constructor taking the feature
 * stores it and calls UpdateGuiControls, which fills the combo boxes from the feature's ConfigData
 * and selects the current values while m_EventsSuspended blocks the change handlers. Afterwards
 * each handler forwards the user's choice straight to a Set method on the feature. With the
 * parameterless constructor no feature is stored, so the controls stay unfilled and every handler
 * returns at once.
 */
using System;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.Features.Demod;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos_Utils.Framework.Features.Demod
{
    public class uiSetAudioDemod : Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.UserInputBase
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// True only while UpdateGuiControls runs; binding a DataSource or setting SelectedIndex
        /// can raise the change events, and without this flag the handlers would send the loaded
        /// values back to the feature.
        /// </summary>
        private bool m_EventsSuspended = false;
        /// <summary>
        /// Null when built with the parameterless constructor; UpdateGuiControls and every handler
        /// check it first.
        /// </summary>
        private AudioDemodFeature m_ParentControl = null;

        private System.Windows.Forms.GroupBox grbDemod;
        private System.Windows.Forms.Panel pnlSizer01;
        private System.Windows.Forms.GroupBox grbAudio;
        private System.Windows.Forms.Label lblDDemodSquelch;
        private System.Windows.Forms.ComboBox cbxDemodSquelch;
        private System.Windows.Forms.Label lblDDemodMode;
        private System.Windows.Forms.ComboBox cbxDemodMode;
        private System.Windows.Forms.NumericUpDown nudDemoBfo;
        private System.Windows.Forms.Label lblDDemodBfo;
        private System.Windows.Forms.Label lblDAudioVolume;
        private System.Windows.Forms.ComboBox cbxAudioVolume;
        private System.Windows.Forms.Label lblDAudioMute;
        private System.Windows.Forms.Button btnMuteOff;
        private System.Windows.Forms.Button btnMuteOn;
        private Label lblHz;

        private System.Globalization.NumberFormatInfo m_NFI = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();

        public uiSetAudioDemod()
        {
            this.InitializeComponent();

            this.Title = "Audio/Demod";
            // Only a Close button is shown, because changes are applied as soon as a control
            // changes, not on confirmation.
            this.ConfirmButtonVisible = false;
            this.CancelButtonText = "Close";
        }
        public uiSetAudioDemod(AudioDemodFeature ParentControl)
        {
            this.InitializeComponent();

            this.Title = "Audio/Demod";
            this.m_ParentControl = ParentControl;
            this.ConfirmButtonVisible = false;
            this.CancelButtonText = "Close";

            // Must follow the assignment above, because UpdateGuiControls returns immediately
            // while no feature is set.
            this.UpdateGuiControls();
        }

		#region News and Bugfixing

        private void UpdateGuiControls()
        {
            if (this.m_ParentControl == null)
            {
                return;
            }

            int index = -1;

            // Suspend events
            this.m_EventsSuspended = true;

            // Demodulator
            this.cbxDemodMode.DataSource = this.m_ParentControl.ConfigData.DemodModes;
            index = -1;
            string item01 = string.Empty;
            // Finds the entry whose text equals ConfigData.DemodMode with a case-sensitive ordinal
            // match; for items AM and FM and a mode of FM the loop stops at index 1. Entries that
            // are not strings are skipped.
            for (int i = 0; i < this.cbxDemodMode.Items.Count; i++)
            {
                item01 = this.cbxDemodMode.Items[i] as string;
                if (! string.IsNullOrEmpty(item01))
                {
                    if (item01.Equals(this.m_ParentControl.ConfigData.DemodMode))
                    {
                        index = i;
                        break;
                    }
                }
            }
            // With no match, index stays -1 and the combo keeps whatever selection the binding
            // gave it.
            if (index > -1)
            {
                this.cbxDemodMode.SelectedIndex = index;	
            }
            
            this.cbxDemodSquelch.DataSource = this.m_ParentControl.ConfigData.DemodSquelchItems;
            index = -1;
            DemodSquelchListGetCommand.DemodSquelchItem item02 = null;
            // Squelch and volume entries are matched by their ValueRel against the configured
            // value, not by their display text.
            for (int i = 0; i < this.cbxDemodSquelch.Items.Count; i++)
            {
                item02 = this.cbxDemodSquelch.Items[i] as DemodSquelchListGetCommand.DemodSquelchItem;
                if (item02 != null)
                {
                    if (item02.ValueRel == this.m_ParentControl.ConfigData.DemodSquelch)
                    {
                        index = i;
                        break;
                    }
                }
            }
            if (index > -1)
            {
                this.cbxDemodSquelch.SelectedIndex = index;
            }
            
            // The Value setter accepts only numbers within the control's Minimum and Maximum and
            // throws ArgumentOutOfRangeException otherwise.
            this.nudDemoBfo.Value = Convert.ToDecimal(this.m_ParentControl.ConfigData.DemodBfo);

            // Audio
            this.cbxAudioVolume.DataSource = this.m_ParentControl.ConfigData.AudioVolumeItems;
            index = -1;
            AudioVolumeListGetCommand.AudioVolumeItem item03 = null;
            for (int i = 0; i < this.cbxAudioVolume.Items.Count; i++)
            {
                item03 = this.cbxAudioVolume.Items[i] as AudioVolumeListGetCommand.AudioVolumeItem;
                if (item03 != null)
                {
                    if (item03.ValueRel == this.m_ParentControl.ConfigData.AudioVolume)
                    {
						index = i;
						break;
                    }
                }
            }
            if (index > -1)
            {
                this.cbxAudioVolume.SelectedIndex = index;
            }

            // Release suspended events
            this.m_EventsSuspended = false;
        }

        private void cbxDemodMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_EventsSuspended || this.m_ParentControl == null)
            {
                return;
            }
            // Uses the displayed text as the mode name, matching how UpdateGuiControls compared
            // strings; an empty text sends nothing.
            if (! string.IsNullOrEmpty(this.cbxDemodMode.Text))
            {
                this.m_ParentControl.SetDemodMode(this.cbxDemodMode.Text);
            }
        }
        private void cbxDemodSquelch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_EventsSuspended || this.m_ParentControl == null)
            {
                return;
            }
            // No selection, or a selection that is not a DemodSquelchItem, sends nothing.
            DemodSquelchListGetCommand.DemodSquelchItem demodsquelch = this.cbxDemodSquelch.SelectedItem as DemodSquelchListGetCommand.DemodSquelchItem;
            if (demodsquelch != null)
            {
                this.m_ParentControl.SetDemodSquelch(demodsquelch.ValueRel);
            }
        }
        private void nudDemoBfo_ValueChanged(object sender, EventArgs e)
        {
            if (this.m_EventsSuspended || this.m_ParentControl == null)
            {
                return;
            }
            // Any exception from the conversion or from SetDemodBfo is discarded, so the spinner
            // keeps the entered value whatever the outcome.
            try
            {
                this.m_ParentControl.SetDemodBfo(Convert.ToDouble(this.nudDemoBfo.Value));
            }
            catch (Exception)
            {}
        }

        private void cbxAudioVolume_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_EventsSuspended || this.m_ParentControl == null)
            {
                return;
            }
            AudioVolumeListGetCommand.AudioVolumeItem audioVolume = this.cbxAudioVolume.SelectedItem as AudioVolumeListGetCommand.AudioVolumeItem;
            if (audioVolume != null)
            {
                this.m_ParentControl.SetAudioVolume(audioVolume.ValueRel);
            }
        }

        /// <summary>
        /// No control shows the current mute state; each click sends the command again, whatever
        /// was sent before.
        /// </summary>
        private void btnMuteOn_Click(object sender, EventArgs e)
        {
            if (this.m_EventsSuspended || this.m_ParentControl == null)
            {
                return;
            }
            this.m_ParentControl.SetAudioMute(true);
        }
        private void btnMuteOff_Click(object sender, EventArgs e)
        {
            if (this.m_EventsSuspended || this.m_ParentControl == null)
            {
                return;
            }
            this.m_ParentControl.SetAudioMute(false);
        }

		#endregion

        #region Component Designer generated code
		
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base class
		/// release the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.grbDemod = new System.Windows.Forms.GroupBox();
            this.nudDemoBfo = new System.Windows.Forms.NumericUpDown();
            this.lblDDemodBfo = new System.Windows.Forms.Label();
            this.lblDDemodSquelch = new System.Windows.Forms.Label();
            this.cbxDemodSquelch = new System.Windows.Forms.ComboBox();
            this.lblDDemodMode = new System.Windows.Forms.Label();
            this.cbxDemodMode = new System.Windows.Forms.ComboBox();
            this.pnlSizer01 = new System.Windows.Forms.Panel();
            this.grbAudio = new System.Windows.Forms.GroupBox();
            this.btnMuteOff = new System.Windows.Forms.Button();
            this.btnMuteOn = new System.Windows.Forms.Button();
            this.lblDAudioMute = new System.Windows.Forms.Label();
            this.lblDAudioVolume = new System.Windows.Forms.Label();
            this.cbxAudioVolume = new System.Windows.Forms.ComboBox();
            this.lblHz = new System.Windows.Forms.Label();
            this.grbDemod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDemoBfo)).BeginInit();
            this.grbAudio.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbDemod
            // 
            this.grbDemod.Controls.Add(this.lblHz);
            this.grbDemod.Controls.Add(this.nudDemoBfo);
            this.grbDemod.Controls.Add(this.lblDDemodBfo);
            this.grbDemod.Controls.Add(this.lblDDemodSquelch);
            this.grbDemod.Controls.Add(this.cbxDemodSquelch);
            this.grbDemod.Controls.Add(this.lblDDemodMode);
            this.grbDemod.Controls.Add(this.cbxDemodMode);
            this.grbDemod.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbDemod.Location = new System.Drawing.Point(5, 5);
            this.grbDemod.Name = "grbDemod";
            this.grbDemod.Size = new System.Drawing.Size(436, 126);
            this.grbDemod.TabIndex = 0;
            this.grbDemod.TabStop = false;
            this.grbDemod.Text = "Demod";
            // 
            // nudDemoBfo
            // 
            this.nudDemoBfo.DecimalPlaces = 2;
            this.nudDemoBfo.Location = new System.Drawing.Point(100, 81);
            this.nudDemoBfo.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudDemoBfo.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.nudDemoBfo.Name = "nudDemoBfo";
            this.nudDemoBfo.Size = new System.Drawing.Size(120, 20);
            this.nudDemoBfo.TabIndex = 6;
            this.nudDemoBfo.ValueChanged += new System.EventHandler(this.nudDemoBfo_ValueChanged);
            // 
            // lblDDemodBfo
            // 
            this.lblDDemodBfo.AutoSize = true;
            this.lblDDemodBfo.Location = new System.Drawing.Point(16, 83);
            this.lblDDemodBfo.Name = "lblDDemodBfo";
            this.lblDDemodBfo.Size = new System.Drawing.Size(31, 13);
            this.lblDDemodBfo.TabIndex = 5;
            this.lblDDemodBfo.Text = "BFO:";
            // 
            // lblDDemodSquelch
            // 
            this.lblDDemodSquelch.AutoSize = true;
            this.lblDDemodSquelch.Location = new System.Drawing.Point(16, 56);
            this.lblDDemodSquelch.Name = "lblDDemodSquelch";
            this.lblDDemodSquelch.Size = new System.Drawing.Size(49, 13);
            this.lblDDemodSquelch.TabIndex = 3;
            this.lblDDemodSquelch.Text = "Squelch:";
            // 
            // cbxDemodSquelch
            // 
            this.cbxDemodSquelch.FormattingEnabled = true;
            this.cbxDemodSquelch.Location = new System.Drawing.Point(100, 53);
            this.cbxDemodSquelch.Name = "cbxDemodSquelch";
            this.cbxDemodSquelch.Size = new System.Drawing.Size(200, 21);
            this.cbxDemodSquelch.TabIndex = 2;
            this.cbxDemodSquelch.SelectedIndexChanged += new System.EventHandler(this.cbxDemodSquelch_SelectedIndexChanged);
            // 
            // lblDDemodMode
            // 
            this.lblDDemodMode.AutoSize = true;
            this.lblDDemodMode.Location = new System.Drawing.Point(16, 29);
            this.lblDDemodMode.Name = "lblDDemodMode";
            this.lblDDemodMode.Size = new System.Drawing.Size(37, 13);
            this.lblDDemodMode.TabIndex = 1;
            this.lblDDemodMode.Text = "Mode:";
            // 
            // cbxDemodMode
            // 
            this.cbxDemodMode.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.cbxDemodMode.FormattingEnabled = true;
            this.cbxDemodMode.Location = new System.Drawing.Point(100, 26);
            this.cbxDemodMode.Name = "cbxDemodMode";
            this.cbxDemodMode.Size = new System.Drawing.Size(200, 21);
            this.cbxDemodMode.TabIndex = 0;
            this.cbxDemodMode.SelectedIndexChanged += new System.EventHandler(this.cbxDemodMode_SelectedIndexChanged);
            // 
            // pnlSizer01
            // 
            this.pnlSizer01.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSizer01.Location = new System.Drawing.Point(5, 131);
            this.pnlSizer01.Name = "pnlSizer01";
            this.pnlSizer01.Size = new System.Drawing.Size(436, 20);
            this.pnlSizer01.TabIndex = 1;
            // 
            // grbAudio
            // 
            this.grbAudio.Controls.Add(this.btnMuteOff);
            this.grbAudio.Controls.Add(this.btnMuteOn);
            this.grbAudio.Controls.Add(this.lblDAudioMute);
            this.grbAudio.Controls.Add(this.lblDAudioVolume);
            this.grbAudio.Controls.Add(this.cbxAudioVolume);
            this.grbAudio.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbAudio.Location = new System.Drawing.Point(5, 151);
            this.grbAudio.Name = "grbAudio";
            this.grbAudio.Size = new System.Drawing.Size(436, 94);
            this.grbAudio.TabIndex = 2;
            this.grbAudio.TabStop = false;
            this.grbAudio.Text = "Audio";
            // 
            // btnMuteOff
            // 
            this.btnMuteOff.Location = new System.Drawing.Point(225, 44);
            this.btnMuteOff.Name = "btnMuteOff";
            this.btnMuteOff.Size = new System.Drawing.Size(75, 23);
            this.btnMuteOff.TabIndex = 9;
            this.btnMuteOff.Text = "Mute off";
            this.btnMuteOff.UseVisualStyleBackColor = true;
            this.btnMuteOff.Click += new System.EventHandler(this.btnMuteOff_Click);
            // 
            // btnMuteOn
            // 
            this.btnMuteOn.Location = new System.Drawing.Point(100, 44);
            this.btnMuteOn.Name = "btnMuteOn";
            this.btnMuteOn.Size = new System.Drawing.Size(75, 23);
            this.btnMuteOn.TabIndex = 8;
            this.btnMuteOn.Text = "Mute on";
            this.btnMuteOn.UseVisualStyleBackColor = true;
            this.btnMuteOn.Click += new System.EventHandler(this.btnMuteOn_Click);
            // 
            // lblDAudioMute
            // 
            this.lblDAudioMute.AutoSize = true;
            this.lblDAudioMute.Location = new System.Drawing.Point(16, 49);
            this.lblDAudioMute.Name = "lblDAudioMute";
            this.lblDAudioMute.Size = new System.Drawing.Size(34, 13);
            this.lblDAudioMute.TabIndex = 7;
            this.lblDAudioMute.Text = "Mute:";
            // 
            // lblDAudioVolume
            // 
            this.lblDAudioVolume.AutoSize = true;
            this.lblDAudioVolume.Location = new System.Drawing.Point(16, 22);
            this.lblDAudioVolume.Name = "lblDAudioVolume";
            this.lblDAudioVolume.Size = new System.Drawing.Size(45, 13);
            this.lblDAudioVolume.TabIndex = 5;
            this.lblDAudioVolume.Text = "Volume:";
            // 
            // cbxAudioVolume
            // 
            this.cbxAudioVolume.FormattingEnabled = true;
            this.cbxAudioVolume.Location = new System.Drawing.Point(100, 19);
            this.cbxAudioVolume.Name = "cbxAudioVolume";
            this.cbxAudioVolume.Size = new System.Drawing.Size(200, 21);
            this.cbxAudioVolume.TabIndex = 4;
            this.cbxAudioVolume.SelectedIndexChanged += new System.EventHandler(this.cbxAudioVolume_SelectedIndexChanged);
            // 
            // lblHz
            // 
            this.lblHz.AutoSize = true;
            this.lblHz.Location = new System.Drawing.Point(222, 83);
            this.lblHz.Name = "lblHz";
            this.lblHz.Size = new System.Drawing.Size(20, 13);
            this.lblHz.TabIndex = 7;
            this.lblHz.Text = "Hz";
            // 
            // uiSetAudioDemod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grbAudio);
            this.Controls.Add(this.pnlSizer01);
            this.Controls.Add(this.grbDemod);
            this.Name = "uiSetAudioDemod";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(446, 325);
            this.grbDemod.ResumeLayout(false);
            this.grbDemod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDemoBfo)).EndInit();
            this.grbAudio.ResumeLayout(false);
            this.grbAudio.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		#endregion		
    }
}
