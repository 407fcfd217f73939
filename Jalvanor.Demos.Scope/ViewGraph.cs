using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;

namespace Jalvanor.Demos.Scope
{
    /// <summary>
    /// The scope chart: one line per trace over the time 0..sweep time, the level in dBm or the I/Q values in V,
    /// and the trigger level as a line.
    /// </summary>
    public partial class ViewGraph : UserControl
    {
        #region Members
        /// <summary>
        /// Raised by a double click on the y-axis scale or its label.
        /// </summary>
        public event EventHandler YAxisDoubleClick;

        /// <summary>
        /// InvariantInfo is read-only; the clone is a writable copy, so callers can change
        /// separators without touching the shared instance.
        /// </summary>
        private NumberFormatInfo m_NFI = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();

        private Pen m_PenMainGrid = new Pen(Color.Gray, 1.0f);
        private Pen m_PenSubGrid = new Pen(Color.LightGray, 1.0f);
        private Pen m_PenTrigger = new Pen(Color.SteelBlue, 2.0f);
        /// <summary>
        /// Keyed by the trace type of the data; names not in the table are drawn with the "ACT"
        /// pen.
        /// </summary>
        private Dictionary<string, Pen> m_TracePens = new Dictionary<string, Pen>();

        //Axis limits
        private double m_XMax = 1.0;
        /// <summary>
        /// Defaults for the level traces [dBm], used until the YScaleMin/YScaleMax setters change
        /// them.
        /// </summary>
        private double m_Ymin = -100.0;
        private double m_Ymax = 20.0;
        /// <summary>
        /// The I/Q range is symmetric, so only its upper bound is stored.
        /// </summary>
        private double m_YmaxIQ = 0.01;
        private bool m_IsIQ;

        private double m_RL;
        private string m_Unit;
        private string m_DeviceType = string.Empty;
        private bool m_TriggerLevelVisible = true;
        private ScopeTriggerConfigData m_TriggerConfig;
        private PixelCompressionMode m_PixelCompression = PixelCompressionMode.MinMax;

        //This Layer contains the grid
        private GraphicalLayer2D m_GridLayer = new GraphicalLayer2D("Grid");

        //This Layer contains the traces
        private GraphicalLayer2D m_DataLayer = new GraphicalLayer2D("Data");

        //This Layer contains the trigger level line, it is never cleared
        private GraphicalLayer2D m_TriggerLayer = new GraphicalLayer2D("Trigger");

        /// <summary>
        /// A single line object kept in the trigger layer; it is moved and shown or hidden, never
        /// recreated.
        /// </summary>
        private YGridLine m_TriggerLine = new YGridLine();

        /// <summary>
        /// ScaleGraph builds one line per trace of this command; while it is null the chart stays
        /// empty.
        /// </summary>
        private ScopeBaseGetCommand m_LastDataCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the chart.
        /// </summary>
        public ViewGraph()
        {
            this.InitializeComponent();

            m_TracePens["ACT"] = new Pen(Color.Black, 1.5f);
            m_TracePens["MAX"] = new Pen(Color.FromArgb(128, 0, 0), 1.0f);
            m_TracePens["AVG"] = new Pen(Color.FromArgb(0, 128, 0), 1.0f);
            m_TracePens["MIN"] = new Pen(Color.FromArgb(0, 0, 128), 1.0f);
            // IDA devices name the condensed traces +Pk, RMS and -Pk
            m_TracePens["+Pk"] = m_TracePens["MAX"];
            m_TracePens["RMS"] = m_TracePens["AVG"];
            m_TracePens["-Pk"] = m_TracePens["MIN"];
            m_TracePens["I"] = new Pen(Color.Red, 1.0f);
            m_TracePens["Q"] = new Pen(Color.Blue, 1.0f);

            // Setting the pen once here is enough: the trigger line keeps this same Pen object.
            m_PenTrigger.DashStyle = DashStyle.Dot;
            m_TriggerLine.Pen = m_PenTrigger;
            m_TriggerLine.Visible = false;
            m_TriggerLayer.Add(m_TriggerLine);

            // Grid below, traces above it, trigger line on top; SortLayers applies this order
            // after the layers are added.
            m_GridLayer.LayerSortPosition = 0;
            m_DataLayer.LayerSortPosition = 1;
            m_TriggerLayer.LayerSortPosition = 2;
            this.gp2dChart.ClearLayers();
            this.gp2dChart.AddLayer(m_GridLayer);
            this.gp2dChart.AddLayer(m_DataLayer);
            this.gp2dChart.AddLayer(m_TriggerLayer);
            this.gp2dChart.SortLayers();

            // Each scale pane uses only one axis; the other is fixed to 0..1, so the label
            // positions 0.5 and 0.9 in ScaleGraph are fractions of the pane.
            this.gp2dYScale.XMin = 0.0;
            this.gp2dYScale.XMax = 1.0;
            this.gp2dXScale.YMin = 0.0;
            this.gp2dXScale.YMax = 1.0;
        }
        #endregion

