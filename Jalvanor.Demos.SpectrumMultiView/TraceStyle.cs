using System.Drawing;

namespace Jalvanor.Demos.SpectrumMultiView
{
    /// <summary>
    /// How a spectrum trace is drawn: its pen, its position among the chart's lines and in the legend.
    /// </summary>
    public class TraceStyle
    {
        #region Private Variables
        /// <summary>
        /// GetDefault cycles through these colors in order; the seventh default style reuses the
        /// first color.
        /// </summary>
        private static readonly Color[] DefaultColors = new Color[] { Color.DarkOrange, Color.DarkViolet, Color.Teal, Color.Olive, Color.DeepPink, Color.SaddleBrown };

        private string m_TraceName;
        private Pen m_TracePen;
        private int m_SortPosition;
        private int m_LegendSortPosition;
        private int m_LegendPaintPosition;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the style of a trace.
        /// </summary>
        /// <param name="TraceName">name of the trace (e.g. "ACT", "MAX_AVG")</param>
        /// <param name="TraceColor">color of the trace's pen</param>
        /// <param name="LegendColor">color of its legend entry (the legend shows the pen's color)</param>
        /// <param name="PenWidth">width of the trace's pen</param>
        /// <param name="SortPosition">drawing order among the traces</param>
        /// <param name="LegendSortPosition">order in the legend</param>
        public TraceStyle(string TraceName, Color TraceColor, Color LegendColor, float PenWidth, int SortPosition, int LegendSortPosition)
        {
            m_TraceName = TraceName;
            // The pen is created per style and handed out by TracePen, so callers share this one
            // instance.
            m_TracePen = new Pen(TraceColor, PenWidth);
            m_SortPosition = SortPosition;
            m_LegendSortPosition = LegendSortPosition;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the name of the trace.
        /// </summary>
        public string TraceName
        {
            get { return m_TraceName; }
        }

        /// <summary>
        /// Gets the pen the trace is drawn with.
        /// </summary>
        public Pen TracePen
        {
            get { return m_TracePen; }
        }

        /// <summary>
        /// Gets the drawing order among the traces.
        /// </summary>
        public int SortPosition
        {
            get { return m_SortPosition; }
        }

        /// <summary>
        /// Gets the order in the legend.
        /// </summary>
        public int LegendSortPosition
        {
            get { return m_LegendSortPosition; }
        }

        /// <summary>
        /// Gets or sets the row of the legend the trace is shown in (1 = first).
        /// </summary>
        public int LegendPaintPosition
        {
            // The constructor never sets this; it stays 0 until assigned.
            get { return m_LegendPaintPosition; }
            set { m_LegendPaintPosition = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Makes a style for a trace name that has none, and advances the semantic id for the next one.
        /// </summary>
        /// <param name="Name">name of the trace</param>
        /// <param name="SemanticId">id of the style: picks its color and positions; advanced by one</param>
        public static TraceStyle GetDefault(string Name, ref int SemanticId)
        {
            // The palette cycles by SemanticId and must be non-negative, or the index throws.
            // Example: id 7 with 6 colors gives index 1, DarkViolet; both sort positions are 7,
            // and the id becomes 8.
            Color color = DefaultColors[SemanticId % DefaultColors.Length];
            TraceStyle style = new TraceStyle(Name, color, color, 1.0f, SemanticId, SemanticId);
            SemanticId++;
            return style;
        }
        #endregion
    }
}
