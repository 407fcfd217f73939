/*
 * Shows a numeric reading in three ways: a bold label with the value to two decimals, a progress
 * bar filled to the value's share of Maximum, and a Scale strip beneath it with tick marks from 0
 * towards Maximum. Callers feed readings through Value, which can raise Maximum when
 * AutosizeProgress is on. Every Maximum change is forwarded to the scale, so the bar and the ticks
 * share one range. The constructor must run InitializeComponent before Initialize, because
 * Initialize recolours the child controls that InitializeComponent creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Widgets
{
    public class FrameMeter : UserControl
    {
        /// <summary>
        /// Upper end of the range shared by the bar percentage and the scale. InitializeComponent
        /// reads it to seed the scale, which works because field initializers run before the
        /// constructor body.
        /// </summary>
        private double m_Maximum = 100.0f;
        private Color m_ScaleColor = Color.DimGray;
        private bool m_Autosize;
		/// <summary>
		/// Never assigned in this class, so Minimum always reads 0.
		/// </summary>
		private double m_Minimum;
        private double m_Value;
        private System.ComponentModel.IContainer components;
        private ProgressBar pgbUpdateRate;
        private Scale sclFrameScale;
        private Label lblValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameMeter"/> class.
        /// </summary>
        public FrameMeter() 
        {
            this.InitializeComponent();
            this.Initialize();
        }

        /// <summary>
        /// Gets or sets a value indicating whether to automatically increment <see cref="Maximum"/>
        /// values as needed.
        /// </summary>
        /// <value>
        /// <c>true</c> if <see cref="Maximum"/> values is required to increment stepwisely, otherwise <c>false</c>.
        /// </value>
        public bool AutosizeProgress
        {
            get
            {
                return this.m_Autosize;
            }
            set
            {
                this.m_Autosize = value;
            }
        }

		/// <summary>
        /// Gets or sets the <see cref="UserControl"/> background color.
		/// </summary>
        public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
                // The children take the same colour so the label and scale blend into the
                // control's background. InitializeComponent sets BackColor only after creating
                // them, so they already exist when this runs.
                this.lblValue.BackColor = value;
                this.sclFrameScale.BackColor = value;
                this.Invalidate();
			}
		}

        /// <summary>
        /// Gets or sets the <see cref="UserControl"/> foreground color.
        /// </summary>
        public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
                this.lblValue.ForeColor = value;
                this.Invalidate();
			}
		}

        public Color ScaleColor
        {
            get
            {
                return this.m_ScaleColor;
            }
            set
            {
                this.m_ScaleColor = value;
                // The scale draws its tick lines and numbers with its ForeColor, so this is the
                // colour the ticks show.
                this.sclFrameScale.ForeColor = value;
                this.Invalidate();
            }
        }

        public Color ProgressBarColor
        {
            get
            {
                return pgbUpdateRate.BackColor;
            }
            set
            {
                // Only the bar's background is set here; the bar's fill colour is left to the
                // ProgressBar.
                pgbUpdateRate.BackColor = value;
                this.Invalidate();
            }
        }

        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [DefaultValue(100)]
        public double Maximum
        {
            get
            {
                return this.m_Maximum;
            }
            set
            {
                // Zero and negative values are rejected before anything changes, because the
                // percentage in Value divides by Maximum; Scale.Maximum would also ignore such
                // values without an exception.
                if (value <= 0.0f)
                {
                    throw new ArgumentOutOfRangeException("Maximum", value, "The value assigned to the FrameMeter.Maximum property must be greater than 0.");
                }
                this.m_Maximum = value;
                this.sclFrameScale.Maximum = value;
                this.sclFrameScale.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the scale division.
        /// </summary>
        /// <value>The scale division.</value>
        [DefaultValue(5)]
        [System.ComponentModel.Description("Gets or sets the scale division.")]
        public double Division
        {
            get
            {
                return this.sclFrameScale.Division;
            }
            set
            {
                if (value > 0)
                {
                    this.sclFrameScale.Division = value;
                    this.sclFrameScale.Invalidate();
                }
                else
                    throw new ArgumentOutOfRangeException("Division", value, "The assigned value is not a positive number.");
            }
        }

        /// <summary>
        /// Gets the minimum allowed value for the Scale.
        /// </summary>
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [DefaultValue(0)]
        public double Minimum
        {
            get { return this.m_Minimum; }
        }

        /// <summary>
        /// Gets or sets the FrameMeter value indicating the progress bar position.
        /// </summary>
        /// <value>The value.</value>
        [Bindable(true)]
        [DefaultValue(0)]
        public double Value
        {
            get { return m_Value; }
            set
            {
                double pValue = 0.0f;

                // The raw reading is stored before any other step, so Value returns it even if the
                // display update below fails.
                m_Value = value;
                // With AutosizeProgress on, a reading above Maximum picks a new Maximum: 5 for
                // readings under 5, 10 for readings under 10, otherwise the next multiple of 50.
                // For example, 73 gives Math.Ceiling(1.46) * 50 = 100, and 7 against a Maximum of
                // 5 gives 10. Maximum is never lowered here.
                if (m_Autosize && m_Value > Maximum)
                {
                    if (m_Value < 5d)
                        Maximum = 5d;
                    else
                        if (m_Value < 10d)
                            Maximum = 10d;
                        else
                            Maximum = Math.Ceiling(m_Value / 50d) * 50d;
                }

                try
                {
                    // Converts the reading to a percentage of Maximum, the 0 to 100 range that
                    // Initialize gives the bar: 30 of 60 gives 50. Readings above Maximum are
                    // clamped to 100 below, so the bar shows full.
                    pValue = (100f * value) / Maximum;

                    if (pValue > this.pgbUpdateRate.Maximum)
                        pValue = this.pgbUpdateRate.Maximum;

                    // Convert.ToInt32 rounds to the nearest integer, with ties going to even, so
                    // 33.5 becomes 34. A negative reading falls outside the bar's range and the
                    // ProgressBar throws; the empty catch leaves the bar and label as they were.
                    this.pgbUpdateRate.Value = System.Convert.ToInt32(pValue);

                    // The invariant culture keeps a dot as the decimal separator in every locale,
                    // so 12.5 shows as 12.50.
                    this.lblValue.Text = m_Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    this.Invalidate();
                }
                catch (Exception )
                {
                }
            }
        }

        /// <summary>
        /// Resets the <see cref="FrameMeter"/> to a minimum values and clears its
        /// indicators.
        /// </summary>
        /// <param name="Maximum">The new <see cref="Maximum"/>.</param>
        public void Reset(double Maximum)
        {
            try
            {
                // The display is cleared first. If the new Maximum is zero or negative, its setter
                // throws and the catch swallows it, leaving the meter blank with the old Maximum.
                // The stored Value is not reset.
                this.pgbUpdateRate.Value = 0;
                this.lblValue.Text = string.Empty;
                this.Invalidate();
                this.Maximum = Maximum;
            }

            catch (Exception )
            {
            }
        }

        private void Initialize()
        {
            this.SuspendLayout();
            // Replaces the designer colours. The scale takes ScaleColor (DimGray by default), and
            // the label takes the control's own ForeColor instead of the white set in
            // InitializeComponent.
            this.sclFrameScale.ForeColor = this.ScaleColor;
            this.lblValue.ForeColor = this.ForeColor;
            // The bar always works in percent, the range that the Value setter converts readings
            // into.
            this.pgbUpdateRate.Minimum = 0;
            this.pgbUpdateRate.Maximum = 100;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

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
            this.pgbUpdateRate = new System.Windows.Forms.ProgressBar();
            this.lblValue = new System.Windows.Forms.Label();
            this.sclFrameScale = new Scale();
            this.SuspendLayout();
            // 
            // pgbUpdateRate
            // 
            this.pgbUpdateRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbUpdateRate.BackColor = System.Drawing.Color.Gainsboro;
            this.pgbUpdateRate.Location = new System.Drawing.Point(0, 14);
            this.pgbUpdateRate.Margin = new System.Windows.Forms.Padding(4);
            this.pgbUpdateRate.Name = "pgbUpdateRate";
            this.pgbUpdateRate.Size = new System.Drawing.Size(200, 20);
            this.pgbUpdateRate.TabIndex = 40;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.BackColor = System.Drawing.Color.DimGray;
            this.lblValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValue.ForeColor = System.Drawing.Color.White;
            this.lblValue.Location = new System.Drawing.Point(-3, 1);
            this.lblValue.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(39, 13);
            this.lblValue.TabIndex = 45;
            this.lblValue.Text = "200.9";
            this.lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sclFrameScale
            // 
            this.sclFrameScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.sclFrameScale.BackColor = System.Drawing.Color.DimGray;
            this.sclFrameScale.Division = 5D;
            this.sclFrameScale.ForeColor = System.Drawing.Color.Silver;
            this.sclFrameScale.GradientColor1 = System.Drawing.Color.Gainsboro;
            this.sclFrameScale.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.sclFrameScale.Location = new System.Drawing.Point(0, 31);
            this.sclFrameScale.Margin = new System.Windows.Forms.Padding(4);
            this.sclFrameScale.Maximum = this.m_Maximum;
            this.sclFrameScale.Name = "sclFrameScale";
            this.sclFrameScale.Size = new System.Drawing.Size(200, 24);
            this.sclFrameScale.TabIndex = 44;
            this.sclFrameScale.Text = "scale1";
            // 
            // FrameMeter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.pgbUpdateRate);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.sclFrameScale);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FrameMeter";
            this.Size = new System.Drawing.Size(200, 52);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
