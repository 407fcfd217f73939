namespace Jalvanor.Utils.CyreTix {
    public class AppSettings {
        /// <summary>
        /// Starts at 5, the lowest value the setter accepts.
        /// </summary>
        private System.Int32 m_MinimumSearchTime = 5;
        /// <summary>
        /// The address is not serialized itself; it is written and read as text through
        /// SearchMaskString.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Net.IPAddress SearchMask = System.Net.IPAddress.Parse("192.168.128.255");

     /// <summary>
     /// Initializes a new instance of the AppSettings class.
     /// </summary>
     public AppSettings() { }

     /// <summary>
     /// Amount of seconds to search data queries
     /// </summary>
     [System.Xml.Serialization.XmlElement("MinimumSearchTime")]
     public System.Int32 MinimumSearchTime {
         get { return m_MinimumSearchTime; }
         set {
             // Out-of-range values are clamped, not rejected: 2 becomes 5 and 900 becomes 300.
             // These match the limits of the settings dialog.
             if (value < 5) m_MinimumSearchTime = 5;
             else if (value > 300) m_MinimumSearchTime = 300;
             else m_MinimumSearchTime = value;
         }
     }
     /// <summary>
     /// Sets network for searching attempts
     /// </summary>
     [System.Xml.Serialization.XmlElement("SearchMask")]
     public System.String SearchMaskString {
         get { return SearchMask.ToString(); }
         // Text that does not parse, null included, leaves the previous mask in place.
         set { System.Net.IPAddress parsed; if (System.Net.IPAddress.TryParse(value, out parsed)) SearchMask = parsed; }
     }
 }
}
