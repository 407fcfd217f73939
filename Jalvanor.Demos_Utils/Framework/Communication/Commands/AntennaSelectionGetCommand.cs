using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the currently selected antenna.
    /// </summary>
    public class AntennaSelectionGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<AntennaSelectionGetCommand> ResponseHandler;

        private string m_DataSource = "";
        /// <summary>
        /// Returns the data source of the device.
        /// </summary>
        public string DataSource
        {
            get
            {
                return this.m_DataSource;
            }
        }

        private string m_LongName = "";
        /// <summary>
        /// Returns the long name of the currently selected antenna.
        /// </summary>
        public string LongName
        {
            get { return m_LongName; }
        }

        private string m_ShortName = "";
        /// <summary>
        /// Returns the short name of the currently selected antenna.
        /// </summary>
        public string ShortName
        {
            get { return m_ShortName; }
        }

        private string m_Fmin = "";
        /// <summary>
        /// Returns the minimum frequency of the currently selected antenna.
        /// </summary>
        public string Fmin
        {
            get { return m_Fmin; }
        }

        private string m_Fmax = "";
        /// <summary>
        /// Returns the maximum frequency of the currently selected antenna.
        /// </summary>
        public string Fmax
        {
            get { return m_Fmax; }
        }

        private string m_Property = "";
        /// <summary>
        /// Returns the property of the antenna.
        /// </summary>
        public string Property
        {
            get
            {
                return this.m_Property;
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"ANT_SEL?";
            }
        }

        /// <summary>
        /// Parses the antenna information.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseAntennaSelection(List<string> Parameters)
        {
            this.m_DataSource = Parameters[0].Trim();
            // Names and frequencies lose surrounding quotes, but DataSource and Property are only
            // whitespace-trimmed, so any quotes in them are kept.
            this.m_LongName = Parameters[1].Trim().Trim('\"');
            this.m_ShortName = Parameters[2].Trim().Trim('\"');
            this.m_Fmin = Parameters[3].Trim().Trim('\"');
            this.m_Fmax = Parameters[4].Trim().Trim('\"');
            this.m_Property = Parameters[5].Trim();
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            // Parse leaves every property at its previous value unless the reply has the exact
            // shape below, so callers should check the command's error before reading them.
            try
            {
                // Exactly seven entries are required. ParseAntennaSelection reads indices 0 to 5
                // and never reads the seventh. Any other count sets a parser error.
                if (this.m_PreparserOutput.Count == 5 + 2)
                {   // First parameter is DataSource
                    this.ParseAntennaSelection(this.m_PreparserOutput);
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }

            }
            catch (Exception)
            {
                // Fields assigned before an exception keep their new values, so a failure part-way
                // leaves a mix of old and new data.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // This runs on every path. A second Parse on the same instance finds null and
                // reports a parser error.
                m_PreparserOutput = null; // Clean up
            }
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
    }
}
