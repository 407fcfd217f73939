using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    ///		Command to perform a spectrum measurement. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class SpectrumDetectorGetCommand : SpectrumBaseGetCommand
    {
        #region private variables
        private uint m_SweepCounter;
        private uint m_SweepTime;
        private uint m_AVGProgress;
        private uint m_NoOfSpatialAVG;
        private double m_FminOriginal;
        private double m_df;
        #endregion

        #region public variables
        /// <summary>
        /// counter of performed sweeps
        /// </summary>
        public override uint SweepCounter
        {
            get { return m_SweepCounter; }
        }

        /// <summary>
        /// required time for the performed sweep in milliseconds
        /// </summary>
        public override uint SweepTime
        {
            get { return m_SweepTime; }
        }

        /// <summary>
        /// progress of averaging
        /// </summary>
        public override uint AVGProgress
        {
            get { return m_AVGProgress; }
        }

        /// <summary>
        /// Number of spatial average values
        /// </summary>
        public override uint NoOfSpatialAVG
        {
            get { return m_NoOfSpatialAVG; }
        }

        /// <summary>
        /// starting frequency of spectrum
        /// </summary>
        public override double FminOriginal
        {
            get { return m_FminOriginal; }
        }

        /// <summary>
        /// frequency step width (sample width) of the spectrum
        /// </summary>
        public override double DeltaF
        {
            get { return m_df; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// default constructor sets the ReadTimeOut to 120s
        /// </summary>
        public SpectrumDetectorGetCommand()
            : base()
        {
            // The timeout is in milliseconds: 120 * 1000 = 120000, which is 120 s.
            this.ReadTimeOut = 120 * 1000;
        }
        #endregion

        #region overrides

        /// <summary>
        /// Get command string
        /// </summary>
        public override string Tx
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SPECTRUM_DETECTOR? ");
                // With no traces requested, only "SPECTRUM_DETECTOR? " with a trailing space is
                // sent, and no detector part follows. For example, traces A,B with detectors
                // D1,D2,D3 and 10 compressed values gives "SPECTRUM_DETECTOR?
                // 2,A,B,3,D1,D2,D3,10".
                if (m_TracesToRequest != null && m_TracesToRequest.Count > 0)
                {
                    sb.Append(m_TracesToRequest.Count);
                    sb.Append(",");
                    sb.Append(m_TracesToRequest[0]);
                    for (int i = 1; i < m_TracesToRequest.Count; i++)
                    {
                        sb.Append(",");
                        sb.Append(m_TracesToRequest[i]);
                    }
                    //The command allows to send only 16 Parameters,
                    //so adopt the number of requesteddDetectors to the trace (=result) types.
                    int maxDetectorEntries = 16 / m_TracesToRequest.Count;
                    // The detector count is limited by integer division and then clamped to the
                    // number of detectors available. For example, 3 traces allow 16/3 = 5
                    // detectors. More than 16 traces gives 0, which drops the detector part.
                    if (base.DetectorsToRequest.Count < maxDetectorEntries) maxDetectorEntries = base.DetectorsToRequest.Count;

                    // NumberOfCompressedValues is sent only together with the detector list.
                    if (base.DetectorsToRequest != null && maxDetectorEntries > 0)
                    {
                        sb.Append(",");
                        sb.Append(maxDetectorEntries);
                        sb.Append(",");
                        sb.Append(base.DetectorsToRequest[0]);
                        for (int i = 1; i < maxDetectorEntries; i++)
                        {
                            sb.Append(",");
                            sb.Append(base.DetectorsToRequest[i]);
                        }
                        //Send also the NoOfCompressedValues
                        sb.Append(",");
                        sb.Append(this.NumberOfCompressedValues);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Parse response into the properties of the Command Object
        /// </summary>
        private void ParseSpectrum(List<string> Parameters)
        {
            // The reply is laid out as follows: 0 sweep counter, 1 sweep time, 2 averaging
            // progress, 3 spatial averages, 4 start frequency, 5 step width, 6 trace count. Trace
            // blocks start at index 7.
            m_SweepCounter = UInt32.Parse(Parameters[0]);
            m_SweepTime = UInt32.Parse(Parameters[1]);
            m_AVGProgress = UInt32.Parse(Parameters[2]);
            m_NoOfSpatialAVG = UInt32.Parse(Parameters[3]);

            m_FminOriginal = Double.Parse(Parameters[4], NFI);
            m_df = Double.Parse(Parameters[5], NFI);

            int actualIndex = 7;
            // The last entry is never taken as the start of a trace. Each TraceItem must advance
            // actualIndex through the ref parameter, or this loop never ends.
            while (actualIndex < Parameters.Count - 1)
            {
                //The base class contains the Parsing algorithm
                m_Traces.Add(new TraceItem(Parameters, ref actualIndex, ref m_Overdriven));
            }
        }

        /// <summary>
        /// Parse response into the properties of the Command Object
        /// </summary>
        protected override void Parse()
        {
            int NoOfTraces = 0;
            int NoOfDetectorValues = 0;
            try
            {
                // A trace count below 1 returns with no traces and no error. The finally block
                // still clears the output.
                NoOfTraces = Int32.Parse(m_PreparserOutput[6]);
                if (NoOfTraces < 1)
                {
                    NoOfDetectorValues = 0;
                    return;
                }
                // Index 9 is the third entry of the first trace block and is taken as its value
                // count. All traces are assumed to share that count. The size check is Count - 8
                // == traces * (3 + values), where the 8 covers the 7 header entries plus one
                // trailing entry. For example, 2 traces of 100 values need 8 + 2 * 103 = 214
                // entries.
                NoOfDetectorValues = Int32.Parse(m_PreparserOutput[9]);
                //Confirm the correct number of parameters
                if (m_PreparserOutput.Count - 8 != NoOfTraces * (3 + NoOfDetectorValues))
                {
                    this.m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                    return;
                }
                ParseSpectrum(m_PreparserOutput);
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                this.m_PreparserOutput = null;
            }
        }

        #endregion

    }

    /// <summary>
    ///		Command to perform the spectrum measurement with the CRT protocol option. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class SpectrumDetectorBinaryGetCommand : SpectrumBaseGetCommand
    {
        /// <summary>
        /// A bit mask for unFlags. Only bit 0 (overdriven) is tested.
        /// </summary>
        public enum SpectrumFlags : ushort
        {
            BIN_FLAG_NONE = 0x0,
            BIN_FLAG_OVERDRIVEN = 0x01
        };

        #region private structure
        /// <summary>
        /// Binary output structure, only the visible parts of the members (= trace names) are returned by the instrument
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InBuffer
        {
            /// <summary>
            /// Pack = 1 removes padding, so the field order and sizes must match the instrument's
            /// bytes exactly. After the header come 36 bytes of scalars, 32 bytes of trace IDs (16
            /// x UInt16) and 36 reserved bytes.
            /// </summary>
            public BinBaseHeader BaseHeader;
            public double rdFmin;
            public double rdFStep;
            public UInt16 unUnit;
            public UInt16 unFlags;
            public UInt32 ulSweepCounter;
            public UInt32 nSweepTime;
            public UInt32 unAVGProgress;
            public UInt32 NoOfSpatialAVG;
            // Here the trace names follow with a maximum of 16 members totalling 32 Bytes  
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public UInt16[] TraceIDs;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            private Byte[] abReserved;
        }
        #endregion

        #region private variables
        private InBuffer m_BinaryStruct;
        #endregion

        #region public variables
        /// <summary>
        /// counter of performed sweeps
        /// </summary>
        public override uint SweepCounter
        {
            get { return m_BinaryStruct.ulSweepCounter; }
        }

        /// <summary>
        /// required time for the performed sweep in milliseconds
        /// </summary>
        public override uint SweepTime
        {
            get { return m_BinaryStruct.nSweepTime; }
        }

        /// <summary>
        /// progress of averaging
        /// </summary>
        public override uint AVGProgress
        {
            get { return m_BinaryStruct.unAVGProgress; }
        }

        /// <summary>
        /// Number of spatial average values
        /// </summary>
        public override uint NoOfSpatialAVG
        {
            get { return m_BinaryStruct.NoOfSpatialAVG; }
        }

        /// <summary>
        /// starting frequency of spectrum
        /// </summary>
        public override double FminOriginal
        {
            get { return m_BinaryStruct.rdFmin; }
        }

        /// <summary>
        /// frequency step width (sample width) of the spectrum
        /// </summary>
        public override double DeltaF
        {
            get { return m_BinaryStruct.rdFStep; }
        }

        protected override object BinaryStruct
        {
            get
            {
                return m_BinaryStruct;
            }
            set
            {
                // The setter accepts only an InBuffer. Any other type throws InvalidCastException.
                m_BinaryStruct = (SpectrumDetectorBinaryGetCommand.InBuffer)value;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// default constructor sets the ReadTimeOut to 45s
        /// </summary>
        public SpectrumDetectorBinaryGetCommand()
            : base()
        {
            // The timeout is in milliseconds: 45 * 1000 = 45000.
            this.ReadTimeOut = 45 * 1000;
        }
        #endregion

        #region overrides

        /// <summary>
        /// Get command string
        /// </summary>
        public override string Tx
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SPECTRUM_DETECTOR_BINARY? ");
                if (m_TracesToRequest != null && m_TracesToRequest.Count > 0)
                {
                    sb.Append(m_TracesToRequest.Count);
                    sb.Append(",");
                    sb.Append(m_TracesToRequest[0]);
                    for (int i = 1; i < m_TracesToRequest.Count; i++)
                    {
                        sb.Append(",");
                        sb.Append(m_TracesToRequest[i]);
                    }
                    //The command allows to send only 16 Parameters,
                    //so adopt the number of requesteddDetectors to the trace (=result) types.
                    int maxDetectorEntries = 16 / m_TracesToRequest.Count;
                    if (base.DetectorsToRequest.Count < maxDetectorEntries) maxDetectorEntries = base.DetectorsToRequest.Count;

                    if (base.DetectorsToRequest != null && maxDetectorEntries > 0)
                    {
                        sb.Append(",");
                        sb.Append(maxDetectorEntries);
                        sb.Append(",");
                        sb.Append(base.DetectorsToRequest[0]);
                        for (int i = 1; i < maxDetectorEntries; i++)
                        {
                            sb.Append(",");
                            sb.Append(base.DetectorsToRequest[i]);
                        }
                        //Send also the NoOfCompressedValues
                        sb.Append(",");
                        sb.Append(this.NumberOfCompressedValues);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The response of this command is binary
        /// </summary>
        public override bool ResponseIsBinary
        {
            get
            {
                // Marks the reply as binary. Parse therefore reads m_BinaryStruct and
                // BinaryOutput, not m_PreparserOutput.
                return true;
            }
        }

        /// <summary>
        /// Parse response into the properties of the Command Object
        /// </summary>
        protected override void Parse()
        {
            // 4 is the byte size of one float sample, the width BitConverter.ToSingle reads.
            int LastIndex = 4;
            int NoOfAverage = 0; // Anzahl der Mittelungen
            // Sample data starts at BinaryOutputOffset, after the header bytes.
            int Offset = this.BinaryOutputOffset; // Index für die Auswertung

            try
            {
                // Each data block holds one 4-byte float per trace, so a block length of 12 means
                // 3 traces.
                int NoOfResultTypes = Convert.ToInt32(this.m_BinaryStruct.BaseHeader.ulLengthOfDatablock / 4);
                // An empty block length returns with no traces and no error.
                if (NoOfResultTypes < 1)
                {
                    NoOfAverage = 0;
                    return;
                }
                //Check the data version
                else if (this.m_BinaryStruct.BaseHeader.unDataVersion < 2)
                {
                    this.m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryDataVersion);
                    return;
                }
                //Check the data length
                else if (
                    this.m_BinaryStruct.BaseHeader.ulNumberOfDatablock
                    * this.m_BinaryStruct.BaseHeader.ulLengthOfDatablock
                    != Convert.ToUInt32(
                        this.BinaryOutput.Length
                        - this.BinaryOutputOffset))
                {
                    this.m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
                    return;
                }
                //Check the number of trace names
                else if (NoOfResultTypes > this.m_BinaryStruct.TraceIDs.Length)
                {
                    this.m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
                    return;
                }
                //Check the ID
                else if (this.m_BinaryStruct.BaseHeader.unDataId != 1024)
                {
                    this.m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
                    return;
                }
                // Evaluation of the overdriven flag of the binary structure
                bool Overdriven = ((this.m_BinaryStruct.unFlags & Convert.ToUInt16(
                    SpectrumFlags.BIN_FLAG_OVERDRIVEN)) > 0 ? true : false);
                this.m_Overdriven = Overdriven;
                // Samples per trace are payload / (traces * 4); for example, 6000 / (3 * 4) = 500.
                // After the length check above, this equals the block count.
                NoOfAverage = ((this.BinaryOutput.Length
                    - this.BinaryOutputOffset)
                    /
                    (NoOfResultTypes * LastIndex));

                for (int i = 0; i < NoOfResultTypes; i++)
                {
                    base.m_Traces.Add(new TraceItem(
                        GetTraceNameByID(m_BinaryStruct.TraceIDs[i]),
                        Overdriven,
                        NoOfAverage));
                }
                // The samples are interleaved: block j holds one float per trace in TraceIDs
                // order, so the outer loop must run over samples. The floats are read in machine
                // byte order and widened to double.
                for (int j = 0; j < NoOfAverage; j++)
                {
                    for (int TraceIndex = 0; TraceIndex < NoOfResultTypes; TraceIndex++)
                    {
                        m_Traces[TraceIndex].m_Values[j] =
                            Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Offset));
                        Offset += LastIndex;
                    }
                }

            }
            catch (Exception)
            {
                // Exceptions here report ErrorCommandParserError, not ErrorBinaryParser.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                this.m_PreparserOutput = null;
            }
        }
        #endregion
    }
}
