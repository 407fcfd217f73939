/*
 * Asks the instrument for its averaging time and reads it back. Tx sends a fixed query. Parse
 * checks the pre-parsed reply and either fills m_TimeAvgValue or records a parser error.
 * OnResponse then passes this command to ResponseHandler, so the handler should read TimeAvgValue
 * and Error only after Parse has run.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Get the actual configuration of SAVG instrument
    /// </summary>
    public class LevelAvgConfigGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LevelAvgConfigGetCommand> ResponseHandler;

        /// <summary>
        /// Positions in the pre-parsed reply. E is not an index that gets read; it is the entry
        /// count a valid reply must have.
        /// </summary>
        private enum ReturnValues
        {
            Value = 0,
            E = 2
        }

        private LevelAvgMethod m_AvgMethod;
        private double m_TimeAvgValue;

        public LevelAvgMethod AvgMethod
        {
            get
            {
                return m_AvgMethod;
            }
        }

        public double TimeAvgValue
        {
            get
            {
                return m_TimeAvgValue;
            }
        }


        public override string Tx
        {
            get { return "LEVEL_AVG_CONFIG?"; }
        }

        private void ParseLevelAvg(List<string> Parameters)
        {
            // Entry 0 is parsed with NFI. A value that is not a number throws, and Parse turns
            // that into a parser error.
            m_TimeAvgValue = double.Parse(Parameters[(int)ReturnValues.Value], NFI);
        }
        protected override void Parse()
        {
            try
            {
                // Only a reply with exactly two entries is accepted. Any other count leaves
                // TimeAvgValue at its previous value.
                if (m_PreparserOutput.Count == (int)ReturnValues.E)
                {
                    ParseLevelAvg(m_PreparserOutput);
                }
                else
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // The pre-parsed reply is dropped on every path, whether parsing worked or not.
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
}
