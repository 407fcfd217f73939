/*
 * Windows Forms user control that plots the traces of a spectrum command on a chart pane, with a
 * y-scale pane on its left and a frequency-scale pane below it. Callers push data through
 * OnNewValues. The first command, or any call flagged as a parameter change, makes ScaleGraph
 * rebuild the scales, the grid and one RefPolyLine per trace. Later calls only point the existing
 * polylines' data references at the new command. Axis ranges live in m_XMin/m_XMax and
 * m_Ymin/m_Ymax, and every setter of them calls ScaleGraph, which draws nothing until a command
 * with traces has arrived. Double-clicks and the frequency button become the control's own
 * YAxisDoubleClick and ChangeFrequencyRange events, and chart clicks and zooms are passed on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using System.Collections.Generic;
using System.Globalization;
using Jalvanor.Demos_Utils.Framework.ToolBox;

namespace Jalvanor.Demos.SpectrumMultiView
{
	/// <summary>
	/// Summary description for ThumbnailGraph.
	/// </summary>
	public class ThumbnailGraph : UserControl
	{
        /// <summary>
        /// Only read in this class: while it is true, double-clicks on the y-scale pane or the
        /// y-axis label are swallowed instead of raising YAxisDoubleClick.
        /// </summary>
        private volatile bool m_EventsSuspended = false;

		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Layout from InitializeComponent: gp2dChart fills the area and holds the grid and data
        /// layers, gp2dYScale is a strip docked left for the y labels, and gp2dXScale sits in the
        /// bottom panel for the frequency labels, beside a left panel holding btnSetFrequency.
        /// </summary>
        private GraphPane2D gp2dXScale;
        private Panel panel1;
        private GraphPane2D gp2dChart;
        private GraphPane2D gp2dYScale;
        private ExtLabel elblYAxis;
        private Panel pnlChartBottom;
        private Panel pnlSizer10;
        private Button btnSetFrequency;

        private Pen m_PenTrigger;

        private double m_RL;

        /// <summary>
        /// Exposed through NFI. ScaleGraph formats its frequency labels with its own local
        /// NumberFormatInfo, so changing this does not alter the axis text.
        /// </summary>
        private NumberFormatInfo m_NFI = new NumberFormatInfo();
        private NumberFormatInfo m_NFI2 = new NumberFormatInfo();

        #region Y-Axis Definition

        /// <summary>
        /// Together with m_XMax (default 1), this gives a 0..1 range until SetXAxisRange replaces
        /// it. The x range can only be changed there; XScaleMin and XScaleMax are read-only.
        /// </summary>
        private double m_XMin = 0;

        private bool m_YAxisLabelVisible = true;
        [Category("YAxis"), DefaultValue(true), Description("Gets or sets a value indicating whether the y-axis label is visible or not.")]
        public bool YAxisLabelVisible
        {
            get { return m_YAxisLabelVisible; }
            set { m_YAxisLabelVisible = value; }
        }

        [Category("YAxis"), DefaultValue("YAxis"), Description("Gets or sets the y-axis label text.")]
        public string YAxisLabelText
        {
            // ScaleGraph overwrites this label text with "dBm" each time it builds the scales, so
            // a value set here lasts only until the next successful rebuild.
            get { return elblYAxis.Text; }
            set
            {
                elblYAxis.Text = value;
            }
        }

        [Category("YAxis"), DefaultValue(typeof(Color), "Gainsboro"), Description("Gets or sets the y-axis label background color.")]
        public Color YAxisLabelBackColor
        {
            get { return elblYAxis.BackColor; }
            set
            {
                elblYAxis.BackColor = value;
            }
        }

        [Category("YAxis"), DefaultValue(typeof(Color), "ControlText"), Description("Gets or sets the y-axis label foreground color.")]
        public Color YAxisLabelForeColor
        {
            get { return elblYAxis.ForeColor; }
            set
            {
                elblYAxis.ForeColor = value;
            }
        }

        [Category("YAxis"), Description("Gets or sets the y-axis label font.")]
        public Font YAxisLabelFont
        {
            get { return elblYAxis.Font; }
            set
            {
                elblYAxis.Font = value;
            }
        }

        private bool m_YScaleVisible = true;
        [Category("YAxis"), DefaultValue(true), Description("Gets or sets a value indicating whether the y-axis scale is visible or not.")]
        public bool YScaleVisible
        {
            get { return m_YScaleVisible; }
            set { m_YScaleVisible = value; }
        }

        /// <summary>
        /// The defaults -160 and 20 span 180 units. ScaleGraph splits that span into five y steps
        /// of 36.
        /// </summary>
        private double m_Ymin = -160;
        [Category("YAxis"), DefaultValue(-160d), Description("Gets or sets the y-axis scale minimum value.")]
        public double YScaleMin
        {
            get
            {
                return m_Ymin;
            }
            set
            {
                // Each assignment rebuilds everything. Setting min and max one after the other
                // rebuilds twice, and if the first step makes max <= min, that pass only clears
                // the panes. SetYAxisRange avoids the intermediate state.
                m_Ymin = value;
                ScaleGraph();
            }
        }

        private double m_Ymax = 20;
        [Category("YAxis"), DefaultValue(20d), Description("Gets or sets the y-axis scale maximum value.")]
        public double YScaleMax
        {
            get
            {
                return m_Ymax;
            }
            set
            {
                m_Ymax = value;
                ScaleGraph();
            }
        }

        /// <summary>
        /// Occurs when the y-axis scale or label is double clicked.
        /// </summary>
        public event EventHandler YAxisDoubleClick;
        #endregion

        /// <summary>
        /// Updated by OnNewValues whenever parameters change. The y-axis label text is still set to
        /// "dBm" by ScaleGraph, independent of this value.
        /// </summary>
        private string m_Unit = string.Empty;
        [Category("Properties"), DefaultValue(""), Description("Gets or sets the unit.")]
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        [Category("Properties"), DefaultValue(""), Description("Gets or sets the globalization number format info.")]
        public NumberFormatInfo NFI
        {
            get { return m_NFI; }
            set { m_NFI = value; }
        }

        /// <summary>
        /// Pen handed to every x and y grid line that ScaleGraph builds. The setter changes the
        /// colour of this same Pen object.
        /// </summary>
        private Pen m_PenMainGrid = new Pen(Color.Gray, 1);
        [Category("Grid"), Description("Gets or sets the main grid color.")]
        public Color MainGridColor
        {
            get { return m_PenMainGrid.Color; }
            set
            {
                m_PenMainGrid.Color = value;
            }
        }

        private Pen m_PenSubGrid = new Pen(Color.LightGray, 1);
        [Category("Grid"), Description("Gets or sets the sub grid color.")]
        public Color SubGridColor
        {
            get { return m_PenSubGrid.Color; }
            set
            {
                m_PenSubGrid.Color = value;
            }
        }

        string m_XAxisLabelText = string.Empty;

        private Font m_XAxisLabelFont;

        /// <summary>
        /// Font and brush used only for the centred "Frequency / ...Hz" caption on the x-scale.
        /// m_XAxisLabelFont is derived from the control font once, in the constructor.
        /// </summary>
        Brush m_XAxisLabelForeColor = new SolidBrush(Color.Black);

        /// <summary>
        /// Occurs when the graph is user zoomed.
        /// </summary>
        public event GP2DUserZoomEventHandler UserZoomed;

        /// <summary>
        /// Filled by Initialize. ScaleGraph matches each trace to an entry by exact TraceName.
        /// Names that are not listed get a style from TraceStyle.GetDefault.
        /// </summary>
        private List<TraceStyle> m_TraceStyles = new List<TraceStyle>();

        private bool m_XScaleVisible = true;
        [Category("XAxis"), DefaultValue(true), Description("Gets or sets a value indicating whether the x-axis scale is visible or not.")]
        public bool XScaleVisible
        {
            get { return m_XScaleVisible; }
            set { m_XScaleVisible = value; }
        }

        private double m_XMax = 1;
        [Category("XAxis"), DefaultValue(0d), Description("Gets the x-axis minimum value.")]
        public double XScaleMin
        {
            get { return m_XMin; }
        }

        [Category("XAxis"), DefaultValue(100d), Description("Gets the x-axis maximum value.")]
        public double XScaleMax
        {
            get { return m_XMax; }
        }

        /// <summary>
        /// Copied onto every polyline ScaleGraph creates. OnNewValues chooses NONE for detector
        /// commands and MinMax for all other commands, on each parameter change.
        /// </summary>
        private PixelCompressionMode m_PixelCompression = PixelCompressionMode.MinMax;

        /// <summary>
        /// Both layers are added to gp2dChart in Initialize and sorted with the grid at position 0
        /// and the data at position 1. ScaleGraph and ResetDisplayControls clear and refill them.
        /// </summary>
        private GraphicalLayer2D m_GridLayer = new GraphicalLayer2D("Grid");
        private GraphicalLayer2D m_DataLayer = new GraphicalLayer2D("Data");

        /// <summary>
        /// Occurs when the frequency is doubleclicked on the XAxis
        /// </summary>
        public event EventHandler ChangeFrequencyRange;

		/// <summary>
		/// InitializeComponent must run first: the bold caption font is built from this.Font, and
		/// Initialize attaches the layers and the zoom handler to gp2dChart, which exists only
		/// after the designer code has run.
		/// </summary>
		public ThumbnailGraph()
		{
            InitializeComponent();

            m_NFI2.NumberDecimalDigits = 2;
            m_XAxisLabelFont = new Font(this.Font, FontStyle.Bold);

            Initialize();
		}

        #region Properties

        /// <summary>
        /// Propagates the colour to the three graph panes and the button panel. The y-axis label
        /// and panel1 keep their own colours.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;

                gp2dChart.BackColor = value;
                gp2dYScale.BackColor = value;
                gp2dXScale.BackColor = value;
                pnlSizer10.BackColor = value;
            }
        }

        /// <summary>
        /// Null until a command arrives. It is set to null again by ResetDisplayControls, including
        /// when a command with no traces arrives, so the next OnNewValues call is treated as a
        /// parameter change.
        /// </summary>
        public SpectrumBaseGetCommand LastDataCommand
        {
            get { return m_LastDataCommand; }
        }

        private SpectrumBaseGetCommand m_LastDataCommand = null;

        #endregion

        #region Public methods

        /// <summary>
        /// Sets both y bounds before a single rebuild, so no intermediate min/max pair is ever
        /// drawn.
        /// </summary>
        public void SetYAxisRange(double YMin, double YMax)
        {
            m_Ymin = YMin;
            m_Ymax = YMax;

            ScaleGraph();
        }

        /// <summary>
        /// Only way to change the x range. ScaleGraph does nothing beyond clearing while there is
        /// no data command, so a range set before the first data takes effect on the first
        /// OnNewValues.
        /// </summary>
        public void SetXAxisRange(double XMin, double XMax)
        {
            m_XMin = XMin;
            m_XMax = XMax;

            ScaleGraph();
        }

        /// <summary>
        /// Delegates to the chart pane. The designer initialises it to false. Zooms are reported
        /// through UserZoomed.
        /// </summary>
        public bool MouseZoomEnabled
        {
            get
            {
                return gp2dChart.MouseZoomEnabled;
            }
            set
            {
                gp2dChart.MouseZoomEnabled = value;
            }
        }

        /// <summary>
        /// Clears both scale panes and both chart layers and forgets the last command, then forces
        /// a full recalculation and a repaint. The next OnNewValues therefore rebuilds from
        /// scratch.
        /// </summary>
        public void ResetDisplayControls()
        {
            gp2dYScale.Clear();
            gp2dXScale.Clear();
            m_GridLayer.Clear();
            m_DataLayer.Clear();

            m_LastDataCommand = null;

            gp2dChart.RecalcAllLayers(true);

            this.Invalidate();
        }

        public void OnNewValues(SpectrumBaseGetCommand Command, string actUnit, bool ParametersChanged,double ReferenceLevel)
        {
            // A null command is ignored and leaves the current display and LastDataCommand
            // unchanged.
            if (Command == null)
                return;

            // With no previous command there are no polylines to update, so the first call always
            // takes the full rebuild path.
            if (m_LastDataCommand == null)
                ParametersChanged = true;

            m_LastDataCommand = Command;

            // An empty command clears the display. Because the reset nulls m_LastDataCommand
            // again, the following command also forces a rebuild.
            if (Command.TraceCount < 1)
            {
                ResetDisplayControls();
                return;
            }

            // The full rebuild path: it stores unit and reference level, picks the pixel
            // compression and lets ScaleGraph recreate scales, grid and polylines for the new
            // command. The polyline set is only rebuilt here, so a change in trace count or names
            // needs ParametersChanged set to true.
            if (ParametersChanged == true)
            {
                Unit = actUnit;
                m_RL = ReferenceLevel;

                // Detector commands are drawn point for point (NONE). All other commands use
                // MinMax compression.
                if (Command is SpectrumDetectorGetCommand || Command is SpectrumDetectorBinaryGetCommand)
                    m_PixelCompression = PixelCompressionMode.NONE;
                else
                    m_PixelCompression = PixelCompressionMode.MinMax;

                ScaleGraph();

                return;
            }

            // Update the references.
            for (int i = 0; i < m_DataLayer.Count; i++)
            {
                // Incremental path: it keeps the existing polylines built for the earlier command
                // and lets each one's data reference read the matching trace index of the new
                // command.
                RefPolyLine rp = m_DataLayer[i] as RefPolyLine;
                if (rp != null)
                {
                    rp.DataReference.UpdateData(m_LastDataCommand);
                }
            }

            // Passes false rather than the true used after a rebuild, then Refresh paints the
            // chart at once instead of waiting for an invalidate.
            gp2dChart.RecalcAllLayers(false);
            gp2dChart.Refresh();
        }


        #endregion

        #region Helper methods

        private void Initialize()
		{
            // Skipped in design mode, so the designer surface shows the panes without trace
            // styles, layers or the zoom handler.
            if (this.DesignMode == true)
                return;

            // Clearing first means a repeated call does not leave duplicate style names, which the
            // Find in ScaleGraph would resolve to the first match.
            m_TraceStyles.Clear();

            // One entry per known trace name. Entries in a group share a colour: ACT black, MAX
            // dark red, MAX_AVG red, AVG green, MIN_AVG blue, MIN dark blue, plus ALL in white.
            m_TraceStyles.Add(new TraceStyle("ACT", Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 0, 0, 0), 1.5f, 1, 1));
            m_TraceStyles.Add(new TraceStyle("ACT_PLUS_PEAK", Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 0, 0, 0), 1.5f, 1, 1));
            m_TraceStyles.Add(new TraceStyle("ACT_RMS", Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 0, 0, 0), 1.5f, 1, 2));
            m_TraceStyles.Add(new TraceStyle("ACT_MINUS_PEAK", Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 0, 0, 0), 1.5f, 1, 3));

            m_TraceStyles.Add(new TraceStyle("MAX", Color.FromArgb(255, 128, 0, 0), Color.FromArgb(255, 128, 0, 0), 1.0f, 6, 2));
            m_TraceStyles.Add(new TraceStyle("MAX_PLUS_PEAK", Color.FromArgb(255, 128, 0, 0), Color.FromArgb(255, 128, 0, 0), 1.0f, 6, 4));
            m_TraceStyles.Add(new TraceStyle("MAX_RMS", Color.FromArgb(255, 128, 0, 0), Color.FromArgb(255, 128, 0, 0), 1.0f, 6, 5));
            m_TraceStyles.Add(new TraceStyle("MAX_MINUS_PEAK", Color.FromArgb(255, 128, 0, 0), Color.FromArgb(255, 128, 0, 0), 1.0f, 6, 6));

            m_TraceStyles.Add(new TraceStyle("MAX_AVG", Color.FromArgb(255, 255, 0, 0), Color.FromArgb(255, 255, 0, 0), 1.0f, 5, 3));
            m_TraceStyles.Add(new TraceStyle("MAX_AVG_PLUS_PEAK", Color.FromArgb(255, 255, 0, 0), Color.FromArgb(255, 255, 0, 0), 1.0f, 5, 7));
            m_TraceStyles.Add(new TraceStyle("MAX_AVG_RMS", Color.FromArgb(255, 255, 0, 0), Color.FromArgb(255, 255, 0, 0), 1.0f, 5, 8));
            m_TraceStyles.Add(new TraceStyle("MAX_AVG_MINUS_PEAK", Color.FromArgb(255, 255, 0, 0), Color.FromArgb(255, 255, 0, 0), 1.0f, 5, 9));

            m_TraceStyles.Add(new TraceStyle("AVG", Color.FromArgb(255, 0, 128, 0), Color.FromArgb(255, 0, 128, 0), 1.0f, 4, 4));
            m_TraceStyles.Add(new TraceStyle("AVG_PLUS_PEAK", Color.FromArgb(255, 0, 128, 0), Color.FromArgb(255, 0, 128, 0), 1.0f, 4, 10));
            m_TraceStyles.Add(new TraceStyle("AVG_RMS", Color.FromArgb(255, 0, 128, 0), Color.FromArgb(255, 0, 128, 0), 1.0f, 4, 11));
            m_TraceStyles.Add(new TraceStyle("AVG_MINUS_PEAK", Color.FromArgb(255, 0, 128, 0), Color.FromArgb(255, 0, 128, 0), 1.0f, 4, 12));

            m_TraceStyles.Add(new TraceStyle("MIN_AVG", Color.FromArgb(255, 0, 0, 255), Color.FromArgb(255, 0, 0, 255), 1.0f, 3, 5));
            m_TraceStyles.Add(new TraceStyle("MIN_AVG_PLUS_PEAK", Color.FromArgb(255, 0, 0, 255), Color.FromArgb(255, 0, 0, 255), 1.0f, 3, 13));
            m_TraceStyles.Add(new TraceStyle("MIN_AVG_RMS", Color.FromArgb(255, 0, 0, 255), Color.FromArgb(255, 0, 0, 255), 1.0f, 3, 14));
            m_TraceStyles.Add(new TraceStyle("MIN_AVG_MINUS_PEAK", Color.FromArgb(255, 0, 0, 255), Color.FromArgb(255, 0, 0, 255), 1.0f, 3, 15));

            m_TraceStyles.Add(new TraceStyle("MIN", Color.FromArgb(255, 0, 0, 128), Color.FromArgb(255, 0, 0, 128), 1.0f, 2, 6));
            m_TraceStyles.Add(new TraceStyle("MIN_PLUS_PEAK", Color.FromArgb(255, 0, 0, 128), Color.FromArgb(255, 0, 0, 128), 1.0f, 2, 16));
            m_TraceStyles.Add(new TraceStyle("MIN_RMS", Color.FromArgb(255, 0, 0, 128), Color.FromArgb(255, 0, 0, 128), 1.0f, 2, 17));
            m_TraceStyles.Add(new TraceStyle("MIN_MINUS_PEAK", Color.FromArgb(255, 0, 0, 128), Color.FromArgb(255, 0, 0, 128), 1.0f, 2, 18));

            m_TraceStyles.Add(new TraceStyle("ALL", Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 255, 255, 255), 1.0f, 7, 7));

            // The sort positions put the grid layer before the data layer when SortLayers orders
            // the chart's layers.
            m_GridLayer.LayerSortPosition = 0;
            m_GridLayer.Enabled = true;

            m_DataLayer.LayerSortPosition = 1;
            m_DataLayer.Enabled = true;

            // Chart
            gp2dChart.ClearLayers();
            gp2dChart.AddLayer(m_GridLayer);
            gp2dChart.AddLayer(m_DataLayer);
            gp2dChart.SortLayers();

            // Subscribed once here. gp2dChart_UserZoomed re-raises the event to this control's
            // UserZoomed subscribers.
            gp2dChart.UserZoomed += new GP2DUserZoomEventHandler(gp2dChart_UserZoomed);

            m_PenTrigger = new Pen(Color.SteelBlue, 2);
            m_PenTrigger.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
        }

        private void ScaleGraph()
        {
            // Everything is cleared up front. When the guard below returns early, the panes stay
            // empty and the chart is recalculated with no grid or traces.
            gp2dYScale.Clear();
            gp2dXScale.Clear();
            m_GridLayer.Clear();
            m_DataLayer.Clear();

            // Needs a data command and strictly increasing ranges. The positive XDiff also keeps
            // the Log10 below defined.
            if (m_LastDataCommand == null || m_XMax <= m_XMin || m_Ymax <= m_Ymin)
            {
                gp2dChart.RecalcAllLayers(true);
                return;
            }

            // The same x range is set on the x-scale pane and the chart, and the same y range on
            // the y-scale pane and the chart, so labels line up with grid lines and traces.
            gp2dXScale.SwitchToLinLin();
            gp2dYScale.SwitchToLinLin();
            gp2dChart.SwitchToLinLin();

            gp2dYScale.YMin = m_Ymin;
            gp2dYScale.YMax = m_Ymax;

            gp2dXScale.XMin = m_XMin;
            gp2dXScale.XMax = m_XMax;

            gp2dChart.XMin = m_XMin;
            gp2dChart.XMax = m_XMax;
            gp2dChart.YMin = m_Ymin;
            gp2dChart.YMax = m_Ymax;

            try
            {
                double offsetY = 0;

                double WidthOfXScale = m_XMax - m_XMin;

                double XMin = m_XMin;
                double XMax = m_XMax;
                double XDiff = XMax - XMin;
                // Tick step: a fifth of the span, scaled to its decade and rounded up to 0.2, 0.5
                // or 1 of that decade. Example: 0 to 25e6 gives exp = 7, BW = 5e6, normalised 0.5,
                // so TXS = 5e6. A span of 9e9 normalises to 1.8, is capped at 1.0 and gives TXS =
                // 1e9, or nine steps. Because XDiff/10^exp lies in [1, 10), the result is between
                // about 2 and 10 steps.
                double BW = XDiff / 5.0;
                double TXS;
                double exp = System.Math.Floor(System.Math.Log10(XDiff));
                double TXSAdapted = BW / System.Math.Pow(10, exp);

                if (TXSAdapted <= 0.1)
                    TXSAdapted = 0.1;
                else if (TXSAdapted <= 0.2)
                    TXSAdapted = 0.2;
                else if (TXSAdapted <= 0.5)
                    TXSAdapted = 0.5;
                else
                    TXSAdapted = 1.0;

                TXS = TXSAdapted * System.Math.Pow(10, exp);

                // Unit factor and prefix are taken from the x maximum. The pair is passed to every
                // label conversion below, and its key is placed before "Hz" in the centred
                // caption.
                KeyValuePair<string, Double> pair = Jalvanor.Demos_Utils.Framework.ToolBox.Base.GetUnitFactorAndPrefix(gp2dXScale.XMax);

                //create label for minimum frequency
                string label = string.Empty;

                // Local format for the frequency labels: three decimals, "." as decimal separator
                // and a space between digit groups.
                NumberFormatInfo nfi = new NumberFormatInfo();
                nfi.NumberDecimalDigits = 3;
                nfi.NumberDecimalSeparator = ".";
                nfi.NumberGroupSeparator = " ";

                // Half the x-scale pane's y range, used as the vertical anchor for the edge labels
                // and the caption. Grid labels are anchored at the pane's YMax instead.
                offsetY = (gp2dXScale.YMax - gp2dXScale.YMin) / 2.0;

                TextPoint tp;
                
                // The minimum label is left-aligned at m_XMin, and the maximum label below is
                // right-aligned at m_XMax. Either is added only when the conversion returns true.
                if(Jalvanor.Demos_Utils.Framework.ToolBox.Base.TryParseUnitValueToString(m_XMin, pair,nfi ,true,false,out label))
                {
                    tp = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.TextPoint();
                    tp.Font = this.Font;
                    tp.Brush = System.Drawing.Brushes.Black;
                    tp.HorizontalAlignment = StringAlignment.Near;
                    tp.VerticalAlignment = StringAlignment.Near;
                    tp.Points[0] = new PointD((m_XMin), offsetY);
                    tp.Text = label;
                    gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);
                }

                //create label for maximum frequency
                if(Jalvanor.Demos_Utils.Framework.ToolBox.Base.TryParseUnitValueToString(m_XMax, pair,nfi ,true,false,out label))
                {
                    tp = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.TextPoint();
                    tp.Font = this.Font;
                    tp.Brush = System.Drawing.Brushes.Black;
                    tp.HorizontalAlignment = StringAlignment.Far;
                    tp.VerticalAlignment = StringAlignment.Near;
                    tp.Points[0] = new PointD((m_XMax), offsetY);
                    tp.Text = label;
                    gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);
                }

                //create label for mid frequency
                double xMid = m_XMin + WidthOfXScale / 2.0;
                // The caption is centred at the midpoint of the x range. With 0 to 25e6 it sits at
                // 12.5e6.
                tp = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.TextPoint();
                tp.Font = m_XAxisLabelFont;
                tp.Brush = m_XAxisLabelForeColor;
                tp.HorizontalAlignment = System.Drawing.StringAlignment.Center;
                tp.VerticalAlignment = StringAlignment.Near;
                tp.Points[0] = new PointD(xMid, offsetY);
                tp.Text = "Frequency / " + pair.Key + "Hz";
                gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);

                //calc main grid and labels
                double MaxXposMainGridLine = m_XMin + TXS / 3.0;
                // Grid lines strictly within a third of a step of either edge are skipped, which
                // keeps their labels clear of the edge labels. Example: 0 to 3e9 with TXS = 1e9
                // gives bounds of about 3.33e8 and 2.67e9, so only 1e9 and 2e9 get a line and a
                // label.
                double MinXposMainGridLine = m_XMax - TXS / 3.0;
                // Steps start at m_XMin itself, not at a multiple of TXS. With m_XMin = 1e8 and
                // TXS = 1e9, the candidate positions are 1e8, 1.1e9, 2.1e9, and so on.
                double XpositionMainGridLine = m_XMin;

                while (XpositionMainGridLine < m_XMax)
                {
                    if (XpositionMainGridLine > MaxXposMainGridLine && XpositionMainGridLine < MinXposMainGridLine)
                    {
                        XGridLine mainGridLine = new XGridLine();
                        mainGridLine.Pen = m_PenMainGrid;
                        mainGridLine.Points[0] = new PointD(XpositionMainGridLine, 0);
                        m_GridLayer.Add(mainGridLine);

                        //create label for grid line
                        tp = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.TextPoint();
                        tp.Font = this.Font;
                        tp.Brush = System.Drawing.Brushes.Black;
                        tp.HorizontalAlignment = StringAlignment.Center;
                        tp.VerticalAlignment = StringAlignment.Near;
                        tp.Points[0] = new PointD(XpositionMainGridLine, gp2dXScale.YMax);
                       

                        // Each grid line gets a centred label in the same unit and format as the
                        // edge labels.
                        Jalvanor.Demos_Utils.Framework.ToolBox.Base.TryParseUnitValueToString(XpositionMainGridLine, pair, nfi, true, false, out label);
                        tp.Text = label;

                        gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);
                    }
                    XpositionMainGridLine += TXS;
                }

                //Recalc XAxis
                gp2dXScale.RecalcAllLayers(true);

                //Y-Axis
                elblYAxis.Text = "dBm";

                // Five equal y steps taken from the y-scale pane's range, which was just set to
                // m_Ymin..m_Ymax.
                double TYS = (gp2dYScale.YMax - gp2dYScale.YMin) / 5f;

                tp = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.TextPoint();
                tp.Font = this.Font;
                tp.Brush = System.Drawing.Brushes.Black;
                tp.HorizontalAlignment = System.Drawing.StringAlignment.Far;
                tp.VerticalAlignment = System.Drawing.StringAlignment.Far;
                // The minimum and maximum are always labelled, at 90 % of the pane width, as whole
                // numbers. Bottom and top alignment keeps the text inside the pane.
                tp.Points[0] = new PointD((gp2dYScale.XMax * 0.9), m_Ymin);
                tp.Text = m_Ymin.ToString("F0");
                gp2dYScale.AddGraphicalObjectWithoutRefresh(tp);

                tp = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.TextPoint();
                tp.Font = this.Font;
                tp.Brush = System.Drawing.Brushes.Black;
                tp.HorizontalAlignment = System.Drawing.StringAlignment.Far;
                tp.VerticalAlignment = System.Drawing.StringAlignment.Near;
                tp.Points[0] = new PointD((gp2dYScale.XMax * 0.9), m_Ymax);
                tp.Text = m_Ymax.ToString("F0");
                gp2dYScale.AddGraphicalObjectWithoutRefresh(tp);

                // Inner y labels need half a step of clearance from both edges. With -160..20 and
                // TYS = 36, that means strictly between -142 and 2.
                double minYpos = m_Ymin + TYS / 2;
                double maxYPos = m_Ymax - TYS / 2;

                double YPositionOfSubGrid = m_Ymax;


                // Walks down from the maximum, drawing a grid line at each step until it reaches
                // m_Ymin. With the defaults, lines fall at 20, -16, -52, -88 and -124, and only
                // the last four get labels, since 20 already has the maximum label.
                while (YPositionOfSubGrid > m_Ymin)
                {
                    Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.YGridLine yMgL = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.YGridLine();
                    yMgL.Pen = m_PenMainGrid;
                    yMgL.Points[0] = new PointD(0, YPositionOfSubGrid);

                    m_GridLayer.Add(yMgL);

                    if (YPositionOfSubGrid > minYpos && YPositionOfSubGrid < maxYPos)
                    {
                        tp = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D.TextPoint();
                        tp.Font = this.Font;
                        tp.Brush = System.Drawing.Brushes.Black;
                        tp.HorizontalAlignment = System.Drawing.StringAlignment.Far;
                        tp.VerticalAlignment = System.Drawing.StringAlignment.Center;
                        tp.Points[0] = new PointD((gp2dYScale.XMax * 0.9), YPositionOfSubGrid);
                        tp.Text = YPositionOfSubGrid.ToString("F0");
                        gp2dYScale.AddGraphicalObjectWithoutRefresh(tp);
                    }

                    YPositionOfSubGrid = YPositionOfSubGrid - TYS;
                }

                //Recalc YAxis
                gp2dYScale.RecalcAllLayers(true);
            }
            catch (System.Exception)
            {
                // A failure while building the scales returns at once. Whatever was added to the
                // scale panes so far stays, no traces are built and the chart is not recalculated.
                return;
            }

            if (m_LastDataCommand == null)
                return;

            //  Generate the traces.
            try
            {
                // Passed by reference to TraceStyle.GetDefault, so its value can carry over
                // between unmatched traces within this one rebuild.
                int SemanticID = 7;

                // The data layer stays hidden while it is filled and sorted, and is shown again
                // only after a successful build.
                m_DataLayer.Visible = false;
                for (int i = 0; i < m_LastDataCommand.TraceCount; i++)
                {
                    SpectrumBaseGetCommand.TraceItem actItem = m_LastDataCommand[i];

                    // Exact name match against the styles from Initialize. For duplicate names,
                    // Find returns the first entry.
                    TraceStyle ts = m_TraceStyles.Find(delegate(TraceStyle TS) { return TS.TraceName.Equals(actItem.Name); });

                    if (ts == null)
                        ts = TraceStyle.GetDefault(actItem.Name, ref SemanticID);

                    RefPolyLine rp = new RefPolyLine();
                    // Each polyline takes its compression, sort key and pen from the chosen style,
                    // and records its trace index so it can be matched to the command again.
                    rp.PixelCompressed = m_PixelCompression;
                    rp.SortID = ts.SortPosition;
                    rp.Name = actItem.Name;
                    rp.Pen = ts.TracePen;
                    rp.TraceIndex = i;

                    // The adapter binds the polyline to trace i of the current command.
                    // OnNewValues later calls UpdateData on this reference to swap in newer
                    // commands without rebuilding.
                    rp.DataReference = new DataRefAdapter(m_LastDataCommand ,i);

                    m_DataLayer.Add(rp);
               }

                // Orders the polylines by the SortID taken from each style's SortPosition, which
                // sets the drawing order of the traces.
                m_DataLayer.SortGraphicalObjects();
                m_DataLayer.Visible = true;
            }
            catch (System.Exception)
            {
                // On any failure while building traces, every polyline is removed, so a partial
                // set is never shown. The layer keeps the Visible = false set above.
                m_DataLayer.Clear();
            }

            // A full recalculation, unlike the false used in OnNewValues, because scales, grid and
            // polylines were all replaced.
            gp2dChart.RecalcAllLayers(true);
        }

        #endregion

        /// <summary>
        /// Clicks on the chart pane are re-raised as this control's own Click event.
        /// </summary>
        private void gp2dChart_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Forwards the chart pane's zoom event, with the pane rather than this control as sender.
        /// </summary>
        void gp2dChart_UserZoomed(object sender, GP2DUserZoomEventArgs e)
        {
            if (UserZoomed != null)
                UserZoomed(sender, e);
        }

        /// <summary>
        /// A double-click on the chart, a double-click on the x-scale and the frequency button all
        /// lead to the same ChangeFrequencyRange event.
        /// </summary>
        private void gp2dChart_DoubleClick(object sender, EventArgs e)
        {
            OnChangeFrequencyRange();
        }

        private void gp2dXScale_DoubleClick(object sender, EventArgs e)
        {
            OnChangeFrequencyRange();
        }

        private void btnSetFrequency_Click(object sender, EventArgs e)
        {
            OnChangeFrequencyRange();
        }

        /// <summary>
        /// Is called when the frequency is changed by user.
        /// </summary>
        private void OnChangeFrequencyRange()
        {
            // Raised with this control as sender and empty arguments. When there are no
            // subscribers, nothing happens.
            if (ChangeFrequencyRange != null)
                ChangeFrequencyRange(this, new EventArgs());
        }

        private void gp2dYScale_DoubleClick(object sender, EventArgs e)
        {
            // The y-scale pane and the y-axis label raise YAxisDoubleClick in the same way,
            // passing the clicked child as sender, unless events are suspended.
            if (m_EventsSuspended == true)
                return;

            if (YAxisDoubleClick != null)
                YAxisDoubleClick(sender, e);
        }

        private void elblYAxis_DoubleClick(object sender, EventArgs e)
        {
            if (m_EventsSuspended == true)
                return;

            if (YAxisDoubleClick != null)
                YAxisDoubleClick(sender, e);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only the designer's components container is released here. The pens, brush and font
			// created in this class are not disposed in this method.
			if(disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gp2dChart = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.gp2dYScale = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.elblYAxis = new Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.ExtLabel();
            this.pnlChartBottom = new System.Windows.Forms.Panel();
            this.gp2dXScale = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.pnlSizer10 = new System.Windows.Forms.Panel();
            this.btnSetFrequency = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.pnlChartBottom.SuspendLayout();
            this.pnlSizer10.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gp2dChart);
            this.panel1.Controls.Add(this.gp2dYScale);
            this.panel1.Controls.Add(this.elblYAxis);
            this.panel1.Controls.Add(this.pnlChartBottom);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(860, 488);
            this.panel1.TabIndex = 74;
            // 
            // gp2dChart
            // 
            this.gp2dChart.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gp2dChart.Border = ((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines)(((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Top | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Bottom) 
            | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right)));
            this.gp2dChart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gp2dChart.CurrentLayerIndex = 0;
            this.gp2dChart.Cursor = System.Windows.Forms.Cursors.Default;
            this.gp2dChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dChart.GradientColor1 = System.Drawing.Color.Gainsboro;
            this.gp2dChart.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gp2dChart.Location = new System.Drawing.Point(55, 0);
            this.gp2dChart.MouseZoomEnabled = false;
            this.gp2dChart.Name = "gp2dChart";
            this.gp2dChart.SelectionUsesTolerance = false;
            this.gp2dChart.SelectionXToleranceFactor = 0;
            this.gp2dChart.SelectionYToleranceFactor = 0;
            this.gp2dChart.Size = new System.Drawing.Size(805, 453);
            this.gp2dChart.TabIndex = 61;
            this.gp2dChart.ToolTipText = "";
            this.gp2dChart.XAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dChart.XMax = 100;
            this.gp2dChart.XMin = 1;
            this.gp2dChart.YAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dChart.YMax = 100;
            this.gp2dChart.YMin = 1;
            this.gp2dChart.DoubleClick += new System.EventHandler(this.gp2dChart_DoubleClick);
            this.gp2dChart.Click += new System.EventHandler(this.gp2dChart_Click);
            // 
            // gp2dYScale
            // 
            this.gp2dYScale.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gp2dYScale.Border = Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right;
            this.gp2dYScale.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.gp2dYScale.CurrentLayerIndex = 0;
            this.gp2dYScale.Dock = System.Windows.Forms.DockStyle.Left;
            this.gp2dYScale.GradientColor1 = System.Drawing.Color.Gainsboro;
            this.gp2dYScale.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gp2dYScale.Location = new System.Drawing.Point(20, 0);
            this.gp2dYScale.MouseZoomEnabled = false;
            this.gp2dYScale.Name = "gp2dYScale";
            this.gp2dYScale.SelectionUsesTolerance = false;
            this.gp2dYScale.SelectionXToleranceFactor = 0;
            this.gp2dYScale.SelectionYToleranceFactor = 0;
            this.gp2dYScale.Size = new System.Drawing.Size(35, 453);
            this.gp2dYScale.TabIndex = 60;
            this.gp2dYScale.ToolTipText = "Use \'DoubleClick\' to scale the y-axis";
            this.gp2dYScale.XAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dYScale.XMax = 100;
            this.gp2dYScale.XMin = 1;
            this.gp2dYScale.YAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dYScale.YMax = 100;
            this.gp2dYScale.YMin = 1;
            this.gp2dYScale.DoubleClick += new System.EventHandler(this.gp2dYScale_DoubleClick);
            // 
            // elblYAxis
            // 
            this.elblYAxis.BackColor = System.Drawing.Color.WhiteSmoke;
            this.elblYAxis.Border = ((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines)((((Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Top | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Bottom) 
            | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Left) 
            | Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines.Right)));
            this.elblYAxis.BorderColor = System.Drawing.Color.Red;
            this.elblYAxis.Dock = System.Windows.Forms.DockStyle.Left;
            this.elblYAxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.elblYAxis.GradientColor1 = System.Drawing.Color.WhiteSmoke;
            this.elblYAxis.GradientColor2 = System.Drawing.Color.Gainsboro;
            this.elblYAxis.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.elblYAxis.Location = new System.Drawing.Point(0, 0);
            this.elblYAxis.Margin = new System.Windows.Forms.Padding(4);
            this.elblYAxis.Name = "elblYAxis";
            this.elblYAxis.RenderingMode = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.elblYAxis.Size = new System.Drawing.Size(20, 453);
            this.elblYAxis.TabIndex = 59;
            this.elblYAxis.Text = " ";
            this.elblYAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.elblYAxis.TextDrawMode = Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.TextDrawingMode.VerticalFlipped;
            this.elblYAxis.DoubleClick += new System.EventHandler(this.elblYAxis_DoubleClick);
            // 
            // pnlChartBottom
            // 
            this.pnlChartBottom.Controls.Add(this.gp2dXScale);
            this.pnlChartBottom.Controls.Add(this.pnlSizer10);
            this.pnlChartBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlChartBottom.Location = new System.Drawing.Point(0, 453);
            this.pnlChartBottom.Name = "pnlChartBottom";
            this.pnlChartBottom.Size = new System.Drawing.Size(860, 35);
            this.pnlChartBottom.TabIndex = 62;
            // 
            // gp2dXScale
            // 
            this.gp2dXScale.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gp2dXScale.BorderColor = System.Drawing.Color.CornflowerBlue;
            this.gp2dXScale.CurrentLayerIndex = 0;
            this.gp2dXScale.Cursor = System.Windows.Forms.Cursors.Default;
            this.gp2dXScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dXScale.GradientColor1 = System.Drawing.Color.Gainsboro;
            this.gp2dXScale.LinGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gp2dXScale.Location = new System.Drawing.Point(55, 0);
            this.gp2dXScale.MouseZoomEnabled = false;
            this.gp2dXScale.Name = "gp2dXScale";
            this.gp2dXScale.SelectionUsesTolerance = false;
            this.gp2dXScale.SelectionXToleranceFactor = 0;
            this.gp2dXScale.SelectionYToleranceFactor = 0;
            this.gp2dXScale.Size = new System.Drawing.Size(805, 35);
            this.gp2dXScale.TabIndex = 4;
            this.gp2dXScale.ToolTipText = "";
            this.gp2dXScale.XAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dXScale.XMax = 100;
            this.gp2dXScale.XMin = 1;
            this.gp2dXScale.YAxisMode = Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D.AxisMode.Linear;
            this.gp2dXScale.YMax = 100;
            this.gp2dXScale.YMin = 1;
            this.gp2dXScale.DoubleClick += new System.EventHandler(this.gp2dXScale_DoubleClick);
            // 
            // pnlSizer10
            // 
            this.pnlSizer10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlSizer10.Controls.Add(this.btnSetFrequency);
            this.pnlSizer10.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSizer10.Location = new System.Drawing.Point(0, 0);
            this.pnlSizer10.Name = "pnlSizer10";
            this.pnlSizer10.Size = new System.Drawing.Size(55, 35);
            this.pnlSizer10.TabIndex = 0;
            // 
            // btnSetFrequency
            // 
            this.btnSetFrequency.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSetFrequency.Location = new System.Drawing.Point(0, 15);
            this.btnSetFrequency.Name = "btnSetFrequency";
            this.btnSetFrequency.Size = new System.Drawing.Size(55, 20);
            this.btnSetFrequency.TabIndex = 0;
            this.btnSetFrequency.TabStop = false;
            this.btnSetFrequency.Text = "Freq.";
            this.btnSetFrequency.UseVisualStyleBackColor = true;
            this.btnSetFrequency.Click += new System.EventHandler(this.btnSetFrequency_Click);
            // 
            // ThumbnailGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.panel1);
            this.Name = "ThumbnailGraph";
            this.Size = new System.Drawing.Size(860, 488);
            this.panel1.ResumeLayout(false);
            this.pnlChartBottom.ResumeLayout(false);
            this.pnlSizer10.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        
        #endregion
		#endregion

    }
}
