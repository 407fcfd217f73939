/*
 * Sends "SCOPE_BINARY?" and decodes a binary reply made of an InBuffer header, stored through the
 * BinaryStruct property, and a payload in BinaryOutput from BinaryOutputOffset on. The payload
 * holds 4-byte float samples. Parse checks the header's data version and that the payload length
 * equals the block count times the block length. It then takes the overdriven and gapless flags,
 * picks the trace layout from the header's data id, and fills TraceItem objects in the inherited
 * list. The status overrides read header fields directly, so they hold meaningful values only
 * after a header has been stored.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ScopeBinaryGetCommand : ScopeBaseGetCommand
    {
        #region PUBLIC Enumerations

        /// <summary>
        /// 
        /// </summary>
        public enum ScopeDataID : ushort
        {
            /// <summary>
            /// Ids compared with the header's unDataId in Parse; each id is one above the previous,
            /// running from BIN_ID_SCOPE_ACTUAL at 513 to BIN_ID_SCOPE_Q at 517. Parse has no case
            /// for BIN_ID_SCOPE itself, so that id yields no traces.
            /// </summary>
            BIN_ID_SCOPE            = 512,	// Der Header zu einem Scope
            BIN_ID_SCOPE_ACTUAL     = BIN_ID_SCOPE + 1,	// Ein Header eines Scopes, der nur den Actual Wert enthält
            BIN_ID_SCOPE_CONDENSED  = BIN_ID_SCOPE_ACTUAL + 1,	// Ein Header eines Scopes, der die Max.-, AVG.- und Min.-Werte enthält
            BIN_ID_SCOPE_IQ         = BIN_ID_SCOPE_CONDENSED + 1,	// Der Header eines Scopes mit den I- und Q-Werten.
            BIN_ID_SCOPE_I          = BIN_ID_SCOPE_IQ + 1,	// Ein Header eines Scopes, der nur die I-Werte enthält
            BIN_ID_SCOPE_Q          = BIN_ID_SCOPE_I + 1,	// Ein Header eines Scopes, der nur die Q-Werte enthält
        }

        #endregion

        #region PRIVATE Data Structures

        /// <summary>
        /// 
        /// </summary>
        [Flags]
        public enum ScopeFlags : ushort
        {
            /// <summary>
            /// Bit flags tested against the header's unFlags; both bits can be set at once, so a
            /// value of 3 means overdriven and gapless.
            /// </summary>
            BIN_FLAG_NONE       = 0,		// no flags set
            BIN_FLAG_OVERDRIVEN = 1,		// at least one measured value was overdriven
            BIN_FLAG_GAPLESS    = 2,		// gapless measurement
        }

        #endregion

        #region PRIVATE Data Structures

        /// <summary>
        /// 
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InBuffer
        {
	        /// <summary>
	        /// Sequential layout with Pack = 1 places the fields back to back with no padding, so
	        /// the struct matches the header bytes field for field. Reordering or retyping any
	        /// field shifts every later one. Parse uses the data id, data version, block count and
	        /// block length from BinBaseHeader.
	        /// </summary>
	        public  BinBaseHeader   BaseHeader;                    // Standard header

            /// <summary>
            /// Returned unchanged by the TimeRes override.
            /// </summary>
            public  Double          rdTimeRes;                     // Time in seconds between all results of this scope
	        public  UInt16          unUnit;                        // Logarithmic or linear
            /// <summary>
            /// Decoded in Parse with the ScopeFlags bits.
            /// </summary>
            public  ushort          unFlags;                       // Flags, e.g. tx correction switched off

	        /// <summary>
	        /// These four counters are returned unchanged by the matching property overrides.
	        /// </summary>
	        public  UInt32		    ulCurrentNewValues;		       // Number of current new items
	        public  UInt32		    ulMaxValues;			       // Number of current max. items
	        public  UInt32		    ulCompleteRuns;		           // Number of complete measurement runs
	        public  UInt32		    ulTriggerCounter;		       // Counts the number of start triggers

	        /// <summary>
	        /// Cast straight to ScopeTriggerMode and ScopeTriggerState by the properties below. A
	        /// number with no matching enum member still casts and comes back as that bare number.
	        /// </summary>
	        public  ushort		    unTriggerMode;			       // Current trigger mode
	        public  ushort		    unTriggerState;		           // Current trigger status

	        /// <summary>
	        /// Fixed 72-byte block that is part of the header layout; nothing here reads it.
	        /// </summary>
	        [MarshalAs (UnmanagedType.ByValArray, SizeConst = 72)]
	        private byte[]          abReserved;                    // Reserved for future use
        }

        #endregion

        #region PUBLIC Properties (readonly)

        /// <summary>
        /// 
        /// </summary>
        public override uint CurrentNewValues
        {
            get
            {
                // Reads 0 until a header has been stored, like the other header-backed overrides.
                return m_BinaryStruct.ulCurrentNewValues;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override uint MaxValues
        {
            get
            {
                return m_BinaryStruct.ulMaxValues;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override uint CompletedRuns
        {
            get
            {
                return m_BinaryStruct.ulCompleteRuns;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override uint TriggerCounter
        {
            get
            {
                return m_BinaryStruct.ulTriggerCounter;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override ScopeTriggerMode TriggerMode
        {
            get
            {
                return (ScopeTriggerMode)m_BinaryStruct.unTriggerMode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override ScopeTriggerState TrigggerState
        {
            get
            {
                return (ScopeTriggerState)m_BinaryStruct.unTriggerState;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override double TimeRes
        {
            get
            {
                return m_BinaryStruct.rdTimeRes;
            }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        public ScopeBinaryGetCommand()
        {
            // Same read timeout value as ScopeGetCommand.
            ReadTimeOut = 25000;
        }

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override bool ResponseIsBinary
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected override object BinaryStruct
        {
            // The cast throws InvalidCastException when the value is not an InBuffer. The getter
            // returns a boxed copy, so changing that copy does not change m_BinaryStruct.
            set { m_BinaryStruct = (InBuffer)value; }
            get { return m_BinaryStruct; }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                return "SCOPE_BINARY?";
            }
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            // parse min, avg and max data
            int        nSourceOffset = 4;
            // nSourceOffset is 4 because each sample is a 4-byte float read with
            // BitConverter.ToSingle, which uses the machine's byte order. This local MaxValues is
            // the per-trace sample count and hides the MaxValues property.
            uint       MaxValues = 0;
            // Index walks the payload from its first byte after the header data.
            int        Index = BinaryOutputOffset;

            try
            {
                // A data version below 1 is rejected before anything else, leaving the trace list
                // untouched.
                if (m_BinaryStruct.BaseHeader.unDataVersion < 1)
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryDataVersion);
                    return;
                }

                // validata length
                if (m_BinaryStruct.BaseHeader.ulNumberOfDatablock * m_BinaryStruct.BaseHeader.ulLengthOfDatablock != Convert.ToUInt32(BinaryOutput.Length - BinaryOutputOffset))
                {
                    // The payload must be exactly ulNumberOfDatablock × ulLengthOfDatablock bytes;
                    // for example, 100 blocks of 12 bytes need 1200 payload bytes. If the offset
                    // exceeds the array length, Convert.ToUInt32 throws and the catch below
                    // reports a parser error instead.
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorBinaryParser);
                    return;
                }

                // flags
                m_Overdriven    = (m_BinaryStruct.unFlags & Convert.ToUInt16(ScopeFlags.BIN_FLAG_OVERDRIVEN)) > 0;
                // The flags must be decoded before the switch, because every TraceItem below is
                // built with the Overdriven property, which reads m_Overdriven.
                m_IsGaplessMode = (m_BinaryStruct.unFlags & Convert.ToUInt16(ScopeFlags.BIN_FLAG_GAPLESS)) > 0;

                // Ids not listed, including BIN_ID_SCOPE, fall to default and leave the trace list
                // unchanged without setting an error.
                switch ((ScopeDataID)m_BinaryStruct.BaseHeader.unDataId)
                {
                    case ScopeDataID.BIN_ID_SCOPE_ACTUAL:
                        {
                            // The sample count comes from the payload length, not from the header:
                            // 40 payload bytes give 40 / 4 = 10 values. Bytes left over below one
                            // sample are dropped by the integer division.
                            MaxValues = Convert.ToUInt32((BinaryOutput.Length - BinaryOutputOffset) / nSourceOffset);
                            TraceItem actualTrace = new TraceItem("ACT", Overdriven, MaxValues);
                            for (int j = 0; j < MaxValues; ++j)
                            {
                                // Each float sample is widened to double; this case always
                                // produces one trace of type "ACT".
                                actualTrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                            }
                            m_Traces.Add(actualTrace);
                        }
                        break;

                    case ScopeDataID.BIN_ID_SCOPE_CONDENSED:
                        {
                            // Each point stores three floats in the order max, avg, min, so 24
                            // bytes give 24 / 12 = 2 points per trace. The three reads in the loop
                            // must stay in that order.
                            MaxValues = Convert.ToUInt32((BinaryOutput.Length - BinaryOutputOffset) / (3 * nSourceOffset));
                            TraceItem MaxTrace = new TraceItem("MAX", Overdriven, MaxValues);
                            TraceItem AvgTrace = new TraceItem("AVG", Overdriven, MaxValues);
                            TraceItem MinTrace = new TraceItem("MIN", Overdriven, MaxValues);
                            for (int j = 0; j < MaxValues; ++j)
                            {
                                MaxTrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                                AvgTrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                                MinTrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                            }
                            // Traces are added as MAX, AVG, MIN, which fixes their positions for
                            // the integer indexer.
                            m_Traces.Add(MaxTrace);
                            m_Traces.Add(AvgTrace);
                            m_Traces.Add(MinTrace);
                        }
                        break;

                    case ScopeDataID.BIN_ID_SCOPE_IQ:
                        {
                            // Both flags are set directly here, because these traces are built
                            // with the length constructor, which does not touch the flags.
                            m_ContainsI = true;
                            m_ContainsQ = true;
                            MaxValues = Convert.ToUInt32((BinaryOutput.Length - BinaryOutputOffset) / (2 * nSourceOffset));
                            TraceItem ITrace = new TraceItem("I", Overdriven, MaxValues);
                            TraceItem QTrace = new TraceItem("Q", Overdriven, MaxValues);
                            for (int j = 0; j < MaxValues; ++j)
                            {
                                ITrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                                QTrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                            }
                            m_Traces.Add(ITrace);
                            m_Traces.Add(QTrace);
                        }
                        break;

                    case ScopeDataID.BIN_ID_SCOPE_I:
                        {
                            m_ContainsI = true;
                            MaxValues = Convert.ToUInt32((BinaryOutput.Length - BinaryOutputOffset) / nSourceOffset);
                            TraceItem ITrace = new TraceItem("I", Overdriven, MaxValues);
                            for (int j = 0; j < MaxValues; ++j)
                            {
                                ITrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                            }
                            m_Traces.Add(ITrace);
                        }
                        break;

                    case ScopeDataID.BIN_ID_SCOPE_Q:
                        {
                            m_ContainsQ = true;
                            // Mirror of the I-only case for Q values; only the Q flag is set.
                            MaxValues = Convert.ToUInt32((BinaryOutput.Length - BinaryOutputOffset) / nSourceOffset);
                            TraceItem QTrace = new TraceItem("Q", Overdriven, MaxValues);
                            for (int j = 0; j < MaxValues; ++j)
                            {
                                QTrace.m_Values[j] = Convert.ToDouble(BitConverter.ToSingle(BinaryOutput, Index));
                                Index += nSourceOffset;
                            }
                            m_Traces.Add(QTrace);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception)
            {
                // Any exception above is turned into a command parser error rather than thrown on;
                // traces already added stay in the list.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // Runs whether parsing succeeded or failed; this parser itself reads only the
                // binary data.
                m_PreparserOutput = null;
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private InBuffer m_BinaryStruct = new InBuffer();

        #endregion
    }
}
