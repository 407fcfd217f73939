using System.Xml.Serialization;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using System.Collections.Generic;
namespace Jalvanor.Demos.SpectrumMultiView
{
    /// <summary>
    /// Management of configuration data of a single spectrum view
    /// </summary>
    public class SpectrumMultiViewConfigData 
    {
        #region Member Data
            /// <summary>
            /// Defaults to empty, so an unset unit exports as an empty cell.
            /// </summary>
            private string m_Unit = string.Empty;                                   ///< unit of measurement

            /// <summary>
            /// center frequency
            /// </summary>
            private double m_Fcent;

            /// <summary>
            /// span frequency
            /// </summary>
            private double m_Fspan = 0;

            /// <summary>
            /// Spectrum trace to be displayed
            /// </summary>
            private string m_Trace = SpectrumTraceType.ACT.ToString();
            /// <summary>
            /// viable spectrum traces
            /// </summary>
            private List<string> m_Traces = new List<string>();


            /// <summary>
            /// Detectors to use for displayed spectrumtraces
            /// </summary>
            private bool m_UseDetectors;
            /// <summary>
            /// detectors for spectrum traces
            /// </summary>
            private List<string> m_Detectors = new List<string>();

            /// <summary>
            /// The default of 501 is also restored in the copy constructor before the source value
            /// is taken.
            /// </summary>
            private int m_NumberOfCompressedValues = 501;                           ///< number of compressed values used for integer command display mode
            private RBWListGetCommand.RBW m_Rbw;
            /// <summary>
            /// The four option lists are marked XmlIgnore on their properties. Only the selected
            /// Rbw, Vbw, Rl and averaging values are serialized, so the lists are empty after
            /// loading from XML.
            /// </summary>
            private List<RBWListGetCommand.RBW> m_RbwList = new List<RBWListGetCommand.RBW>();                                  ///< list of rbw values
            private VBWListGetCommand.VBW m_Vbw;
            private List<VBWListGetCommand.VBW> m_VbwList = new List<VBWListGetCommand.VBW>() ;                                  ///< list of vbw values
            private ReferenceLevelListGetCommand.RL m_Rl;
            private List<ReferenceLevelListGetCommand.RL> m_RlList = new List<ReferenceLevelListGetCommand.RL>();                               ///< list of reference levels
            /// <summary>
            /// True by default. CSVAdapterConfigData writes the averaging rows only while this is
            /// set and blank lines otherwise.
            /// </summary>
            private bool m_AvgAvailable = true;
            private SpectrumAvgMethod m_AvgMethod;
            private double m_AvgTimeValue;
            private double m_AvgNumberValue;
            private List<SpectrumAvgListGetCommand.SpectrumAvgItem> m_AvgList = new List<SpectrumAvgListGetCommand.SpectrumAvgItem>() ;                              ///< list of available averaging methods
        #endregion Member Data

        #region Constructor/Destructor

        /// <summary>
        /// Empty constructor used for data copying
        /// </summary>
        public SpectrumMultiViewConfigData()
        {
        }

