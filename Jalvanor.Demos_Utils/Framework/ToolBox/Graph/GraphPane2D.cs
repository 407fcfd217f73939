using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;

namespace Jalvanor.Demos_Utils.Framework.ToolBox.Graph
{
    /// <summary>
    /// A generic 2-D graph panel which can be used to draw arbitrary graphical 2-D objects. These objects are automatically grouped to single graphical layers
    /// drawn on top of each other. Regions and Axes can be arbitrarily defined.
    /// </summary>
    public partial class GraphPane2D : UserControl, IEnumerable
    {
        #region   members
        // public events

        /// <summary>
        /// Fired if the user uses the mouse to zoom in to the GraphPane2D's region with the left mouse button.
        /// </summary>
        public event GP2DUserZoomEventHandler UserZoomed;
        /// <summary>
        /// Fired if the user clicks on a point in the region bounds of the gaphpane with any mouse button.
        /// </summary>
        public event GP2DClickedEventHandler GP2DClicked;

        // public enums
        /// <summary>
        /// Mode of an axes grid. Logarithmic or Linear.
        /// </summary>
        public enum AxisMode
        {
            /// <summary>
            /// Linear grid.
            /// </summary>
            Linear = 0,
            /// <summary>
            /// Logarithmic grid.
            /// </summary>
            Logarithmic
        }

        /// <summary>
        /// The pen is rebuilt from color and width whenever either setter runs, so these defaults
        /// must match the initial pen.
        /// </summary>
        private Color m_BorderColor = Color.Black;
        private float m_BorderWidth = 1.0F;
        private Pen m_BorderPen = new Pen(Color.Black, 1.0F);

        /// <summary>
        /// Paint order is list order, so index 0 is the bottom layer. The constructor and
        /// InitializeBaseLayer ensure at least one "Background" layer exists.
        /// </summary>
        private List<GraphicalLayer2D> m_lGraphicalLayers = new List<GraphicalLayer2D>();

        /// <summary>
        /// Target layer of all add, insert, remove and clear calls for graphical objects.
        /// </summary>
        private int m_CurrentLayerIndex = -1;
        /// <summary>
        /// Last layer index held in m_Bitmap; -1 means nothing is cached. The cache is reused only
        /// while this equals m_DirtyLayerIndex - 1.
        /// </summary>
        private int m_BitmapLayerIndex = -1;
        /// <summary>
        /// Layers below this index are painted once into m_Bitmap; this layer and all above it are
        /// painted directly on every OnPaint.
        /// </summary>
        private int m_DirtyLayerIndex = -1;

        private bool m_fMouseZoomEnabled = true;
        /// <summary>
        /// Point.Empty means no drag is in progress, so a press exactly at (0,0) does not start a
        /// zoom rectangle.
        /// </summary>
        private Point m_MouseDownPosZoomRect = Point.Empty;
        /// <summary>
        /// Empty unless a drag has built a rectangle in HandleMouseMoveZoomRect; OnPaint draws it
        /// only while non-empty.
        /// </summary>
        private Rectangle m_ZoomRect = Rectangle.Empty;

        /// <summary>
        /// Both ends of both axes default to positive values, so the logarithmic converters work
        /// without further setup.
        /// </summary>
        private double m_dYMin = 1.0;
        private double m_dYMax = 100.0;
        private double m_dXMin = 1.0;
        private double m_dXMax = 100.0;

        private Color m_GradientColor1 = Color.Gainsboro;
        private Color m_GradientColor2 = Color.Black;
        private BGDrawingMode m_BGDrawingMode = Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BGDrawingMode.Solid;
        private System.Drawing.Drawing2D.LinearGradientMode m_GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;

        // private delegates
        private delegate System.Drawing.PointF CalcGraphicalPointFromValueDelegate(PointD ValuePoint);
        /// <summary>
        /// Y-only converter used by the pixel-compressed path, which sets X to pixel columns
        /// itself.
        /// </summary>
        private delegate float CalcGraphicalYFromValueDelegate(double Value);
        private delegate PointD CalcValueFromGraphicalPointDelegate(PointF point);

        /// <summary>
        /// Active converters, chosen by RefreshAxisModes or the SwitchTo methods; they must never
        /// be null once the constructor has run.
        /// </summary>
        private CalcGraphicalPointFromValueDelegate CalcGraphicalPointFromValue;
        private CalcValueFromGraphicalPointDelegate CalcValueFromGraphicalPoint;

        // private fixed artifacts size constants
        /// <summary>
        /// Lower limit of a calculated graphical y position.
        /// </summary>
        private const float GraphicalYMin = -100000.0F;
        /// <summary>
        /// Upper limit of a calculated graphical y position.
        /// </summary>
        private const float GraphicalYMax = 100000.0F;
        /// <summary>
        /// Lower limit of a calculated graphical x position.
        /// </summary>
        private const float GraphicalXMin = -100000.0F;
        /// <summary>
        /// Upper limit of a calculated graphical x position.
        /// </summary>
        private const float GraphicalXMax = 100000.0F;

        /// <summary>
        /// Set on resize and consumed by the next OnPaint, which then skips object painting until
        /// the timer has recalculated positions.
        /// </summary>
        private volatile bool m_SizeChanged = false;

        // private border drawing parameters
        private BorderLines m_Border;
        /// <summary>
        /// Holds the style as requested; for FixedSingle the base control gets None instead.
        /// </summary>
        private BorderStyle m_BorderStyle1;
        /// <summary>
        /// Border geometry, refreshed on every _PaintBorders call.
        /// </summary>
        private RectangleF m_ClientArea;
        private float m_Offset;
        private float m_XPos1, m_XPos2, m_YPos1, m_YPos2;

        // graphpane2d bitmap image for faster rendering
        private Bitmap m_Bitmap = null;
        /// <summary>
        /// Created once in the constructor and used only to draw the zoom rectangle.
        /// </summary>
        private Pen m_PenZoomRect = null;

        // graphpane2d axes modes
        private CalcGraphicalPointFromValueDelegate m_CalcGraphicalPointLinXLinY = null;
        /// <summary>
        /// The converter delegates are built once so switching modes only reassigns them.
        /// </summary>
        private CalcGraphicalPointFromValueDelegate m_CalcGraphicalPointLinXLogY = null;
        private CalcGraphicalPointFromValueDelegate m_CalcGraphicalPointLogXLinY = null;
        private CalcGraphicalPointFromValueDelegate m_CalcGraphicalPointLogXLogY = null;
        private CalcGraphicalYFromValueDelegate m_CalcGraphicalYFromValue = null;

        private CalcValueFromGraphicalPointDelegate m_CalcValueLinXLinY = null;
        private CalcValueFromGraphicalPointDelegate m_CalcValueLinXLogY = null;
        private CalcValueFromGraphicalPointDelegate m_CalcValueLogXLinY = null;
        private CalcValueFromGraphicalPointDelegate m_CalcValueLogXLogY = null;

        /// <summary>
        /// Both Linear to match the SwitchToLinLin call in the constructor.
        /// </summary>
        private AxisMode m_XAxisMode = AxisMode.Linear;
        private AxisMode m_YAxisMode = AxisMode.Linear;

        //graphpane2d selection parameters
        private double m_SelectionXToleranceFactor;    //absolute
        private double m_SelectionYToleranceFactor;    //relative - in percent
        private bool m_SelectionUsesTolerance;         //select by value uses tolerance

        // private background stuff
        private Brush m_BaseBackground;
        /// <summary>
        /// Solid fill for the whole client area, kept in step with BackColor. m_BaseBackground is
        /// the gradient brush, built lazily and dropped by ClearBGBrush.
        /// </summary>
        private SolidBrush m_BGBrush;

        // private intern ClientRectangle
        Rectangle m_ClientRectIntern;

        #endregion

        #region   constructor and properties
        /// <summary>
        /// Constructor
        /// </summary>
        public GraphPane2D()
        {
            // The BackColor override writes to this brush, so it must exist before anything sets
            // BackColor, including InitializeComponent.
            m_BGBrush = new SolidBrush(this.BackColor);
            InitializeComponent();

            // Start with one background layer that is also current. A dirty index of 0 means no
            // layer is cached and -1 marks the bitmap as empty.
            m_lGraphicalLayers.Clear();
            m_lGraphicalLayers.Add(new GraphicalLayer2D("Background"));
            m_CurrentLayerIndex = 0;
            m_DirtyLayerIndex = 0;
            m_BitmapLayerIndex = -1;

            // Background, cached bitmap, live layers and zoom rectangle are drawn in separate
            // steps; double buffering shows only the finished frame.
            this.DoubleBuffered = true;

            // Alpha 115 of 255 lets the plot show through the zoom rectangle.
            Color TempColor = Color.FromArgb(115, 25, 147, 240);
            m_PenZoomRect = new Pen(TempColor, 2.0F);

            m_CalcGraphicalPointLinXLinY = new CalcGraphicalPointFromValueDelegate(this.CalcGraphicalPointFromValueLinXLinY);
            m_CalcGraphicalPointLinXLogY = new CalcGraphicalPointFromValueDelegate(this.CalcGraphicalPointFromValueLinXLogY);
            m_CalcGraphicalPointLogXLinY = new CalcGraphicalPointFromValueDelegate(this.CalcGraphicalPointFromValueLogXLinY);
            m_CalcGraphicalPointLogXLogY = new CalcGraphicalPointFromValueDelegate(this.CalcGraphicalPointFromValueLogXLogY);
            m_CalcGraphicalYFromValue = new CalcGraphicalYFromValueDelegate(this.CalcGraphicalYFromValueLin);

            m_CalcValueLinXLinY = new CalcValueFromGraphicalPointDelegate(this.CalcValueFromGraphicalPointLinXLinY);
            m_CalcValueLinXLogY = new CalcValueFromGraphicalPointDelegate(this.CalcValueFromGraphicalPointLinXLogY);
            m_CalcValueLogXLinY = new CalcValueFromGraphicalPointDelegate(this.CalcValueFromGraphicalPointLogXLinY);
            m_CalcValueLogXLogY = new CalcValueFromGraphicalPointDelegate(this.CalcValueFromGraphicalPointLogXLogX);

            // Installs the lin/lin converters so point and mouse conversions are usable before any
            // axis mode is set.
            SwitchToLinLin();
        }