        #region Overriden Properties
        /// <summary>
        /// Gets or sets the background color of the chart and its scales.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                // The scales and the bottom panel are separate controls, so they get the color
                // explicitly to match the chart.
                base.BackColor = value;
                this.gp2dChart.BackColor = value;
                this.gp2dYScale.BackColor = value;
                this.gp2dXScale.BackColor = value;
                this.pnlChartBottom.BackColor = value;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the text shown above the chart (e.g. that the chart update is paused).
        /// </summary>
        public string InfoLabelText
        {
            get { return this.lblInfo.Text; }
            set { this.lblInfo.Text = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the info text.
        /// </summary>
        public Color InfoLabelBackColor
        {
            get { return this.lblInfo.BackColor; }
            set { this.lblInfo.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the info text.
        /// </summary>
        public Color InfoLabelForeColor
        {
            get { return this.lblInfo.ForeColor; }
            set { this.lblInfo.ForeColor = value; }
        }

        /// <summary>
        /// Gets or sets the main grid color.
        /// </summary>
        public Color MainGridColor
        {
            get { return m_PenMainGrid.Color; }
            set { m_PenMainGrid.Color = value; }
        }

        /// <summary>
        /// Gets or sets the sub grid color.
        /// </summary>
        public Color SubGridColor
        {
            get { return m_PenSubGrid.Color; }
            set { m_PenSubGrid.Color = value; }
        }

        /// <summary>
        /// Gets or sets the number format of the scale labels.
        /// </summary>
        public NumberFormatInfo NFI
        {
            get { return m_NFI; }
            set { m_NFI = value; }
        }

        /// <summary>
        /// Gets or sets the unit of the level values.
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>
        /// Gets or sets the device type the values come from.
        /// </summary>
        public string DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }

        /// <summary>
        /// Gets or sets the x-axis label text.
        /// </summary>
        public string XAxisLabelText
        {
            get { return this.lblXAxis.Text; }
            set { this.lblXAxis.Text = value; }
        }

        /// <summary>
        /// Gets or sets the x-axis label font.
        /// </summary>
        public Font XAxisLabelFont
        {
            get { return this.lblXAxis.Font; }
            set { this.lblXAxis.Font = value; }
        }

        /// <summary>
        /// Gets or sets the x-axis label background color.
        /// </summary>
        public Color XAxisLabelBackColor
        {
            get { return this.lblXAxis.BackColor; }
            set { this.lblXAxis.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets how the traces are compressed to the pixels of the x-axis.
        /// </summary>
        public PixelCompressionMode XAxisPixelCompressed
        {
            get { return m_PixelCompression; }
            set { m_PixelCompression = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis label text.
        /// </summary>
        public string YAxisLabelText
        {
            get { return this.lblYAxis.Text; }
            set { this.lblYAxis.Text = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis label font.
        /// </summary>
        public Font YAxisLabelFont
        {
            get { return this.lblYAxis.Font; }
            set { this.lblYAxis.Font = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis label background color.
        /// </summary>
        public Color YAxisLabelBackColor
        {
            get { return this.lblYAxis.BackColor; }
            set { this.lblYAxis.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the y-axis minimum of the level traces [dBm].
        /// </summary>
        public double YScaleMin
        {
            get { return m_Ymin; }
            set
            {
                // Exact comparison skips the full rebuild when the value is set again unchanged.
                if (m_Ymin == value)
                {
                    return;
                }
                m_Ymin = value;
                // Rebuilds the scales, the grid and the trace lines, not only the axis range.
                this.ScaleGraph();
            }
        }

        /// <summary>
        /// Gets or sets the y-axis maximum of the level traces [dBm].
        /// </summary>
        public double YScaleMax
        {
            get { return m_Ymax; }
            set
            {
                if (m_Ymax == value)
                {
                    return;
                }
                m_Ymax = value;
                this.ScaleGraph();
            }
        }

        /// <summary>
        /// Gets or sets the y-axis range of the I/Q traces: -YScaleMaxIQ..YScaleMaxIQ [V].
        /// </summary>
        public double YScaleMaxIQ
        {
            get { return m_YmaxIQ; }
            set
            {
                if (m_YmaxIQ == value)
                {
                    return;
                }
                m_YmaxIQ = value;
                this.ScaleGraph();
            }
        }

        /// <summary>
        /// Gets or sets whether the trigger level is shown as a line.
        /// </summary>
        public bool TriggerLevelVisible
        {
            get { return m_TriggerLevelVisible; }
            set
            {
                m_TriggerLevelVisible = value;
                this.UpdateTriggerLine();
                // Recalculating is needed for the visibility change to show without new values.
                this.gp2dChart.RecalcAllLayers(true);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Removes the scales and traces; the next values rebuild them.
        /// </summary>
        public void ResetDisplayControls()
        {
            this.gp2dYScale.Clear();
            this.gp2dXScale.Clear();
            this.m_GridLayer.Clear();
            this.m_DataLayer.Clear();

            // With no last command, the next OnNewValues is treated as a parameter change and
            // rebuilds the chart.
            m_LastDataCommand = null;

            this.gp2dChart.RecalcAllLayers(true);
            this.Invalidate();
        }

        /// <summary>
        /// Takes a new trigger configuration: the trigger level line follows it.
        /// </summary>
        public void OnTriggerChanged(ScopeTriggerConfigData TriggerConfig)
        {
            m_TriggerConfig = TriggerConfig;
            this.UpdateTriggerLine();
            this.gp2dChart.RecalcAllLayers(true);
        }

        /// <summary>
        /// Shows new values: the chart is rebuilt when the parameters changed, else only the traces are updated.
        /// </summary>
        /// <param name="Command">The scope data.</param>
        /// <param name="Unit">The unit of the level values.</param>
        /// <param name="SweepTime">The sweep time [s], the end of the time axis.</param>
        /// <param name="ParametersChanged">true when the settings changed since the last values.</param>
        /// <param name="ReferenceLevel">The reference level [dBm] the trigger level refers to.</param>
        public void OnNewValues(ScopeBaseGetCommand Command, string Unit, double SweepTime, bool ParametersChanged, double ReferenceLevel)
        {
            if (Command == null)
            {
                return;
            }

            // The update path assumes one line per trace, so a different trace count forces a
            // rebuild. If ScaleGraph left the data layer empty, every call rebuilds until it
            // succeeds.
            if ((m_LastDataCommand == null) || (m_DataLayer.Count != Command.NoOfTraces))
            {
                ParametersChanged = true;
            }

            // Stored before the empty check, so a later ScaleGraph call from a setter sees the
            // newest data.
            m_LastDataCommand = Command;

            if (Command.NoOfTraces < 1)
            {
                // This also clears m_LastDataCommand, so the next values rebuild the chart.
                this.ResetDisplayControls();
                return;
            }

            if (ParametersChanged)
            {
                m_IsIQ = Command.ContainsIQ;
                // I/Q values are always shown in V, whatever unit the caller passes.
                m_Unit = m_IsIQ ? "V" : Unit;
                m_XMax = SweepTime;
                m_RL = ReferenceLevel;
                this.ScaleGraph();
            }
            else
            {
                // Keeps the existing lines and their pens and only points their data adapters at
                // the new command.
                for (int i = 0; i < m_DataLayer.Count; i++)
                {
                    RefPolyLine p = m_DataLayer[i] as RefPolyLine;
                    if (p != null)
                    {
                        p.DataReference.UpdateData(Command);
                    }
                }

                this.gp2dChart.RecalcAllLayers(false);
                this.gp2dChart.Refresh();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the scales, the grid, the trigger line and the traces from the axis limits.
        /// </summary>
        private void ScaleGraph()
        {
            this.gp2dYScale.Clear();
            this.gp2dXScale.Clear();
            this.m_GridLayer.Clear();
            this.m_DataLayer.Clear();

            // I/Q mode uses -YScaleMaxIQ..YScaleMaxIQ; otherwise YScaleMin..YScaleMax.
            double yMin = m_IsIQ ? -m_YmaxIQ : m_Ymin;
            double yMax = m_IsIQ ? m_YmaxIQ : m_Ymax;
            // No data, a sweep time of zero or less, or an empty or inverted range leaves the
            // chart cleared rather than scaled.
            if ((m_LastDataCommand == null) || (m_XMax <= 0.0) || (yMax <= yMin))
            {
                this.gp2dChart.RecalcAllLayers(true);
                return;
            }

            // Chained assignment keeps the chart and its scale pane on the same range, so labels
            // line up with the grid.
            this.gp2dChart.XMin = this.gp2dXScale.XMin = 0.0;
            this.gp2dChart.XMax = this.gp2dXScale.XMax = m_XMax;
            this.gp2dChart.YMin = this.gp2dYScale.YMin = yMin;
            this.gp2dChart.YMax = this.gp2dYScale.YMax = yMax;

            // time axis
            string labelString;
            double[] ticks = GraphPane2D.CalcMajorTickMarksLin(0.0, m_XMax);
            for (int i = 0; i < ticks.Length; i++)
            {
                XGridLine xgl = new XGridLine();
                xgl.Pen = m_PenMainGrid;
                xgl.Points[0] = new PointD(ticks[i], 0.0);
                m_GridLayer.Add(xgl);

                // A sub-grid line sits halfway between this tick and the previous one, or halfway
                // to 0 for the first. Example: ticks 0, 0.2, 0.4 give sub lines at 0, 0.1, 0.3. No
                // sub line follows the last tick.
                double subTick = ticks[i] - ((i > 0) ? ticks[i] - ticks[i - 1] : ticks[i]) / 2.0;
                XGridLine sub = new XGridLine();
                sub.Pen = m_PenSubGrid;
                sub.Points[0] = new PointD(subTick, 0.0);
                m_GridLayer.Add(sub);

                // A tick whose time cannot be converted keeps its grid line but gets no label.
                if (Base.TryParseSecondsToTimeString(ticks[i], m_NFI, true, false, out labelString))
                {
                    this.gp2dXScale.AddGraphicalObjectWithoutRefresh(this.ScaleText(labelString, ticks[i], 0.5, StringAlignment.Center));
                }
            }
            this.XAxisLabelText = "Time";
            this.gp2dXScale.RecalcAllLayers(true);

            // level axis
            this.YAxisLabelText = m_Unit;
            // Ten equal steps give eleven lines, both ends included. Example: -100..20 dBm gives
            // 12 dB steps: -100, -88, ... 20.
            double yIncr = (yMax - yMin) / 10.0;
            for (int i = 0; i <= 10; i++)
            {
                double y = yMin + i * yIncr;
                YGridLine ygl = new YGridLine();
                ygl.Pen = m_PenMainGrid;
                ygl.Points[0] = new PointD(0.0, y);
                m_GridLayer.Add(ygl);

                // The bottom label hangs above its line and the top label below it, so neither is
                // cut off at the pane edge.
                StringAlignment alignment = (i == 0) ? StringAlignment.Far : ((i == 10) ? StringAlignment.Near : StringAlignment.Center);
                // I/Q values are small voltages, so three significant digits are shown; levels are
                // shown in whole dB.
                string text = m_IsIQ ? y.ToString("G3", m_NFI) : y.ToString("F0", m_NFI);
                // Right-aligned at 0.9 of the pane width, so the labels end just before the chart.
                TextPoint tp = this.ScaleText(text, 0.9, y, StringAlignment.Far);
                tp.VerticalAlignment = alignment;
                this.gp2dYScale.AddGraphicalObjectWithoutRefresh(tp);
            }
            this.gp2dYScale.RecalcAllLayers(true);

            // The trigger layer is not cleared here, but m_IsIQ and m_RL may have changed, so the
            // line must be placed again.
            this.UpdateTriggerLine();

            // one line per trace
            for (int i = 0; i < m_LastDataCommand.NoOfTraces; i++)
            {
                string name = m_LastDataCommand[i].TraceType;
                Pen pen;
                // Unknown trace types fall back to the "ACT" pen instead of failing.
                if (!m_TracePens.TryGetValue(name, out pen))
                {
                    pen = m_TracePens["ACT"];
                }

                RefPolyLine g = new RefPolyLine();
                g.PixelCompressed = m_PixelCompression;
                // SortID and TraceIndex both equal the trace position in the command the adapter
                // reads from.
                g.SortID = i;
                g.Name = name;
                g.Pen = pen;
                g.TraceIndex = i;
                g.DataReference = new DataRefAdapter(m_LastDataCommand, i);
                m_DataLayer.Add(g);
            }

            this.gp2dChart.RecalcAllLayers(true);
        }

        /// <summary>
        /// A label of a scale.
        /// </summary>
        private TextPoint ScaleText(string Text, double X, double Y, StringAlignment HorizontalAlignment)
        {
            TextPoint tp = new TextPoint();
            tp.Font = this.Font;
            tp.Brush = Brushes.Black;
            tp.HorizontalAlignment = HorizontalAlignment;
            tp.VerticalAlignment = StringAlignment.Center;
            tp.Points[0] = new PointD(X, Y);
            tp.Text = Text;
            return tp;
        }

        /// <summary>
        /// Places the trigger level line: reference level + relative trigger level [dBm], for I/Q as voltage [V].
        /// </summary>
        private void UpdateTriggerLine()
        {
            // Without a trigger level the line stays hidden, even if TriggerLevelVisible is true.
            if ((m_TriggerConfig == null) || (m_TriggerConfig.TriggerLevel == null))
            {
                m_TriggerLine.Visible = false;
                return;
            }

            // ValueRel is relative to the reference level, so it is added to get an absolute level
            // in dBm.
            double level = m_RL + m_TriggerConfig.TriggerLevel.ValueRel;
            if (m_IsIQ)
            {
                // dBm to volts across 50 ohms: P[W] = 10^(dBm/10) / 1000 and V = sqrt(P * 50).
                // Example: 0 dBm gives 1 mW, so sqrt(0.05), about 0.224 V.
                level = Math.Sqrt(Math.Pow(10.0, level / 10.0) / 1000.0 * 50.0);
            }
            m_TriggerLine.Points[0] = new PointD(0.0, level);
            // The position is updated even while hidden, so turning the line on shows the current
            // level.
            m_TriggerLine.Visible = m_TriggerLevelVisible;
        }

        /// <summary>
        /// Both the y scale and its label are wired to this handler; sender is the control that was
        /// clicked.
        /// </summary>
        private void gp2dYScale_DoubleClick(object sender, EventArgs e)
        {
            if (this.YAxisDoubleClick != null)
            {
                this.YAxisDoubleClick(sender, e);
            }
        }
        #endregion
    }
}
