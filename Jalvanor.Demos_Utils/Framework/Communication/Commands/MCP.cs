/*
 * Builds and decodes multi-channel power commands, sending each command word in a SAFETY form when
 * Device is SRM and in an MCP form otherwise. Configuration and averaging settings come as get/set
 * pairs. A get command parses a fixed-length preparser list into read-only fields, and a set
 * command writes the same values into Tx; MCPConfigSetCommand can be seeded from the last get
 * result. MCPGetCommand decodes the largest reply, a header followed by traces that each hold
 * service rows, by passing one shared index by reference through the TraceItem and ServiceItem
 * constructors. Each Parse turns a wrong length or any exception into a parser error and releases
 * the list in finally, and OnResponse then calls the attached handler.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class MCPConfigGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<MCPConfigGetCommand> ResponseHandler;

        bool m_Gaps;
        /// <summary>
        /// Starts as AUTO and keeps that value until a parse succeeds in reading the mode.
        /// </summary>
        MCPRBWModes m_RbwType = MCPRBWModes.AUTO;
        double m_RBW;
        double m_RL;

        public bool Gaps
        {
            get { return m_Gaps; }
        }

        public MCPRBWModes RbwType
        {
            get { return m_RbwType; }
        }

        public string RbwMode
        {
            get { return m_RbwType.ToString(); }
        }

        public double RBW
        {
            get { return m_RBW; }
        }

        public double RL
        {
            get { return m_RL; }
        }

        public override string Tx
        {
            get
            {
                // SRM devices are addressed with the SAFETY command word; every other device type
                // gets the MCP word.
                if (Device == DeviceTypes.SRM)
                {
                    return "SAFETY_CONFIG?";
                }
                else
                {
                    return "MCP_CONFIG?";
                }
            }
        }


        /// <summary>
        /// Reads the gaps flag, RBW mode, RBW and reference level from entries 0 to 3 in that
        /// order. If a later entry fails, the fields assigned before it keep their new values.
        /// </summary>
        private void ParseConfig(List<string> Parameters)
        {
            m_Gaps = Parameters[0].Contains("ON");
            // The mode is trimmed, stripped of double quotes and parsed case-sensitively. A name
            // not spelled exactly like an MCPRBWModes member throws and becomes a parser error.
            m_RbwType = (MCPRBWModes)Enum.Parse(typeof(MCPRBWModes), Parameters[1].Trim().Trim(new char[] { '\"' }));
            m_RBW = double.Parse(Parameters[2], NFI);
            m_RL = double.Parse(Parameters[3], NFI);
        }

        protected override void Parse()
        {
            try
            {
                // Five entries are expected; ParseConfig reads only the first four.
                if (m_PreparserOutput.Count == 5)
                {
                    ParseConfig(m_PreparserOutput);
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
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

        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }

    public class MCPConfigSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<MCPConfigSetCommand> ResponseHandler;
        public bool Gaps;
        MCPRBWModes m_RbwType = MCPRBWModes.AUTO;
        /// <summary>
        /// Defaults used by the parameterless constructor: RBW 5e6 and reference level 20, with
        /// gaps off and RBW mode AUTO.
        /// </summary>
        public double RBW = 5e6;
        public double RL = 20;

        public MCPConfigSetCommand()
        {
        }

        /// <summary>
        /// Copies every configurable value from a prior get result, so a caller can change one
        /// field and resend the rest unchanged. A null LastConfiguration throws on the first
        /// access.
        /// </summary>
        public MCPConfigSetCommand(MCPConfigGetCommand LastConfiguration)
        {
            Gaps = LastConfiguration.Gaps;
            RbwType = LastConfiguration.RbwType;
            RL = LastConfiguration.RL;
            RBW = LastConfiguration.RBW;
        }

        public string RbwMode
        {
            get { return m_RbwType.ToString(); }
            // Upper-cases before parsing, so auto becomes AUTO. An unknown name falls back to AUTO
            // instead of failing, and so does null, because ToUpper throws and the exception is
            // caught.
            set
            {
                try
                {
                    m_RbwType = (MCPRBWModes)Enum.Parse(typeof(MCPRBWModes), value.ToUpper());
                }
                catch (Exception)
                {
                    m_RbwType = MCPRBWModes.AUTO;
                }
            }
        }

        public MCPRBWModes RbwType
        {
            get { return m_RbwType; }
            set { m_RbwType = value; }
        }

        public override string Tx
        {
            get
            {
                string tx = string.Empty;
                if (Device == DeviceTypes.SRM)
                {
                    tx = "SAFETY_CONFIG ";
                }
                else
                {
                    tx = "MCP_CONFIG ";
                }
                // Example with the defaults and Gaps true: MCP_CONFIG ON, followed by AUTO,
                // 5000000 and 20, each preceded by ParameterSeparator, with the numbers formatted
                // through NFI.
                if (Gaps)
                {
                    tx += "ON";
                }
                else
                {
                    tx += "OFF";
                }
                tx += ParameterSeparator;
                tx += RbwMode + ParameterSeparator;
                tx += RBW.ToString(NFI) + ParameterSeparator;
                tx += RL.ToString(NFI);

                return tx;
            }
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
    }

    public class MCPGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<MCPGetCommand> ResponseHandler;

        /// <summary>
        /// One service row of a trace, built from six consecutive entries of the reply.
        /// </summary>
        public class ServiceItem
        {
            double m_MCPValue;
            string m_TabNoiseFlag;
            string m_TabServiceName;
            double m_TabRBW;
            double m_TabFMin;
            double m_TabFMax;

            public double MCPValue
            {
                get { return m_MCPValue; }
            }

            public string TabNoiseFlag
            {
                get { return m_TabNoiseFlag; }
            }

            public string TabServiceName
            {
                get { return m_TabServiceName; }
            }

            public double TabRBW
            {
                get { return m_TabRBW; }
            }

            public double TabFMin
            {
                get { return m_TabFMin; }
            }

            public double TabFMax
            {
                get { return m_TabFMax; }
            }

            /// <summary>
            /// Consumes exactly six entries starting at ActualIndex and leaves the index just past
            /// them, so the caller can build the next item from the same list. The order is level,
            /// noise flag, quoted name, RBW, minimum frequency and maximum frequency.
            /// </summary>
            public ServiceItem(List<string> Parameters, ref int ActualIndex)
            {
                m_MCPValue = double.Parse(Parameters[ActualIndex++], NFI);
                m_TabNoiseFlag = Parameters[ActualIndex++].Trim();
                m_TabServiceName = Parameters[ActualIndex++].Trim().Trim(new char[] { '\"' });
                m_TabRBW = double.Parse(Parameters[ActualIndex++], NFI);
                m_TabFMin = double.Parse(Parameters[ActualIndex++], NFI);
                m_TabFMax = double.Parse(Parameters[ActualIndex++], NFI);
            }

            public override string ToString()
            {
                return TabServiceName;
            }
        }

        /// <summary>
        /// One trace of the MCP reply: a seven-entry header followed by its service rows.
        /// </summary>
        public class TraceItem : IMinMaxValues
        {
            string m_Name = "ACT";
            MCPTraceType m_TraceType;
            bool m_Overdriven;
            double m_TotalValue;
            string m_TotalNoiseFlag = string.Empty;
            double m_OthersValue = 0;
            string m_OthersNoiseFlag = string.Empty;

            List<ServiceItem> m_Services = new List<ServiceItem>();

            public string Name
            {
                get { return m_Name; }
            }

            public MCPTraceType TraceType
            {
                get { return m_TraceType; }
            }

            public bool Overdriven
            {
                get { return m_Overdriven; }
            }

            public double TotalValue
            {
                get { return m_TotalValue; }
            }

            public string TotalNoiseFlag
            {
                get { return m_TotalNoiseFlag; }
            }

            public double OthersValue
            {
                get { return m_OthersValue; }
            }

            public string OthersNoiseFlag
            {
                get { return m_OthersNoiseFlag; }
            }

            public int NoOfValues
            {
                get { return m_Services.Count; }
            }

            public ServiceItem this[int Index]
            {
                get { return m_Services[Index]; }
            }

            /// <summary>
            /// Exact, case-sensitive match on the unquoted service name; returns null when no
            /// service matches.
            /// </summary>
            public ServiceItem this[string ServiceShortName]
            {
                get { return m_Services.Find(delegate(ServiceItem SI) { return SI.TabServiceName == ServiceShortName; }); }
            }

            /// <summary>
            /// Reads seven header entries, then the announced number of services at six entries
            /// each, moving ActualIndex past all of them. Example: a service count of 2 consumes 7
            /// + 2 × 6 = 19 entries.
            /// </summary>
            public TraceItem(List<string> Parameters, ref int ActualIndex, ref bool Overdriven)
            {
                m_Name = Parameters[ActualIndex++].Trim().Trim(new char[] { '\"' });
                ParseTraceName(m_Name);

                m_Overdriven = Parameters[ActualIndex++].Contains("YES");
                // This only ever sets the caller's flag and never clears it, so once all traces
                // are built the flag is true if any single trace was overdriven.
                if (m_Overdriven)
                {
                    Overdriven = true;
                }
                m_TotalValue = double.Parse(Parameters[ActualIndex++], NFI);
                m_TotalNoiseFlag = Parameters[ActualIndex++].Trim();

                m_OthersValue = double.Parse(Parameters[ActualIndex++], NFI);
                m_OthersNoiseFlag = Parameters[ActualIndex++].Trim();

                // Number of service rows that follow; with zero the loop adds nothing and the
                // trace has no services.
                int NetzNoOfValues = int.Parse(Parameters[ActualIndex++]);
                for (int i = 0; i < NetzNoOfValues; i++)
                {
                    m_Services.Add(new ServiceItem(Parameters, ref ActualIndex));
                }
            }

            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Widens the caller's range in place instead of replacing it, so several traces can be
            /// folded into one range by calling this on each with the same variables. Example: a
            /// starting range of -50 to 0 with service levels -60, -1000 and 5 ends as -60 to 5,
            /// because -1000 is kept out of the minimum.
            /// </summary>
            public void GetRefMinMaxYValue(ref double YMinValue, ref double YMaxValue)
            {
                for (int i = 0; i < m_Services.Count; i++)
                {
                    //Don't display the auto pegelwert if there is no real level
                    if (m_Services[i].MCPValue > -999 && m_Services[i].MCPValue < YMinValue)
                    {
                        YMinValue = m_Services[i].MCPValue;
                    }
                    if (m_Services[i].MCPValue > YMaxValue)
                    {
                        YMaxValue = m_Services[i].MCPValue;
                    }
                }
            }

            /// <summary>
            /// A name that matches no MCPTraceType member is swallowed. TraceType then keeps its
            /// default value, while Name still holds the received text.
            /// </summary>
            private void ParseTraceName(string Name)
            {
                try
                {
                    m_TraceType = (MCPTraceType)Enum.Parse(typeof(MCPTraceType), Name);
                }
                catch (Exception)
                {
                }
            }
        }

        public MCPGetCommand()
        {
            ReadTimeOut = 25000; // 25 sec
        }

        int m_NumberOfServices;
        uint m_SweepCounter;
        uint m_SweepTime;
        int m_AVGProgress;
        int m_NoSAVG;
        bool m_Gaps;
        string m_RbwMode;
        protected MCPTraceType m_ResultTraceType;
        bool m_Overdriven;
        public int SynCount;
        List<TraceItem> m_Traces = new List<TraceItem>();

        public string ResultType
        {
            get { return m_ResultTraceType.ToString(); }
            // Upper-cases before parsing; an unknown name, or null, falls back to ACT.
            set 
            {
                try
                {
                    m_ResultTraceType = (MCPTraceType)Enum.Parse(typeof(MCPTraceType), value.ToUpper());
                }
                catch (Exception)
                {
                    m_ResultTraceType = MCPTraceType.ACT;
                }
            }
        }

        public MCPTraceType ResultTraceType
        {
            get { return m_ResultTraceType; }
            set { m_ResultTraceType = value; }
        }

        public bool Overdriven
        {
            get { return m_Overdriven; }
        }

        public uint SweepCounter
        {
            get { return m_SweepCounter; }
        }

        public uint SweepTime
        {
            get { return m_SweepTime; }
        }

        public int AVGProgress
        {
            get { return m_AVGProgress; }
        }

        public int NoSAVG
        {
            get { return m_NoSAVG; }
        }

        public bool Gaps
        {
            get { return m_Gaps; }
        }

        public string RbwMode
        {
            get { return m_RbwMode; }
        }

        public int NumberOfServices
        {
            get { return m_NumberOfServices; }
        }

        public int NoOfUsedTraces
        {
            get { return m_Traces.Count; }
        }

        public TraceItem this[int Index]
        {
            get { return m_Traces[Index]; }
        }

        public TraceItem this[string TraceName]
        {
            get { return m_Traces.Find(delegate(TraceItem TI) { return TI.Name == TraceName; }); }
        }

        public override string Tx
        {
            get
            {
                // Example: ResultType ACT on a non-SRM device sends MCP? ACT.
                if (Device == DeviceTypes.SRM)
                {
                    return "SAFETY? " + ResultType;
                }
                else
                {
                    return "MCP? " + ResultType;
                }
            }
        }

        /// <summary>
        /// Header entries 0 to 5 are read here. Entry 6 holds the trace count, which Parse has
        /// already used, and traces start at entry 7.
        /// </summary>
        private void ParseMCP(List<string> Parameters, int NoOfTraces)
        {
            m_SweepCounter = uint.Parse(Parameters[0]);
            m_SweepTime = uint.Parse(Parameters[1]);
            m_AVGProgress = int.Parse(Parameters[2]);
            m_NoSAVG = int.Parse(Parameters[3]);
            m_Gaps = Parameters[4].Contains("ON");
            m_RbwMode = Parameters[5].Trim();

            int ActualIndex = 7;

            // Builds traces until one entry remains, so the last entry of the list is never read
            // as trace data. Each TraceItem advances ActualIndex by its own length.
            while (ActualIndex < Parameters.Count - 1)
            {
                m_Traces.Add(new TraceItem(Parameters, ref ActualIndex, ref m_Overdriven));
            }
        }

        protected override void Parse()
        {
            try
            {
                // Entry 13 is the service count of the first trace, sitting after 7 header entries
                // and 6 trace fields. The length check below applies that count to every trace. A
                // list too short to have entry 6 or 13 throws here and ends as a parser error.
                int NoOfTraces = int.Parse(m_PreparserOutput[6]);
                int NoOfServices = int.Parse(m_PreparserOutput[13]);
                // The expected length is 7 header entries, one trailing entry, and for each trace
                // 7 fields plus 6 per service. Example: 2 traces with 3 services each need 8 + 2 ×
                // (7 + 18) = 58 entries. A mismatch is a parser error, raised before any trace is
                // built.
                if (m_PreparserOutput.Count == 8 + NoOfTraces * (7 + NoOfServices * 6))
                {
                    m_NumberOfServices = NoOfServices;
                    ParseMCP(m_PreparserOutput, NoOfTraces);
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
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

        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }

    /// <summary>
    /// Requests the averaging choices for AvgMethod and exposes them as display string and value
    /// pairs.
    /// </summary>
    public class MCPAvgListGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<MCPAvgListGetCommand> ResponseHandler;

        public class MCPAvgItem
        {
            public double Value;
            public string DisplayString = string.Empty;

            public override string ToString()
            {
                return DisplayString;
            }
        }

        /// <summary>
        /// Selects which method's list Tx asks for; it is sent by its enum name.
        /// </summary>
        public MCPAvgMethod AvgMethod;
        MCPAvgItem[] m_MCPAvgItems;

        public int Count
        {
            get { return m_MCPAvgItems.Length; }
        }

        public MCPAvgItem this[int Index]
        {
            get { return m_MCPAvgItems[Index]; }
        }

        public override string Tx
        {
            get
            {
                if (Device == DeviceTypes.SRM)
                {
                    return "SAFETY_AVG_LIST? " + AvgMethod.ToString();
                }
                else
                {
                    return "MCP_AVG_LIST? " + AvgMethod.ToString();
                }
            }
        }

        /// <summary>
        /// Entry 0 is the item count, and each item then uses two entries: the quoted display
        /// string at 1 + 2i and the value at 2 + 2i. Example: entries 2, "A", 1, "B", 10 give item
        /// A with value 1 and item B with value 10.
        /// </summary>
        private void ParseMCPAvgItems(List<string> Parameters)
        {
            for (int i = 0; i < m_MCPAvgItems.Length; i++)
            {
                m_MCPAvgItems[i] = new MCPAvgItem();
                m_MCPAvgItems[i].DisplayString = Parameters[1 + 2 * i].Trim().Trim(new char[] { '\"' });
                m_MCPAvgItems[i].Value = double.Parse(Parameters[2 + 2 * i], NFI);
            }
        }

        protected override void Parse()
        {
            try
            {
                // There is no length check here. A count larger than the pairs present throws
                // while filling, which becomes a parser error and leaves the later array slots
                // null.
                int NumberOf = int.Parse(m_PreparserOutput[0]);
                m_MCPAvgItems = new MCPAvgItem[NumberOf];
                ParseMCPAvgItems(m_PreparserOutput);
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
    }

    public class MCPAvgConfigGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<MCPAvgConfigGetCommand> ResponseHandler;

        MCPAvgMethod m_AvgMethod;
        double m_NumberAvgValue;
        double m_TimeAvgValue;

        public MCPAvgMethod AvgMethod
        {
            get { return m_AvgMethod; }
        }

        public double NumberAvgValue
        {
            get { return m_NumberAvgValue; }
        }

        public double TimeAvgValue
        {
            get { return m_TimeAvgValue; }
        }

        public override string Tx
        {
            get
            {
                if (Device == DeviceTypes.SRM)
                {
                    return "SAFETY_AVG_CONFIG?";
                }
                else
                {
                    return "MCP_AVG_CONFIG?";
                }
            }
        }

        /// <summary>
        /// The method name is only trimmed, not unquoted or upper-cased, so it must match an
        /// MCPAvgMethod member exactly or the parse fails.
        /// </summary>
        private void ParseMCPAvg(List<string> Parameters)
        {
            m_AvgMethod = (MCPAvgMethod)Enum.Parse(typeof(MCPAvgMethod), Parameters[0].Trim());
            m_NumberAvgValue = double.Parse(Parameters[1], NFI);
            m_TimeAvgValue = double.Parse(Parameters[2], NFI);
        }

        protected override void Parse()
        {
            try
            {
                // Four entries are expected; ParseMCPAvg reads only the first three.
                if (m_PreparserOutput.Count == 4)
                {
                    ParseMCPAvg(m_PreparserOutput);
                }
                else
                {
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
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

        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
            {
                ResponseHandler(this);
            }
        }
    }

    public class MCPAvgConfigSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<MCPAvgConfigSetCommand> ResponseHandler;
        public MCPAvgMethod AvgMethod;
        public double NumberAvgValue;
        public double TimeAvgValue;

        public override string Tx
        {
            get
            {
                string tx = string.Empty;
                if (Device == DeviceTypes.SRM)
                {
                    tx = "Safety_AVG_CONFIG ";
                }
                else
                {
                    tx = "MCP_AVG_CONFIG ";
                }
                // The result is the command word followed by the method name, the number value and
                // the time value, joined by ParameterSeparator and formatted through NFI.
                return tx + AvgMethod.ToString() + ParameterSeparator + NumberAvgValue.ToString(NFI) + ParameterSeparator + TimeAvgValue.ToString(NFI);
            }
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
    }

    public class MCPDetailedSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<MCPDetailedSetCommand> ResponseHandler;

        public override string Tx
        {
            get
            {
                return "MCP_MODE DETAILED" ;
            }
        }

        /// <summary>
        /// Overrides AllowErrors to true for this command only; the other commands here leave it as
        /// inherited.
        /// </summary>
        public override bool AllowErrors
        {
            get { return true; }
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
    }
}