        /// <summary>
        /// Gets or sets the background color of the control.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The brush is updated before the base setter, which can trigger a repaint using
                // it.
                m_BGBrush.Color = value;
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Get a layer from the GraphPane with the given layer index.
        /// </summary>
        public GraphicalLayer2D this[int Index]
        {
            get
            {
                GraphicalLayer2D lgl = null;

                // Bounds are checked outside the lock; only the list read itself is locked.
                if (Index < 0)
                {
                    throw new System.ArgumentOutOfRangeException("Indexer", Index, "Index must be greater than 0.");
                }
                if (Index >= m_lGraphicalLayers.Count)
                {
                    throw new System.ArgumentOutOfRangeException("Indexer", Index, "Index out of range.");
                }
                lock (m_lGraphicalLayers)
                {
                    lgl = m_lGraphicalLayers[Index];
                }

                return lgl;
            }
        }

        /// <summary>
        /// Get a layer from the GraphPane with the given layer name.
        /// </summary>
        public GraphicalLayer2D this[string LayerName]
        {
            get
            {
                GraphicalLayer2D lgl = null;
                lock (m_lGraphicalLayers)
                {
                    // Returns the first layer with a matching name, or null if there is none.
                    // Names need not be unique.
                    lgl = m_lGraphicalLayers.Find(Layer => Layer.Name == LayerName);
                }
                return lgl;
            }
        }

        /// <summary>
        /// Gets or sets selection tolerance factor along x axis.
        /// </summary>
        public double SelectionXToleranceFactor
        {
            get { return m_SelectionXToleranceFactor; }
            set { m_SelectionXToleranceFactor = value; }
        }

        /// <summary>
        /// Gets or sets selection tolerance factor along y axis in percent.
        /// </summary>
        public double SelectionYToleranceFactor
        {
            get { return m_SelectionYToleranceFactor; }
            set { m_SelectionYToleranceFactor = value; }
        }

        /// <summary>
        /// Gets or sets selection by y-value uses tolerance during searching data points.
        /// </summary>
        public bool SelectionUsesTolerance
        {
            get { return m_SelectionUsesTolerance; }
            set { m_SelectionUsesTolerance = value; }
        }

        /// <summary>
        /// Gets the count of established layers.
        /// </summary>
        public int LayerCount
        {
            get
            {
                Int32 iCount = 0;

                lock (m_lGraphicalLayers)
                {
                    iCount = m_lGraphicalLayers.Count;
                }

                return iCount;
            }
        }

        /// <summary>
        /// Gets or sets the current selected layer of the GraphPane2D.
        /// </summary>
        public int CurrentLayerIndex
        {
            get
            {
                return m_CurrentLayerIndex;
            }
            set
            {
                // Must name an existing layer. Changing it does not touch the dirty index and does
                // not repaint.
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException("SelectedLayerIndex", value, "The value assigned is less than 0.");
                }
                if (value >= this.LayerCount)
                {
                    throw new System.ArgumentOutOfRangeException("SelectedLayerIndex", value, "The value assigned is greater than the maximum layer index (" + (m_lGraphicalLayers.Count - 1).ToString() + ").");
                }

                m_CurrentLayerIndex = value;
            }
        }

        /// <summary>
        /// Gets the current selected layer of the GraphPane2D.
        /// </summary>
        public GraphicalLayer2D CurrentLayer
        {
            get
            {
                GraphicalLayer2D lgl = null;

                lock (m_lGraphicalLayers)
                {
                    if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
                    {
                        lgl = m_lGraphicalLayers[m_CurrentLayerIndex];
                    }
                }
                return lgl;
            }
        }

        /// <summary>
        /// Gets or sets x axis mode (lin or log)
        /// </summary>
        public AxisMode XAxisMode
        {
            get
            {
                return m_XAxisMode;
            }
            set
            {
                // Only the converters change; stored CalcPoints keep their old positions until a
                // recalculation such as RecalcAllLayers.
                m_XAxisMode = value;
                RefreshAxisModes();
            }
        }

        /// <summary>
        /// Gets or sets y axis mode (lin or log)
        /// </summary>
        public AxisMode YAxisMode
        {
            get
            {
                return m_YAxisMode;
            }
            set
            {
                m_YAxisMode = value;
                RefreshAxisModes();
            }
        }

