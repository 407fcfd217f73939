/*
 * Sends spectrum requests and parses the replies into named traces of values; each command builds
 * its request in Tx, reads the reply in Parse and passes itself to an optional ResponseHandler in
 * OnResponse. SpectrumBaseGetCommand holds what the spectrum readers share: request settings,
 * sweep metadata exposed through virtual properties, a frequency offset added to Fmin, and the
 * m_Traces list that a subclass parser fills. The text readers check the length of a comma-split
 * parameter list against the trace and value counts and then walk it record by record. The binary
 * readers check a marshalled InBuffer header against the payload length and then read 4-byte
 * floats from BinaryOutput. In the implemented parsers, any exception becomes a parser
 * CommandError and m_PreparserOutput is cleared on the way out.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
	/// <summary>
	/// Sends SPECTRUM_FULLSPAN with no parameters; the reply carries nothing to read, so Parse only
	/// drops the preparser output.
	/// </summary>
	public class SpectrumFullSpanSetCommand : AbstractCommand
	{
		/// <summary>
		/// Optional callback; OnResponse invokes it with this command only when it has been set,
		/// and the other commands here follow the same pattern.
		/// </summary>
		public AbstractCommand.ResponseHandlerDelegate<SpectrumFullSpanSetCommand> ResponseHandler = null;

		#region Overrides
		public override string Tx
		{
			get { return "SPECTRUM_FULLSPAN"; }
		}

		protected override void Parse()
		{
			m_PreparserOutput = null;
		}

		protected internal override void OnResponse()
		{
			if (ResponseHandler != null)
			{
				ResponseHandler(this);
			}
		}
		#endregion
	}

	/// <summary>
	/// Shared base of the spectrum readers: subclasses fill m_Traces and override the sweep
	/// metadata properties, whose base versions return 0. Its own Tx and Parse throw
	/// NotImplementedException, so sending the base type itself fails.
	/// </summary>
	public class SpectrumBaseGetCommand : AbstractCommand
	{
		public AbstractCommand.ResponseHandlerDelegate<SpectrumBaseGetCommand> ResponseHandler = null;

		/// <summary>
		/// IDs read from the binary header's unDataId or TraceIDs; the values fall in three ranges,
		/// 0x01xx, 0x03xx and 0x04xx, and the value ending in 00 heads each range.
		/// </summary>
		public enum SpectrumDataID : ushort
		{
			BIN_ID_SPECTRUM = 0x0100,
				BIN_ID_SPECTRUM_ALL = 0x0101,
				BIN_ID_SPECTRUM_ACT = 0x0102,
				BIN_ID_SPECTRUM_AVG = 0x0103,
				BIN_ID_SPECTRUM_MIN = 0x0104,
				BIN_ID_SPECTRUM_MIN_AVG = 0x0105,
				BIN_ID_SPECTRUM_MAX = 0x0106,
				BIN_ID_SPECTRUM_MAX_AVG = 0x0107,
				BIN_ID_SPECTRUM_REF = 0x0108,
				BIN_ID_SPECTRUM_STD = 0x0109,
				BIN_ID_SPECTRUM_TRACE = 0x0300,
				BIN_ID_SPECTRUM_TRACE_ACT = 0x0302,
				BIN_ID_SPECTRUM_TRACE_AVG = 0x0303,
				BIN_ID_SPECTRUM_TRACE_MIN = 0x0304,
				BIN_ID_SPECTRUM_TRACE_MIN_AVG = 0x0305,
				BIN_ID_SPECTRUM_TRACE_MAX = 0x0306,
				BIN_ID_SPECTRUM_TRACE_MAX_AVG = 0x0307,
				BIN_ID_SPECTRUM_DETECTOR = 0x0400,
				BIN_ID_SPECTRUM_DETECTOR_ACT_RMS = 0x0402,
				BIN_ID_SPECTRUM_DETECTOR_AVG_RMS = 0x0403,
				BIN_ID_SPECTRUM_DETECTOR_MIN_RMS = 0x0404,
				BIN_ID_SPECTRUM_DETECTOR_MIN_AVG_RMS = 0x0405,
				BIN_ID_SPECTRUM_DETECTOR_MAX_RMS = 0x0406,
				BIN_ID_SPECTRUM_DETECTOR_MAX_AVG_RMS = 0x0407,
				BIN_ID_SPECTRUM_DETECTOR_ACT_MINUS_PEAK = 0x0408,
				BIN_ID_SPECTRUM_DETECTOR_AVG_MINUS_PEAK = 0x0409,
				BIN_ID_SPECTRUM_DETECTOR_MIN_MINUS_PEAK = 0x040A,
				BIN_ID_SPECTRUM_DETECTOR_MIN_AVG_MINUS_PEAK = 0x040B,
				BIN_ID_SPECTRUM_DETECTOR_MAX_MINUS_PEAK = 0x040C,
				BIN_ID_SPECTRUM_DETECTOR_MAX_AVG_MINUS_PEAK = 0x040D,
				BIN_ID_SPECTRUM_DETECTOR_ACT_PLUS_PEAK = 0x040E,
				BIN_ID_SPECTRUM_DETECTOR_AVG_PLUS_PEAK = 0x040F,
				BIN_ID_SPECTRUM_DETECTOR_MIN_PLUS_PEAK = 0x0410,
				BIN_ID_SPECTRUM_DETECTOR_MIN_AVG_PLUS_PEAK = 0x0411,
				BIN_ID_SPECTRUM_DETECTOR_MAX_PLUS_PEAK = 0x0412,
				BIN_ID_SPECTRUM_DETECTOR_MAX_AVG_PLUS_PEAK = 0x0413
		}

		/// <summary>
		/// Maps a trace or detector ID to the name stored in TraceItem.Name; plain and trace IDs
		/// with the same suffix share a name, so 0x0102 and 0x0302 both give ACT. The range heads,
		/// BIN_ID_SPECTRUM_REF, BIN_ID_SPECTRUM_STD and any unknown ID reach the default and give
		/// an empty string.
		/// </summary>
		protected static string GetTraceNameByID(ushort DetectorID)
		{
			switch (DetectorID)
			{
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_ALL:
					return ("ALL");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_ACT:
					return ("ACT");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_AVG:
					return ("AVG");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_MIN:
					return ("MIN");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_MIN_AVG:
					return ("MIN_AVG");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_MAX:
					return ("MAX");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_MAX_AVG:
					return ("MAX_AVG");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_TRACE_ACT:
					return ("ACT");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_TRACE_AVG:
					return ("AVG");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_TRACE_MIN:
					return ("MIN");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_TRACE_MIN_AVG:
					return ("MIN_AVG");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_TRACE_MAX:
					return ("MAX");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_TRACE_MAX_AVG:
					return ("MAX_AVG");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_ACT_RMS:
					return ("ACT_RMS");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_AVG_RMS:
					return ("AVG_RMS");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MIN_RMS:
					return ("MIN_RMS");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MIN_AVG_RMS:
					return ("MIN_AVG_RMS");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MAX_RMS:
					return ("MAX_RMS");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MAX_AVG_RMS:
					return ("MAX_AVG_RMS");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_ACT_MINUS_PEAK:
					return ("ACT_MINUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_AVG_MINUS_PEAK:
					return ("AVG_MINUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MIN_MINUS_PEAK:
					return ("MIN_MINUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MIN_AVG_MINUS_PEAK:
					return ("MIN_AVG_MINUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MAX_MINUS_PEAK:
					return ("MAX_MINUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MAX_AVG_MINUS_PEAK:
					return ("MAX_AVG_MINUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_ACT_PLUS_PEAK:
					return ("ACT_PLUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_AVG_PLUS_PEAK:
					return ("AVG_PLUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MIN_PLUS_PEAK:
					return ("MIN_PLUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MIN_AVG_PLUS_PEAK:
					return ("MIN_AVG_PLUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MAX_PLUS_PEAK:
					return ("MAX_PLUS_PEAK");
				case (ushort)SpectrumDataID.BIN_ID_SPECTRUM_DETECTOR_MAX_AVG_PLUS_PEAK:
					return ("MAX_AVG_PLUS_PEAK");
				default:
					return (String.Empty);
			}
		}

		/// <summary>
		/// One named curve of values with its own overdriven flag; the binary parsers create it
		/// with the sized constructor and write m_Values directly, while the text parsers use the
		/// constructor that reads a record from a parameter list.
		/// </summary>
		public class TraceItem : IMinMaxValues
		{
			private bool m_Overdriven = false;

			public string Name
			{
				get
				{
					return (m_Name);
				}
			}

			public bool Overdriven
			{
				get
				{
					return m_Overdriven;
				}
			}

			/// <summary>
			/// Set together with the array, so it matches m_Values.Length.
			/// </summary>
			protected long m_NoOfValues = 0;
			public long NoOfValues
			{
				get
				{
					return (m_NoOfValues);
				}
			}

			/// <summary>
			/// Internal so the binary parsers in this assembly can fill the values in place after
			/// the sized constructor; an index outside 0 to NoOfValues-1 throws from the array.
			/// </summary>
			internal double[] m_Values = null;
			public Double this[int Index]
			{
				get
				{
					return m_Values[Index];
				}
			}

			private string m_Name = "ACT";
			/// <summary>
			/// Values start at 0.0 until a parser writes them.
			/// </summary>
			public TraceItem(string TraceName, bool Overdriven, long NoOfValues)
			{
				m_Name = TraceName;
				this.m_Overdriven = Overdriven;
				m_NoOfValues = NoOfValues;
				m_Values = new double[NoOfValues];
			}

			/// <summary>
			/// Reads one record of the form name, overdriven flag, count, then count values,
			/// starting at ActualIndex and leaving ActualIndex on the first entry after the record,
			/// so repeated calls walk consecutive traces. Example: at index 7 with "ACT",NO,11
			/// followed by 11 values, it consumes 14 entries and leaves ActualIndex at 21.
			/// </summary>
			public TraceItem(List<string> Parameters, ref int ActualIndex, ref bool Overdriven)
			{
				m_Name = Parameters[ActualIndex++].Trim().Trim('\"');
				// Any field containing YES marks the trace as overdriven; the shared ref flag is
				// only set to true here, never cleared, so after several records it is true if any
				// one of them was overdriven.
				m_Overdriven = Parameters[ActualIndex++].Contains("YES");
				if (m_Overdriven)
				{
					Overdriven = true;
				}
				// A malformed count or value throws FormatException, which the text Parse methods
				// catch and report as a parser error.
				m_NoOfValues = long.Parse(Parameters[ActualIndex++]);
				m_Values = new double[NoOfValues];
				for (int i = 0; i < m_NoOfValues; i++)
				{
					m_Values[i] = double.Parse(Parameters[ActualIndex++], NFI);
				}
			}

			public override string ToString()
			{
				return Name;
			}

			/// <summary>
			/// Widens the caller's running range instead of computing a fresh one, so YMinValue
			/// must start high and YMaxValue low, or hold an earlier trace's result. Values at or
			/// below -999.0 are left out of the minimum but still count toward the maximum.
			/// Example: values -1000, -40 and 5 with both seeds at 0 give a minimum of -40 and a
			/// maximum of 5.
			/// </summary>
			public void GetRefMinMaxYValue(ref double YMinValue, ref double YMaxValue)
			{
				for (int i = 0; i < m_Values.Length; i++)
				{
					if (m_Values[i] > -999.0)
					{
						if (m_Values[i] < YMinValue)
						{
							YMinValue = m_Values[i];
						}
					}
					if (m_Values[i] > YMaxValue)
					{
						YMaxValue = m_Values[i];
					}
				}

			}
		}

		/// <summary>
		/// Bounds for the NumberOfCompressedValues setter; the 16-trace limit matches the 16
		/// TraceIDs slots in the trace binary header.
		/// </summary>
		public const int MinNumberOfCompressedValues = 21;
		public const int MaxNumberOfCompressedValues = 27517;
		public const int MaxNumberOfCompressedTraces = 16;

		/// <summary>
		/// Default of 501, inside the clamp range; writes go through NumberOfCompressedValues.
		/// </summary>
		protected int m_NumberOfCompressedValues = 501;

		/// <summary>
		/// Filled by the subclass parsers in the order the reply lists the traces; both indexers
		/// read from it.
		/// </summary>
		protected List<TraceItem> m_Traces = new List<TraceItem>();
		protected List<String> m_TracesToRequest = new List<String>();
		/// <summary>
		/// Single trace selector appended to the SPECTRUM? and SPECTRUM_BINARY? requests; it starts
		/// as the name of the ACT enum member.
		/// </summary>
		protected String m_TraceToRequest = SpectrumTraceType.ACT.ToString();
		protected List<String> m_DetectorsToRequest = new List<String>();

		/// <summary>
		/// Added to FminOriginal by Fmin; Parse does not change it.
		/// </summary>
		protected double m_Foffset = 0.0;
		/// <summary>
		/// Set by the parsers from the reply's overdriven flags.
		/// </summary>
		protected bool m_Overdriven = false;

		public int SynCount;

		public bool Overdriven { get { return m_Overdriven; } }

		public string TraceToRequest
		{
			get
			{
				return m_TraceToRequest;
			}
			set
			{
				m_TraceToRequest = value;
			}
		}

		/// <summary>
		/// The getter hands out the live list; the setter copies the given items into it instead of
		/// keeping the caller's list, and a null value just empties it.
		/// </summary>
		public List<string> TracesToRequest
		{
			get
			{
				return m_TracesToRequest;
			}
			set
			{
				m_TracesToRequest.Clear();
				if (value != null)
				{
					for (int i = 0; i < value.Count; i++)
					{
						m_TracesToRequest.Add(value[i]);
					}
				}
			}
		}
		/// <summary>
		/// Same copy-in behaviour as TracesToRequest, so later changes to the caller's list do not
		/// reach this command.
		/// </summary>
		public List<string> DetectorsToRequest
		{
			get
			{
				return m_DetectorsToRequest;
			}
			set
			{
				m_DetectorsToRequest.Clear();
				if (value != null)
				{
					for (int i = 0; i < value.Count; i++)
					{
						m_DetectorsToRequest.Add(value[i]);
					}
				}
			}
		}
		/// <summary>
		/// Clamps into MinNumberOfCompressedValues to MaxNumberOfCompressedValues instead of
		/// rejecting: 10 is stored as 21, 30000 as 27517, and 1001 as given.
		/// </summary>
		public int NumberOfCompressedValues
		{
			get
			{
				return m_NumberOfCompressedValues;
			}
			set
			{
				if (value < MinNumberOfCompressedValues)
				{
					m_NumberOfCompressedValues = MinNumberOfCompressedValues;
					return;
				}
				if (value > MaxNumberOfCompressedValues)
				{
					m_NumberOfCompressedValues = MaxNumberOfCompressedValues;
					return;
				}
				m_NumberOfCompressedValues = value;
				return;
			}
		}

		/// <summary>
		/// The text readers override these with header fields parsed from the reply, and the binary
		/// readers with fields of the marshalled header.
		/// </summary>
		public virtual UInt32 SweepCounter { get { return 0; } }
		public virtual UInt32 SweepTime { get { return 0; } }
		public virtual UInt32 AVGProgress { get { return 0; } }
		public virtual UInt32 NoOfSpatialAVG { get { return 0; } }
		public virtual double FminOriginal { get { return 0; } }
		public virtual double DeltaF { get { return 0; } }
		/// <summary>
		/// Example: FminOriginal 2.5E9 with FrequencyOffset -1E6 gives Fmin 2.499E9; DeltaF is not
		/// shifted.
		/// </summary>
		public double Fmin { get { return FminOriginal + FrequencyOffset; } }
		public double FrequencyOffset
		{
			get { return m_Foffset; }
			set { m_Foffset = value; }
		}

		public int TraceCount { get { return m_Traces.Count; } }

		public TraceItem this[int Index]
		{
			get
			{
				return m_Traces[Index];
			}
		}

		/// <summary>
		/// Exact, case-sensitive match on Name; List.Find returns the first match, or null when no
		/// trace has that name.
		/// </summary>
		public TraceItem this[string TraceName]
		{
			get
			{
				return m_Traces.Find(
					delegate(TraceItem TI)
					{
						return TI.Name.Equals(TraceName);
					}
				);
			}
		}

		#region AbstractCommand implementation

		public override string Tx
		{
			get { throw new NotImplementedException(); }
		}

		protected override void Parse()
		{
			throw new NotImplementedException();
		}

		protected internal override void OnResponse()
		{
			if (ResponseHandler != null)
			{
				ResponseHandler(this);
			}
		}
		#endregion

	}

	/// <summary>
	/// Requests one trace selection in text form and parses the comma-split reply: six header
	/// values, a trace count, then one record per trace.
	/// </summary>
	public class SpectrumGetCommand : SpectrumBaseGetCommand
	{
		private UInt32 m_SweepCounter;
		private UInt32 m_SweepTime;
		private UInt32 m_AVGProgress;
		private UInt32 m_NoOfSpatialAVG;
		private double m_FminOriginal;
		private double m_df;

		public override UInt32 SweepCounter { get { return m_SweepCounter; } }
		public override UInt32 SweepTime { get { return m_SweepTime; } }
		public override UInt32 AVGProgress { get { return m_AVGProgress; } }
		public override UInt32 NoOfSpatialAVG { get { return m_NoOfSpatialAVG; } }
		public override double FminOriginal { get { return m_FminOriginal; } }
		public override double DeltaF { get { return m_df; } }

		public SpectrumGetCommand()
			: base()
		{
			// Text replies get a longer read timeout (120000) than the binary readers (45000).
			ReadTimeOut = 120000;
		}

		#region AbstractCommand implementation
		public override string Tx
		{
			get { return "SPECTRUM? " + TraceToRequest; }
		}

		/// <summary>
		/// Indices 0 to 5 fill the sweep counter, sweep time, averaging progress, spatial average
		/// count, FminOriginal and DeltaF; index 6 is the trace count that Parse has already
		/// checked, so records start at index 7.
		/// </summary>
		private void ParseSpectrum(List<string> Parameters)
		{
			// SPECTRUM? 550,347814620,0,37,2500000000,667000
			// "ACT",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "AVG",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MIN",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MIN_AVG",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MAX",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MAX_AVG",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			m_SweepCounter = UInt32.Parse(Parameters[0]);
			m_SweepTime = UInt32.Parse(Parameters[1]);
			m_AVGProgress = UInt32.Parse(Parameters[2]);
			m_NoOfSpatialAVG = UInt32.Parse(Parameters[3]);
			m_FminOriginal = double.Parse(Parameters[4], NFI);
			m_df = double.Parse(Parameters[5], NFI);
			//Now the traces:
			int ActualIndex = 7;
			// Stops one entry short of the end because Parse's length check allows one trailing
			// entry after the last record; with two traces of 11 values the list has 36 entries,
			// and ActualIndex goes 7, 21, 35, which ends the loop.
			while (ActualIndex < (Parameters.Count - 1))
			{
				m_Traces.Add(new TraceItem(Parameters, ref ActualIndex, ref m_Overdriven));
			}
		}

		/// <summary>
		/// Validates the layout before parsing: index 6 gives the trace count T, index 9 (the count
		/// field of the first record) gives N values per trace, and the list must hold exactly 8 +
		/// T*(3+N) entries. A count below 1 leaves the traces empty without an error. Only the
		/// first record's N enters the check, so every trace is expected to have the same length.
		/// </summary>
		protected override void Parse()
		{
			int NumberOfTraces = 0;
			int NumberOfCompressedValues = 0;

			try
			{
				NumberOfTraces = int.Parse(m_PreparserOutput[6]);
				if (NumberOfTraces < 1)
				{
					NumberOfCompressedValues = 0;
				}
				else
				{
					NumberOfCompressedValues = int.Parse(m_PreparserOutput[9]);
					if ((m_PreparserOutput.Count - 8) != (NumberOfTraces * (3 + NumberOfCompressedValues)))
					{
						// A length mismatch sets the error and parses nothing.
						m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
					}
					else
					{
						ParseSpectrum(m_PreparserOutput);
					}
				}
			}
			catch (Exception)
			{
				// A short list or a non-numeric field ends up here as the same parser error;
				// traces added before the failure remain in m_Traces.
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
			}
			finally
			{
				// Runs after success, error or exception alike.
				m_PreparserOutput = null;
			}
		}
		#endregion
	}

	/// <summary>
	/// Requests one trace selection in binary form: the header arrives through the BinaryStruct
	/// setter as an InBuffer, and Parse reads the float payload that follows in BinaryOutput from
	/// BinaryOutputOffset on.
	/// </summary>
	public class SpectrumBinaryGetCommand : SpectrumBaseGetCommand
	{
		public enum SpectrumFlags
			: ushort
		{
			BIN_FLAG_NONE = 0x00,
			BIN_FLAG_OVERDRIVEN = 0x01
		}

		/// <summary>
		/// Sequential layout with Pack = 1 places the fields back to back with no padding, and the
		/// ByValArray size fixes the total length, so changing a field type or the reserved size
		/// shifts every field after it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct InBuffer
		{
			public BinBaseHeader BaseHeader;
			public Double rdFmin;
			public Double rdFStep;
			public UInt16 unUnit;
			public UInt16 unFlags;
			public UInt32 ulSweepCounter;
			public UInt32 nSweepTime;
			public UInt16 unAVGProgress;
			public UInt16 NoOfSpatialAVG;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
			private byte[] abReserved;
		}
		private InBuffer m_BinaryStruct;

		public override UInt32 SweepCounter
		{
			get
			{
				return m_BinaryStruct.ulSweepCounter;
			}
		}

		public override UInt32 SweepTime
		{
			get
			{
				return m_BinaryStruct.nSweepTime;
			}
		}

		public override UInt32 AVGProgress
		{
			get
			{
				return m_BinaryStruct.unAVGProgress;
			}
		}

		public override UInt32 NoOfSpatialAVG
		{
			get
			{
				return m_BinaryStruct.NoOfSpatialAVG;
			}
		}

		public override double FminOriginal
		{
			get
			{
				return m_BinaryStruct.rdFmin;
			}
		}

		public override double DeltaF
		{
			get
			{
				return m_BinaryStruct.rdFStep;
			}
		}

		public SpectrumBinaryGetCommand()
			: base()
		{
			ReadTimeOut = 45000;
		}

		protected override object BinaryStruct
		{
			get
			{
				return m_BinaryStruct;
			}
			set
			{
				// Unboxes the object, so any value other than an InBuffer throws
				// InvalidCastException.
				m_BinaryStruct = (InBuffer)value;
			}
		}

		public override string Tx
		{
			get
			{
				// Sends the single TraceToRequest selector after the keyword.
				return ("SPECTRUM_BINARY? " + TraceToRequest);
			}
		}

		public override bool ResponseIsBinary
		{
			get
			{
				return (true);
			}
		}

		/// <summary>
		/// Checks the header before reading. A datablock shorter than 4 bytes means no data and no
		/// error. A data version below 1, or a payload whose length is not ulNumberOfDatablock
		/// times ulLengthOfDatablock, sets an error. Only after these checks are traces built
		/// according to unDataId.
		/// </summary>
		protected override void Parse()
		{
			// the value type of all data items is IEEE 754 single precision format (4 bytes)
			const int size_of_value_type = 4;
			int number_of_compressed_values = 0;
			int start_index = BinaryOutputOffset;

			try
			{
				// Integer division, so a datablock length of 0 to 3 gives 0 here and skips
				// parsing.
				if (Convert.ToInt32(m_BinaryStruct.BaseHeader.ulLengthOfDatablock / 4) < 1)
				{
					number_of_compressed_values = 0;
				}
				else
				{
					if (m_BinaryStruct.BaseHeader.unDataVersion < 1) // data version
					{
						m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryDataVersion);
					}
					else
					{
						if (
							 ((UInt32)m_BinaryStruct.BaseHeader.ulNumberOfDatablock * (UInt32)m_BinaryStruct.BaseHeader.ulLengthOfDatablock) !=  // Size of Data
								 Convert.ToUInt32(BinaryOutput.Length - BinaryOutputOffset)
						)
						{
							m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser); // size of data do not match
						}
						else
						{
							// Bit 0x01 of unFlags marks the data as overdriven, and every trace
							// built from this reply gets the same flag.
							var flag_overdriven = ((m_BinaryStruct.unFlags & Convert.ToUInt16(SpectrumFlags.BIN_FLAG_OVERDRIVEN)) > 0);
							m_Overdriven = flag_overdriven;
							var data_id = (SpectrumDataID)m_BinaryStruct.BaseHeader.unDataId;
							// IDs outside both case groups, such as STD or any trace or detector
							// ID, match no case and leave m_Traces empty without setting an error.
							switch (data_id)
							{
								case SpectrumDataID.BIN_ID_SPECTRUM_ALL:
									{
										// Six values per frequency point, so each point takes 24
										// bytes; a 2400-byte payload gives 100 points per trace,
										// and any remainder under 24 bytes is ignored.
										number_of_compressed_values = (BinaryOutput.Length - BinaryOutputOffset) / (6 * size_of_value_type);
										var trace_act = new TraceItem("ACT", flag_overdriven, number_of_compressed_values);
										var trace_avg = new TraceItem("AVG", flag_overdriven, number_of_compressed_values);
										var trace_min = new TraceItem("MIN", flag_overdriven, number_of_compressed_values);
										var trace_min_avg = new TraceItem("MIN_AVG", flag_overdriven, number_of_compressed_values);
										var trace_max = new TraceItem("MAX", flag_overdriven, number_of_compressed_values);
										var trace_max_avg = new TraceItem("MAX_AVG", flag_overdriven, number_of_compressed_values);
										// Values are interleaved by point in the fixed order ACT,
										// AVG, MIN, MIN_AVG, MAX, MAX_AVG; each is read with
										// BitConverter.ToSingle in the host's byte order and
										// widened to double.
										for (var i = 0; i < number_of_compressed_values; i++)
										{
											trace_act.m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index)); start_index += size_of_value_type;
											trace_avg.m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index)); start_index += size_of_value_type;
											trace_min.m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index)); start_index += size_of_value_type;
											trace_min_avg.m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index)); start_index += size_of_value_type;
											trace_max.m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index)); start_index += size_of_value_type;
											trace_max_avg.m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index)); start_index += size_of_value_type;
										}
										m_Traces.Add(trace_act);
										m_Traces.Add(trace_avg);
										m_Traces.Add(trace_min);
										m_Traces.Add(trace_min_avg);
										m_Traces.Add(trace_max);
										m_Traces.Add(trace_max_avg);
									}
									break;
								case SpectrumDataID.BIN_ID_SPECTRUM_ACT:
								case SpectrumDataID.BIN_ID_SPECTRUM_AVG:
								case SpectrumDataID.BIN_ID_SPECTRUM_MIN:
								case SpectrumDataID.BIN_ID_SPECTRUM_MIN_AVG:
								case SpectrumDataID.BIN_ID_SPECTRUM_MAX:
								case SpectrumDataID.BIN_ID_SPECTRUM_MAX_AVG:
								case SpectrumDataID.BIN_ID_SPECTRUM_REF:
									{
										// One trace fills the whole payload, so 400 bytes give 100
										// values.
										number_of_compressed_values = (BinaryOutput.Length - BinaryOutputOffset) / size_of_value_type;
										// The name is the enum member's name with its prefix
										// removed, so BIN_ID_SPECTRUM_MIN_AVG becomes MIN_AVG and
										// BIN_ID_SPECTRUM_REF becomes REF.
										TraceItem trace_item = new TraceItem(data_id.ToString().Replace("BIN_ID_SPECTRUM_", ""), flag_overdriven, number_of_compressed_values);
										for (int i = 0; i < number_of_compressed_values; i++)
										{
											trace_item.m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index));
											start_index += size_of_value_type;
										}
										m_Traces.Add(trace_item);
									}
									break;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Reading past the buffer or any other exception is reported as a parser error.
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
			}
			finally
			{
				m_PreparserOutput = null;
			}
		}
	}

	/// <summary>
	/// Asks for the names of the available traces; the reply starts with a count followed by quoted
	/// names, which Count and the indexer expose after parsing.
	/// </summary>
	public class SpectrumTraceListGetCommand : AbstractCommand
	{
		public AbstractCommand.ResponseHandlerDelegate<SpectrumTraceListGetCommand> ResponseHandler = null;

		private List<string> m_TraceList = new List<string>();

		public int Count
		{
			get
			{
				return m_TraceList.Count;
			}
		}

		public string this[int Index]
		{
			get
			{
				return m_TraceList[Index];
			}
		}

		#region Overrides
		public override string Tx
		{
			get
			{
				string Result = String.Format("SPECTRUM_TRACE_LIST?");
				return (Result);
			}
		}

		/// <summary>
		/// Replaces the list with the count names that follow the leading count entry, trimming
		/// spaces and then surrounding quotes. Entries past count are not read, and a count larger
		/// than the list throws after the earlier names have been added.
		/// </summary>
		private void ParseTraces(List<string> Parameters, int count)
		{
			m_TraceList.Clear();
			for (int i = 0; i < count; i++)
			{
				m_TraceList.Add(Parameters[i + 1].Trim().Trim('\"'));
			}
		}

		protected override void Parse()
		{
			//SPECTRUM_TRACE_LIST? 
			//5,"ACT","AVG","MIN","MIN_AVG","MAX","MAX_AVG";

			try
			{
				// A non-numeric count throws FormatException and becomes a parser error.
				int NumberOfTraces = int.Parse(m_PreparserOutput[0]);
				ParseTraces(m_PreparserOutput, NumberOfTraces);
			}
			catch (Exception)
			{
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
			}
			finally
			{
				m_PreparserOutput = null;
			}
		}

		protected internal override void OnResponse()
		{
			if (ResponseHandler != null)
			{
				ResponseHandler(this);
			}
		}
		#endregion

	}

	/// <summary>
	/// Requests several named traces in one text command; the reply layout and its parsing match
	/// SpectrumGetCommand, and only the request differs.
	/// </summary>
	public class SpectrumTraceGetCommand : SpectrumBaseGetCommand
	{
		private UInt32 m_SweepCounter;
		private UInt32 m_SweepTime;
		private UInt32 m_AVGProgress;
		private UInt32 m_NoOfSpatialAVG;
		private double m_FminOriginal;
		private double m_df;

		public override UInt32 SweepCounter { get { return m_SweepCounter; } }
		public override UInt32 SweepTime { get { return m_SweepTime; } }
		public override UInt32 AVGProgress { get { return m_AVGProgress; } }
		public override UInt32 NoOfSpatialAVG { get { return m_NoOfSpatialAVG; } }
		public override double FminOriginal { get { return m_FminOriginal; } }
		public override double DeltaF { get { return m_df; } }

		public SpectrumTraceGetCommand()
			: base()
		{
			ReadTimeOut = 120000;
		}

		#region AbstractCommand implementation
		/// <summary>
		/// Sends the count followed by the names: TracesToRequest ACT and MAX gives SPECTRUM_TRACE?
		/// 2,ACT,MAX, and an empty list sends the keyword with only its trailing space.
		/// </summary>
		public override string Tx
		{
			get
			{
				System.Text.StringBuilder Res = new System.Text.StringBuilder();
				Res.Append("SPECTRUM_TRACE? ");
				if (TracesToRequest != null && TracesToRequest.Count > 0)
				{
					Res.Append(TracesToRequest.Count);
					Res.Append(",");
					Res.Append(TracesToRequest[0]);
					for (int i = 1; i < TracesToRequest.Count; i++)
					{
						Res.Append(",");
						Res.Append(TracesToRequest[i]);
					}
				}
				return (Res.ToString());
			}
		}

		/// <summary>
		/// Same layout as in SpectrumGetCommand: header values at indices 0 to 5, trace count at 6,
		/// records from index 7, and the last entry left unread.
		/// </summary>
		private void ParseSpectrum(List<string> Parameters)
		{
			// SPECTRUM? 550,347814620,0,37,2500000000,667000
			// "ACT",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "AVG",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MIN",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MIN_AVG",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MAX",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			// "MAX_AVG",NO,11,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000,0.000000;
			m_SweepCounter = UInt32.Parse(Parameters[0]);
			m_SweepTime = UInt32.Parse(Parameters[1]);
			m_AVGProgress = UInt32.Parse(Parameters[2]);
			m_NoOfSpatialAVG = UInt32.Parse(Parameters[3]);
			m_FminOriginal = double.Parse(Parameters[4], NFI);
			m_df = double.Parse(Parameters[5], NFI);
			//Now the traces:
			int ActualIndex = 7;
			while (ActualIndex < (Parameters.Count - 1))
			{
				m_Traces.Add(new TraceItem(Parameters, ref ActualIndex, ref m_Overdriven));
			}
		}

		/// <summary>
		/// Same length rule as SpectrumGetCommand: exactly 8 + T*(3+N) entries, with T at index 6
		/// and N at index 9; three traces of 11 values need 50 entries.
		/// </summary>
		protected override void Parse()
		{
			int NumberOfTraces = 0;
			int NumberOfCompressedValues = 0;

			try
			{
				NumberOfTraces = int.Parse(m_PreparserOutput[6]);
				if (NumberOfTraces < 1)
				{
					NumberOfCompressedValues = 0;
				}
				else
				{
					NumberOfCompressedValues = int.Parse(m_PreparserOutput[9]);
					if ((m_PreparserOutput.Count - 8) != (NumberOfTraces * (3 + NumberOfCompressedValues)))
					{
						m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
					}
					else
					{
						ParseSpectrum(m_PreparserOutput);
					}
				}
			}
			catch (Exception)
			{
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
			}
			finally
			{
				m_PreparserOutput = null;
			}
		}
		#endregion
	}

	/// <summary>
	/// Binary form of the multi-trace request: the header's TraceIDs name the traces in payload
	/// order, and the payload interleaves one float per trace at each frequency point.
	/// </summary>
	public class SpectrumTraceBinaryGetCommand : SpectrumBaseGetCommand
	{
		/// <summary>
		/// Unlike the single-trace header, averaging progress and spatial count are 32-bit here and
		/// 16 TraceIDs slots precede a shorter reserved block; both layouts come to 104 bytes after
		/// BaseHeader.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct InBuffer
		{
			public BinBaseHeader BaseHeader;
			public Double rdFmin;
			public Double rdFStep;
			public UInt16 unUnit;
			public UInt16 unFlags;
			public UInt32 ulSweepCounter;
			public UInt32 nSweepTime;
			public UInt32 unAVGProgress;
			public UInt32 NoOfSpatialAVG;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public UInt16[] TraceIDs;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
			private byte[] abReserved;
		}
		private InBuffer m_BinaryStruct;

		public enum SpectrumFlags
		: ushort
		{
			BIN_FLAG_NONE = 0x00,
			BIN_FLAG_OVERDRIVEN = 0x01
		}

		public override UInt32 SweepCounter
		{
			get
			{
				return m_BinaryStruct.ulSweepCounter;
			}
		}

		public override UInt32 SweepTime
		{
			get
			{
				return m_BinaryStruct.nSweepTime;
			}
		}

		public override UInt32 AVGProgress
		{
			get
			{
				return m_BinaryStruct.unAVGProgress;
			}
		}

		public override UInt32 NoOfSpatialAVG
		{
			get
			{
				return m_BinaryStruct.NoOfSpatialAVG;
			}
		}

		public override double FminOriginal
		{
			get
			{
				return m_BinaryStruct.rdFmin;
			}
		}

		public override double DeltaF
		{
			get
			{
				return m_BinaryStruct.rdFStep;
			}
		}

		public SpectrumTraceBinaryGetCommand()
			: base()
		{
			ReadTimeOut = 45000;
		}

		protected override object BinaryStruct
		{
			get
			{
				return m_BinaryStruct;
			}
			set
			{
				m_BinaryStruct = (InBuffer)value;
			}
		}

		public override string Tx
		{
			get
			{
				System.Text.StringBuilder Res = new System.Text.StringBuilder();
				Res.Append("SPECTRUM_TRACE_BINARY? ");
				if (TracesToRequest != null && TracesToRequest.Count > 0)
				{
					Res.Append(TracesToRequest.Count);
					Res.Append(",");
					Res.Append(TracesToRequest[0]);
					for (int i = 1; i < TracesToRequest.Count; i++)
					{
						Res.Append(",");
						Res.Append(TracesToRequest[i]);
					}
				}
				return (Res.ToString());
			}
		}

		public override bool ResponseIsBinary
		{
			get
			{
				return (true);
			}
		}

		protected override void Parse()
		{
			// the value type of all data items is IEEE 754 single precision format (4 bytes)
			const int size_of_value_type = 4;
			Int32 NumberOfCompressedValues = 0;
			int start_index = BinaryOutputOffset;

			try
			{
				// Each datablock holds one 4-byte value per trace, so its length divided by 4
				// gives the trace count; a length of 12 means three traces.
				Int32 number_of_traces = Convert.ToInt32(m_BinaryStruct.BaseHeader.ulLengthOfDatablock / 4);
				if (number_of_traces < 1)
				{
					NumberOfCompressedValues = 0;
				}
				else
				{
					if (m_BinaryStruct.BaseHeader.unDataVersion < 1) // data version
					{
						m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryDataVersion);
					}
					else
					{
						if (
							 ((UInt32)m_BinaryStruct.BaseHeader.ulNumberOfDatablock * (UInt32)m_BinaryStruct.BaseHeader.ulLengthOfDatablock) != // Size of Data
								 Convert.ToUInt32(BinaryOutput.Length - BinaryOutputOffset)
						)
						{
							m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser); // size of data do not match
						}
						else
						{
							// More traces than the 16 TraceIDs slots cannot be named, so the reply
							// is rejected as a binary parser error.
							if (number_of_traces > m_BinaryStruct.TraceIDs.Length)
							{
								m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
							}
							else
							{
								var flag_overdriven = ((m_BinaryStruct.unFlags & Convert.ToUInt16(SpectrumFlags.BIN_FLAG_OVERDRIVEN)) > 0);
								m_Overdriven = flag_overdriven;

								// Points per trace are the payload length over traces times 4
								// bytes, which after the size check equals ulNumberOfDatablock;
								// three traces and a 1200-byte payload give 100 points.
								NumberOfCompressedValues = (BinaryOutput.Length - BinaryOutputOffset) / (number_of_traces * size_of_value_type);
								for (int i = 0; i < number_of_traces; i++)
								{
									// Names come from GetTraceNameByID, so an unmapped ID yields a
									// trace with an empty name.
									m_Traces.Add(new TraceItem(
											 SpectrumBaseGetCommand.GetTraceNameByID(m_BinaryStruct.TraceIDs[i]),
											 flag_overdriven,
											 NumberOfCompressedValues
											 )
									);
								}
								// Point-major order: for each point there is one value per trace
								// in TraceIDs order, so byte offset BinaryOutputOffset +
								// 4*(i*traces + j) holds trace j at point i.
								for (int i = 0; i < NumberOfCompressedValues; i++)
								{
									for (int j = 0; j < number_of_traces; j++)
									{
										m_Traces[j].m_Values[i] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, start_index));
										start_index += size_of_value_type;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
			}
			finally
			{
				m_PreparserOutput = null;
			}
		}
	}
}
