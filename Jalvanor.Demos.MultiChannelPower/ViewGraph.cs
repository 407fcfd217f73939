using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;

namespace Jalvanor.Demos.MultiChannelPower
{
    /// <summary>
    /// Bar graph of the multi-channel power: one bar per service and trace, traces told apart by colour,
    /// the reference level as a line.
    /// </summary>
    public class ViewGraph : UserControl
    {
        #region Private Variables
        private Label lblInfo;
        private Label lblYAxis;
        private Panel pnlChartBottom;
        private Panel pnlSizer;
        private GraphPane2D gp2dChart;
        private GraphPane2D gp2dYScale;
        private GraphPane2D gp2dXScale;

        private NumberFormatInfo m_NFI = new NumberFormatInfo();
        private MCPGetCommand m_Data;
        private string m_Unit = string.Empty;
        private double m_YMin = -160.0;
        private double m_YMax = 20.0;
        private double m_RL;

        //bars [trace, service]
        private SingleBar[,] m_Bars;

        private Pen m_PenMainGrid = new Pen(Color.Gray, 1.0f);
        private Pen m_PenRL = new Pen(Color.SteelBlue, 2.0f);

        private GraphicalLayer2D m_GridLayer = new GraphicalLayer2D("Grid");
        private GraphicalLayer2D m_DataLayer = new GraphicalLayer2D("Data");
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the bar graph.
        /// </summary>
        public ViewGraph()
        {
            InitializeComponent();

            m_PenRL.DashStyle = DashStyle.Dash;

            // The sort positions put the grid layer before the data layer. SortLayers below
            // applies them.
            m_GridLayer.LayerSortPosition = 0;
            m_GridLayer.Enabled = true;
            m_DataLayer.LayerSortPosition = 1;
            m_DataLayer.Enabled = true;

            gp2dChart.ClearLayers();
            gp2dChart.AddLayer(m_GridLayer);
            gp2dChart.AddLayer(m_DataLayer);
            gp2dChart.SortLayers();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lblYAxis = new Label();
            this.pnlChartBottom = new Panel();
            this.pnlSizer = new Panel();
            this.gp2dChart = new GraphPane2D();
            this.gp2dYScale = new GraphPane2D();
            this.gp2dXScale = new GraphPane2D();
            this.SuspendLayout();

            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Height = 18;
            this.lblInfo.TextAlign = ContentAlignment.MiddleCenter;

            this.lblYAxis.Dock = DockStyle.Left;
            this.lblYAxis.Width = 35;
            this.lblYAxis.TextAlign = ContentAlignment.MiddleCenter;

            this.gp2dChart.Dock = DockStyle.Fill;
            this.gp2dChart.MouseZoomEnabled = false;

            this.gp2dYScale.Dock = DockStyle.Left;
            this.gp2dYScale.Width = 40;
            this.gp2dYScale.MouseZoomEnabled = false;

            this.gp2dXScale.Dock = DockStyle.Fill;
            this.gp2dXScale.MouseZoomEnabled = false;

            this.pnlSizer.Dock = DockStyle.Left;
            this.pnlSizer.Width = 75;

            this.pnlChartBottom.Dock = DockStyle.Bottom;
            this.pnlChartBottom.Height = 40;
            this.pnlChartBottom.Controls.Add(this.gp2dXScale);
            this.pnlChartBottom.Controls.Add(this.pnlSizer);

            this.Controls.Add(this.gp2dChart);
            this.Controls.Add(this.gp2dYScale);
            this.Controls.Add(this.lblYAxis);
            this.Controls.Add(this.pnlChartBottom);
            this.Controls.Add(this.lblInfo);
            this.Name = "ViewGraph";
            this.Size = new Size(860, 488);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the last command shown.
        /// </summary>
        public MCPGetCommand Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        /// <summary>
        /// Gets or sets the unit of the values (and of the y-axis).
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>
        /// Gets or sets the globalization number format info.
        /// </summary>
        public NumberFormatInfo NFI
        {
            get { return m_NFI; }
            set { m_NFI = value; }
        }

        /// <summary>
        /// Gets or sets the text of the info label above the chart (e.g. "[Chart update paused]").
        /// </summary>
        public string InfoLabelText
        {
            get { return lblInfo.Text; }
            set { lblInfo.Text = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis label text.
        /// </summary>
        public string YAxisLabelText
        {
            get { return lblYAxis.Text; }
            set { lblYAxis.Text = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis label font.
        /// </summary>
        public Font YAxisLabelFont
        {
            get { return lblYAxis.Font; }
            set { lblYAxis.Font = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis label background color.
        /// </summary>
        public Color YAxisLabelBackColor
        {
            get { return lblYAxis.BackColor; }
            set { lblYAxis.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis label foreground color.
        /// </summary>
        public Color YAxisLabelForeColor
        {
            get { return lblYAxis.ForeColor; }
            set { lblYAxis.ForeColor = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis scale minimum value.
        /// </summary>
        public double YScaleMin
        {
            get { return m_YMin; }
            set
            {
                m_YMin = value;
                // Every change rebuilds the whole graph. A minimum at or above the maximum leaves
                // the chart empty until corrected.
                ScaleGraph();
            }
        }

        /// <summary>
        /// Gets or sets the y-axis scale maximum value.
        /// </summary>
        public double YScaleMax
        {
            get { return m_YMax; }
            set
            {
                m_YMax = value;
                ScaleGraph();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Removes the bars, the scales and the last command.
        /// </summary>
        public void ResetDisplayControls()
        {
            // With no command, ScaleGraph clears the panes and returns early.
            m_Data = null;
            ScaleGraph();
        }

        /// <summary>
        /// Shows the values of a new MCP? reply: rebuilds the bars when the parameters changed, else updates their values.
        /// </summary>
        public void OnNewValues(MCPGetCommand Command, string Unit, bool ParametersChanged, double ReferenceLevel)
        {
            // An empty command is ignored, so the previous bars and m_Data stay on display.
            if (Command == null || Command.NoOfUsedTraces < 1)
            {
                return;
            }
            m_Data = Command;

            // Rebuild also when the bar array no longer matches the command's trace and channel
            // counts, because UpdateBars indexes m_Bars by those counts and the command's traces.
            // Unit and reference level are taken only on this path; a plain update ignores them.
            if (ParametersChanged || m_Bars == null || m_Bars.GetLength(0) != Command.NoOfUsedTraces || m_Bars.GetLength(1) != Channels(Command))
            {
                m_Unit = Unit;
                m_RL = ReferenceLevel;
                ScaleGraph();
            }
            else
            {
                UpdateBars();
                // Only the chart is recalculated here, because the scales do not change when only
                // the values do.
                gp2dChart.RecalcAllLayers(true);
            }
        }

        /// <summary>
        /// Gets the number of channels shown per trace: the services, with Others On then "Others" and "Total".
        /// </summary>
        public static int Channels(MCPGetCommand Command)
        {
            // Needs at least one trace, and the count comes from trace 0 only. For example, 5
            // services with Gaps give 7 channels.
            return Command[0].NoOfValues + (Command.Gaps ? 2 : 0);
        }

        /// <summary>
        /// Gets the name of a channel: the service's, or "Others" and "Total" after the services.
        /// </summary>
        public static string ChannelName(MCPGetCommand.TraceItem Trace, int Channel)
        {
            // With NoOfValues = 5, channels 0 to 4 are services, 5 is "Others" and 6 or higher is
            // "Total".
            return (Channel < Trace.NoOfValues) ? Trace[Channel].TabServiceName : ((Channel == Trace.NoOfValues) ? "Others" : "Total");
        }

        /// <summary>
        /// Gets the value of a channel of a trace: the service's, or the others' and the total after the services.
        /// </summary>
        public static double ChannelValue(MCPGetCommand.TraceItem Trace, int Channel)
        {
            return (Channel < Trace.NoOfValues) ? Trace[Channel].MCPValue : ((Channel == Trace.NoOfValues) ? Trace.OthersValue : Trace.TotalValue);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Trace types not listed here are drawn black.
        /// </summary>
        private static Color TraceColor(MCPTraceType Trace)
        {
            switch (Trace)
            {
                case MCPTraceType.AVG: return Color.FromArgb(0, 128, 0);
                case MCPTraceType.MAX: return Color.FromArgb(128, 0, 0);
                case MCPTraceType.MAX_AVG: return Color.FromArgb(255, 0, 0);
                case MCPTraceType.MIN: return Color.FromArgb(0, 0, 128);
                case MCPTraceType.MIN_AVG: return Color.FromArgb(0, 0, 255);
                default: return Color.Black;
            }
        }

        /// <summary>
        /// Adds the text without refreshing, so the caller has to recalculate the pane's layers
        /// afterward.
        /// </summary>
        private TextPoint AddText(GraphPane2D Pane, string Text, double X, double Y, StringAlignment Horizontal, StringAlignment Vertical, Brush Brush)
        {
            TextPoint tp = new TextPoint();
            tp.Font = this.Font;
            tp.Brush = Brush;
            tp.HorizontalAlignment = Horizontal;
            tp.VerticalAlignment = Vertical;
            tp.Points[0] = new PointD(X, Y);
            tp.Text = Text;
            Pane.AddGraphicalObjectWithoutRefresh(tp);
            return tp;
        }

        /// <summary>
        /// Builds the scales, the grid, the reference level line and the bars of the last command.
        /// </summary>
        private void ScaleGraph()
        {
            gp2dYScale.Clear();
            gp2dXScale.Clear();
            m_GridLayer.Clear();
            m_DataLayer.Clear();
            // Dropped before the early return, so old bars are never updated against data of
            // another shape.
            m_Bars = null;

            // An empty command or a scale where max is not above min leaves every layer cleared
            // and m_Bars null. The next OnNewValues then always takes the rebuild path.
            if (m_Data == null || m_Data.NoOfUsedTraces < 1 || m_Data[0].NoOfValues < 1 || m_YMax <= m_YMin)
            {
                gp2dChart.RecalcAllLayers(true);
                return;
            }

            int traces = m_Data.NoOfUsedTraces;
            int services = Channels(m_Data);

            // The chart and the scale panes share their axis ranges, so the labels line up with
            // the grid. Each channel takes one x unit, and the scale panes span 0 to 1 in their
            // other direction.
            gp2dChart.XMin = gp2dXScale.XMin = 0.0;
            gp2dChart.XMax = gp2dXScale.XMax = services;
            gp2dChart.YMin = gp2dYScale.YMin = m_YMin;
            gp2dChart.YMax = gp2dYScale.YMax = m_YMax;
            gp2dXScale.YMin = gp2dYScale.XMin = 0.0;
            gp2dXScale.YMax = gp2dYScale.XMax = 1.0;

            lblYAxis.Text = m_Unit;

            //y-scale and horizontal grid lines
            double yIncr = (m_YMax - m_YMin) / 10.0;
            for (int i = 0; i <= 10; i++)
            {
                double y = m_YMin + i * yIncr;
                YGridLine ygl = new YGridLine();
                ygl.Pen = m_PenMainGrid;
                ygl.Points[0] = new PointD(0.0, y);
                m_GridLayer.Add(ygl);
                AddText(gp2dYScale, y.ToString("F0", m_NFI), 0.9, y, StringAlignment.Far,
                    (i == 0) ? StringAlignment.Far : ((i == 10) ? StringAlignment.Near : StringAlignment.Center), Brushes.Black);
            }

            //services: separating lines and names; legend of the traces below
            for (int s = 0; s < services; s++)
            {
                if (s > 0)
                {
                    XGridLine xgl = new XGridLine();
                    xgl.Pen = m_PenMainGrid;
                    xgl.Points[0] = new PointD(s, 0.0);
                    m_GridLayer.Add(xgl);
                }
                AddText(gp2dXScale, ChannelName(m_Data[0], s), s + 0.5, 1.0, StringAlignment.Center, StringAlignment.Near, Brushes.Black);
            }

            //reference level
            YGridLine rl = new YGridLine();
            rl.Pen = m_PenRL;
            // The reference level is drawn as given. Unlike the bar values it is not clamped to
            // the scale.
            rl.Points[0] = new PointD(0.0, m_RL);
            m_DataLayer.Add(rl);

            //bars
            double width = 0.8 / traces;
            m_Bars = new SingleBar[traces, services];
            for (int t = 0; t < traces; t++)
            {
                Color color = TraceColor(m_Data[t].TraceType);
                // The legend entries sit at the centres of equal slices of the whole x range. With
                // 7 channels and 2 traces they are at 1.75 and 5.25.
                AddText(gp2dXScale, m_Data[t].Name, services * (t + 0.5) / traces, 0.05, StringAlignment.Center, StringAlignment.Far, new SolidBrush(color));
                for (int s = 0; s < services; s++)
                {
                    SingleBar bar = new SingleBar();
                    bar.Width = width;
                    bar.X = s + 0.1 + t * width;
                    // Bars grow upward from the scale minimum.
                    bar.YBottom = m_YMin;
                    bar.Brush = new SolidBrush(color);
                    bar.Pen = Pens.DimGray;
                    m_Bars[t, s] = bar;
                    m_DataLayer.Add(bar);
                }
            }
            UpdateBars();

            gp2dXScale.RecalcAllLayers(true);
            gp2dYScale.RecalcAllLayers(true);
            gp2dChart.RecalcAllLayers(true);
        }

        /// <summary>
        /// Sets the bars to the values of the last command; values at or below MinusInfinity show no bar.
        /// </summary>
        private void UpdateBars()
        {
            for (int t = 0; t < m_Bars.GetLength(0); t++)
            {
                for (int s = 0; s < m_Bars.GetLength(1); s++)
                {
                    double value = ChannelValue(m_Data[t], s);
                    m_Bars[t, s].Visible = value > AbstractCommand.MinusInfinity;
                    // Values are clamped into the scale, so out-of-range values draw to the
                    // nearest edge. Values at or below MinusInfinity hide the bar instead.
                    m_Bars[t, s].Value = Math.Min(Math.Max(value, m_YMin), m_YMax);
                }
            }
        }
        #endregion
    }
}
