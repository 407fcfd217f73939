/*
 * Draws one row per result type of a LEVEL? reply, split over three panes. The left pane holds
 * each row's name, value and markers, the right pane holds a horizontal level bar, and a strip
 * below carries the level scale. OnNewValues is the entry point. It rebuilds everything through
 * BuildRows when the parameters, the unit, the row names or the fitting of the levels change, and
 * otherwise only refreshes the existing objects through UpdateValues. BuildRows sets m_LevelMin
 * and m_LevelMax and fills m_Rows, which RowsFit and UpdateValues then read. For this reason, rows
 * must be built before their values are updated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.LevelMeter
{
    /// <summary>
    /// Chart of the level meter. Shows each result type of a LEVEL? reply as one row:
    /// name, value, noise and overdriven markers and a horizontal level bar.
    /// </summary>
    public class DataView : UserControl
    {
        #region Members
        /// <summary>
        /// BuildRows starts every axis from -120 to 20 and only widens it, so the axis never spans
        /// less than this range.
        /// </summary>
        private const double DefaultLevelMin = -120.0;
        private const double DefaultLevelMax = 20.0;
        /// <summary>
        /// BuildRows rounds each limit outward to a multiple of this step, and the grid spacing is
        /// this step or half of it.
        /// </summary>
        private const double LevelStep = 20.0;      // the level axis limits are multiples of it
        /// <summary>
        /// Each row is 1.0 high, so a 0.6 bar centred in the row leaves 0.2 free above and below
        /// it.
        /// </summary>
        private const double BarThickness = 0.6;   // part of a row covered by the bar

        /// <summary>
        /// Formats the scale labels and the value texts; the NFI setter replaces null with a new
        /// instance, so this field is never null.
        /// </summary>
        private NumberFormatInfo m_NFI = new NumberFormatInfo();
        /// <summary>
        /// Unit of the last built rows; it appears in the scale title, so a new unit forces
        /// OnNewValues to rebuild.
        /// </summary>
        private string m_Unit = string.Empty;

        // level axis limits
        private double m_LevelMin = DefaultLevelMin;
        /// <summary>
        /// These hold the range from the last BuildRows; RowsFit rejects any level outside it and
        /// UpdateValues clamps bars to it.
        /// </summary>
        private double m_LevelMax = DefaultLevelMax;

        /// <summary>
        /// The pens, brushes and bold font are owned by this control and released in Dispose.
        /// </summary>
        private Pen m_PenMainGrid = new Pen(Color.Gray, 1.0f);
        private Pen m_PenSubGrid = new Pen(Color.LightGray, 1.0f);
        private Pen m_PenBar = new Pen(Color.MidnightBlue, 1.0f);
        private Brush m_BrushBar = new SolidBrush(Color.SteelBlue);
        private Brush m_BrushNoise = new SolidBrush(Color.DarkOrange);
        private Brush m_BrushOverdriven = new SolidBrush(Color.Red);
        private Font m_BoldFont;

        // grid lines and level bars of the chart, texts of the rows, level scale
        private GraphicalLayer2D m_GridLayer = new GraphicalLayer2D("Grid");
        private GraphicalLayer2D m_DataLayer = new GraphicalLayer2D("Data");
        private GraphicalLayer2D m_LabelLayer = new GraphicalLayer2D("Labels");
        /// <summary>
        /// The grid and data layers go into gp2dChart, the label layer into gp2dLabels and the
        /// scale layer into gp2dXScale.
        /// </summary>
        private GraphicalLayer2D m_ScaleLayer = new GraphicalLayer2D("Scale");

        /// <summary>
        /// Entry i describes Command[i]; after BuildRows the count equals NoOfUsedResultTypes,
        /// which RowsFit checks.
        /// </summary>
        private List<Row> m_Rows = new List<Row>();

        // the graphical objects of one result type
        private class Row
        {
            /// <summary>
            /// RowsFit compares Name with the incoming result type, and the other objects are
            /// changed in place by UpdateValues rather than recreated.
            /// </summary>
            public string Name;
            public SingleBar Bar;
            public TextPoint Value;
            public TextPoint Noise;
            public TextPoint Overdriven;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the chart.
        /// </summary>
        public DataView()
        {
            // The panes are created here, so this call must come before any layer is added to
            // them.
            this.InitializeComponent();

            // Derived from the Font the control has at construction; a later Font change does not
            // update it.
            m_BoldFont = new Font(this.Font, FontStyle.Bold);

            // Grid at position 0 and data at 1, so SortLayers orders the grid before the bars.
            m_GridLayer.LayerSortPosition = 0;
            m_DataLayer.LayerSortPosition = 1;

            this.gp2dChart.ClearLayers();
            this.gp2dChart.AddLayer(m_GridLayer);
            this.gp2dChart.AddLayer(m_DataLayer);
            this.gp2dChart.SortLayers();

            this.gp2dLabels.ClearLayers();
            this.gp2dLabels.AddLayer(m_LabelLayer);

            this.gp2dXScale.ClearLayers();
            this.gp2dXScale.AddLayer(m_ScaleLayer);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the number format used for the values.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NumberFormatInfo NFI
        {
            get { return m_NFI; }
            // A null value becomes a fresh NumberFormatInfo so formatting calls always have an
            // instance.
            set { m_NFI = (value != null) ? value : new NumberFormatInfo(); }
        }

        /// <summary>
        /// Gets or sets the text of the info label above the chart, e.g. "[Chart update paused]".
        /// </summary>
        public string InfoLabelText
        {
            get { return this.lblInfo.Text; }
            set { this.lblInfo.Text = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the info label.
        /// </summary>
        public Color InfoLabelBackColor
        {
            get { return this.lblInfo.BackColor; }
            set { this.lblInfo.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the foreground color of the info label.
        /// </summary>
        public Color InfoLabelForeColor
        {
            get { return this.lblInfo.ForeColor; }
            set { this.lblInfo.ForeColor = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Removes all rows from the chart.
        /// </summary>
        public void ResetDisplayControls()
        {
            ClearRows();

            // Recalculating all three panes makes them redraw empty after the layers were cleared.
            this.gp2dChart.RecalcAllLayers(true);
            this.gp2dLabels.RecalcAllLayers(true);
            this.gp2dXScale.RecalcAllLayers(true);
        }

        /// <summary>
        /// Shows the values of a LEVEL? reply. The rows are rebuilt if the parameters
        /// or the result types changed, otherwise only the values are updated.
        /// </summary>
        /// <param name="Command">The answered LEVEL? command</param>
        /// <param name="Unit">Unit of the values, e.g. "dBm"</param>
        /// <param name="ParametersChanged">true if the measurement parameters changed</param>
        /// <param name="AddDataSuccess">Set to true if the values were taken</param>
        public void OnNewValues(LevelGetCommand Command, string Unit, bool ParametersChanged, ref bool AddDataSuccess)
        {
            // A null command changes nothing, and AddDataSuccess keeps the caller's value.
            if (Command == null)
            {
                return;
            }

            // A reply without result types empties the chart; AddDataSuccess is left as passed.
            if (Command.NoOfUsedResultTypes < 1)
            {
                this.ResetDisplayControls();
                return;
            }

            try
            {
                // For example, rows built for -120..20 that receive a level of 23.4 fail RowsFit,
                // so BuildRows widens the maximum to 40.
                if (ParametersChanged || (Unit != m_Unit) || !RowsFit(Command))
                {
                    m_Unit = Unit;
                    BuildRows(Command);
                }

                // Runs after any rebuild so new rows get their values in the same call.
                UpdateValues(Command);
                AddDataSuccess = true;
            }
            catch (Exception)
            {
                // Any failure while building or updating leaves an empty chart; AddDataSuccess is
                // only ever set to true, never to false, here.
                this.ResetDisplayControls();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true if the rows show the result types of the command and all levels fit the level axis.
        /// </summary>
        private bool RowsFit(LevelGetCommand Command)
        {
            // A different number of result types means the rows no longer match and must be
            // rebuilt.
            if (m_Rows.Count != Command.NoOfUsedResultTypes)
            {
                return false;
            }

            for (int i = 0; i < m_Rows.Count; i++)
            {
                // A NaN level fails both comparisons below, so it never forces a rebuild by
                // itself.
                double level = Command[i].LRValue;

                if ((m_Rows[i].Name != Command[i].Name) || (level < m_LevelMin) || (level > m_LevelMax))
                {
                    return false;
                }
            }
            return true;
        }

        private void ClearRows()
        {
            // Rows and all four layers are cleared together so no object stays without its row.
            m_Rows.Clear();

            m_GridLayer.Clear();
            m_DataLayer.Clear();
            m_LabelLayer.Clear();
            m_ScaleLayer.Clear();
        }

        /// <summary>
        /// Creates the level axis, the grid and one row for each result type of the command.
        /// </summary>
        private void BuildRows(LevelGetCommand Command)
        {
            int count = Command.NoOfUsedResultTypes;

            ClearRows();

            // Level axis: the default range, widened in steps to contain all values
            m_LevelMin = DefaultLevelMin;
            m_LevelMax = DefaultLevelMax;
            // NaN and infinite levels are skipped. For example, -133.5 gives floor(-6.675) = -7,
            // so the minimum becomes -140, and 23 gives ceil(1.15) = 2, so the maximum becomes 40.
            for (int i = 0; i < count; i++)
            {
                double level = Command[i].LRValue;

                if (!double.IsNaN(level) && !double.IsInfinity(level))
                {
                    m_LevelMin = Math.Min(m_LevelMin, Math.Floor(level / LevelStep) * LevelStep);
                    m_LevelMax = Math.Max(m_LevelMax, Math.Ceiling(level / LevelStep) * LevelStep);
                }
            }

            // x = level, y = rows (row 0 at the top)
            SetRange(this.gp2dChart, m_LevelMin, m_LevelMax, 0.0, count);
            // The labels pane shares the chart's 0..count rows so texts line up with bars, while
            // its x runs 0..1 so positions are fractions of its width.
            SetRange(this.gp2dLabels, 0.0, 1.0, 0.0, count);
            // The scale pane shares the chart's level range horizontally and uses 0..1 vertically.
            SetRange(this.gp2dXScale, m_LevelMin, m_LevelMax, 0.0, 1.0);

            // Vertical grid lines, labelled at every second one
            double gridStep = ((m_LevelMax - m_LevelMin) > 200.0) ? LevelStep : LevelStep / 2.0;
            // A span above 200 uses steps of 20, otherwise 10. The default -120..20 spans 140, so
            // the step is 10 and steps is 14.
            int steps = (int)Math.Round((m_LevelMax - m_LevelMin) / gridStep);
            for (int k = 0; k <= steps; k++)
            {
                double x = m_LevelMin + k * gridStep;
                StringAlignment align = StringAlignment.Center;

                // The outermost positions get no grid line and have their labels aligned inward so
                // the text stays inside the pane.
                if (k == 0)
                {
                    align = StringAlignment.Near;
                }
                else if (k == steps)
                {
                    align = StringAlignment.Far;
                }
                else
                {
                    XGridLine xgl = new XGridLine();
                    xgl.Pen = m_PenMainGrid;
                    xgl.Points[0] = new PointD(x, 0.0);
                    m_GridLayer.Add(xgl);
                }

                // Even k labels every second line; with step 10 these are multiples of 20. The
                // right end is labelled only when steps is even, so a 220 span at step 20 (11
                // steps) has no label there.
                if ((k % 2) == 0)
                {
                    // Placed at the top of the scale pane and hanging below it.
                    m_ScaleLayer.Add(CreateText(x.ToString("F0", m_NFI), this.Font, Brushes.Black, x, 1.0, align, StringAlignment.Near));
                }
            }
            // The title includes m_Unit, which is why a unit change needs a rebuild.
            m_ScaleLayer.Add(CreateText("Level / " + m_Unit, m_BoldFont, Brushes.Black, (m_LevelMin + m_LevelMax) / 2.0, 0.5, StringAlignment.Center, StringAlignment.Near));

            // One row per result type
            for (int i = 0; i < count; i++)
            {
                // With count 3, row 0 is centred at 2.5 at the top and row 2 at 0.5.
                double yCentre = count - i - 0.5;
                Row row = new Row();

                // Row separators sit on the integer boundaries and go into both panes so they meet
                // across the split; the first row needs none.
                if (i > 0)
                {
                    YGridLine ygl = new YGridLine();
                    ygl.Pen = m_PenSubGrid;
                    ygl.Points[0] = new PointD(0.0, count - i);
                    m_GridLayer.Add(ygl);

                    ygl = new YGridLine();
                    ygl.Pen = m_PenSubGrid;
                    ygl.Points[0] = new PointD(0.0, count - i);
                    m_LabelLayer.Add(ygl);
                }

                // The bar lies on its side: it spans X .. X + Width along the level axis
                // and YOffset .. YOffset + Value across the row.
                row.Name = Command[i].Name;
                row.Bar = new SingleBar();
                row.Bar.Pen = m_PenBar;
                row.Bar.Brush = m_BrushBar;
                // The bar starts at the axis minimum; UpdateValues sets its Width and visibility.
                row.Bar.X = m_LevelMin;
                row.Bar.YOffset = yCentre - BarThickness / 2.0;
                row.Bar.Value = BarThickness;
                // Hidden until UpdateValues has a level for it.
                row.Bar.Visible = false;
                m_DataLayer.Add(row.Bar);

                // Positions are fractions of the labels pane. The name starts at 0.03, the value
                // is right-aligned to 0.48, NOISE starts at 0.52 and OVERDRIVEN at 0.69.
                row.Value = CreateText(string.Empty, this.Font, Brushes.Black, 0.48, yCentre, StringAlignment.Far, StringAlignment.Center);
                row.Noise = CreateText("NOISE", m_BoldFont, m_BrushNoise, 0.52, yCentre, StringAlignment.Near, StringAlignment.Center);
                row.Overdriven = CreateText("OVERDRIVEN", m_BoldFont, m_BrushOverdriven, 0.69, yCentre, StringAlignment.Near, StringAlignment.Center);

                m_LabelLayer.Add(CreateText(row.Name, m_BoldFont, Brushes.Black, 0.03, yCentre, StringAlignment.Near, StringAlignment.Center));
                m_LabelLayer.Add(row.Value);
                m_LabelLayer.Add(row.Noise);
                m_LabelLayer.Add(row.Overdriven);

                m_Rows.Add(row);
            }

            // Only the scale pane is recalculated here; UpdateValues, called next by OnNewValues,
            // recalculates the chart and labels.
            this.gp2dXScale.RecalcAllLayers(true);
        }

        /// <summary>
        /// Updates bars, value texts and markers of the existing rows.
        /// </summary>
        private void UpdateValues(LevelGetCommand Command)
        {
            for (int i = 0; i < m_Rows.Count; i++)
            {
                LevelGetCommand.ResultTypeItem item = Command[i];
                Row row = m_Rows[i];
                // Clamping keeps the bar inside the axis. With a minimum of -120, a level of -47.3
                // gives a width of 72.7, while -130 or NaN (Math.Max passes NaN through) hides the
                // bar.
                double level = Math.Min(Math.Max(item.LRValue, m_LevelMin), m_LevelMax);

                row.Bar.Visible = (level > m_LevelMin);
                if (row.Bar.Visible)
                {
                    row.Bar.Width = level - m_LevelMin;
                }

                // The text uses the raw, unclamped level with two decimals.
                row.Value.Text = item.LRValue.ToString("F2", m_NFI) + " " + m_Unit;
                // The marker shows only when the flag text exists and contains "YES".
                row.Noise.Visible = (item.LRValue_NoiseFlag != null) && item.LRValue_NoiseFlag.Contains("YES");
                row.Overdriven.Visible = item.Overdriven;
            }

            this.gp2dChart.RecalcAllLayers(true);
            this.gp2dLabels.RecalcAllLayers(true);
        }

        /// <summary>
        /// Switches the pane to linear axes before setting the limits that all positions here rely
        /// on.
        /// </summary>
        private static void SetRange(GraphPane2D Pane, double XMin, double XMax, double YMin, double YMax)
        {
            Pane.SwitchToLinLin();
            Pane.XMin = XMin;
            Pane.XMax = XMax;
            Pane.YMin = YMin;
            Pane.YMax = YMax;
        }

        /// <summary>
        /// The object is only built and returned; the caller adds it to a layer.
        /// </summary>
        private static TextPoint CreateText(string Text, Font TextFont, Brush TextBrush, double X, double Y, StringAlignment HorizontalAlignment, StringAlignment VerticalAlignment)
        {
            TextPoint tp = new TextPoint();

            tp.Text = Text;
            tp.Font = TextFont;
            tp.Brush = TextBrush;
            tp.HorizontalAlignment = HorizontalAlignment;
            tp.VerticalAlignment = VerticalAlignment;
            tp.Points[0] = new PointD(X, Y);
            return tp;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// pnlSizer sits left of gp2dXScale just as gp2dLabels sits left of gp2dChart, and its
        /// width is set before base.OnLayout so docking uses it.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            // Keep the level scale below the chart, also when the panes were scaled differently
            this.pnlSizer.Width = this.gp2dLabels.Width;

            base.OnLayout(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // The three panes take over the control's background colour.
            base.OnBackColorChanged(e);

            this.gp2dChart.BackColor = this.BackColor;
            this.gp2dLabels.BackColor = this.BackColor;
            this.gp2dXScale.BackColor = this.BackColor;
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only when disposing is true; m_BoldFont is created in
            // the constructor, so it exists here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                m_PenMainGrid.Dispose();
                m_PenSubGrid.Dispose();
                m_PenBar.Dispose();
                m_BrushBar.Dispose();
                m_BrushNoise.Dispose();
                m_BrushOverdriven.Dispose();
                m_BoldFont.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// lblInfo docks at the top, gp2dLabels left, gp2dChart fills, and pnlChartBottom at the
        /// bottom holds pnlSizer and gp2dXScale.
        /// </summary>
        private System.Windows.Forms.Label lblInfo;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dChart;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dLabels;
        private Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D gp2dXScale;
        private System.Windows.Forms.Panel pnlChartBottom;
        private System.Windows.Forms.Panel pnlSizer;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.gp2dChart = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.gp2dLabels = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.pnlChartBottom = new System.Windows.Forms.Panel();
            this.gp2dXScale = new Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphPane2D();
            this.pnlSizer = new System.Windows.Forms.Panel();
            this.pnlChartBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(1006, 20);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gp2dChart
            // 
            this.gp2dChart.Border = BorderLines.Top | BorderLines.Bottom | BorderLines.Left | BorderLines.Right;
            this.gp2dChart.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gp2dChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dChart.Location = new System.Drawing.Point(300, 20);
            this.gp2dChart.MouseZoomEnabled = false;
            this.gp2dChart.Name = "gp2dChart";
            this.gp2dChart.Size = new System.Drawing.Size(706, 433);
            this.gp2dChart.TabIndex = 3;
            // 
            // gp2dLabels
            // 
            this.gp2dLabels.Border = BorderLines.Top | BorderLines.Bottom | BorderLines.Left;
            this.gp2dLabels.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gp2dLabels.Dock = System.Windows.Forms.DockStyle.Left;
            this.gp2dLabels.Location = new System.Drawing.Point(0, 20);
            this.gp2dLabels.MouseZoomEnabled = false;
            this.gp2dLabels.Name = "gp2dLabels";
            this.gp2dLabels.Size = new System.Drawing.Size(300, 433);
            this.gp2dLabels.TabIndex = 2;
            // 
            // pnlChartBottom
            // 
            this.pnlChartBottom.Controls.Add(this.gp2dXScale);
            this.pnlChartBottom.Controls.Add(this.pnlSizer);
            this.pnlChartBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlChartBottom.Location = new System.Drawing.Point(0, 453);
            this.pnlChartBottom.Name = "pnlChartBottom";
            this.pnlChartBottom.Size = new System.Drawing.Size(1006, 35);
            this.pnlChartBottom.TabIndex = 1;
            // 
            // gp2dXScale
            // 
            this.gp2dXScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gp2dXScale.Location = new System.Drawing.Point(300, 0);
            this.gp2dXScale.MouseZoomEnabled = false;
            this.gp2dXScale.Name = "gp2dXScale";
            this.gp2dXScale.Size = new System.Drawing.Size(706, 35);
            this.gp2dXScale.TabIndex = 1;
            // 
            // pnlSizer
            // 
            this.pnlSizer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSizer.Location = new System.Drawing.Point(0, 0);
            this.pnlSizer.Name = "pnlSizer";
            this.pnlSizer.Size = new System.Drawing.Size(300, 35);
            this.pnlSizer.TabIndex = 0;
            // 
            // DataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gp2dChart);
            this.Controls.Add(this.gp2dLabels);
            this.Controls.Add(this.pnlChartBottom);
            this.Controls.Add(this.lblInfo);
            this.Name = "DataView";
            this.Size = new System.Drawing.Size(1006, 488);
            this.pnlChartBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Windows Forms Designer generated code
    }
}
