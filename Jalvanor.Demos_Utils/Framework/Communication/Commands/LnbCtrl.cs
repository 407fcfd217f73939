/*
 * Defines query and set commands for the LNB control band, polarisation, voltage correction and
 * diagnostics, plus a reset command. Each query sends a fixed Tx string ending in a question mark.
 * Its Parse reads the preparser list, checks how many entries it has and turns the leading entries
 * into booleans by substring match. A wrong count or any thrown exception is recorded as a parser
 * error. Set commands build Tx from their public flags and read nothing back, and every OnResponse
 * passes the finished command to ResponseHandler when one is attached.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class LnbCtrlBandGetCommand : AbstractCommand
    {
        /// <summary>
        /// Optional callback; OnResponse hands it this command, whose IsHighband reflects the most
        /// recent Parse.
        /// </summary>
        public ResponseHandlerDelegate<LnbCtrlBandGetCommand> ResponseHandler;
        bool m_IsHighBand;

        public bool IsHighband
        {
            get { return m_IsHighBand; }
        }

        public override string Tx
        {
            get
            {
                return "LNB_CTRL_BAND?";
            }
        }

        protected override void Parse()
        {
            try
            {
                // The reply must have exactly two entries, and only the first is inspected. Any
                // other count becomes a parser error, and so does a null list, because its Count
                // throws and the exception is caught below.
                if (m_PreparserOutput.Count == 2)
                {
                    // This is a case-sensitive substring test. Any first entry containing HIGH
                    // reads as high band, and anything else, LOW included, reads as low band.
                    m_IsHighBand = m_PreparserOutput[0].Contains("HIGH");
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
 	            // Runs on success and on failure alike, so the preparser list is released after
 	            // every parse.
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
    /// The ResponseHandler used in OnResponse is not declared here, so it is inherited from
    /// LnbCtrlBaseSetCommand.
    /// </summary>
    public class LnbCtrlBandSetCommand : LnbCtrlBaseSetCommand
    {
        public bool HighBand;

        public override string Tx
        {
            get
            {
                // Example: HighBand true gives LNB_CTRL_BAND HIGH and false gives LNB_CTRL_BAND
                // LOW; a bool allows no third state.
                string tx = "LNB_CTRL_BAND ";
                if (HighBand)
                {
                    tx += "HIGH";
                }
                else
                {
                    tx += "LOW";
                }
                return tx;
            }
        }

        protected override void Parse()
        {
            // A set reply carries no values to read, so the list is only released.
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

    public class LnbCtrlPolGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LnbCtrlPolGetCommand> ResponseHandler;
        bool m_IsHorizontal;

        public bool IsHorizontal
        {
            get { return m_IsHorizontal; }
        }

        public override string Tx
        {
            get
            {
                return "LNB_CTRL_POL?";
            }
        }

        protected override void Parse()
        {
            try
            {
                // Same two-entry rule as the band query: a wrong count or any exception becomes a
                // parser error.
                if (m_PreparserOutput.Count == 2)
                {
                    // The flag is set only when the first entry contains HORIZONTAL; VERTICAL or
                    // anything else leaves it false.
                    m_IsHorizontal = m_PreparserOutput[0].Contains("HORIZONTAL");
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

    public class LnbCtrlPolSetCommand : LnbCtrlBaseSetCommand
    {
        public bool Horizontal;

        public override string Tx
        {
            get
            {
                // Example: Horizontal true gives LNB_CTRL_POL HORIZONTAL and false gives
                // LNB_CTRL_POL VERTICAL.
                string tx = "LNB_CTRL_POL ";
                if (Horizontal)
                {
                    tx += "HORIZONTAL";
                }
                else
                {
                    tx += "VERTICAL";
                }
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

    public class LnbCtrlVoltageCorrectionGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LnbCtrlVoltageCorrectionGetCommand> ResponseHandler;
        bool m_IsOn;

        public bool IsOn
        {
            get { return m_IsOn; }
        }

        public override string Tx
        {
            get
            {
                return "LNB_CTRL_VOLTAGE_CORRECTION?";
            }
        }

        protected override void Parse()
        {
            try
            {
                if (m_PreparserOutput.Count == 2)
                {
                    // OFF does not contain ON, so this substring test tells the two words apart.
                    // Any other entry that happens to contain ON would also read as on.
                    m_IsOn = m_PreparserOutput[0].Contains("ON");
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

    public class LnbCtrlVoltageCorrectionSetCommand : LnbCtrlBaseSetCommand
    {
        public bool On;

        public override string Tx
        {
            get
            {
                // Example: On true gives LNB_CTRL_VOLTAGE_CORRECTION ON and false gives
                // LNB_CTRL_VOLTAGE_CORRECTION OFF.
                string tx = "LNB_CTRL_VOLTAGE_CORRECTION ";
                if (On)
                {
                    tx += "ON";
                }
                else
                {
                    tx += "OFF";
                }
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

    public class LnbCtrlDiagGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<LnbCtrlDiagGetCommand> ResponseHandler;
        bool m_IsCurrentOVL;
        bool m_IsThermalOVL;

        public bool IsCurrentOVL
        {
            get { return m_IsCurrentOVL; }
        }
        public bool IsThermalOVL
        {
            get { return m_IsThermalOVL; }
        }

        public override string Tx
        {
            get
            {
                return "LNB_CTRL_DIAG?";
            }
        }

        protected override void Parse()
        {
            try
            {
                // Three entries are expected: the current overload flag, the thermal overload
                // flag, and a third entry that is not read.
                if (m_PreparserOutput.Count == 3)
                {
                    // Each overload flag is true only when its entry contains YES, matched
                    // case-sensitively.
                    m_IsCurrentOVL = m_PreparserOutput[0].Contains("YES");
                    m_IsThermalOVL = m_PreparserOutput[1].Contains("YES");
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
    /// Sends a bare LNB_CTRL_RESET with no arguments and, like the other set commands, reads
    /// nothing from the reply.
    /// </summary>
    public class LnbCtrlReset : LnbCtrlBaseSetCommand
    {
        public override string Tx
        {
            get
            {
                return "LNB_CTRL_RESET";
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
}