        /// <summary>
        /// Constructor of object used for data copying
        /// </summary>
        /// <param name="ObjectToCopy">object to be copied</param>
        public SpectrumMultiViewConfigData(SpectrumMultiViewConfigData ObjectToCopy)
        {
            // Gives each field a fresh default and a list of its own before the source values are
            // taken, so no list is shared with ObjectToCopy.
            m_Unit = string.Empty;
            m_Trace = SpectrumTraceType.ACT.ToString();
            m_Traces = new List<string>();
            m_Detectors = new List<string>();
            m_NumberOfCompressedValues = 501;
            m_RbwList = new List<RBWListGetCommand.RBW>();
            m_VbwList = new List<VBWListGetCommand.VBW>();
            m_RlList = new List<ReferenceLevelListGetCommand.RL>();
            m_AvgAvailable = true;
            m_AvgList = new List<SpectrumAvgListGetCommand.SpectrumAvgItem>();

            // ObjectToCopy must not be null; the first member access throws a
            // NullReferenceException.
            m_Unit = ObjectToCopy.Unit;
            m_Fcent = ObjectToCopy.Fcent;
            m_Fspan = ObjectToCopy.Fspan;
            m_Trace = ObjectToCopy.Trace;
            // Each list on the source must be non-null, since foreach over a null list throws.
            // Entries are added as they are, not cloned. Only the lists themselves are separate.
            foreach (var item in ObjectToCopy.Traces)
            {
                m_Traces.Add(item);
            }

            m_UseDetectors = ObjectToCopy.UseDetectors;
            foreach (var item in ObjectToCopy.Detectors)
            {
                m_Detectors.Add(item);
            }
            m_NumberOfCompressedValues = ObjectToCopy.NumberOfCompressedValues;

            // The selected values are assigned directly, not rebuilt.
            m_Rbw = ObjectToCopy.Rbw;
            m_RbwList.Clear();
            foreach (var item in ObjectToCopy.RbwList)
            {
                m_RbwList.Add(item);
            }

            m_Vbw = ObjectToCopy.Vbw;
            m_VbwList.Clear();
            foreach (var item in ObjectToCopy.VbwList)
            {
                m_VbwList.Add(item);
            }

            m_Rl = ObjectToCopy.Rl;
            m_RlList.Clear();
            foreach (var item in ObjectToCopy.RlList)
            {
                m_RlList.Add(item);
            }

            // AvgAvailable is copied with the other averaging values, so the copy exports the same
            // rows as the source.
            m_AvgAvailable = ObjectToCopy.AvgAvailable;
            m_AvgMethod = ObjectToCopy.AvgMethod;
            m_AvgTimeValue = ObjectToCopy.AvgTimeValue;
            m_AvgNumberValue = ObjectToCopy.AvgNumberValue;
            m_AvgList.Clear();
            foreach (var item in ObjectToCopy.AvgList)
            {
                m_AvgList.Add(item);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Spectrum unit of measurement
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>
        /// frequency of center frequency
        /// </summary>
        public double Fcent
        {
            get { return m_Fcent; }
            set { m_Fcent = value; }
        }

        /// <summary>
        /// frequncy of span range
        /// </summary>
        public double Fspan
        {
            get { return m_Fspan; }
            set { m_Fspan = value; }
        }


        /// <summary>
        /// Spectrum trace to be displayed
        /// </summary>
        public string Trace
        {
            get { return m_Trace; }
            set { m_Trace = value; }
        }

        /// <summary>
        /// viable spectrum traces
        /// </summary>
        public List<string> Traces
        {
            get { return m_Traces; }
            // The setter stores the given list itself, so the caller and this object share it. A
            // null here makes the copy constructor throw.
            set { m_Traces = value; }
        }

        /// <summary>
        /// Flag to select whether to use or neither use detector traces
        /// </summary>
        public bool UseDetectors
        {
            get { return m_UseDetectors; }
            set { m_UseDetectors = value; }
        }
        /// <summary>
        /// detectors for spectrum traces
        /// </summary>
        public List<string> Detectors
        {
            get { return m_Detectors; }
            // Same sharing rule as Traces: the caller's list is stored, not copied.
            set { m_Detectors = value; }
        }

        /// <summary>
        /// number of compressed values used for integer commmand
        /// </summary>
        public int NumberOfCompressedValues
        {
            get { return m_NumberOfCompressedValues; }
            set { m_NumberOfCompressedValues = value; }
        }

        /// <summary>
        /// rbw value
        /// </summary>
        public RBWListGetCommand.RBW Rbw
        {
            get { return m_Rbw; }
            set { m_Rbw = value; }
        }

        /// <summary>
        /// list of rbw values
        /// </summary>
        [XmlIgnore]
        public List<RBWListGetCommand.RBW> RbwList
        {
            get { return m_RbwList; }
            set { m_RbwList = value; }
        }
        /// <summary>
        /// vbw value
        /// </summary>
        public VBWListGetCommand.VBW Vbw
        {
            get { return m_Vbw; }
            set { m_Vbw = value; }
        }
        /// <summary>
        /// list of vbw values
        /// </summary>
        [XmlIgnore]
        public List<VBWListGetCommand.VBW> VbwList
        {
            get { return m_VbwList; }
            set { m_VbwList = value; }
        }

        /// <summary>
        /// reference level
        /// </summary>
        public ReferenceLevelListGetCommand.RL Rl
        {
            get { return m_Rl; }
            set { m_Rl = value; }
        }
        /// <summary>
        /// list of reference levels
        /// </summary>
        [XmlIgnore]
        public List<ReferenceLevelListGetCommand.RL> RlList
        {
            get { return m_RlList; }
            set { m_RlList = value; }
        }

        /// <summary>
        /// indicates whether averaging is available
        /// </summary>
        public bool AvgAvailable
        {
            get { return m_AvgAvailable; }
            set { m_AvgAvailable = value; }
        }
        /// <summary>
        /// averaging method
        /// </summary>
        public SpectrumAvgMethod AvgMethod
        {
            get { return m_AvgMethod; }
            set { m_AvgMethod = value; }
        }

        /// <summary>
        /// time value to end repetitive sweep
        /// </summary>
        public double AvgTimeValue
        {
            // Exported under the label "TimeAvgValue[s]", so the CSV presents it in seconds.
            get { return m_AvgTimeValue; }
            set { m_AvgTimeValue = value; }
        }
        /// <summary>
        /// number of sweeps to be averaged
        /// </summary>
        public double AvgNumberValue
        {
            get { return m_AvgNumberValue; }
            set { m_AvgNumberValue = value; }
        }
        /// <summary>
        /// list of available averaging methods
        /// </summary>
        [XmlIgnore]
        public List<SpectrumAvgListGetCommand.SpectrumAvgItem> AvgList
        {
            get { return m_AvgList; }
            set { m_AvgList = value; }
        }

        #endregion
    }
}
