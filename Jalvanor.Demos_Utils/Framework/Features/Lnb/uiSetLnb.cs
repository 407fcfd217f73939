/*
 * Lets the user set four on/off options for an LNB (power, polarisation, band, voltage
 * correction), each as a pair of radio buttons. Each boolean property reads one button of its pair
 * and, when set, checks the button that matches the value. Power controls the other three choices:
 * CheckControls enables their group boxes only while power is on. It runs from the IsPowerOn
 * setter and from the On button's CheckedChanged handler.
 */
using System;
using System.Windows.Forms;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.Communication;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using System.Globalization;

namespace Jalvanor.Demos_Utils.Framework.Features.Lnb
{
  public class uiSetLnb : UserInputBase
  {
    /// <summary>
    /// When true, the CheckedChanged handler returns without re-evaluating which groups are
    /// enabled.
    /// </summary>
    private bool m_EventsSuspended = false;
    private NumberFormatInfo m_NFI = (NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();

    #region Designer declarations

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel pnlControls;
    private System.Windows.Forms.GroupBox grbLnbBand;
    private System.Windows.Forms.RadioButton rdbLnbHighBand;
    private System.Windows.Forms.RadioButton rdbLnbLowBand;
    private System.Windows.Forms.GroupBox grbVoltageCorrection;
    private System.Windows.Forms.RadioButton rdbVoltageCorrectionOn;
    private System.Windows.Forms.RadioButton rdbVoltageCorrectionOff;
    private System.Windows.Forms.GroupBox grbLnbPolarisation;
    private System.Windows.Forms.RadioButton rdbLnbHorizontal;
    private System.Windows.Forms.RadioButton rdbLnbVertical;
    private System.Windows.Forms.Panel pnlLnbOnOff;
    private System.Windows.Forms.RadioButton rdbLnbOff;
    private System.Windows.Forms.RadioButton rdbLnbOn;

    #endregion

    #region uiSetLnb - User Interface

    public uiSetLnb()
    {
      InitializeComponent();
      base.Title = "LNB";
    }

    /// <summary>
    /// Data is dereferenced without a check, so it must be non-null; InitializeComponent has to run
    /// first because the setters write to the controls.
    /// </summary>
    public uiSetLnb(LnbData Data)
    {
      InitializeComponent();
      base.Title = "LNB";

      this.IsPowerOn = Data.IsPowerOn;
      this.IsHPolarization = Data.IsHPolarization;
      this.IsHighBand = Data.IsHighBand;
      this.IsVoltCorrOn = Data.IsVoltCorrOn;
    }

    public bool IsPowerOn
    {
      get { return this.rdbLnbOn.Checked; }
      set
      {
        // Only one button of the pair is checked here because radio buttons in the same container
        // uncheck each other. CheckControls is also called directly because setting false while
        // Off is already checked raises no CheckedChanged event.
        if(value){ this.rdbLnbOn.Checked = true ;}
        else { this.rdbLnbOff.Checked = true; }
        CheckControls();
      }
    }

    public bool IsHPolarization
    {
      get { return this.rdbLnbHorizontal.Checked ;}
      set
      {
        if(value){ this.rdbLnbHorizontal.Checked = true; }
        else { this.rdbLnbVertical.Checked = true; }
      }
    }

    public bool IsHighBand
    {
      get { return this.rdbLnbHighBand.Checked ;}
      set
      {
        if(value){this.rdbLnbHighBand.Checked = true ;}
        else { this.rdbLnbLowBand.Checked = true ;}
      }
    }

    public bool IsVoltCorrOn
    {
      get { return this.rdbVoltageCorrectionOn.Checked; }
      set
      {
        if(value){ this.rdbVoltageCorrectionOn.Checked = true ;}
        else { this.rdbVoltageCorrectionOff.Checked = true; }
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The designer disables all three groups and checks Off, so the initial layout already matches
    /// this rule.
    /// </summary>
    private void CheckControls()
    {
      this.grbLnbPolarisation.Enabled = this.rdbLnbOn.Checked;
      this.grbLnbBand.Enabled = this.rdbLnbOn.Checked;
      this.grbVoltageCorrection.Enabled = this.rdbLnbOn.Checked; 
    }

    #endregion // Methods

    #region Event-Handling

    /// <summary>
    /// This handler runs on both check and uncheck of the On button, so switching to Off also
    /// disables the groups.
    /// </summary>
    private void rdbLnbOn_CheckedChanged(object sender, System.EventArgs e)
    {
      if(m_EventsSuspended){return;}
      CheckControls();
    }

    #endregion

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.pnlControls = new System.Windows.Forms.Panel();
      this.grbLnbBand = new System.Windows.Forms.GroupBox();
      this.rdbLnbHighBand = new System.Windows.Forms.RadioButton();
      this.rdbLnbLowBand = new System.Windows.Forms.RadioButton();
      this.grbVoltageCorrection = new System.Windows.Forms.GroupBox();
      this.rdbVoltageCorrectionOn = new System.Windows.Forms.RadioButton();
      this.rdbVoltageCorrectionOff = new System.Windows.Forms.RadioButton();
      this.grbLnbPolarisation = new System.Windows.Forms.GroupBox();
      this.rdbLnbHorizontal = new System.Windows.Forms.RadioButton();
      this.rdbLnbVertical = new System.Windows.Forms.RadioButton();
      this.pnlLnbOnOff = new System.Windows.Forms.Panel();
      this.rdbLnbOff = new System.Windows.Forms.RadioButton();
      this.rdbLnbOn = new System.Windows.Forms.RadioButton();
      this.pnlControls.SuspendLayout();
      this.grbLnbBand.SuspendLayout();
      this.grbVoltageCorrection.SuspendLayout();
      this.grbLnbPolarisation.SuspendLayout();
      this.pnlLnbOnOff.SuspendLayout();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.grbLnbBand);
      this.pnlControls.Controls.Add(this.grbVoltageCorrection);
      this.pnlControls.Controls.Add(this.grbLnbPolarisation);
      this.pnlControls.Controls.Add(this.pnlLnbOnOff);
      this.pnlControls.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlControls.Location = new System.Drawing.Point(5, 5);
      this.pnlControls.Name = "pnlControls";
      this.pnlControls.Size = new System.Drawing.Size(305, 110);
      this.pnlControls.TabIndex = 0;
      //
      // grbLnbBand
      //
      this.grbLnbBand.Controls.Add(this.rdbLnbHighBand);
      this.grbLnbBand.Controls.Add(this.rdbLnbLowBand);
      this.grbLnbBand.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grbLnbBand.Enabled = false;
      this.grbLnbBand.Location = new System.Drawing.Point(95, 25);
      this.grbLnbBand.Name = "grbLnbBand";
      this.grbLnbBand.Size = new System.Drawing.Size(115, 85);
      this.grbLnbBand.TabIndex = 64;
      this.grbLnbBand.TabStop = false;
      this.grbLnbBand.Text = "LNB-Band";
      //
      // rdbLnbHighBand
      //
      this.rdbLnbHighBand.AutoSize = true;
      this.rdbLnbHighBand.Location = new System.Drawing.Point(15, 38);
      this.rdbLnbHighBand.Name = "rdbLnbHighBand";
      this.rdbLnbHighBand.Size = new System.Drawing.Size(72, 17);
      this.rdbLnbHighBand.TabIndex = 1;
      this.rdbLnbHighBand.Text = "high band";
      this.rdbLnbHighBand.UseVisualStyleBackColor = true;
      //
      // rdbLnbLowBand
      //
      this.rdbLnbLowBand.AutoSize = true;
      this.rdbLnbLowBand.Checked = true;
      this.rdbLnbLowBand.Location = new System.Drawing.Point(15, 20);
      this.rdbLnbLowBand.Name = "rdbLnbLowBand";
      this.rdbLnbLowBand.Size = new System.Drawing.Size(68, 17);
      this.rdbLnbLowBand.TabIndex = 0;
      this.rdbLnbLowBand.TabStop = true;
      this.rdbLnbLowBand.Text = "low band";
      this.rdbLnbLowBand.UseVisualStyleBackColor = true;
      //
      // grbVoltageCorrection
      //
      this.grbVoltageCorrection.Controls.Add(this.rdbVoltageCorrectionOn);
      this.grbVoltageCorrection.Controls.Add(this.rdbVoltageCorrectionOff);
      this.grbVoltageCorrection.Dock = System.Windows.Forms.DockStyle.Right;
      this.grbVoltageCorrection.Enabled = false;
      this.grbVoltageCorrection.Location = new System.Drawing.Point(210, 25);
      this.grbVoltageCorrection.Name = "grbVoltageCorrection";
      this.grbVoltageCorrection.Size = new System.Drawing.Size(95, 85);
      this.grbVoltageCorrection.TabIndex = 66;
      this.grbVoltageCorrection.TabStop = false;
      this.grbVoltageCorrection.Text = "Volt. Corr.";
      //
      // rdbVoltageCorrectionOn
      //
      this.rdbVoltageCorrectionOn.AutoSize = true;
      this.rdbVoltageCorrectionOn.Location = new System.Drawing.Point(15, 38);
      this.rdbVoltageCorrectionOn.Name = "rdbVoltageCorrectionOn";
      this.rdbVoltageCorrectionOn.Size = new System.Drawing.Size(39, 17);
      this.rdbVoltageCorrectionOn.TabIndex = 1;
      this.rdbVoltageCorrectionOn.Text = "On";
      this.rdbVoltageCorrectionOn.UseVisualStyleBackColor = true;
      //
      // rdbVoltageCorrectionOff
      //
      this.rdbVoltageCorrectionOff.AutoSize = true;
      this.rdbVoltageCorrectionOff.Checked = true;
      this.rdbVoltageCorrectionOff.Location = new System.Drawing.Point(15, 20);
      this.rdbVoltageCorrectionOff.Name = "rdbVoltageCorrectionOff";
      this.rdbVoltageCorrectionOff.Size = new System.Drawing.Size(39, 17);
      this.rdbVoltageCorrectionOff.TabIndex = 0;
      this.rdbVoltageCorrectionOff.TabStop = true;
      this.rdbVoltageCorrectionOff.Text = "Off";
      this.rdbVoltageCorrectionOff.UseVisualStyleBackColor = true;
      //
      // grbLnbPolarisation
      //
      this.grbLnbPolarisation.Controls.Add(this.rdbLnbHorizontal);
      this.grbLnbPolarisation.Controls.Add(this.rdbLnbVertical);
      this.grbLnbPolarisation.Dock = System.Windows.Forms.DockStyle.Left;
      this.grbLnbPolarisation.Enabled = false;
      this.grbLnbPolarisation.Location = new System.Drawing.Point(0, 25);
      this.grbLnbPolarisation.Name = "grbLnbPolarisation";
      this.grbLnbPolarisation.Size = new System.Drawing.Size(95, 85);
      this.grbLnbPolarisation.TabIndex = 65;
      this.grbLnbPolarisation.TabStop = false;
      this.grbLnbPolarisation.Text = "LNB-Pol.";
      //
      // rdbLnbHorizontal
      //
      this.rdbLnbHorizontal.AutoSize = true;
      this.rdbLnbHorizontal.Location = new System.Drawing.Point(15, 38);
      this.rdbLnbHorizontal.Name = "rdbLnbHorizontal";
      this.rdbLnbHorizontal.Size = new System.Drawing.Size(70, 17);
      this.rdbLnbHorizontal.TabIndex = 1;
      this.rdbLnbHorizontal.Text = "horizontal";
      this.rdbLnbHorizontal.UseVisualStyleBackColor = true;
      //
      // rdbLnbVertical
      //
      this.rdbLnbVertical.AutoSize = true;
      this.rdbLnbVertical.Checked = true;
      this.rdbLnbVertical.Location = new System.Drawing.Point(15, 20);
      this.rdbLnbVertical.Name = "rdbLnbVertical";
      this.rdbLnbVertical.Size = new System.Drawing.Size(59, 17);
      this.rdbLnbVertical.TabIndex = 0;
      this.rdbLnbVertical.TabStop = true;
      this.rdbLnbVertical.Text = "vertical";
      this.rdbLnbVertical.UseVisualStyleBackColor = true;
      //
      // pnlLnbOnOff
      //
      this.pnlLnbOnOff.Controls.Add(this.rdbLnbOff);
      this.pnlLnbOnOff.Controls.Add(this.rdbLnbOn);
      this.pnlLnbOnOff.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlLnbOnOff.Location = new System.Drawing.Point(0, 0);
      this.pnlLnbOnOff.Name = "pnlLnbOnOff";
      this.pnlLnbOnOff.Size = new System.Drawing.Size(305, 25);
      this.pnlLnbOnOff.TabIndex = 63;
      //
      // rdbLnbOff
      //
      this.rdbLnbOff.AutoSize = true;
      this.rdbLnbOff.Checked = true;
      this.rdbLnbOff.Location = new System.Drawing.Point(12, 1);
      this.rdbLnbOff.Name = "rdbLnbOff";
      this.rdbLnbOff.Size = new System.Drawing.Size(39, 17);
      this.rdbLnbOff.TabIndex = 0;
      this.rdbLnbOff.TabStop = true;
      this.rdbLnbOff.Text = "Off";
      this.rdbLnbOff.UseVisualStyleBackColor = true;
      //
      // rdbLnbOn
      //
      this.rdbLnbOn.AllowDrop = true;
      this.rdbLnbOn.AutoSize = true;
      this.rdbLnbOn.Location = new System.Drawing.Point(56, 1);
      this.rdbLnbOn.Name = "rdbLnbOn";
      this.rdbLnbOn.Size = new System.Drawing.Size(39, 17);
      this.rdbLnbOn.TabIndex = 1;
      this.rdbLnbOn.Text = "On";
      this.rdbLnbOn.UseVisualStyleBackColor = true;
      this.rdbLnbOn.CheckedChanged += new System.EventHandler(this.rdbLnbOn_CheckedChanged);
      //
      // uiSetLnb
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlControls);
      this.Name = "uiSetLnb";
      this.Padding = new System.Windows.Forms.Padding(5);
      this.Size = new System.Drawing.Size(315, 185);
      this.pnlControls.ResumeLayout(false);
      this.grbLnbBand.ResumeLayout(false);
      this.grbLnbBand.PerformLayout();
      this.grbVoltageCorrection.ResumeLayout(false);
      this.grbVoltageCorrection.PerformLayout();
      this.grbLnbPolarisation.ResumeLayout(false);
      this.grbLnbPolarisation.PerformLayout();
      this.pnlLnbOnOff.ResumeLayout(false);
      this.pnlLnbOnOff.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
