using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    ///		Command to get the new UMTS settings from the instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class UMTSConfigGetCommand : AbstractCommand
    {
        #region public variables
        /// <summary>
        /// Sends UMTS_CONFIG? and exposes the four parsed values. If parsing fails, m_Error is set
        /// and the values stay unchanged.
        /// </summary>
        public ResponseHandlerDelegate<UMTSConfigGetCommand> ResponseHandler;

        private double m_Fcent;
        private bool m_IsExtrapolationFactorOn;
        private double m_ExtrapolationFactor;
        private double m_RL;

        /// <summary>
        /// frequency of UMTS carrier of interest
        /// </summary>
        public double Fcent
        {
            get { return m_Fcent; }
        }

        /// <summary>
        /// extrapolation on/off
        /// </summary>
        public bool IsExtrapolationFactorOn
        {
            get { return m_IsExtrapolationFactorOn; }
        }

        /// <summary>
        /// extrapolation factor
        /// </summary>
        public double ExtrapolationFactor
        {
            get { return m_ExtrapolationFactor; }
        }

        /// <summary>
        /// RL-curve parameter
        /// </summary>
        public double RL
        {
            get { return m_RL; }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Override to return a valid Get command string
        /// </summary>
        public override string Tx
        {
            get
            {
                return "UMTS_CONFIG?";
            }
        }

        //UMTS_CONFIG 2.164E+9 ON 7.000E+2 2.000E+1
        private void ParseConfig(List<string> Parameters)
        {
            m_Fcent = Double.Parse(Parameters[0], NFI);
            // Substring test: "ON" sets the flag, and "OFF" does not contain "ON".
            m_IsExtrapolationFactorOn = Parameters[1].Contains("ON") ? true : false;
            m_ExtrapolationFactor = Double.Parse(Parameters[2], NFI);
            m_RL = Double.Parse(Parameters[3], NFI);
        }

        /// <summary>
        /// Parse response into the properties of the Command Object
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Five entries are required. Only indices 0 to 3 are read.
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
                this.m_PreparserOutput = null;
            }
        }

        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
        #endregion
    }

    /// <summary>
    ///		Command to set the UMTS config from an instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class UMTSConfigSetCommand : AbstractCommand
    {
        #region public variables
        public ResponseHandlerDelegate<UMTSConfigSetCommand> ResponseHandler;
        /// <summary>
        /// These defaults apply only with the parameterless constructor: 2000.0e6 = 2.0e9,
        /// extrapolation off, factor 1.0, RL 20.0.
        /// </summary>
        public double Fcent = 2000.0e6;
        public bool IsExtrapolationFactorOn;
        public double ExtrapolationFactor = 1.0;
        public double RL = 20.0;

        public UMTSConfigSetCommand()
        {
        }

        /// <summary>
        /// LastConfiguration must not be null. If it was never parsed, its zero values are copied.
        /// </summary>
        public UMTSConfigSetCommand(UMTSConfigGetCommand LastConfiguration)
        {
            Fcent = LastConfiguration.Fcent;
            IsExtrapolationFactorOn = LastConfiguration.IsExtrapolationFactorOn;
            ExtrapolationFactor = LastConfiguration.ExtrapolationFactor;
            RL = LastConfiguration.RL;
        }
        #endregion

        #region overrides
        /// <summary>
        /// Override to return a valid Set command string
        /// </summary>
        public override string Tx
        {
            get
            {
                // The field order matches the UMTS_CONFIG? reply, so a get/set round trip keeps
                // all values. The flag is sent as ON or OFF.
                return "UMTS_CONFIG " +
                    Fcent.ToString(NFI) + ParameterSeparator +
                    (IsExtrapolationFactorOn ? "ON" : "OFF") + ParameterSeparator +
                    ExtrapolationFactor.ToString(NFI) + ParameterSeparator +
                    RL.ToString(NFI);
            }
        }

        protected override void Parse()
        {
            // Commands without responseparameters don't need a Parser, so we simply set the PreparserOutput to null
            m_PreparserOutput = null;
        }

        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
        #endregion
    }

    /// <summary>
    ///		Command to retrieve a UMTS measurement result from an instrument. 
    /// </summary>
    /// <remarks>
    ///		Command string as used by the instrument "UMTS? Result1"
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class UMTSGetCommand : AbstractCommand
    {
        #region public variables
        public ResponseHandlerDelegate<UMTSGetCommand> ResponseHandler;
        public string ResultType = "ACT";
        #endregion

        #region private variables
        private List<ResultTypeItem> m_ResultTypes = new List<ResultTypeItem>();
        private uint m_SweepCounter;
        private uint m_SweepTime;
        private int m_AVGProgress;
        private int m_NoOfUsedResultTypes;
        private int m_NoOfScrCodes;
        public int SynCount;
        #endregion

        #region Scr Code
        public class ScrCodeItem
        {
            #region private variables
            private Int16 m_Code;
            private double m_Value;
            private bool m_IsSelected;
            #endregion

            #region public properties
            public Int16 Code
            {
                get { return m_Code; }
            }

            public double Value
            {
                get { return m_Value; }
            }

            public bool IsSelected
            {
                get { return m_IsSelected; }
            }
            #endregion

            /// <summary>
            /// Consumes exactly three entries (code, value, selected flag) and advances ActualIndex
            /// by 3. A code outside the Int16 range throws.
            /// </summary>
            public ScrCodeItem(List<string> Parameters, ref int ActualIndex)
            {
                m_Code = Int16.Parse(Parameters[ActualIndex++], NFI);
                m_Value = Double.Parse(Parameters[ActualIndex++], NFI);
                // Selected only if the entry contains "YES", case-sensitive.
                m_IsSelected = (Parameters[ActualIndex++].Contains("YES")) ? true : false;
            }

            public override string ToString()
            {
                return "ScrCode: " + m_Code.ToString();
            }
        }
        #endregion

        #region Result Type
        public class ResultTypeItem
        {
            #region private variables
            private string m_Name;
            private bool m_Overdriven;
            private double m_TotalValue;
            private double m_AnalogValue;
            private string m_AnalogNoiseFlag;
            private List<ScrCodeItem> m_ScrCodes = new List<ScrCodeItem>();
            #endregion

            #region public properties
            public string Name
            {
                get { return m_Name; }
            }

            public bool Overdriven
            {
                get { return m_Overdriven; }
            }

            public double TotalValue
            {
                get { return m_TotalValue; }
            }

            public double AnalogValue
            {
                get { return m_AnalogValue; }
            }

            public string AnalogNoiseFlag
            {
                get { return m_AnalogNoiseFlag; }
            }

            public int NoOfValues
            {
                get { return m_ScrCodes.Count; }
            }

            /// <summary>
            /// Accessor to retrieve a scrambling code item by its index number
            /// </summary>
            public ScrCodeItem this[int Index]
            {
                get { return m_ScrCodes[Index]; }
            }

            /// <summary>
            /// Accessor to retrieve a scrambling code item by its code
            /// </summary>
            public ScrCodeItem this[Int16 ScrCode]
            {
                // Returns null if no item has the code. If codes repeat, the first match is
                // returned.
                get { return m_ScrCodes.Find(delegate(ScrCodeItem SCI) { return SCI.Code == ScrCode; }); }
            }
            #endregion

            /// <summary>
            /// Consumes 6 + 3 * count entries: name, overdriven flag, total, analog value, noise
            /// flag and count, then one triple per code.
            /// </summary>
            public ResultTypeItem(List<string> Parameters, ref int ActualIndex)
            {
                m_Name = Parameters[ActualIndex++].Trim().Trim(new char[] { '"' });
                m_Overdriven = (Parameters[ActualIndex++].Contains("YES")) ? true : false;
                m_TotalValue = Double.Parse(Parameters[ActualIndex++], NFI);
                m_AnalogValue = Double.Parse(Parameters[ActualIndex++], NFI);
                m_AnalogNoiseFlag = Parameters[ActualIndex++].Trim();

                int count = Int32.Parse(Parameters[ActualIndex++]);

                for (int i = 0; i < count; i++)
                    m_ScrCodes.Add(new ScrCodeItem(Parameters, ref ActualIndex));
            }

            public override string ToString()
            {
                return Name;
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// counter of performed sweeps
        /// </summary>
        public UInt32 SweepCounter
        {
            get { return m_SweepCounter; }
        }

        /// <summary>
        /// required time for the performed sweep in milliseconds
        /// </summary>
        public UInt32 SweepTime
        {
            get { return m_SweepTime; }
        }

        /// <summary>
        /// progress of averaging
        /// </summary>
        public int AVGProgress
        {
            get { return m_AVGProgress; }
        }

        /// <summary>
        /// 1:1-copy from the instrument
        /// </summary>
        public int NoOfUsedResultTypes
        {
            get { return m_NoOfUsedResultTypes; }
        }

        /// <summary>
        /// 1:1-copy from the instrument
        /// </summary>
        public int NoOfScrCodes
        {
            get { return m_NoOfScrCodes; }
        }

        /// <summary>
        /// Accessor to retrieve a ResultTypeItem by its index number
        /// </summary>
        public ResultTypeItem this[int Index]
        {
            get { return m_ResultTypes[Index]; }
        }

        /// <summary>
        /// Accessor to retrieve a ResultTypeItem by its name
        /// </summary>
        public ResultTypeItem this[string ResultTypeName]
        {
            get
            {
                // Returns null if the name is not found. The comparison is exact and
                // case-sensitive against the name with its quotes removed.
                return m_ResultTypes.Find(delegate(ResultTypeItem RTI) { return RTI.Name == ResultTypeName; });
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Override to return a valid Get command string
        /// </summary>
        public override string Tx
        {
            get
            {
                return "UMTS? " + ResultType;
            }
        }

        private void ParseUMTS(List<string> Parameters, int NoOfUsedResultTypes)
        {
            // The reply is laid out as follows: 0 sweep counter, 1 sweep time, 2 averaging
            // progress, 3 number of result types. Result blocks start at index 4.
            m_SweepCounter = UInt32.Parse(Parameters[0]);
            m_SweepTime = UInt32.Parse(Parameters[1]);
            m_AVGProgress = Int32.Parse(Parameters[2]);
            int actualIndex = 4;

            // Driven by the remaining entries, leaving the last entry unread. ResultTypeItem must
            // advance actualIndex, or this loop never ends.
            while (actualIndex < Parameters.Count - 1)
                m_ResultTypes.Add(new ResultTypeItem(Parameters, ref actualIndex));
        }

        protected override void Parse()
        {
            try
            {
                int NoOfUsedResultTypes = Int32.Parse(m_PreparserOutput[3]);
                // Index 9 is the code count of the first result block (4 + 5), and all blocks are
                // assumed to share it. For example, 2 types with 3 codes each need 5 + 2 * (6 + 9)
                // = 35 entries. A reply too short to have index 9 throws and becomes a parser
                // error.
                int NoOfScrCodes = Int32.Parse(m_PreparserOutput[9]);
                if (m_PreparserOutput.Count == 5 + NoOfUsedResultTypes * (6 + NoOfScrCodes * 3))
                {
                    // The counts are stored only after the size check passes.
                    m_NoOfScrCodes = NoOfScrCodes;
                    m_NoOfUsedResultTypes = NoOfUsedResultTypes;
                    ParseUMTS(m_PreparserOutput, NoOfUsedResultTypes);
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
                this.m_PreparserOutput = null;
            }
        }

        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
        #endregion

    }

    /// <summary>
    ///		Command to retrieve the list of UMTS display strings and values from an instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class UMTSAvgListGetCommand : AbstractCommand
    {
        /// <summary>
        /// One average setting; ToString returns DisplayString for display in lists.
        /// </summary>
        public class UMTSAvgItem
        {
            public double Value;

            public override string ToString()
            {
                return DisplayString;
            }

            public string DisplayString = String.Empty;
        }

        #region public variables
        public ResponseHandlerDelegate<UMTSAvgListGetCommand> ResponseHandler;
        public UMTSAvgMethod AvgMethod;
        private UMTSAvgItem[] m_UMTSAvgItems;
        #endregion

        #region public properties
        /// <summary>
        /// Number of Avg items in the list
        /// </summary>
        public int Count
        {
            // Valid only after Parse has created the array.
            get { return m_UMTSAvgItems.Length; }
        }

        /// <summary>
        /// Accessor to retrieve the Avg item of a certain index
        /// </summary>
        public UMTSAvgItem this[int Index]
        {
            get { return m_UMTSAvgItems[Index]; }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Override to return a valid Get command string
        /// </summary>
        public override string Tx
        {
            get
            {
                // The method is sent by its enum name.
                return "UMTS_AVG_LIST? " + AvgMethod.ToString();
            }
        }

        private void ParseUMTSAvgItems(List<string> Parameters)
        {
            for (int count = 0; count < m_UMTSAvgItems.Length; count++)
            {
                m_UMTSAvgItems[count] = new UMTSAvgItem();
                // Same layout as the spectrum list: item i is at 1+2i (display string) and 2+2i
                // (value).
                m_UMTSAvgItems[count].DisplayString = Parameters[1 + 2 * count].Trim().Trim(new char[] { '"' });
                m_UMTSAvgItems[count].Value = Double.Parse(Parameters[2 + 2 * count], NFI);
            }
        }

        protected override void Parse()
        {
            try
            {
                // The count is not checked against the reply length. A short reply is caught as a
                // parser error and leaves the later slots null.
                int count = Int32.Parse(m_PreparserOutput[0]);
                m_UMTSAvgItems = new UMTSAvgItem[count];
                ParseUMTSAvgItems(m_PreparserOutput); ;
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

        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
        #endregion
    }

    /// <summary>
    ///		Command to get the detector average configuration settings from an instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class UMTSAvgConfigGetCommand : AbstractCommand
    {
        #region public variables
        public ResponseHandlerDelegate<UMTSAvgConfigGetCommand> ResponseHandler;
        #endregion

        #region private variables
        private UMTSAvgMethod m_AvgMethod;
        private double m_NumberAvgValue;
        private double m_TimeAvgValue;
        #endregion

        #region public proporties
        /// <summary>
        /// Currently used UMTSAvgMethod of the instrument
        /// </summary>
        public UMTSAvgMethod AvgMethod
        {
            get { return m_AvgMethod; }
        }

        /// <summary>
        /// Currently used number of averages NV of the instrument
        /// </summary>
        public double NumberAvgValue
        {
            get { return m_NumberAvgValue; }
        }

        /// <summary>
        /// Currently used averaging time TV of the instrument
        /// </summary>
        public double TimeAvgValue
        {
            get { return m_TimeAvgValue; }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Override to return a valid Get command string
        /// </summary>
        public override string Tx
        {
            get
            {
                return "UMTS_AVG_CONFIG?";
            }
        }

        private void ParseUMTSAvg(List<string> Parameters)
        {
            // An unknown or differently cased method name throws and becomes a parser error.
            m_AvgMethod = (UMTSAvgMethod)Enum.Parse(typeof(UMTSAvgMethod), Parameters[0].Trim());
            m_NumberAvgValue = Double.Parse(Parameters[1], NFI);
            m_TimeAvgValue = Double.Parse(Parameters[2], NFI);
        }

        protected override void Parse()
        {
            try
            {
                // Exactly four entries are required. Only the first three are read.
                if (m_PreparserOutput.Count == 4)
                {
                    ParseUMTSAvg(m_PreparserOutput);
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
                this.m_PreparserOutput = null;
            }
        }

        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
        #endregion
    }

    /// <summary>
    ///		Command to transfer the UMTS average configuration and settings to an instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class UMTSAvgConfigSetCommand : AbstractCommand
    {
        #region public variables
        public ResponseHandlerDelegate<UMTSAvgConfigSetCommand> ResponseHandler;

        public UMTSAvgMethod AvgMethod;
        public double NumberAvgValue;
        public double TimeAvgValue;
        #endregion

        #region overrides
        /// <summary>
        /// Override to return a valid Set command string
        /// </summary>
        public override string Tx
        {
            get
            {
                // The parameter order mirrors the UMTS_AVG_CONFIG? reply. Numbers use the same NFI
                // as parsing.
                return "UMTS_AVG_CONFIG " +
                    AvgMethod.ToString() + ParameterSeparator +
                    NumberAvgValue.ToString(NFI) + ParameterSeparator +
                    TimeAvgValue.ToString(NFI);
            }
        }

        protected override void Parse()
        {
            // Commands without responseparameters don't need a Parser, so we simply set the PreparserOutput to null
            m_PreparserOutput = null;
        }

        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
        #endregion
    }

}
