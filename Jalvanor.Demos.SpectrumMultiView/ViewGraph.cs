/*
 * Shows the traces of a SpectrumBaseGetCommand on a chart pane, with separate panes for the x and
 * y scales and a grid that acts as a colour legend. OnNewValues is the entry point for data. It
 * either rebuilds everything through ScaleGraph, or it only repoints the existing RefPolyLine
 * objects at the new command and redraws. ScaleGraph clears the scale panes and the grid and data
 * layers, then works out the tick steps from the axis limits. It then rebuilds labels, grid lines,
 * legend rows and one polyline per trace, and finally redraws the selection rectangle through
 * ChangeSelection. The axis limits, m_LastDataCommand and the three layers, which are attached to
 * the chart once in Initialize, are shared by all of these methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;


namespace Jalvanor.Demos.SpectrumMultiView
{
    public partial class ViewGraph : UserControl
    {
        /// <summary>
        /// When true, the legend and y-axis handlers return without raising LegendDoubleClick or
        /// YAxisDoubleClick.
        /// </summary>
        private volatile bool m_EventsSuspended = false;

        /// <summary>
        /// Raised from gp2dChart_UserZoomed, passing on the chart's own sender and zoom arguments
        /// unchanged.
        /// </summary>
        public event GP2DUserZoomEventHandler UserZoomed;
        /// <summary>
        /// Raised by dgvLegend_CellContentClick on any cell content click, with this control as
        /// sender and the grid's cell event args, which carry the clicked row.
        /// </summary>
        public event EventHandler LegendDoubleClick;
        /// <summary>
        /// Raised by a double-click on either the y scale pane or the y-axis label; the sender is
        /// whichever of the two was clicked.
        /// </summary>
        public event EventHandler YAxisDoubleClick;

        //The globalization settings
        private System.Globalization.NumberFormatInfo m_NFI = new System.Globalization.NumberFormatInfo();
        private System.Globalization.NumberFormatInfo m_NFI2 = new System.Globalization.NumberFormatInfo();

        private bool m_YAxisLabelVisible = true;
        private bool m_YScaleVisible = true;
        private bool m_XScaleVisible = true;

        private Pen m_PenTrigger;

        /// <summary>
        /// Every x and y grid line built in ScaleGraph holds this same Pen object, so MainGridColor
        /// changes the colour those lines are drawn with.
        /// </summary>
        private Pen m_PenMainGrid = new System.Drawing.Pen(Color.Gray, 1.0f);
        private Pen m_PenSubGrid = new System.Drawing.Pen(Color.LightGray, 1.0f);

        private double m_RL;

        //selection rectangle points
        private PointD[] m_SelectionRectPoints = new PointD[2];
        
        //selection background 
        private FilledRectangle m_Selection = new FilledRectangle();
        
        /// <summary>
        /// The red fill has alpha 50 of 255, so the traces under the selection stay visible.
        /// </summary>
        private Brush m_SelectionBrush = new SolidBrush(Color.FromArgb(50, System.Drawing.Color.Red));

        //Available trace styles
        private List<TraceStyle> m_TraceStyles = new List<TraceStyle>();

        //Axis limits
        private double m_XMin = 0.0;
        /// <summary>
        /// The y defaults of -160 and 20 match the DefaultValue attributes on YScaleMin and
        /// YScaleMax. OnNewValues replaces the x limits with the command's Fmin and the Fmax
        /// argument whenever it rebuilds.
        /// </summary>
        private double m_XMax = 1.0;
        private double m_Ymin = -160.0;
        private double m_Ymax = 20.0;

        //actual selection range
        private double m_XSelectionStart = 0.0;
        /// <summary>
        /// The selection spans only x; ChangeSelection stretches it over the whole current y range.
        /// </summary>
        private double m_XSelectionStop = 0.0;

        /// <summary>
        /// Set from the actUnit argument of OnNewValues. The x caption is built from the frequency
        /// prefix and "Hz", not from this value.
        /// </summary>
        private string m_Unit = string.Empty;
        private string m_XAxisLabelText = string.Empty;

        /// <summary>
        /// Bold copy of the control font, created in the constructor and used only for the centred
        /// x-axis caption.
        /// </summary>
        private Font m_XAxisLabelFont;
        private Brush m_XAxisLabelForeColor = new SolidBrush(Color.Black);
        /// <summary>
        /// Passed to each RefPolyLine as PixelCompressed. OnNewValues picks NONE for detector
        /// commands and MinMax for all others.
        /// </summary>
        private PixelCompressionMode m_PixelCompression = PixelCompressionMode.MinMax;


        //There are layers which contain a collection of a virtual of graphical objects
        //All GraphicalObjects must be a child of the class GraphicalObject2D
        
        //This Layer contains a GraphicalObject, which indicates the actual selection
        private GraphicalLayer2D m_SelectionLayer = new GraphicalLayer2D("Selection");
        
        //This Layer contains all GraphicalObjects, which indicates the xy-grid
        private GraphicalLayer2D m_GridLayer = new GraphicalLayer2D("Grid");
        
        //This Layer contains all GraphicalObjects, which visualize measured data
        private GraphicalLayer2D m_DataLayer = new GraphicalLayer2D("Data");

        /// <summary>
        /// The command whose traces are plotted. ScaleGraph treats null as nothing to draw. Each
        /// DataRefAdapter is created with this command and a trace index, and the fast path in
        /// OnNewValues hands the newer command to those adapters.
        /// </summary>
        private SpectrumBaseGetCommand m_LastDataCommand;

        #region Constructor
        /// <summary>
        /// InitializeComponent must come first because both the font copy and Initialize use
        /// designer controls. The selection object is placed in its layer before Initialize
        /// attaches that layer to the chart.
        /// </summary>
        public ViewGraph()
        {
            this.InitializeComponent();

            m_NFI2.NumberDecimalDigits = 2;

            m_XAxisLabelFont = new Font(this.Font, FontStyle.Bold);

            //Initialize selection graphicalobject
            m_Selection.Brush = m_SelectionBrush;
           
            // Starts as a zero-size rectangle until SetSelection or a successful ScaleGraph calls
            // ChangeSelection.
            m_SelectionRectPoints[0].X = 0.0;
            m_SelectionRectPoints[0].Y = 0.0;
            m_SelectionRectPoints[1].X = 0.0;
            m_SelectionRectPoints[1].Y = 0.0;
            
            // ChangeSelection later moves the rectangle by writing into m_SelectionRectPoints,
            // never by assigning Points again.
            m_Selection.Points = m_SelectionRectPoints;
            
            m_SelectionLayer.Add(m_Selection);

            this.Initialize();
        }
        #endregion
        #region Overriden Properties
        /// <summary>
        /// Passes the colour to the chart, both scale panes, the legend grid, the legend's panel
        /// and the sizer panel. The y-axis label is left out and keeps its own colour through
        /// YAxisLabelBackColor.
        /// </summary>
        public override Color BackColor
        {
            set
            {
                base.BackColor = value;

                this.gp2dChart.BackColor = value;
                this.gp2dYScale.BackColor = value;
                this.gp2dXScale.BackColor = value;
                this.dgvLegend.BackColor = value;

                panel4.BackColor = value;
                pnlSizer10.BackColor = value;
            }
            get
            {
                return base.BackColor;
            }
        }
        #endregion Overriden Properties
        #region Public Properties
        [System.ComponentModel.Category("Properties")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Gets or sets the unit.")]
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        [System.ComponentModel.Category("Properties")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Gets or sets the globalization number format info.")]
        public System.Globalization.NumberFormatInfo NFI
        {
            get { return m_NFI; }
            set { m_NFI = value; }
        }

        [System.ComponentModel.Category("Grid")]
        [System.ComponentModel.Description("Gets or sets the main grid color.")]
        public Color MainGridColor
        {
            get { return m_PenMainGrid.Color; }
            set { m_PenMainGrid.Color = value; }
        }

        [System.ComponentModel.Category("Grid")]
        [System.ComponentModel.Description("Gets or sets the sub grid color.")]
        public Color SubGridColor
        {
            get { return m_PenSubGrid.Color; }
            set { m_PenSubGrid.Color = value; }
        }


        [System.ComponentModel.Category("XAxis")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Gets or sets a value indicating whether the x-axis scale is visible or not.")]
        public bool XScaleVisible
        {
            get { return this.m_XScaleVisible; }
            set { this.m_XScaleVisible = value; }
        }

        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Gets or sets a value indicating whether the y-axis label is visible or not.")]
        public bool YAxisLabelVisible
        {
            get { return this.m_YAxisLabelVisible; }
            set { this.m_YAxisLabelVisible = value; }
        }

        /// <summary>
        /// The equality check skips needless rebuilds, because every real change runs ScaleGraph,
        /// which clears and recreates the grid, the scales, the legend and all trace lines. If the
        /// minimum reaches or passes YScaleMax, ScaleGraph takes its early path and shows an empty
        /// chart; for example, setting 30 while the maximum is 20.
        /// </summary>
        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.DefaultValue(-160.0)]
        [System.ComponentModel.Description("Gets or sets the y-axis scale minimum value.")]
        public double YScaleMin
        {
            get { return this.m_Ymin; }
            set
            {
                if (m_Ymin == value)
                {
                    return;
                }

                this.m_Ymin = value;
                this.ScaleGraph();
            }
        }

        /// <summary>
        /// Same rules as YScaleMin: only a changed value triggers a ScaleGraph rebuild, and a
        /// maximum at or below the minimum empties the chart.
        /// </summary>
        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.DefaultValue(20.0)]
        [System.ComponentModel.Description("Gets or sets the y-axis scale maximum value.")]
        public double YScaleMax
        {
            get { return this.m_Ymax; }
            set
            {
                if (m_Ymax == value)
                {
                    return;
                }

                this.m_Ymax = value;
                this.ScaleGraph();
            }
        }

        /// <summary>
        /// Every successful ScaleGraph run overwrites the label text with "dBm", so a value set
        /// here lasts only until the next rebuild.
        /// </summary>
        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.DefaultValue("YAxis")]
        [System.ComponentModel.Description("Gets or sets the y-axis label text.")]
        public string YAxisLabelText
        {
            get { return elblYAxis.Text; }
            set { elblYAxis.Text = value; }
        }

        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.DefaultValue(typeof(Color), "Gainsboro")]
        [System.ComponentModel.Description("Gets or sets the y-axis label background color.")]
        public Color YAxisLabelBackColor
        {
            get { return this.elblYAxis.BackColor; }
            set { this.elblYAxis.BackColor = value; }
        }

        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.DefaultValue(typeof(Color), "ControlText")]
        [System.ComponentModel.Description("Gets or sets the y-axis label foreground color.")]
        public Color YAxisLabelForeColor
        {
            get { return this.elblYAxis.ForeColor; }
            set { this.elblYAxis.ForeColor = value; }
        }

        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.Description("Gets or sets the y-axis label font.")]
        public Font YAxisLabelFont
        {
            get { return this.elblYAxis.Font; }
            set { this.elblYAxis.Font = value; }
        }

        [System.ComponentModel.Category("YAxis")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Gets or sets a value indicating whether the y-axis scale is visible or not.")]
        public bool YScaleVisible
        {
            get { return this.m_YScaleVisible; }
            set { this.m_YScaleVisible = value; }
        }

        /// <summary>
        /// Null until OnNewValues receives a non-null command, and set back to null by
        /// ResetDisplayControls, including when a command arrives with no traces.
        /// </summary>
        public Jalvanor.Demos_Utils.Framework.Communication.Commands.SpectrumBaseGetCommand LastDataCommand
        {
            get { return m_LastDataCommand; }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Set y-axis scale range manual 
        /// </summary>
        /// <param name="YMin">min. y-Scale value</param>
        /// <param name="YMax">max. y-Scale value</param>
        public void SetYAxisRange(double YMin, double YMax)
        {
            // Unlike the YScaleMin and YScaleMax setters, this always rebuilds, even when nothing
            // changed. The order of the two values is not checked here; ScaleGraph empties the
            // chart when YMax is not above YMin.
            this.m_Ymin = YMin;
            this.m_Ymax = YMax;

            this.ScaleGraph();
        }

        /// <summary>
        /// Set x-axis scale range manual 
        /// </summary>
        /// <param name="XMin">min. x-Scale value</param>
        /// <param name="XMax">max. x-Scale value</param>
        public void SetXAxisRange(double XMin, double XMax)
        {
            // Always rebuilds. A range where XMax is not above XMin leaves the chart empty through
            // the guard in ScaleGraph.
            this.m_XMin = XMin;
            this.m_XMax = XMax;

            this.ScaleGraph();
        }

        /// <summary>
        /// Set the selection start and stop frequencies
        /// </summary>
        /// <param name="XStart">selection start</param>
        /// <param name="XStop">selection stop</param>
        public void SetSelection(double XStart, double XStop)
        {
            // The values are not clamped to the x-axis range. ChangeSelection pairs them with
            // whatever y limits are current at the time of the call.
            m_XSelectionStart = XStart;
            m_XSelectionStop = XStop;

            ChangeSelection();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the selection as a rectangle from (start, Ymin) to (stop, Ymax), so it always
        /// fills the full height. The y extent is fixed when this runs, which is why ScaleGraph
        /// calls this again at the end of a successful rebuild.
        /// </summary>
        private void ChangeSelection()
        {
            //hide selection layer while the selection rectangle is updated
            m_SelectionLayer.Visible = false;

            m_SelectionRectPoints[0].X = m_XSelectionStart;
            m_SelectionRectPoints[0].Y = m_Ymin;
            m_SelectionRectPoints[1].X = m_XSelectionStop;
            m_SelectionRectPoints[1].Y = m_Ymax;
            
            //now show sensitive selection layer
            m_SelectionLayer.Visible = true;

            //Reorganize and refresh graphical objects  
            this.gp2dChart.RecalcLayer(m_SelectionLayer);

            //Tell the control to reorganize the display and refresh with new results
            this.gp2dChart.Refresh();
        }

        /// <summary>
        /// Clears both scale panes, the legend, the grid and the trace lines. Because it also
        /// forgets the last command, the next OnNewValues call is forced into a full rebuild. The
        /// selection layer and its rectangle object are kept.
        /// </summary>
        public void ResetDisplayControls()
        {
            this.gp2dYScale.Clear();
            this.gp2dXScale.Clear();

            this.dgvLegend.Rows.Clear();

            this.m_GridLayer.Clear();
            this.m_DataLayer.Clear();

            m_LastDataCommand = null;

            this.gp2dChart.RecalcAllLayers(true);
            this.Invalidate();
        }
        #endregion

        /// <summary>
        /// Fmin comes from the command, while the upper x limit comes from the Fmax argument. A
        /// null command is ignored and the current display stays as it is.
        /// </summary>
        public void OnNewValues(SpectrumBaseGetCommand Command, string actUnit, double Fmax, bool ParametersChanged, double ReferenceLevel)
        {
            if (Command == null)
            {
                return;
            }

            // The first command after construction or after a reset always goes through a full
            // rebuild.
            if (m_LastDataCommand == null)
            {
                ParametersChanged = true;
            }

            // The command is stored before the trace count is checked. A zero-trace command is
            // still cleared again at once, because ResetDisplayControls sets m_LastDataCommand
            // back to null.
            m_LastDataCommand = Command;

            if (m_LastDataCommand.TraceCount < 1)
            {
                this.ResetDisplayControls();
                return;
            }

            // A rebuild also happens when the number of polylines no longer equals the number of
            // traces, because each line is tied to a trace position. For example, going from 3
            // traces to 4 forces ScaleGraph even if ParametersChanged is false.
            if (ParametersChanged || !CheckTraceLines())
            {
                m_XMin = Command.Fmin;
                m_XMax = Fmax;

                this.Unit = actUnit;
                m_RL = ReferenceLevel;
                
                // Detector command types are drawn without pixel compression; all other commands
                // use MinMax.
                if (Command is SpectrumDetectorGetCommand ||
                    Command is SpectrumDetectorBinaryGetCommand)
                {
                    m_PixelCompression = PixelCompressionMode.NONE;
                }
                else
                {
                    m_PixelCompression = PixelCompressionMode.MinMax;
                }

                this.ScaleGraph();
            }
            else
            {
                // Fast path: the lines, their styles, the legend and the grid are kept. Only each
                // RefPolyLine's adapter gets the new command, and it keeps the trace index it was
                // built with.
                for (int i = 0; i < m_DataLayer.Count; i++)
                {
                    RefPolyLine p = m_DataLayer[i] as RefPolyLine;

                    if (p != null)
                    {
                        p.DataReference.UpdateData(m_LastDataCommand);
                    }
                }

                this.gp2dChart.RecalcAllLayers(false);
                this.gp2dChart.Refresh();
            }
        }

        /// <summary>
        /// Prepare arrays for data
        /// </summary>
        private void Initialize()
        {
            // In the designer none of the trace styles, layers or zoom handling are set up.
            if (this.DesignMode)
                return;

            // Trace names must match TraceItem.Name exactly to get one of these styles; any other
            // name gets TraceStyle.GetDefault in ScaleGraph. Each base name and its PLUS_PEAK, RMS
            // and MINUS_PEAK forms share one colour: black for ACT, dark red for MAX, red for
            // MAX_AVG, green for AVG, blue for MIN_AVG, navy for MIN, and white for ALL. These
            // objects are reused by every rebuild, and ScaleGraph writes LegendPaintPosition into
            // them.
            m_TraceStyles.Clear();

            m_TraceStyles.Add(new TraceStyle("ACT", Color.FromArgb(255, 000, 000, 000),Color.FromArgb(255, 000, 000, 000), 1.5f, 1, 1));//1
            m_TraceStyles.Add(new TraceStyle("ACT_PLUS_PEAK", Color.FromArgb(255, 000, 000, 000), Color.FromArgb(255, 000, 000, 000), 1.5f, 1, 1));
            m_TraceStyles.Add(new TraceStyle("ACT_RMS", Color.FromArgb(255, 000, 000, 000), Color.FromArgb(255, 000, 000, 000), 1.5f, 1, 2));
            m_TraceStyles.Add(new TraceStyle("ACT_MINUS_PEAK", Color.FromArgb(255, 000, 000, 000), Color.FromArgb(255, 000, 000, 000), 1.5f, 1, 3));

            m_TraceStyles.Add(new TraceStyle("MAX", Color.FromArgb(255, 128, 000, 000), Color.FromArgb(255, 128, 000, 000), 1.0f, 6, 2));//2
            m_TraceStyles.Add(new TraceStyle("MAX_PLUS_PEAK", Color.FromArgb(255, 128, 000, 000), Color.FromArgb(255, 128, 000, 000), 1.0f, 6, 4));
            m_TraceStyles.Add(new TraceStyle("MAX_RMS", Color.FromArgb(255, 128, 000, 000), Color.FromArgb(255, 128, 000, 000), 1.0f, 6, 5));
            m_TraceStyles.Add(new TraceStyle("MAX_MINUS_PEAK", Color.FromArgb(255, 128, 000, 000), Color.FromArgb(255, 128, 000, 000), 1.0f, 6, 6));

            m_TraceStyles.Add(new TraceStyle("MAX_AVG", Color.FromArgb(255, 255, 000, 000), Color.FromArgb(255, 255, 000, 000), 1.0f, 5, 3));//3
            m_TraceStyles.Add(new TraceStyle("MAX_AVG_PLUS_PEAK", Color.FromArgb(255, 255, 000, 000), Color.FromArgb(255, 255, 000, 000), 1.0f, 5, 7));
            m_TraceStyles.Add(new TraceStyle("MAX_AVG_RMS", Color.FromArgb(255, 255, 000, 000), Color.FromArgb(255, 255, 000, 000), 1.0f, 5, 8));
            m_TraceStyles.Add(new TraceStyle("MAX_AVG_MINUS_PEAK", Color.FromArgb(255, 255, 000, 000), Color.FromArgb(255, 255, 000, 000), 1.0f, 5, 9));

            m_TraceStyles.Add(new TraceStyle("AVG", Color.FromArgb(255, 000, 128, 000), Color.FromArgb(255, 000, 128, 000), 1.0f, 4, 4));//4
            m_TraceStyles.Add(new TraceStyle("AVG_PLUS_PEAK", Color.FromArgb(255, 000, 128, 000), Color.FromArgb(255, 000, 128, 000), 1.0f, 4, 10));
            m_TraceStyles.Add(new TraceStyle("AVG_RMS", Color.FromArgb(255, 000, 128, 000), Color.FromArgb(255, 000, 128, 000), 1.0f, 4, 11));
            m_TraceStyles.Add(new TraceStyle("AVG_MINUS_PEAK", Color.FromArgb(255, 000, 128, 000), Color.FromArgb(255, 000, 128, 000), 1.0f, 4, 12));

            m_TraceStyles.Add(new TraceStyle("MIN_AVG", Color.FromArgb(255, 000, 000, 255), Color.FromArgb(255, 000, 000, 255), 1.0f, 3, 5));//5
            m_TraceStyles.Add(new TraceStyle("MIN_AVG_PLUS_PEAK", Color.FromArgb(255, 000, 000, 255), Color.FromArgb(255, 000, 000, 255), 1.0f, 3, 13));
            m_TraceStyles.Add(new TraceStyle("MIN_AVG_RMS", Color.FromArgb(255, 000, 000, 255), Color.FromArgb(255, 000, 000, 255), 1.0f, 3, 14));
            m_TraceStyles.Add(new TraceStyle("MIN_AVG_MINUS_PEAK", Color.FromArgb(255, 000, 000, 255), Color.FromArgb(255, 000, 000, 255), 1.0f, 3, 15));

            m_TraceStyles.Add(new TraceStyle("MIN", Color.FromArgb(255, 000, 000, 128), Color.FromArgb(255, 000, 000, 128), 1.0f, 2, 6));//6
            m_TraceStyles.Add(new TraceStyle("MIN_PLUS_PEAK", Color.FromArgb(255, 000, 000, 128), Color.FromArgb(255, 000, 000, 128), 1.0f, 2, 16));
            m_TraceStyles.Add(new TraceStyle("MIN_RMS", Color.FromArgb(255, 000, 000, 128), Color.FromArgb(255, 000, 000, 128), 1.0f, 2, 17));
            m_TraceStyles.Add(new TraceStyle("MIN_MINUS_PEAK", Color.FromArgb(255, 000, 000, 128), Color.FromArgb(255, 000, 000, 128), 1.0f, 2, 18));
            
            m_TraceStyles.Add(new TraceStyle("ALL", Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 255, 255, 255), 1.0f, 7, 7));//7
            
            // Sort position 0 draws the grid at the bottom, the traces above it and the selection
            // on top.
            m_GridLayer.LayerSortPosition = 0;//grid background
            m_GridLayer.Enabled = true;
            
            m_DataLayer.LayerSortPosition = 1;//graphical adjustments and observations
            m_DataLayer.Enabled = true;

            m_SelectionLayer.LayerSortPosition = 2;//selection layer as top layer
            m_SelectionLayer.Enabled = true;

            //setup gp2dChart
            
            //Add the layers *************************************************
            this.gp2dChart.ClearLayers();
            // The layers are added in a different order from their sort positions; SortLayers
            // below sets the real drawing order.
            this.gp2dChart.AddLayer(m_SelectionLayer);
            this.gp2dChart.AddLayer(m_GridLayer);
            this.gp2dChart.AddLayer(m_DataLayer);
            //After all layers are added call the "SortLayers()" function which
            //order the layers in the sort order and order graphical
            //objects with same layer sort position in them sort order
            this.gp2dChart.SortLayers();

            // The designer turns mouse zoom off; it is turned on here only for the main chart, and
            // its zoom events are forwarded through UserZoomed.
            this.gp2dChart.MouseZoomEnabled = true;
            this.gp2dChart.UserZoomed += new GP2DUserZoomEventHandler(gp2dChart_UserZoomed);

            m_PenTrigger = new Pen(Color.SteelBlue, 2.0f);
            m_PenTrigger.DashStyle = DashStyle.Dot;
        }

        /// <summary>
        /// True when the data layer holds exactly one object per trace of the stored command. It is
        /// only called after m_LastDataCommand has been set. After a failed rebuild the data layer
        /// is empty, so the next call reports a mismatch and forces another rebuild.
        /// </summary>
        private bool CheckTraceLines()
        {
            bool bReturn = true;

            if (this.m_DataLayer.Count != m_LastDataCommand.TraceCount)
            {
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Set coordinate parameters from control to GraphPane 
        /// </summary>
        private void ScaleGraph()
        {
            //First clean both graphs
            this.gp2dYScale.Clear();
            // Everything drawn is rebuilt from scratch on each call, so no labels or grid lines
            // left over from the old limits remain.
            this.gp2dXScale.Clear();

            this.m_GridLayer.Clear();
            this.m_DataLayer.Clear();

            // The selection stays visible unless the guard below takes its early exit.
            m_Selection.Visible = true;

            // With no command, or an empty or inverted range on either axis, the legend is cleared
            // and the selection hidden, and the chart is recalculated with no grid or trace lines.
            if (m_LastDataCommand == null || m_XMax <= m_XMin || m_Ymax <= m_Ymin)
            {
                this.dgvLegend.Rows.Clear();
                m_Selection.Visible = false;
                this.gp2dChart.RecalcAllLayers(true);
                return;
            }

            //set linear axis
            this.gp2dXScale.SwitchToLinLin();
            // All three panes are set to linear axes before their limits are set.
            this.gp2dYScale.SwitchToLinLin();
            this.gp2dChart.SwitchToLinLin();

            //set coordinate boundarys in graph pane
            this.gp2dYScale.YMin = this.m_Ymin;
            // Each scale pane takes the chart's limits along its own axis, so its labels line up
            // with the chart's grid lines.
            this.gp2dYScale.YMax = this.m_Ymax;

            this.gp2dXScale.XMin = this.m_XMin;
            this.gp2dXScale.XMax = this.m_XMax;

            //set coordinate boundarys in graph pane
            this.gp2dChart.XMin = this.m_XMin;
            this.gp2dChart.XMax = this.m_XMax;

            this.gp2dChart.YMin = this.m_Ymin;
            this.gp2dChart.YMax = this.m_Ymax;

            //Build scales from boundarys
            try
            {
                double YLevel = 0.0;

                //Calc actual increment
                double dfIncrX = m_XMax - m_XMin;
                // The x step is a tenth of the span, scaled by a power of ten so the mantissa can
                // be rounded up to 0.1, 0.2, 0.5 or 1, then scaled back. For a span of 3e6 the
                // steps are: oldIncr 3e5, magnitude 6, ValueIncr 0.3, rounded to 0.5, giving a
                // step of 5e5. The guard above ensures the span is positive, so Log10 is defined.
                double oldIncr = dfIncrX / 10d;
                double magnitude = Math.Floor(Math.Log10(dfIncrX));
                double ValueIncr = oldIncr / Math.Pow(10, magnitude);

                if (ValueIncr <= 0.1)
                {
                    ValueIncr = 0.1;
                }
                else if (ValueIncr <= 0.2)
                {
                    ValueIncr = 0.2;
                }
                else if (ValueIncr <= 0.5)
                {
                    ValueIncr = 0.5;
                }
                else
                {
                    ValueIncr = 1.0;
                }
                ValueIncr = ValueIncr * Math.Pow(10, magnitude);

                //now create the grid layers
                KeyValuePair<string, double> prefixfactor = Jalvanor.Demos_Utils.Framework.ToolBox.Base.GetUnitFactorAndPrefix(this.gp2dXScale.XMax);
                // The prefix pair is chosen once from XMax. Its Key becomes the unit prefix in the
                // caption, and the whole pair goes into every label formatting call so that all x
                // labels share it.
                string labelString = string.Empty;
                // A local format with three decimals, a dot and a space group separator,
                // independent of the NFI property.
                NumberFormatInfo nfi_set = new NumberFormatInfo();

                nfi_set.NumberDecimalDigits = 3;
                nfi_set.NumberDecimalSeparator = ".";
                nfi_set.NumberGroupSeparator = " ";

                // The x labels are placed at the vertical middle of the x scale pane's own y
                // range.
                YLevel = (this.gp2dXScale.YMax - this.gp2dXScale.YMin) / 2.0;

                TextPoint tp;
                // The minimum label is anchored at its left edge and the maximum label at its
                // right edge, so both stay inside the pane. Each one is added only if formatting
                // succeeds.
                if (Jalvanor.Demos_Utils.Framework.ToolBox.Base.TryParseUnitValueToString(this.m_XMin, prefixfactor, nfi_set, true, false, out labelString))
                {
                    tp = new TextPoint();
                    tp.Font = this.Font;
                    tp.Brush = Brushes.Black;
                    tp.HorizontalAlignment = StringAlignment.Near;
                    tp.VerticalAlignment = StringAlignment.Near;
                    tp.Points[0] = new PointD(this.m_XMin, YLevel);
                    tp.Text = labelString;

                    this.gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);
                }

                if (Jalvanor.Demos_Utils.Framework.ToolBox.Base.TryParseUnitValueToString(this.m_XMax, prefixfactor, nfi_set, true, false, out labelString))
                {
                    tp = new TextPoint();
                    tp.Font = this.Font;
                    tp.Brush = Brushes.Black;
                    tp.HorizontalAlignment = StringAlignment.Far;
                    tp.VerticalAlignment = StringAlignment.Near;
                    tp.Points[0] = new PointD(this.m_XMax, YLevel);
                    tp.Text = labelString;

                    this.gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);
                }

                // The caption is centred at the middle of the x range.
                double MidOfX = this.m_XMin + dfIncrX / 2.0;

                tp = new TextPoint();

                tp.Font = this.m_XAxisLabelFont;
                tp.Brush = this.m_XAxisLabelForeColor;
                tp.HorizontalAlignment = StringAlignment.Center;
                tp.VerticalAlignment = StringAlignment.Near;
                tp.Points[0] = new PointD(MidOfX, YLevel);
                tp.Text = "Frequency / " + prefixfactor.Key + "Hz";
                this.gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);

                //Now put ten lines with parts in x-direction
                double minI = m_XMin + ValueIncr / 3.0;
                double maxI = m_XMax - ValueIncr / 3.0;
                // Ticks closer than a third of a step to either end are skipped so they do not
                // collide with the end labels. Ticks fall at XMin plus whole steps, not at round
                // multiples of the step. For 0 to 100 with step 10, minI is 3.33 and maxI is
                // 96.67, so grid lines and labels appear at 10 through 90: nine in all.
                for (double i = m_XMin; i < m_XMax; i += ValueIncr)
                {
                    if (i > minI && i < maxI)
                    {
                        XGridLine xgl = new XGridLine();
                        xgl.Pen = this.m_PenMainGrid;
                        xgl.Points[0] = new PointD(i, 0.0);
                        this.m_GridLayer.Add(xgl);

                        tp = new TextPoint();
                        tp.Font = this.Font;
                        tp.Brush = Brushes.Black;
                        tp.HorizontalAlignment = System.Drawing.StringAlignment.Center;
                        tp.VerticalAlignment = System.Drawing.StringAlignment.Near;
                        tp.Points[0] = new PointD(i, this.gp2dXScale.YMax);
                        Jalvanor.Demos_Utils.Framework.ToolBox.Base.TryParseUnitValueToString(i, prefixfactor, nfi_set, true, false, out labelString);
                        tp.Text = labelString;
                        this.gp2dXScale.AddGraphicalObjectWithoutRefresh(tp);
                    }
                }
                this.gp2dXScale.RecalcAllLayers(true);

                // The y-axis label is set to "dBm" on every rebuild, whatever was set through
                // YAxisLabelText.
                this.elblYAxis.Text = "dBm";

                //Calc actual levels
                double YIncr = (this.gp2dYScale.YMax - this.gp2dYScale.YMin) / 10d;

                tp = new TextPoint();
                tp.Font = this.Font;
                tp.Brush = Brushes.Black;
                tp.HorizontalAlignment = StringAlignment.Far;
                tp.VerticalAlignment = StringAlignment.Far;
                // The min and max labels sit at 90 percent of the y scale pane's x range,
                // right-aligned. The minimum is anchored by its bottom and the maximum by its top,
                // so both stay inside the pane.
                tp.Points[0] = new PointD(this.gp2dYScale.XMax * 0.9, this.m_Ymin);
                tp.Text = this.m_Ymin.ToString("F0");
                this.gp2dYScale.AddGraphicalObjectWithoutRefresh(tp);

                tp = new TextPoint();
                tp.Font = this.Font;
                tp.Brush = Brushes.Black;
                tp.HorizontalAlignment = StringAlignment.Far;
                tp.VerticalAlignment = StringAlignment.Near;
                tp.Points[0] = new PointD(this.gp2dYScale.XMax * 0.9, this.m_Ymax);
                tp.Text = this.m_Ymax.ToString("F0");
                this.gp2dYScale.AddGraphicalObjectWithoutRefresh(tp);

                double minJ = m_Ymin + YIncr / 2d;
                double maxJ = m_Ymax - YIncr / 2d;
                // Walks down from Ymax one step at a time, adding a grid line at every level above
                // Ymin, including Ymax itself. A text label is added only when the level is more
                // than half a step from both ends. For -160 to 20 there are lines at 20, 2, -16
                // and so on down to -142 (ten), and labels from 2 to -142 (nine). Labels use "F0",
                // so fractional levels print rounded.
                double j = m_Ymax;
                while (j > m_Ymin)
                {
                    YGridLine ygl = new YGridLine();
                    ygl.Pen = m_PenMainGrid;
                    ygl.Points[0] = new PointD(0, j);
                    this.m_GridLayer.Add(ygl);
                    if (j > minJ && j < maxJ)
                    {
                        tp = new TextPoint();
                        tp.Font = this.Font;
                        tp.Brush = Brushes.Black;
                        tp.HorizontalAlignment = StringAlignment.Far;
                        tp.VerticalAlignment = StringAlignment.Center;
                        tp.Points[0] = new PointD(this.gp2dYScale.XMax * 0.9, j);
                        tp.Text = j.ToString("F0");
                        this.gp2dYScale.AddGraphicalObjectWithoutRefresh(tp);
                    }
                    j -= YIncr;
                }
                this.gp2dYScale.RecalcAllLayers(true);
            }
            catch (Exception)
            {
                // Any failure while building the scales returns at once, leaving whatever scale
                // objects were already added and skipping the trace lines, the legend and the
                // final chart recalculation.
                return;
            }

            if (m_LastDataCommand == null)
            {
                return;
            }

            try
            {
                int i;
                // Passed by reference to GetDefault, so each name without a listed style sees the
                // counter as the previous call left it.
                int inew = 7;

                // The data layer is hidden while its lines are rebuilt.
                m_DataLayer.Visible = false;
 
                List<TraceStyle> lTemp = new List<TraceStyle>();

                // Collects one style per trace, in trace order. The match uses string.Equals,
                // which is ordinal and case-sensitive. Two traces with the same name get the same
                // style object twice.
                for (i = 0; i < m_LastDataCommand.TraceCount; i++)
                {
                    SpectrumBaseGetCommand.TraceItem actItem = m_LastDataCommand[i];

                    TraceStyle actStyle = m_TraceStyles.Find(delegate(TraceStyle TS)
                    {
                        return TS.TraceName.Equals(actItem.Name);
                    }
                    );
                    if (actStyle == null)
                    {
                        actStyle = TraceStyle.GetDefault(actItem.Name, ref inew);
                    }
                    lTemp.Add(actStyle);
                }
                // Sorting by LegendSortPosition sets the legend's row order, which is independent
                // of the order of the traces in the command.
                lTemp.Sort(delegate(TraceStyle TS1, TraceStyle TS2)
                {
                    return TS1.LegendSortPosition.CompareTo(TS2.LegendSortPosition);
                }
                );

                for (i = 0; i < lTemp.Count; i++)
                {
                    // The legend position is written into the style objects themselves, counting
                    // from 1. If a style appears twice in the list, its last index wins.
                    lTemp[i].LegendPaintPosition = i + 1;
                }

                this.dgvLegend.Rows.Clear();

                // One row per collected style. Each cell's background, including the selected
                // state, is the trace pen colour with white text, so selecting a row does not
                // change its look.
                this.dgvLegend.Rows.Add(lTemp.Count);

                for (i = 0; i < lTemp.Count; i++)
                {
                    this.dgvLegend[0, i].Value = lTemp[i].TraceName;
                    this.dgvLegend[0, i].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    this.dgvLegend[0, i].Style.BackColor = lTemp[i].TracePen.Color;
                    this.dgvLegend[0, i].Style.SelectionBackColor = lTemp[i].TracePen.Color;
                    this.dgvLegend[0, i].Style.ForeColor = Color.White;
                    this.dgvLegend[0, i].Style.SelectionForeColor = Color.White;
                }

                // The counter restarts at 0 for this second pass, which only calls GetDefault when
                // a trace name is not found among the collected styles.
                inew = 0;

                //Now create lines, from active histograms 
                for (i = 0; i < m_LastDataCommand.TraceCount; i++)
                {
                    SpectrumBaseGetCommand.TraceItem actItem = m_LastDataCommand[i];

                    // Styles are looked up in the collected list, so each line is drawn with the
                    // same style objects the legend shows.
                    TraceStyle actStyle = lTemp.Find(delegate(TraceStyle TS)
                    {
                        return TS.TraceName.Equals(actItem.Name);
                    }
                    );
                    if (actStyle == null)
                    {
                        actStyle = TraceStyle.GetDefault(actItem.Name, ref inew);
                    }

                    // The trace index and the adapter tie each line to its trace position in the
                    // command. The fast path in OnNewValues and CheckTraceLines rely on this link.
                    RefPolyLine g = new RefPolyLine();

                    g.PixelCompressed = m_PixelCompression;
                    // SortID gives each line its place when the layer's objects are sorted after
                    // all lines are added.
                    g.SortID = actStyle.SortPosition;
                    g.Name = actItem.Name;
                    g.Pen = actStyle.TracePen;
                    g.TraceIndex = i;
                    g.DataReference = new DataRefAdapter(m_LastDataCommand, i);

                    this.m_DataLayer.Add(g);
                }

                this.m_DataLayer.SortGraphicalObjects();
                m_DataLayer.Visible = true;

                // Redraws the selection rectangle so its height matches the new y limits.
                ChangeSelection();
            }
            catch (Exception)
            {
                // On failure no partial lines or legend rows are left; the chart is still
                // recalculated below.
                m_DataLayer.Clear();
                dgvLegend.Rows.Clear();
            }

            this.gp2dChart.RecalcAllLayers(true);
        }

        /// <summary>
        /// Event of the UserZoomed method, to perform things after a UserZoom was successful
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">EventArgs</param>
        private void gp2dChart_UserZoomed(object sender, GP2DUserZoomEventArgs e)
        {
            // Forwards the chart's zoom event with the chart as sender.
            if (this.UserZoomed != null)
            {
                this.UserZoomed(sender, e);
            }
        }

        /// <summary>
        /// Event..., when new item selected in the shown items and statistic table
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">EventArgs</param>
        private void dgvLegend_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Events are dropped while m_EventsSuspended is set.
            if (m_EventsSuspended)
                return;

            if (this.LegendDoubleClick != null)
            {
                this.LegendDoubleClick(this, e);
            }
        }

        private void gp2dYScale_DoubleClick(object sender, EventArgs e)
        {
            // Both y-axis handlers raise the same event and differ only in the sender passed on.
            if (m_EventsSuspended)
                return;

            if (this.YAxisDoubleClick != null)
            {
                this.YAxisDoubleClick(sender, e);
            }
        }

        private void elblYAxis_DoubleClick(object sender, EventArgs e)
        {
            // Same suspension rule and event as the y scale pane handler.
            if (m_EventsSuspended)
                return;

            if (this.YAxisDoubleClick != null)
            {
                this.YAxisDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Turns a dB value into a ratio of Reference using 10^(dB/20). For example, 20 dB with
        /// Reference 1 gives 10, and -6 dB gives about 0.501.
        /// </summary>
        private double GetValueFromdB(double dB, double Reference)
        {
            return Math.Pow(10.0f, dB / 20.0f) * Reference;
        }
    }
}
