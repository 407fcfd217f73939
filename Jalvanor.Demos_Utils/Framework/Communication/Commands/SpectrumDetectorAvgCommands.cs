using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    ///		Command to retrieve the list of given Average display strings and values from an instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class SpectrumAvgListGetCommand : AbstractCommand
    {
        /// <summary>
        /// One selectable average setting. ToString returns DisplayString so the item can be shown
        /// directly in a list control.
        /// </summary>
        public class SpectrumAvgItem
        {
            public double Value;

            public SpectrumAvgItem() { }
            public SpectrumAvgItem(string DisplayString, double Value)
            {
                this.DisplayString = DisplayString;
                this.Value = Value;
            }

            public override string ToString()
            {
                return DisplayString;
            }

            public string DisplayString = String.Empty;
        }

        #region public variables
        public ResponseHandlerDelegate<SpectrumAvgListGetCommand> ResponseHandler;
        public SpectrumAvgMethod AvgMethod;
        private SpectrumAvgItem[] m_SpectrumAvgItems;
        #endregion

        #region public properties
        /// <summary>
        /// Number of Avg items in the list
        /// </summary>
        public int Count
        {
            // Valid only after Parse has created the array. Before that, the array is null.
            get { return m_SpectrumAvgItems.Length; }
        }

        /// <summary>
        /// Accessor to retrieve the Avg item of a certain index
        /// </summary>
        public SpectrumAvgItem this[int Index]
        {
            get { return m_SpectrumAvgItems[Index]; }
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
                // The method is sent by its enum name, so the enum names must match the
                // instrument's keywords.
                return "SPECTRUM_AVG_LIST? " + AvgMethod.ToString();
            }
        }

        private void ParseSpectrumAvgItems(List<string> Parameters)
        {
            for (int count = 0; count < m_SpectrumAvgItems.Length; count++)
            {
                m_SpectrumAvgItems[count] = new SpectrumAvgItem();
                // The reply is laid out as count, then display/value pairs, so item i sits at 1+2i
                // and 2+2i. For example, a count of 2 reads indices 1,2 and 3,4 and needs at least
                // 5 entries. Whitespace and surrounding quotes are removed from the display
                // string.
                m_SpectrumAvgItems[count].DisplayString = Parameters[1 + 2 * count].Trim().Trim(new char[] { '"' });
                m_SpectrumAvgItems[count].Value = Double.Parse(Parameters[2 + 2 * count], NFI);
            }
        }

        protected override void Parse()
        {
            try
            {
                // The count is not checked against the reply length. If the reply is too short,
                // the index exception is caught below: earlier items stay filled and later slots
                // stay null. A negative count throws when the array is created and also ends up as
                // a parser error.
                int count = Int32.Parse(m_PreparserOutput[0]);
                m_SpectrumAvgItems = new SpectrumAvgItem[count];
                ParseSpectrumAvgItems(m_PreparserOutput); ;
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
    ///		Command to get the spectrum average configuration settings from an instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class SpectrumAvgConfigGetCommand : AbstractCommand
    {
        #region private variables
        /// <summary>
        /// Holds the values of the last successfully parsed SPECTRUM_AVG_CONFIG? reply.
        /// </summary>
        private SpectrumAvgMethod m_AvgMethod;
        private double m_NumberAvgValue;
        private double m_TimeAvgValue;
        #endregion

        #region public variables
        public ResponseHandlerDelegate<SpectrumAvgConfigGetCommand> ResponseHandler;
        #endregion

        #region public proporties
        /// <summary>
        /// Currently used SpectrumAvgMethod of the instrument
        /// </summary>
        public SpectrumAvgMethod AvgMethod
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
                return "SPECTRUM_AVG_CONFIG?";
            }
        }

        private void ParseSpectrumAvg(List<string> Parameters)
        {
            // Enum.Parse matches the name case-sensitively. An unknown name throws and becomes a
            // parser error.
            m_AvgMethod = (SpectrumAvgMethod)Enum.Parse(typeof(SpectrumAvgMethod), Parameters[0].Trim());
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
                    ParseSpectrumAvg(m_PreparserOutput);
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
    ///		Command to transfer the detector average configuration and settings to an instrument. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class SpectrumAvgConfigSetCommand : AbstractCommand
    {
        #region public variables
        public ResponseHandlerDelegate<SpectrumAvgConfigSetCommand> ResponseHandler;

        public SpectrumAvgMethod AvgMethod;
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
                // The parameter order here mirrors the order of the SPECTRUM_AVG_CONFIG? reply.
                // Numbers are formatted with the same NFI used when parsing replies.
                return "Spectrum_AVG_CONFIG " +
                    AvgMethod.ToString() + ParameterSeparator +
                    NumberAvgValue.ToString(NFI) + ParameterSeparator +
                    TimeAvgValue.ToString(NFI);
            }
        }

        /// <summary>
        /// Clearing the output keeps the rule that every Parse leaves m_PreparserOutput null.
        /// </summary>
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
    ///		Command to set the spectrum measurement SPECTRUM_ONLY. 
    /// </summary>
    /// <remarks>
    /// 
    ///		<seealso cref="AbstractCommand"/>
    /// </remarks>
    public class SpectrumOnlySetCommand : AbstractCommand
    {
        #region public variables
        public ResponseHandlerDelegate<SpectrumOnlySetCommand> ResponseHandler;
        #endregion

        #region overrides
        /// <summary>
        /// Override to return a valid Set command string
        /// </summary>
        public override string Tx
        {
            get
            {
                return "SPECTRUM_MODE SPECTRUM_ONLY";
            }
        }

        /// <summary>
        /// Returns true, unlike the other commands here, so an error reply to the mode switch is
        /// accepted for this command.
        /// </summary>
        public override bool AllowErrors
        {
            get
            {
                return true;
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