        /// <summary>
        /// Gets or sets background drawing mode: solid, image, or linear gradient.
        /// </summary>
        [Localizable(true)]
        [DefaultValue(typeof(BGDrawingMode), "Solid")]
        [System.ComponentModel.Description("Gets or sets the background drawing mode.")]
        public Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BGDrawingMode BackgroundDrawingMode
        {
            get
            {
                return m_BGDrawingMode;
            }
            set
            {
                // Drops the cached gradient brush so OnPaintBackground rebuilds it with the new
                // settings.
                m_BGDrawingMode = value;
                this.ClearBGBrush();
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets or sets the start color of the background gradient drawing.
        /// </summary>
        [Localizable(true)]
        [DefaultValue(typeof(Color), "DimGray")]
        [System.ComponentModel.Description("Gets or sets the start color of the controls background gradient.")]
        public Color GradientColor1
        {
            get
            {
                return m_GradientColor1;
            }
            set
            {
                m_GradientColor1 = value;
                this.ClearBGBrush();
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets or sets the end color of the background gradient drawing.
        /// </summary>
        [Localizable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [System.ComponentModel.Description("Gets or sets the end color of the controls background gradient.")]
        public Color GradientColor2
        {
            get
            {
                return m_GradientColor2;
            }
            set
            {
                m_GradientColor2 = value;
                this.ClearBGBrush();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the background drawing mode in case of linear gradient.
        /// </summary>
        [Localizable(true)]
        [DefaultValue(typeof(BGDrawingMode), "Solid")]
        [System.ComponentModel.Description("Gets or sets the background drawing mode.")]
        public LinearGradientMode LinGradientMode
        {
            get
            {
                return m_GradientMode;
            }
            set
            {
                m_GradientMode = value;
                this.ClearBGBrush();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the style of the border for the GraphPane2D.
        /// </summary>
        public virtual BorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle1;
            }
            set
            {
                // Setting the same style again does not invalidate.
                if (value.Equals(m_BorderStyle1))
                    return;
                // FixedSingle is not passed to the base control; the base gets None while this
                // property still reports FixedSingle.
                if (value == BorderStyle.FixedSingle)
                {
                    base.BorderStyle = BorderStyle.None;
                    m_BorderStyle1 = BorderStyle.FixedSingle;
                }
                else
                {
                    base.BorderStyle = value;
                    m_BorderStyle1 = value;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets border's drawn border border lines
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(BorderLines), "None")]
        [System.ComponentModel.Description("Specifies the drawn GraphPane2D border lines.")]
        public Jalvanor.Demos_Utils.Framework.ToolBox.Widgets.BorderLines Border
        {
            get { return m_Border; }

            set
            {
                m_Border = value;
                // Refresh repaints synchronously rather than queueing an invalidation.
                this.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the border color of the GraphPane2D.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [System.ComponentModel.Description("Gets or sets the GraphPane2Ds border color.")]
        public Color BorderColor
        {
            get { return m_BorderColor; }

            set
            {
                m_BorderColor = value;
                // Built from both fields so that each setter keeps the other's value.
                m_BorderPen = new Pen(m_BorderColor, m_BorderWidth);
                this.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the border width of the Border of the GraphPane2D.
        /// </summary>
        [DefaultValue((Single)1.0F)]
        [System.ComponentModel.Description("Gets or sets the GraphPane2Ds border width.")]
        public float BorderWidth
        {
            get { return m_BorderWidth; }

            set
            {
                m_BorderWidth = value;
                m_BorderPen = new Pen(m_BorderColor, m_BorderWidth);
                this.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the Minimum of the X - Axis.
        /// </summary>
        public double XMin
        {
            get { return m_dXMin; }
            // Axis limits take effect only after a recalculation; setting them neither
            // recalculates nor repaints.
            set { m_dXMin = value; }
        }

        /// <summary>
        /// Gets or sets the Maximum of the X - Axis.
        /// </summary>
        public double XMax
        {
            get { return m_dXMax; }
            set { m_dXMax = value; }
        }

        /// <summary>
        /// Gets or sets the Minimum of the Y - Axis.
        /// </summary>
        public double YMin
        {
            get { return m_dYMin; }
            set { m_dYMin = value; }
        }

        /// <summary>
        /// Gets or sets the Maximum of the Y - Axis.
        /// </summary>
        public double YMax
        {
            get { return m_dYMax; }
            set { m_dYMax = value; }
        }

        /// <summary>
        /// Gets or sets if the zooming by the mouse is enabled or disabled
        /// </summary>
        public bool MouseZoomEnabled
        {
            get
            {
                return m_fMouseZoomEnabled;
            }
            set
            {
                // When false, no zoom rectangle is ever built on mouse move, so UserZoomed is
                // never raised either.
                m_fMouseZoomEnabled = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return ttToolTip.GetToolTip(this);
            }
            set
            {
                // Null or empty text only deactivates the tooltip; the earlier text stays set and
                // the getter still returns it.
                if (string.IsNullOrEmpty(value))
                {
                    this.ttToolTip.Active = false;
                    return;
                }
                this.ttToolTip.Active = true;
                this.ttToolTip.SetToolTip(this, value);
            }
        }

        #endregion

        #region   public methods
        /// <summary>
        /// Sets linear x and linear y scaling
        /// </summary>
        public void SwitchToLinLin()
        {
            // The Y converter is always replaced. These methods do not update XAxisMode or
            // YAxisMode, so a later set of either property re-derives the converters from those
            // fields.
            m_CalcGraphicalYFromValue = new CalcGraphicalYFromValueDelegate(this.CalcGraphicalYFromValueLin);

            if (CalcGraphicalPointFromValue != m_CalcGraphicalPointLinXLinY)
            {
                CalcGraphicalPointFromValue = m_CalcGraphicalPointLinXLinY;
                CalcValueFromGraphicalPoint = m_CalcValueLinXLinY;
            }
        }

        /// <summary>
        /// Sets linear x and logarithmic y scaling
        /// </summary>
        public void SwitchToLogLin()
        {
            // Installs linear X with logarithmic Y.
            m_CalcGraphicalYFromValue = new CalcGraphicalYFromValueDelegate(this.CalcGraphicalYFromValueLog);

            if (CalcGraphicalPointFromValue != m_CalcGraphicalPointLinXLogY)
            {
                CalcGraphicalPointFromValue = m_CalcGraphicalPointLinXLogY;
                CalcValueFromGraphicalPoint = m_CalcValueLinXLogY;
            }
        }

        /// <summary>
        /// Sets logarithmic x and logarithmic y scaling
        /// </summary>
        public void SwitchToLogLog()
        {
            // Installs logarithmic converters on both axes.
            m_CalcGraphicalYFromValue = new CalcGraphicalYFromValueDelegate(this.CalcGraphicalYFromValueLog);

            if (CalcGraphicalPointFromValue != m_CalcGraphicalPointLogXLogY)
            {
                CalcGraphicalPointFromValue = m_CalcGraphicalPointLogXLogY;
                CalcValueFromGraphicalPoint = m_CalcValueLogXLogY;
            }
        }

        /// <summary>
        /// delegate points linear x to linear y
        /// </summary>
        public PointF CalcGraphicalPointFromValueLinXLinY(PointD ValuePoint)
        {
            return new PointF(CalcGraphicalXFromValueLin(ValuePoint.X), CalcGraphicalYFromValueLin(ValuePoint.Y));
        }

        /// <summary>
        /// delegate points linear x to logarithmic y
        /// </summary>
        public PointF CalcGraphicalPointFromValueLinXLogY(PointD ValuePoint)
        {
            return new PointF(CalcGraphicalXFromValueLin(ValuePoint.X), CalcGraphicalYFromValueLog(ValuePoint.Y));
        }

        /// <summary>
        /// delegate points logarithmic x to linear y
        /// </summary>
        public PointF CalcGraphicalPointFromValueLogXLinY(PointD ValuePoint)
        {
            return new PointF(CalcGraphicalXFromValueLog(ValuePoint.X), CalcGraphicalYFromValueLin(ValuePoint.Y));
        }

        /// <summary>
        /// delegate points logarithmic x to logarithmic y
        /// </summary>
        public PointF CalcGraphicalPointFromValueLogXLogY(PointD ValuePoint)
        {
            return new PointF(CalcGraphicalXFromValueLog(ValuePoint.X), CalcGraphicalYFromValueLog(ValuePoint.Y));
        }

        /// <summary>
        /// delegate points linear x to linear y
        /// </summary>
        public PointD CalcValueFromGraphicalPointLinXLinY(PointF point)
        {
            return new PointD(CalcValueFromGraphicalLinX(point.X), CalcValueFromGraphicalLinY(point.Y));
        }

        /// <summary>
        /// delegate points linear x to logarithmic y
        /// </summary>
        public PointD CalcValueFromGraphicalPointLinXLogY(PointF point)
        {
            return new PointD(CalcValueFromGraphicalLinX(point.X), CalcValueFromGraphicalLogY(point.Y));
        }

        /// <summary>
        /// delegate points logarithmic x to linear y
        /// </summary>
        public PointD CalcValueFromGraphicalPointLogXLinY(PointF point)
        {
            return new PointD(CalcValueFromGraphicalLogX(point.X), CalcValueFromGraphicalLinY(point.Y));
        }
        /// <summary>
        /// delegate points logarithmic x to logarithmic y
        /// </summary>
        public PointD CalcValueFromGraphicalPointLogXLogX(PointF point)
        {
            return new PointD(CalcValueFromGraphicalLogX(point.X), CalcValueFromGraphicalLogY(point.Y));
        }
        /// <summary>
        /// Result is measured from the left edge of the padded area, with XMin at 0. For example,
        /// XMin 0, XMax 100, width 220 and padding 10 + 10 give 200 px, so a value of 25 maps to
        /// 50.
        /// </summary>
        private float CalcGraphicalXFromValueLin(double Value)
        {
            Rectangle rect = this.ClientRectangle;
            double dGraphicalX = 0.0;
            double dXAxisRange = 0.0;

            rect.Width -= this.Padding.Left;
            rect.Width -= this.Padding.Right;
            // The width is kept at least 1 so tiny or fully padded controls still scale.
            if (rect.Width < 1)
            {
                rect.Width = 1;
            }

            dXAxisRange = m_dXMax - m_dXMin;
            // A zero or reversed range leaves the result at 0, the left edge.
            if (dXAxisRange > 0.0)
            {
                dGraphicalX = (Value - m_dXMin) / dXAxisRange * Convert.ToDouble(rect.Width);
            }

            // Clamped to ±100000 so far-off values stay finite float coordinates.
            if (dGraphicalX > GraphicalYMax)
            {
                dGraphicalX = GraphicalXMax;
            }
            else if (dGraphicalX < GraphicalYMin)
            {
                dGraphicalX = GraphicalXMin;
            }

            return (float)dGraphicalX;
        }

        /// <summary>
        /// Returns -1 when the value or either limit is not positive, because Log10 is undefined
        /// there. For example, XMin 1, XMax 1000 and 300 px put the value 10 at 1/3 · 300 = 100.
        /// </summary>
        private float CalcGraphicalXFromValueLog(double Value)
        {
            Rectangle rect = this.ClientRectangle;

            double dGraphicalX = -1.0;
            double dXAxisRange = 0.0;

            if ((Value <= 0.0) || (m_dXMin <= 0.0) || (m_dXMax <= 0.0))
            {
                return (float)dGraphicalX;
            }

            double dValueLog = Math.Log10(Value);
            double dXMinLog = Math.Log10(m_dXMin);
            double dXMaxLog = Math.Log10(m_dXMax);

            rect.Width -= this.Padding.Left;
            rect.Width -= this.Padding.Right;
            if (rect.Width < 1)
            {
                rect.Width = 1;
            }
            dXAxisRange = dXMaxLog - dXMinLog;
            // A zero or reversed log range leaves the result at -1.
            if (dXAxisRange > 0.0)
            {
                dGraphicalX = (dValueLog - dXMinLog) / dXAxisRange * Convert.ToDouble(rect.Width);
            }

            if (dGraphicalX > GraphicalYMax)
            {
                dGraphicalX = GraphicalXMax;
            }
            else if (dGraphicalX < GraphicalYMin)
            {
                dGraphicalX = GraphicalXMin;
            }

            return (float)dGraphicalX;
        }

        /// <summary>
        /// calculate a graphical y from a linear y value
        /// </summary>
        private float CalcGraphicalYFromValueLin(double Value)
        {
            // Y is inverted: YMax maps to 0 (top) and YMin to the padded height. For example, YMin
            // 0, YMax 50 and 100 px put the value 10 at 40/50 · 100 = 80.
            Rectangle rect = this.ClientRectangle;
            double dGraphicalY = -1.0;
            double dYAxisRange = 0.0;

            rect.Height -= this.Padding.Top;
            rect.Height -= this.Padding.Bottom;
            if (rect.Height < 1)
            {
                rect.Height = 1;
            }

            dYAxisRange = m_dYMax - m_dYMin;
            // A zero or reversed range leaves the result at -1, just above the plot.
            if (dYAxisRange > 0.0)
            {
                dGraphicalY = (dYAxisRange - (Value - m_dYMin)) / dYAxisRange * Convert.ToDouble(rect.Height);
            }

            if (dGraphicalY > GraphicalYMax)
            {
                dGraphicalY = GraphicalYMax;
            }
            else if (dGraphicalY < GraphicalYMin)
            {
                dGraphicalY = GraphicalYMin;
            }

            return (float)dGraphicalY;
        }

        /// <summary>
        /// calculate a graphical y from a logarithmic y value
        /// </summary>
        private float CalcGraphicalYFromValueLog(double Value)
        {
            // Returns -1 for non-positive input or limits. For example, YMin 1, YMax 100 and 200
            // px put the value 10 at (2 - 1)/2 · 200 = 100.
            Rectangle rect = this.ClientRectangle;
            double dGraphicalY = -1.0;
            double dYAxisRange = 0.0;

            if ((Value <= 0.0) || (m_dYMin <= 0.0) || (m_dYMax <= 0.0))
            {
                return (float)dGraphicalY;
            }

            double dValueLog = Math.Log10(Value);
            double dYMinLog = Math.Log10(m_dYMin);
            double dYMaxLog = Math.Log10(m_dYMax);

            rect.Height -= this.Padding.Top;
            rect.Height -= this.Padding.Bottom;
            if (rect.Height < 1)
            {
                rect.Height = 1;
            }
            dYAxisRange = dYMaxLog - dYMinLog;
            if (dYAxisRange > 0.0)
            {
                dGraphicalY = (dYAxisRange - (dValueLog - dYMinLog)) / dYAxisRange * Convert.ToDouble(rect.Height);
            }

            if (dGraphicalY > GraphicalYMax)
            {
                dGraphicalY = GraphicalYMax;
            }
            else if (dGraphicalY < GraphicalYMin)
            {
                dGraphicalY = GraphicalYMin;
            }

            return (float)dGraphicalY;
        }

        /// <summary>
        /// calculate a value from a linear graphical x
        /// </summary>
        private double CalcValueFromGraphicalLinX(float x)
        {
            // Inverse of CalcGraphicalXFromValueLin: pixel 0 of the padded area gives XMin. A zero
            // range always gives XMin.
            Rectangle rect = this.ClientRectangle;
            double yRange = 0.0;

            rect.Width -= this.Padding.Left;
            rect.Width -= this.Padding.Right;
            if (rect.Width < 1)
            {
                rect.Width = 1;
            }
            yRange = m_dXMax - m_dXMin;

            return (Convert.ToDouble(x) / Convert.ToDouble(rect.Width) * yRange + m_dXMin);
        }

        /// <summary>
        /// calculate a value from a logarithmic graphical x
        /// </summary>
        private double CalcValueFromGraphicalLogX(float x)
        {
            // Inverse of CalcGraphicalXFromValueLog. For example, x = 100 on 300 px with XMin 1
            // and XMax 1000 gives 10^(1/3 · 3) = 10. Non-positive limits return 0.
            Rectangle rect = this.ClientRectangle;
            double yRange = 0.0;
            double xValueLog = 0.0;
            double xValue = 0.0;

            if ((m_dXMin <= 0.0) || (m_dXMax <= 0.0))
            {
                return xValue;
            }

            double dXMinLog = Math.Log10(m_dXMin);
            double dXMaxLog = Math.Log10(m_dXMax);

            rect.Width -= this.Padding.Left;
            rect.Width -= this.Padding.Right;
            if (rect.Width < 1)
            {
                rect.Width = 1;
            }
            yRange = dXMaxLog - dXMinLog;
            xValueLog = (Convert.ToDouble(x) / Convert.ToDouble(rect.Width) * yRange);
            xValueLog += dXMinLog;

            xValue = Math.Pow(10.0, xValueLog);

            return xValue;
        }

        /// <summary>
        /// calculate a value from a linear graphical y
        /// </summary>
        private double CalcValueFromGraphicalLinY(float y)
        {
            // Inverse of CalcGraphicalYFromValueLin: y = 0 gives YMax and y = height gives YMin.
            Rectangle rect = this.ClientRectangle;
            double yRange = 0.0;

            rect.Height -= this.Padding.Top;
            rect.Height -= this.Padding.Bottom;
            if (rect.Height < 1)
            {
                rect.Height = 1;
            }
            yRange = m_dYMax - m_dYMin;

            return (m_dYMax - Convert.ToDouble(y) / Convert.ToDouble(rect.Height) * yRange);
        }

        /// <summary>
        /// calculate a value from a logarithmic graphical y
        /// </summary>
        private double CalcValueFromGraphicalLogY(float y)
        {
            // Inverse of CalcGraphicalYFromValueLog, measured down from log YMax. Non-positive
            // limits return 0.
            Rectangle rect = this.ClientRectangle;
            double yRange = 0.0;
            double yValueLog = 0.0;
            double yValue = 0.0;
            if ((m_dYMin <= 0.0) || (m_dYMax <= 0.0))
            {
                return yValue;
            }

            double dYMinLog = Math.Log10(m_dYMin);
            double dYMaxLog = Math.Log10(m_dYMax);

            rect.Height -= this.Padding.Top;
            rect.Height -= this.Padding.Bottom;
            if (rect.Height < 1)
            {
                rect.Height = 1;
            }
            yRange = dYMaxLog - dYMinLog;
            yValueLog = dYMaxLog - (Convert.ToDouble(y) / Convert.ToDouble(rect.Height) * yRange);
            yValue = Math.Pow(10.0, yValueLog);

            return yValue;
        }

        /// <summary>
        /// Recalculates the objects of a layer.
        /// </summary>
        /// <param name="Layer">The layer to recalculate</param>
        public void RecalcLayer(GraphicalLayer2D Layer)
        {
            // Hidden or empty layers are skipped, so making a layer visible later requires
            // recalculating it. Nothing is repainted here.
            if (!Layer.Visible || !Layer.HasObjects)
            {
                return;
            }
            foreach (GraphicalObject2D g in Layer)
            {
                RecalcPoints(g);
            }
        }

        /// <summary>
        /// Recalculates all layers and refreshes if requested.
        /// </summary>
        /// <param name="Refresh">true if the GraphPane2D needs to get updated and repainted.</param>
        public void RecalcAllLayers(bool Refresh)
        {
            // Hidden layers keep stale CalcPoints, as in RecalcLayer.
            foreach (GraphicalLayer2D lgl in m_lGraphicalLayers)
            {
                if (!lgl.Visible || !lgl.HasObjects)
                {
                    continue;
                }
                foreach (GraphicalObject2D gl in lgl)
                {
                    RecalcPoints(gl);
                }
            }

            if (Refresh)
            {
                // A dirty index of 0 empties the bitmap cache, so every layer is painted afresh.
                m_DirtyLayerIndex = 0;
                this.Refresh();
            }
        }

        /// <summary>
        /// Recalculates all layers starting with a given index and refreshes if requested.
        /// </summary>
        /// <param name="StartIndex">Index of the layer to start with for recalculation.</param>
        /// <param name="Refresh">true if the GraphPane2D needs to get updated and repainted.</param>
        public void RecalcAllLayersFromStartIndex(int StartIndex, bool Refresh)
        {
            // Layers below StartIndex keep their CalcPoints and stay in the bitmap cache.
            for (int i = StartIndex; i < m_lGraphicalLayers.Count; i++)
            {
                GraphicalLayer2D lgl = m_lGraphicalLayers[i];
                if (!lgl.Visible || !lgl.HasObjects)
                {
                    continue;
                }
                foreach (GraphicalObject2D gl in lgl)
                {
                    RecalcPoints(gl);
                }
            }

            if (Refresh)
            {
                m_DirtyLayerIndex = StartIndex;
                this.Refresh();
            }
        }

        /// <summary>
        /// Adds a layer to the GraphPane2D with default settings.
        /// </summary>
        /// <param name="Layer">The layer to add.</param>
        /// <returns>Index of the added layer.</returns>
        public int AddLayer(GraphicalLayer2D Layer)
        {
            int iRetVal = -1;

            // The new layer becomes current. The dirty index and bitmap cache are left as they
            // are.
            m_lGraphicalLayers.Add(Layer);
            iRetVal = m_lGraphicalLayers.Count - 1;
            m_CurrentLayerIndex = iRetVal;

            return iRetVal;
        }

        /// <summary>
        /// Adds a range of layers to the GraphPane2D with default settings.
        /// </summary>
        /// <param name="Layers">The layers to add.</param>
        /// <returns>Index of the first added layer.</returns>
        public int AddLayerRange(GraphicalLayer2D[] Layers)
        {
            m_lGraphicalLayers.AddRange(Layers);
            // Index of the first added layer. For an empty array this equals Count, and the
            // current layer becomes the last existing one.
            int iRetVal = m_lGraphicalLayers.Count - Layers.Length;
            m_CurrentLayerIndex = m_lGraphicalLayers.Count - 1;

            return iRetVal;
        }

        /// <summary>
        /// Sorts all layers by LayerPosition.
        /// </summary>
        public void SortLayers()
        {
            // List.Sort is not stable, so layers with equal LayerSortPosition may change order.
            // The current and dirty indices are not adjusted to the new order.
            m_lGraphicalLayers.Sort
            (
                delegate(GraphicalLayer2D L1, GraphicalLayer2D L2)
                {
                    return L1.LayerSortPosition.CompareTo(L2.LayerSortPosition);
                }
            );
        }

        /// <summary>
        /// Removes the given GraphicalLayer2D from the GraphPane2D.
        /// </summary>
        /// <param name="Layer">GraphicalLayer to remove from GraphPane.</param>
        /// <returns></returns>
        public bool RemoveLayer(GraphicalLayer2D Layer)
        {
            bool fRetVal = m_lGraphicalLayers.Remove(Layer);

            // Runs even when Layer was not found: it re-adds a background layer if the list became
            // empty, makes the last layer current, and discards the bitmap cache.
            InitializeBaseLayer();

            this.Refresh();
            return fRetVal;
        }

        /// <summary>
        /// Removes all layers from the GraphPane2D starting with the given index. The Layer with the given index will be removed too.
        /// </summary>
        /// <param name="StartIndex">Index to start with</param>
        /// <returns>true if any layers were removed.</returns>
        public bool RemoveAllLayersFromStartIndex(int StartIndex)
        {
            bool fRetVal = false;

            // StartIndex 0 removes every layer, after which a fresh background layer is added. A
            // negative StartIndex makes RemoveRange throw.
            if (StartIndex < m_lGraphicalLayers.Count)
            {
                m_lGraphicalLayers.RemoveRange(StartIndex, (m_lGraphicalLayers.Count - StartIndex));
                InitializeBaseLayer();
                fRetVal = true;
            }

            this.Refresh();
            return fRetVal;
        }

        /// <summary>
        /// Removes all layers from the GraphPane2D.
        /// </summary>
        public void ClearLayers()
        {
            m_lGraphicalLayers.Clear();

            InitializeBaseLayer();

            this.Refresh();
        }

        /// <summary>
        /// Adds a GraphicalObject2D to the current layer of the GraphPane2D.
        /// </summary>
        public void AddGraphicalObject(GraphicalObject2D obj)
        {
            // A null object is ignored without repainting.
            if (obj == null)
            {
                return;
            }

            this.AddGraphicalObjectWithoutRefresh(obj);
            this.Refresh();
        }

        /// <summary>
        /// Adds a GraphicalObject2D to the current layer of the GraphPane2D without refresh.
        /// </summary>
        public void AddGraphicalObjectWithoutRefresh(GraphicalObject2D obj)
        {
            if (obj == null)
            {
                return;
            }

            // Silently does nothing when no valid current layer is set.
            if (m_CurrentLayerIndex < 0 || m_CurrentLayerIndex >= this.LayerCount)
            {
                return;
            }

            // Points are converted before the object joins the layer, so it never sits there
            // without screen coordinates.
            RecalcPoints(obj);
            m_lGraphicalLayers[m_CurrentLayerIndex].Add(obj);
        }

        /// <summary>
        /// Adds GraphicalObject2D's to the current layer of the GraphPane2D.
        /// </summary>
        public void AddGraphicalObjects(GraphicalObject2D[] objs)
        {
            if (objs == null)
            {
                return;
            }

            this.AddGraphicalObjectsWithoutRefresh(objs);
            this.Refresh();
        }

        /// <summary>
        /// Adds GraphicalObject2D's to the current layer of the GraphPane2D without refresh.
        /// </summary>
        public void AddGraphicalObjectsWithoutRefresh(GraphicalObject2D[] objs)
        {
            if (objs == null)
            {
                return;
            }

            if (m_CurrentLayerIndex < 0 || m_CurrentLayerIndex >= this.LayerCount)
            {
                return;
            }

            foreach (GraphicalObject2D g in objs)
            {
                if (g == null)
                {
                    continue;
                }
                RecalcPoints(g);
                m_lGraphicalLayers[m_CurrentLayerIndex].Add(g);
            }
        }

        /// <summary>
        /// Adds GraphicalObject2D's to the current layer of the GraphPane2D and repaints from the current layer on.
        /// </summary>
        public void AddGraphicalObjectsUpdate(GraphicalObject2D[] objs)
        {
            if (objs == null)
            {
                return;
            }

            this.AddGraphicalObjectsWithoutRefresh(objs);
            // Only layers below the current one stay cached; the current layer and those above are
            // repainted directly.
            m_DirtyLayerIndex = m_CurrentLayerIndex;
            base.Refresh();
        }

        /// <summary>
        /// Inserts a GraphicalObject2D into the current layer of the GraphPane2D.
        /// </summary>
        public void InsertGraphicalObject(int Index, GraphicalObject2D obj)
        {
            if (obj == null)
            {
                return;
            }

            this.InsertGraphicalObjectWithoutRefresh(Index, obj);
            m_DirtyLayerIndex = m_CurrentLayerIndex;
            this.Refresh();
        }

        /// <summary>
        /// Inserts a GraphicalObject2D into the current layer of the graph without refresh.
        /// </summary>
        public void InsertGraphicalObjectWithoutRefresh(int Index, GraphicalObject2D obj)
        {
            if (obj == null)
            {
                return;
            }

            if (m_CurrentLayerIndex < 0 || m_CurrentLayerIndex >= this.LayerCount)
            {
                return;
            }

            RecalcPoints(obj);
            // Insert failures are swallowed. The object then has recalculated points but may not
            // be in the layer.
            try
            {
                m_lGraphicalLayers[m_CurrentLayerIndex].TryInsert(Index, obj);
            }
            catch
            {
            }
        }

        /// <summary>
        /// handles the various calculation algorithms of pointd lists to actual graphical layouts.
        /// </summary>
        private void RecalcPoints(GraphicalObject2D obj)
        {
            // Objects backed by a data reference use that reference once m_ClientRectIntern is
            // known (after the first resize or paint). Until then they go through the plain Points
            // path. Plain objects with no points are left untouched.
            IRefPixelCompression lgo2d1 = obj as IRefPixelCompression;

            if (obj == null || (lgo2d1 == null && obj.Points.Length < 1))
            {
                return;
            }
            if (lgo2d1 != null && (!m_ClientRectIntern.IsEmpty))
            {
                if (lgo2d1.PixelCompressed == PixelCompressionMode.NONE)
                {
                    this.RecalcRefPointsNormal(obj, lgo2d1);
                }
                else
                {
                    this.RecalcRefPointsCompressed(obj, lgo2d1);
                }
            }
            else
            {
                this.RecalcPointsNormal(obj);
            }
        }

        /// <summary>
        /// Standard recalc of data points calculated values of a GraphicalObject2D.
        /// </summary>
        private void RecalcPointsNormal(GraphicalObject2D obj)     //standard calc
        {
            // CalcPoints is indexed in step with Points. An exception stops the loop and leaves
            // later entries with their previous values.
            try
            {
                for (int i = 0; i < obj.Points.Length; i++)
                {
                    obj.CalcPoints[i] = CalcGraphicalPointFromValue(obj.Points[i]);
                }
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Calculates new CalcPoints for the reference objects from all values of their data reference.
        /// </summary>
        private void RecalcRefPointsNormal(GraphicalObject2D obj, IRefPixelCompression RPCobj)
        {
            try
            {
                // Sample i lies at X = UStart + i · DeltaU; for example UStart 0 and DeltaU 0.5
                // put index 4 at X 2.0. CalcPoints is resized to one entry per sample.
                int iNoValues = RPCobj.DataReference.NoOfValues;
                double dUStart = RPCobj.DataReference.UStart;
                double dDeltaU = RPCobj.DataReference.DeltaU;
                PointD point;
                point = new PointD();

                RPCobj.InitializeCalcPoints(iNoValues);
                for (int i = 0; i < iNoValues; i++)
                {
                    point.X = dUStart + Convert.ToDouble(i) * dDeltaU;
                    point.Y = RPCobj.DataReference.GetData(i);
                    obj.CalcPoints[i] = CalcGraphicalPointFromValue(point);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Converts a data reference to screen points. When samples are sparser than pixels, every
        /// visible sample is converted. Otherwise each pixel column gets one point (or two for
        /// MinMax) that summarise the samples falling into it.
        /// </summary>
        private void RecalcRefPointsCompressed(GraphicalObject2D obj, IRefPixelCompression RPCobj)
        {
            PointD point;
            point = new PointD();

            int iAxisRange = m_ClientRectIntern.Width;
            int iMaxIndex = RPCobj.DataReference.NoOfValues - 1;
            int iNumPoints = 0;
            int iCalcIndex = 0;
            double dRange = 0.0;
            double dUStart = RPCobj.DataReference.UStart;
            double dDeltaU = RPCobj.DataReference.DeltaU;
            // X value of the last sample.
            double dXMax = dUStart + dDeltaU * iMaxIndex;

            // Zero spacing or zero width would divide by zero further down, so CalcPoints is left
            // unchanged.
            if ((dDeltaU == 0.0) || (iAxisRange == 0))
            {
                return;
            }

            try
            {
                // dRange is axis units per pixel and dValSetIndStep is samples per pixel. For
                // example, axis 0..10 on 100 px with DeltaU 0.01 gives 0.1 and 10, so the data is
                // compressed; with DeltaU 0.5 the step is 0.2 and every sample is drawn.
                dRange = (m_dXMax - m_dXMin) / Convert.ToDouble(iAxisRange);

                double dValSetIndStep = Math.Abs(dRange / dDeltaU);
                if (dValSetIndStep <= 1.0)
                {
                    int i, j;
                    i = 0;
                    j = 0;
                    // i is one sample before the first visible one and j one after the last, so
                    // lines run off both edges. For example, XMin 2.3, UStart 0 and DeltaU 0.5
                    // give i = floor(4.6) - 1 = 3.
                    i = Convert.ToInt32(Math.Floor((m_dXMin - dUStart) / dDeltaU)) - 1;
                    if (i < 0)
                    {
                        i = 0;
                    }
                    j = iMaxIndex - Convert.ToInt32(Math.Ceiling((dXMax - m_dXMax) / dDeltaU)) + 1;
                    if (j > iMaxIndex)
                    {
                        j = iMaxIndex;
                    }
                    // An empty window returns early and leaves CalcPoints from the previous
                    // calculation.
                    if (i >= iMaxIndex)
                    {
                        return;
                    }
                    if (j <= 0)
                    {
                        return;      //no displayable data values
                    }
                    if (j < i)
                    {
                        return;      //no displayable data values
                    }

                    iNumPoints = j - i + 1;
                    // The array is reallocated only when the visible sample count changes.
                    if (obj.CalcPoints.Length != iNumPoints)
                    {
                        RPCobj.InitializeCalcPoints(iNumPoints);
                    }
                    iCalcIndex = 0;
                    for (int idx = i; idx <= j; idx++)
                    {
                        if (iCalcIndex >= iNumPoints)
                        {
                            break;
                        }

                        point.X = dUStart + Convert.ToDouble(idx) * dDeltaU;
                        point.Y = RPCobj.DataReference.GetData(idx);
                        obj.CalcPoints[iCalcIndex] = CalcGraphicalPointFromValue(point);
                        iCalcIndex++;
                    }
                }
                else //more than one value per pixel - we compress
                {
                    // firstPixel is the first column holding data. dDblFirstValue is the
                    // fractional sample index where that column's bucket starts, shifted half a
                    // bucket left so each bucket is centred on its pixel. For example, XMin =
                    // UStart with 10 samples per pixel gives -5.
                    int firstPixel = 0;
                    int lastPixel = iAxisRange-1;
                    double dDblFirstValue = 0.0;
                    double difference = m_dXMin - dUStart;
                    if (difference >= 0)
                    {
                        dDblFirstValue = (difference/dDeltaU) - (dValSetIndStep/2.0);
                    }
                    else
                    {
                        // Data starting right of XMin begins at a later column. For example, a gap
                        // of 1.0 at 0.1 units per pixel gives firstPixel 10.
                        firstPixel = Convert.ToInt32(Math.Ceiling(Math.Abs(difference)/dRange));
                        dDblFirstValue = ((m_dXMin + firstPixel*dRange) - dUStart)/dDeltaU - (dValSetIndStep/2.0);
                    }
                    // Data ending before XMax stops at an earlier column. For example, with the
                    // last sample at 8, XMin 0 and 0.1 per pixel, lastPixel is 80.
                    if (m_dXMax > dXMax)
                        lastPixel = Convert.ToInt32(Math.Floor((dXMax - m_dXMin) / dRange));

                    if (Convert.ToInt32(dDblFirstValue + 0.5) > iMaxIndex)
                    {
                        return;   // no displayable data values
                    }
                    if (firstPixel >= iAxisRange)
                    {
                        return;   // no displayable data values
                    }
                    if (lastPixel < 1)
                    {
                        return;   // no displayable data values
                    }

                    // Limits the loop to at most iAxisRange + 1 columns.
                    if (lastPixel >= iAxisRange)
                    {
                        lastPixel = iAxisRange;
                    }
                    iNumPoints = lastPixel - firstPixel + 1;
                    // MinMax emits two points per column, one for each extreme.
                    if (RPCobj.PixelCompressed == PixelCompressionMode.MinMax)
                    {
                        iNumPoints *= 2;
                    }

                    if (obj.CalcPoints.Length != iNumPoints)
                    {
                        RPCobj.InitializeCalcPoints(iNumPoints);
                    }
                    iCalcIndex = 0;
                    int l, u, iValCount;
                    l = 0;
                    u = 0;
                    iValCount = 0;
                    double dPrevValue = 0.0;
                    double dCurValue = 0.0;
                    double dMinValue = 0.0;
                    double dMaxValue = 0.0;
                    double dPrevMaxVal = 0.0;

                    dPrevValue = dDblFirstValue;
                    for (int px = firstPixel; px <= lastPixel; px++)
                    {
                        if (iCalcIndex >= iNumPoints)
                        {
                            break;
                        }

                        // The bucket covers sample indices ceil(start) through floor(start +
                        // step). For example, start -5 with step 10 covers 0..5 after clamping,
                        // and the next bucket covers 5..15.
                        l = Convert.ToInt32(Math.Ceiling(dPrevValue));
                        dPrevValue = dPrevValue + dValSetIndStep;
                        u = Convert.ToInt32(Math.Floor(dPrevValue));
                        // Once a bucket starts past the data, the remaining slots are left as they
                        // are.
                        if (l > iMaxIndex)
                        {
                            break;
                        }
                        if (l < 0)
                        {
                            l = 0;
                        }
                        if (u < 0)
                        {
                            u = 0;
                        }
                        else if (u > iMaxIndex)
                        {
                            u = iMaxIndex;
                        }

                        // The extreme nearer dPrevMaxVal is emitted first; for example, with
                        // dPrevMaxVal 3, min 2 and max 9, min comes first. X is the raw pixel
                        // column and only Y goes through the axis converter.
                        if (RPCobj.PixelCompressed == PixelCompressionMode.MinMax)
                        {
                            dMinValue = double.MaxValue;
                            dMaxValue = double.MinValue;
                            for (int j = l; j <= u; j++)
                            {
                                dCurValue = RPCobj.DataReference.GetData(j);
                                if (dCurValue < dMinValue)
                                {
                                    dMinValue = dCurValue;
                                }
                                if (dCurValue > dMaxValue)
                                {
                                    dMaxValue = dCurValue;
                                }
                            }
                            if (Math.Abs(dMinValue - dPrevMaxVal) < Math.Abs(dMaxValue - dPrevMaxVal))
                            {
                                obj.CalcPoints[iCalcIndex].X = px;
                                obj.CalcPoints[iCalcIndex].Y = m_CalcGraphicalYFromValue(dMinValue);
                                obj.CalcPoints[iCalcIndex + 1].X = px;
                                obj.CalcPoints[iCalcIndex + 1].Y = m_CalcGraphicalYFromValue(dMaxValue);
                                dPrevMaxVal = dMinValue;
                            }
                            else
                            {
                                obj.CalcPoints[iCalcIndex].X = px;
                                obj.CalcPoints[iCalcIndex].Y = m_CalcGraphicalYFromValue(dMaxValue);
                                obj.CalcPoints[iCalcIndex + 1].X = px;
                                obj.CalcPoints[iCalcIndex + 1].Y = m_CalcGraphicalYFromValue(dMinValue);
                                dPrevMaxVal = dMaxValue;
                            }
                            iCalcIndex += 2;
                        }
                        else if (RPCobj.PixelCompressed == PixelCompressionMode.Max)
                        {
                            dMaxValue = double.MinValue;
                            for (int j = l; j <= u; j++)
                            {
                                dCurValue = RPCobj.DataReference.GetData(j);
                                if (dCurValue > dMaxValue)
                                {
                                    dMaxValue = dCurValue;
                                }
                            }
                            obj.CalcPoints[iCalcIndex].X = px;
                            obj.CalcPoints[iCalcIndex].Y = m_CalcGraphicalYFromValue(dMaxValue);
                            iCalcIndex++;
                        }
                        else if (RPCobj.PixelCompressed == PixelCompressionMode.Min)
                        {
                            dMinValue = double.MaxValue;
                            for (int j = l; j <= u; j++)
                            {
                                dCurValue = RPCobj.DataReference.GetData(j);
                                if (dCurValue < dMinValue)
                                {
                                    dMinValue = dCurValue;
                                }
                            }
                            obj.CalcPoints[iCalcIndex].X = px;
                            obj.CalcPoints[iCalcIndex].Y = m_CalcGraphicalYFromValue(dMinValue);
                            iCalcIndex++;
                        }
                        else if (RPCobj.PixelCompressed == PixelCompressionMode.Avg)
                        {
                            // The average is the mean of every sample in the bucket.
                            iValCount = u - l + 1;
                            dCurValue = 0.0;
                            for (int j = l; j <= u; j++)
                            {
                                dCurValue += RPCobj.DataReference.GetData(j);
                            }
                            if (iValCount > 0)
                            {
                                dCurValue /= iValCount;
                                obj.CalcPoints[iCalcIndex].X = px;
                                obj.CalcPoints[iCalcIndex].Y = m_CalcGraphicalYFromValue(dCurValue);
                                iCalcIndex++;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure resets CalcPoints to a single entry.
                if (RPCobj != null)
                    RPCobj.InitializeCalcPoints(1);
            }
        }

        /// <summary>
        /// Gets the FIRST index of a graphical object of the given type in the current layer. 
        /// </summary>
        /// <param name="t">The type to get the Index from. The object must be derived from GraphicalObject2D.</param>
        /// <returns>Index of the graphical object of the given type. -1 if not found or the sent type is not derived from GraphicalObject2D.</returns>
        public int FirstIndexOfGraphicalObjectType(Type t)
        {
            int iRetVal = -1;
            if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
            {
                iRetVal = m_lGraphicalLayers[m_CurrentLayerIndex].FirstIndexOfGraphicalObjectType(t);
            }
            return iRetVal;
        }

        /// <summary>
        /// Gets the LAST index of a graphical object of the given type in the current layer. 
        /// </summary>
        /// <param name="t">The type to get the Index from. The object must be derived from GraphicalObject2D.</param>
        /// <returns>Index of the last graphical object of the given type. -1 if not found or the sent type is not derived from GraphicalObject2D.</returns>
        public int LastIndexOfGraphicalObjectType(Type t)
        {
            int iRetVal = -1;
            if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
            {
                iRetVal = m_lGraphicalLayers[m_CurrentLayerIndex].LastIndexOfGraphicalObjectType(t);
            }
            return iRetVal;
        }

        /// <summary>
        /// Removes a GraphicalObject from the GraphPane2D.
        /// </summary>
        /// <param name="obj">GraphicalObject to remove from GraphPane.</param>
        /// <returns>true if item was successfully removed; otherwise, false. This method also returns false if the sent object was not found.</returns>
        public bool RemoveGraphicalObject(GraphicalObject2D obj)
        {
            bool fRetVal = false;

            if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
            {
                fRetVal = m_lGraphicalLayers[m_CurrentLayerIndex].Remove(obj);
            }

            // The dirty index is set and the control repaints even when nothing was removed.
            m_DirtyLayerIndex = m_CurrentLayerIndex;
            this.Refresh();
            return fRetVal;
        }

        /// <summary>
        /// Removes all GraphicalObjects from the current GraphPane2D.
        /// </summary>
        public void RemoveAllGraphicalObjects()
        {
            this.Clear();
        }

        /// <summary>
        /// Removes all GraphicalObjects from the current GraphPane2D.
        /// </summary>
        public void RemoveAllGraphicalObjectsWithoutRefresh()
        {
            this.ClearWithoutRefresh();
        }

        /// <summary>
        /// Removes all GraphicalObjects from the current GraphPane2D.
        /// Same as <see cref="GraphPane2D.RemoveAllGraphicalObjects()">RemoveAllGraphicalObjects</see>. 
        /// </summary>
        public void Clear()
        {
            if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
            {
                m_lGraphicalLayers[m_CurrentLayerIndex].Clear();
            }

            m_DirtyLayerIndex = m_CurrentLayerIndex;
            this.Refresh();
        }

        /// <summary>
        /// Removes all GraphicalObjects from the current GraphPane2D.
        /// A refresh call is needed afterwards to repaint.
        /// </summary>
        public void ClearWithoutRefresh()
        {
            if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
            {
                m_lGraphicalLayers[m_CurrentLayerIndex].Clear();
            }
        }

        /// <summary>
        /// Removes all graphic objects from the current graphical layer with starting with the given graphic object index.
        /// </summary>
        public void RemoveAllGraphicalObjectsFromStartIndex(int StartIndex)
        {
            bool fRetVal = false;
            if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
            {
                fRetVal = m_lGraphicalLayers[m_CurrentLayerIndex].RemoveAllFromStartIndex(StartIndex);
            }

            // Repaints only if the layer reported a removal.
            if (fRetVal)
            {
                m_DirtyLayerIndex = m_CurrentLayerIndex;
                this.Refresh();
            }
        }

        /// <summary>
        /// Removes all graphic objects from the current graphical layer with starting with the given graphic object index.
        /// </summary>
        public void RemoveAllGraphicalObjectsFromStartIndexWithoutRefresh(int StartIndex)
        {
            if (m_CurrentLayerIndex > -1 || m_CurrentLayerIndex < m_lGraphicalLayers.Count)
            {
                m_lGraphicalLayers[m_CurrentLayerIndex].RemoveAllFromStartIndex(StartIndex);
            }
        }

        /// <summary>
        /// returns an array of double with all the tick marks for the passed axis values in seconds
        /// <param name="AxisMin">lowest value of the axis.</param>
        /// <param name="AxisMax">Highest value of the axis.</param>
        /// <param name="SecsPerDivision">calculated seconds between tick marks.</param>
        /// </summary>
        public static double[] CalcTickMarksSeconds(double AxisMin, double AxisMax, out double SecsPerDivision)
        {
            // Picks the first step from the table that yields at most 20 divisions. For example, a
            // range of 100 s tries 1 (100), 2 (50) and 5 (20), so the step is 5 and the ticks are
            // AxisMin+5 through AxisMin+100. AxisMin itself is never a tick.
            List<double> ValuesList = new List<double>();
            SecsPerDivision = 1.0;
            double AxisRange = AxisMax - AxisMin;
            int iRangeIndex = 0;
            double[] dRangeValue = { 1.0, 2.0, 5.0, 10.0, 30.0, 60.0, 120.0, 300.0, 600.0, 1800.0, 3600.0, 7200.0 };

            try
            {
                int iNumRange;
                // calculation of the range values of the axis in seconds
                do
                {
                    // Convert.ToInt32 rounds to the nearest integer and throws on NaN or overflow.
                    // The catch then returns whatever ticks were collected.
                    iNumRange = Convert.ToInt32(AxisRange / dRangeValue[iRangeIndex]);
                    iRangeIndex++;
                }
                while ((iNumRange > 20) && (iRangeIndex < dRangeValue.Length));

                // The do-loop has already advanced one past the chosen entry. Ranges beyond 20 ·
                // 7200 keep the last step and produce more than 20 ticks.
                iRangeIndex--;
                iNumRange = Convert.ToInt32(AxisRange / dRangeValue[iRangeIndex]);

                double dNextI = AxisMin;
                for (int i = 0; i < iNumRange; i++)
                {
                    dNextI += dRangeValue[iRangeIndex];
                    ValuesList.Add(dNextI);
                }

                SecsPerDivision = dRangeValue[iRangeIndex];
            }
            catch (System.Exception)
            {
            }

            return ValuesList.ToArray();
        }

        /// <summary>
        /// Calculates major tick marks with the given axis min and max values in linear scale. 
        /// </summary>
        /// <returns>double array with tick mark positions.</returns>
        public static double[] CalcMajorTickMarksLin(double AxisMin, double AxisMax)
        {
            List<double> ValuesList = new List<double>();

            // calculating tick mark position in data range
            double dDeltaAxis = (AxisMax - AxisMin) / 5.0;  // low division to get a right tick distance
            // Also rejects NaN. An empty or reversed range yields no ticks.
            if (!(dDeltaAxis > 0.0))
            {
                return ValuesList.ToArray();
            }
            double dDecade = Math.Log10(dDeltaAxis);
            dDecade = Math.Floor(dDecade);
            dDecade = Math.Pow(10.0, dDecade);
            // The step is the decade doubled until it reaches a fifth of the range. For example,
            // range 0..37 gives a delta of 7.4, decade 1 and step 8.
            double dstep = dDecade;
            while (dstep < dDeltaAxis)
            {
                dstep += dstep;
            }

            // Ticks are aligned to decade + k · step. For the 0..37 example this starts at -7 and
            // yields 1, 9, 17, 25 and 33.
            double dFirstVal = dDecade + Math.Floor((AxisMin - dDecade) / dstep) * dstep;
            while (dFirstVal <= AxisMax)
            {
                if (dFirstVal >= AxisMin)
                {
                    ValuesList.Add(dFirstVal);
                }

                dFirstVal += dstep;
            }
            return ValuesList.ToArray();
        }

        /// <summary>
        /// Calculates tick marks with the given axis min and max values in linear scale. 
        /// </summary>
        /// <returns>double array with tick mark positions.</returns>
        public static double[] CalcTickMarksLin(double AxisMin, double AxisMax)
        {
            List<double> ValuesList = new List<double>();

            // calculating tick mark position in data range
            double dDeltaAxis = (AxisMax - AxisMin) / 5.0;  // low division to get a right tick distance
            // Requires AxisMax > AxisMin; there is no range guard as in CalcMajorTickMarksLin.
            double dDecade = Math.Log10(dDeltaAxis);
            dDecade = Math.Floor(dDecade);
            dDecade = Math.Pow(10.0, dDecade);
            double dstep = dDecade;
            while (dstep < dDeltaAxis)
            {
                dstep += dstep;
            }

            // Walks from the decade value upward, adding a midpoint in each step. For example,
            // 0..37 yields 1, 5, 9, …, 33, 37.
            double dFirstVal = dDecade;
            while (dFirstVal <= AxisMax)
            {
                if (dFirstVal >= AxisMin)
                {
                    ValuesList.Add(dFirstVal);
                }
                double dSecondVal = dFirstVal + 0.5 * dstep;
                if ((dSecondVal >= AxisMin) && (dSecondVal <= AxisMax))
                {
                    ValuesList.Add(dSecondVal);
                }

                dFirstVal += dstep;
            }
            return ValuesList.ToArray();
        }

        /// <summary>
        /// Calculates major tick marks with the given axis min and max values in logarithmic scale. 
        /// </summary>
        /// <returns>double array with major tick mark positions.</returns>
        public static double[] CalcMajorTickMarksLog(double AxisMin, double AxisMax)
        {
            List<double> ValuesList = new List<double>();
            // Log10 needs a positive minimum, so otherwise no ticks are produced.
            if (!(AxisMin > 0.0))
            {
                return ValuesList.ToArray();
            }

            // calculating relevant tick marks
            double dDecade = Math.Log10(AxisMin);
            // Rounding up gives the first power of ten at or above AxisMin. For example, 3..5000
            // yields 10, 100 and 1000.
            dDecade = Math.Ceiling(dDecade);
            double dVal = Math.Pow(10.0, dDecade);

            while (dVal <= AxisMax)
            {
                ValuesList.Add(dVal);
                dDecade++;
                dVal = Math.Pow(10.0, dDecade);
            }

            return ValuesList.ToArray();
        }

        /// <summary>
        /// Calculates tick marks with the given axis min and max values in logarithmic scale. 
        /// </summary>
        /// <returns>double array with tick mark positions.</returns>
        public static double[] CalcTickMarksLog(double AxisMin, double AxisMax)
        {
            List<double> ValuesList = new List<double>();

            // calculating relevant tick marks
            double dDecade = Math.Log10(AxisMin);
            // Requires AxisMin > 0. Emits 1, 2 and 5 times each power of ten within the range; for
            // example, 3..60 yields 5, 10, 20 and 50.
            dDecade = Math.Floor(dDecade);
            double dVal = Math.Pow(10.0, dDecade);

            while (dVal <= AxisMax)
            {
                if (dVal >= AxisMin)
                {
                    ValuesList.Add(dVal);
                }

                double dVal2 = 2.0 * dVal;
                if ((dVal2 >= AxisMin) && (dVal2 <= AxisMax))
                {
                    ValuesList.Add(dVal2);
                }

                dVal2 = 5.0 * dVal;
                if ((dVal2 >= AxisMin) && (dVal2 <= AxisMax))
                {
                    ValuesList.Add(dVal2);
                }

                dDecade++;
                dVal = Math.Pow(10.0, dDecade);
            }

            return ValuesList.ToArray();
        }

        /// <summary>
        /// Prints the Grapane in the given Graphics object
        /// </summary>
        /// <param name="g">Graphics object to paint on</param>
        /// <param name="ClientRect">Rectangle which bounds the GraphPane2D on the Graphics object</param>
        public void Print(Graphics g, Rectangle ClientRect)
        {
            // Objects are shifted by the padding as on screen and painted directly, without the
            // bitmap cache.
            Rectangle Outline = ClientRect;
            Outline.Y += this.Padding.Top;
            Outline.X += this.Padding.Left;

            Region currentClip = g.Clip;
            // This clip excludes the last pixel row and column. The border pass below widens it by
            // one pixel on each side so edge lines are not cut off.
            Region r = new Region(new Rectangle(ClientRect.X, ClientRect.Y, ClientRect.Width - 1, ClientRect.Height - 1));
            g.Clip = r;

            this._PaintAll(g, ref Outline);

            r.Dispose();
            r = new Region(new Rectangle(ClientRect.X - 1, ClientRect.Y - 1, ClientRect.Width + 1, ClientRect.Height + 1));
            g.Clip = r;
            this._PaintBorders(g, ref Outline);

            // The caller's clip is restored afterwards.
            g.Clip = currentClip;
            r.Dispose();
        }
        #endregion    // public methods

        #region   interface implemenation
        #region   IEnumerable

        /// <summary>
        /// Layers are enumerated in paint order, bottom first.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_lGraphicalLayers.GetEnumerator();
        }

        #endregion    // IEnumerable
        #endregion    // interface implementation

        #region   private methods
        /// <summary>
        /// Returns true only when a background layer had to be created. It also resets the dirty
        /// index and discards the bitmap so the next paint rebuilds the cache.
        /// </summary>
        private bool InitializeBaseLayer()
        {
            bool fRetVal = false;
            if (m_lGraphicalLayers.Count < 1)
            {
                m_lGraphicalLayers.Add(new GraphicalLayer2D("Background"));
                fRetVal = true;
            }

            m_CurrentLayerIndex = m_lGraphicalLayers.Count - 1;
            m_DirtyLayerIndex = 0;
            m_BitmapLayerIndex = -1;    //needs to be refreshed
            if (m_Bitmap != null)
            {
                m_Bitmap.Dispose();
            }
            m_Bitmap = null;

            return fRetVal;
        }

        // set up function pointer
        private void RefreshAxisModes()
        {
            // The only place where the two mode fields select the converters.
            m_CalcGraphicalYFromValue = (m_YAxisMode == AxisMode.Logarithmic) ? new CalcGraphicalYFromValueDelegate(this.CalcGraphicalYFromValueLog) : new CalcGraphicalYFromValueDelegate(this.CalcGraphicalYFromValueLin);
            if ((m_XAxisMode == AxisMode.Linear) && (m_YAxisMode == AxisMode.Linear))
            {
                CalcGraphicalPointFromValue = m_CalcGraphicalPointLinXLinY;
                CalcValueFromGraphicalPoint = m_CalcValueLinXLinY;
            }
            else if ((m_XAxisMode == AxisMode.Linear) && (m_YAxisMode == AxisMode.Logarithmic))
            {
                CalcGraphicalPointFromValue = m_CalcGraphicalPointLinXLogY;
                CalcValueFromGraphicalPoint = m_CalcValueLinXLogY;
            }
            else if ((m_XAxisMode == AxisMode.Logarithmic) && (m_YAxisMode == AxisMode.Linear))
            {
                CalcGraphicalPointFromValue = m_CalcGraphicalPointLogXLinY;
                CalcValueFromGraphicalPoint = m_CalcValueLogXLinY;
            }
            else
            {
                CalcGraphicalPointFromValue = m_CalcGraphicalPointLogXLogY;
                CalcValueFromGraphicalPoint = m_CalcValueLogXLogY;
            }
        }
        #endregion    // private methods

        #region   protected funcs and methods
        /// <summary>
        /// The gradient brush is bound to the rectangle it was built for, so it is dropped whenever
        /// size, scroll position or gradient settings change.
        /// </summary>
        private void ClearBGBrush()
        {
            if (m_BaseBackground != null)
            {
                m_BaseBackground.Dispose();
                m_BaseBackground = null;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The next OnPaint skips drawing objects whose CalcPoints still refer to the old size.
            // The timer tick recalculates and repaints.
            m_SizeChanged = true;

            // Updated here as well as in OnPaint, because reference-object recalculation reads
            // this rectangle before the next paint.
            m_ClientRectIntern = this.ClientRectangle;
            m_ClientRectIntern.Y += this.Padding.Top;
            m_ClientRectIntern.X += this.Padding.Left;

            base.OnSizeChanged(e);

            // start timer for calculating new "horizontal" positions
            m_tmrInvalidate.Enabled = true;
        }

        private void m_tmrInvalidate_Tick(object sender, EventArgs e)
        {
            // Disabled first so the timer acts as a one-shot after the last resize.
            m_tmrInvalidate.Enabled = false;
            // Recalculates without Refresh; the cached bitmap and brush sized for the old area are
            // discarded below before invalidating.
            this.RecalcAllLayers(false);

            if (m_Bitmap != null)
            {
                m_Bitmap.Dispose();
            }
            m_Bitmap = null;

            this.ClearBGBrush();

            // refresh whole control
            this.Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);

            // The gradient covers DisplayRectangle, which moves when scrolling.
            this.ClearBGBrush();

            // force refresh because of background renewal
            this.Invalidate();
        }

        /// <summary>
        /// Handles the zoom by mouse move event.
        /// </summary>
        private void HandleMouseMoveZoomRect(MouseEventArgs e)
        {
            if (m_MouseDownPosZoomRect != Point.Empty)
            {
                // The position is clamped to the control, so the rectangle stays inside even while
                // the mouse is outside during the drag.
                Point p = e.Location;
                if (p.X < 0)
                {
                    p.X = 0;
                }
                else if (p.X >= this.Width)
                {
                    p.X = this.Width;
                }
                if (p.Y < 0)
                {
                    p.Y = 0;
                }
                else if (p.Y >= this.Height)
                {
                    p.Y = this.Height;
                }
                // Normalised so that dragging up or left still gives a positive width and height.
                m_ZoomRect = new Rectangle(Math.Min(m_MouseDownPosZoomRect.X, p.X),
                    Math.Min(m_MouseDownPosZoomRect.Y, p.Y),
                    Math.Abs(p.X - m_MouseDownPosZoomRect.X), Math.Abs(p.Y - m_MouseDownPosZoomRect.Y));
                this.Refresh();
            }   
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_fMouseZoomEnabled)
            {
                HandleMouseMoveZoomRect(e);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // No zoom drag starts or ends while the cursor is VSplit.
            if (this.Cursor != Cursors.VSplit)
            {
                if (e.Button == MouseButtons.Left)
                {
                    m_MouseDownPosZoomRect = e.Location;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.Cursor != Cursors.VSplit)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // The rectangle is copied and cleared before raising the event, so a handler
                    // that repaints no longer sees it and the next drag starts clean.
                    Rectangle rZoomRect = m_ZoomRect;
                    m_MouseDownPosZoomRect = Point.Empty;
                    m_ZoomRect = Rectangle.Empty;
                    // Drags of 5 px or less in either direction raise no event; a non-empty one
                    // only triggers a repaint.
                    if ((!rZoomRect.IsEmpty) && (rZoomRect.Width > 5) && (rZoomRect.Height > 5))
                    {
                        if (UserZoomed != null)
                        {
                            // The top-left corner maps to (XMin, YMax) and the bottom-right to
                            // (XMax, YMin) because screen y grows downward, hence the argument
                            // order below.
                            PointD PDMin = CalcValueFromGraphicalPoint((PointF)rZoomRect.Location);
                            PointD PDMax = CalcValueFromGraphicalPoint(new PointF(rZoomRect.Right, rZoomRect.Bottom));
                            GP2DUserZoomEventArgs ea = new GP2DUserZoomEventArgs(PDMin.X, PDMax.X, PDMax.Y, PDMin.Y);
                            UserZoomed(this, ea);
                        }
                    }
                    else if (!rZoomRect.IsEmpty)
                    {
                        this.Refresh();
                    }
                }
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (GP2DClicked != null)
            {
                // The hit test compares in value space using the active converter.
                PointF MousePos = (PointF)e.Location;
                PointD PDValue = CalcValueFromGraphicalPoint(MousePos);
                GraphicalObject2D tmpObject = null;

                // Iterate all layers reverse - upper graphicallayers does have a higher chance to be hit.
                for (int i = m_lGraphicalLayers.Count - 1; i >= 0; i--)
                {
                    GraphicalLayer2D tmpLayer = m_lGraphicalLayers[i];
                    // Hidden or disabled layers and objects are skipped. The event is raised even
                    // when nothing is hit, with a null object.
                    if ((tmpLayer != null) && (tmpLayer.Visible) && (tmpLayer.Enabled))
                    {
                        // Iterate all objects reverse - top graphicalobjects does have a higher chance to be hit.
                        for (int j = tmpLayer.Count - 1; j >= 0; j--)
                        {
                            GraphicalObject2D tmpObj = tmpLayer[j];
                            if ((tmpObj != null) && tmpObj.IsVisible(this.XMin, this.XMax, this.YMin, this.YMax) && tmpObj.Enabled
                                && tmpObj.RealPointIsSubset(PDValue))
                            {
                                tmpObject = tmpObj;
                                break;
                            }
                        }

                        if (tmpObject != null)
                            break;
                    }
                }
                GP2DClicked(this, new GP2DClickedEventArgs(e.Button, PDValue, MousePos, tmpObject));
            }


            base.OnMouseClick(e);
        }
        #endregion

        #region   paint methods
        /// <summary>
        /// Paints complete actual ClientRectangle directly to 
        /// Graphics object.
        /// </summary>
        private void _PaintAll(Graphics g, ref Rectangle ClientRect)
        {
            // Paints every layer directly; Print uses this. An exception ends painting of that
            // layer only.
            foreach (GraphicalLayer2D lgl in m_lGraphicalLayers)
            {
                if (!lgl.HasObjects || !lgl.Visible)
                {
                    continue;
                }
                try
                {
                    foreach (GraphicalObject2D go2d in lgl)
                    {
                        if (go2d.IsVisible(this.XMin, this.XMax, this.YMin, this.YMax))
                        {
                            go2d.Paint(g, ref ClientRect);
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Paints complete actual ClientRectangle into bitmap.
        /// </summary>
        private void _PaintToBitmap(Graphics g, ref Rectangle ClientRect)
        {
            // Only layers below the dirty index go into the bitmap.
            for (int i = 0; i < m_DirtyLayerIndex; i++)
            {
                GraphicalLayer2D lgl = m_lGraphicalLayers[i];
                if (!lgl.HasObjects || !lgl.Visible)
                {
                    continue;
                }
                try
                {
                    foreach (GraphicalObject2D go2d in lgl)
                    {
                        if (go2d.IsVisible(this.XMin, this.XMax, this.YMin, this.YMax))
                        {
                            go2d.Paint(g, ref ClientRect);
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }

            // With a dirty index of 0 this becomes -1, so OnPaint does not draw the empty bitmap.
            m_BitmapLayerIndex = m_DirtyLayerIndex - 1;
        }

        /// <summary>
        /// Only paints borders.
        /// </summary>
        private void _PaintBorders(Graphics g, ref Rectangle ClientRect)
        {
            if (ClientRect.IsEmpty)
            {
                return;
            }

            m_ClientArea = (RectangleF)ClientRect;

            // Right and bottom lines are moved in by half the pen width so they fall inside the
            // area. For example, width 3 on an area 200 wide puts the right line at 198.5.
            m_Offset = m_BorderWidth / 2.0F;
            m_XPos1 = m_ClientArea.X;
            m_XPos2 = m_ClientArea.Right - m_Offset;
            m_YPos1 = m_ClientArea.Y;
            m_YPos2 = m_ClientArea.Bottom - m_Offset;

            // Each flag of the BorderLines value draws its own side.
            if ((m_Border & BorderLines.Left) > 0)
            {
                g.DrawLine(m_BorderPen, m_XPos1, m_ClientArea.Y, m_XPos1, m_ClientArea.Bottom);
            }
            if ((m_Border & BorderLines.Right) > 0)
            {
                g.DrawLine(m_BorderPen, m_XPos2, m_ClientArea.Y, m_XPos2, m_ClientArea.Bottom);
            }

            if ((m_Border & BorderLines.Top) > 0)
            {
                g.DrawLine(m_BorderPen, m_ClientArea.X, m_YPos1, m_ClientArea.Right, m_YPos1);
            }
            if ((m_Border & BorderLines.Bottom) > 0)
            {
                g.DrawLine(m_BorderPen, m_ClientArea.X, m_YPos2, m_ClientArea.Right, m_YPos2);
            }
        }
        #endregion

        #region   overridden events
        /// <summary>
        /// handles the display of an GraphPane2D control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // An empty client area, e.g. when minimised, has nothing to draw.
            if (this.ClientRectangle.IsEmpty)
            {
                base.OnPaint(e);
                return;
            }

            // Recomputed on every paint so padding changes take effect.
            m_ClientRectIntern = this.ClientRectangle;
            m_ClientRectIntern.Y += this.Padding.Top;
            m_ClientRectIntern.X += this.Padding.Left;

            // The first paint after a resize draws only the background; objects wait for the
            // timer's recalculation.
            if (m_SizeChanged)
            {
                m_SizeChanged = false;
                base.OnPaint(e);
                return;
            }

            // The cache is rebuilt when it covers different layers than the dirty index requires,
            // or when it has been discarded.
            if ((m_BitmapLayerIndex != (m_DirtyLayerIndex - 1)) || (m_Bitmap == null))
            {
                if (m_Bitmap != null)
                {
                    m_Bitmap.Dispose();
                }
                // A new Bitmap is 32 bpp ARGB and fully transparent, so the background painted in
                // OnPaintBackground shows through the cached layers.
                m_Bitmap = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
                Graphics bitmap_g = Graphics.FromImage(m_Bitmap);
                this._PaintToBitmap(bitmap_g, ref m_ClientRectIntern);
                bitmap_g.Dispose();
            }
            if (m_BitmapLayerIndex > -1)
            {
                e.Graphics.DrawImage(m_Bitmap, this.ClientRectangle, this.ClientRectangle, GraphicsUnit.Pixel);
            }

            // Layers from the dirty index upward are painted on every call.
            for (int i = m_DirtyLayerIndex; i < m_lGraphicalLayers.Count; i++)
            {
                GraphicalLayer2D lgl = m_lGraphicalLayers[i];
                if (!lgl.HasObjects || !lgl.Visible)
                {
                    continue;
                }

                try
                {
                    foreach (GraphicalObject2D go2d in lgl)
                    {
                        if (go2d.IsVisible(this.XMin, this.XMax, this.YMin, this.YMax))
                        {
                            go2d.Paint(e.Graphics, ref m_ClientRectIntern);
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }

            // The zoom rectangle is drawn above all objects but below the borders.
            if ((m_fMouseZoomEnabled) && (m_ZoomRect != Rectangle.Empty))
            {
                e.Graphics.DrawRectangle(m_PenZoomRect, m_ZoomRect);
            }

            this._PaintBorders(e.Graphics, ref m_ClientRectIntern);

            base.OnPaint(e);
        }

        /// <summary>
        /// Paints background of GraphPane2D.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!this.ClientRectangle.IsEmpty)
            {
                // The solid fill always runs; in gradient mode the gradient is then painted over
                // it.
                e.Graphics.FillRectangle(m_BGBrush, this.ClientRectangle);
            }

            // if background mode is linear gradient, update accordingly
            if (m_BGDrawingMode == BGDrawingMode.LinearGradient)
            {
                if (!this.DisplayRectangle.IsEmpty)
                {
                    // The brush is built on first use and kept until ClearBGBrush drops it.
                    if (m_BaseBackground == null)
                    {
                        m_BaseBackground = new LinearGradientBrush(this.DisplayRectangle, m_GradientColor1, m_GradientColor2, m_GradientMode);
                    }
                    e.Graphics.FillRectangle(m_BaseBackground, this.DisplayRectangle);
                }
            }
        }
        #endregion

        #region   Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Timer m_tmrInvalidate;
        private ToolTip ttToolTip;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tmrInvalidate = new System.Windows.Forms.Timer(this.components);
            this.ttToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_tmrInvalidate
            // 
            this.m_tmrInvalidate.Tick += new System.EventHandler(this.m_tmrInvalidate_Tick);
            // 
            // GraphPane2D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GraphPane2D";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
