/*
 * Queries and sets the scope result type and the scope measurement configuration. Get commands
 * check the length of the preparser list and convert its entries into typed fields, recording a
 * parser error on a wrong length or any exception. Set commands format public fields into Tx and
 * read nothing back. ScopeConfigSetCommand writes its seven values in the same order
 * ScopeConfigGetCommand reads them, and can be seeded from a prior get result; OnResponse passes
 * the finished command to ResponseHandler when one is attached.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ScopeResultTypeGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ScopeResultTypeGetCommand> ResponseHandler;
        private ScopeResultTypes m_ResultType;

        public ScopeResultTypes ResultType
        {
            get { return m_ResultType; }
        }

        public override string Tx
        {
            get
            {
                return "SCOPE_RESULTTYPE?";
            }
        }

        protected override void Parse()
        {
            try
            {
                // Two entries are expected, and only the first holds the result type.
                if (m_PreparserOutput.Count == 2)
                {
                    // The entry is trimmed, stripped of double quotes and upper-cased before
                    // parsing, so a quoted lower-case name still matches. A name that is no
                    // ScopeResultTypes member throws and becomes a parser error.
                    m_ResultType = (ScopeResultTypes)Enum.Parse(typeof(ScopeResultTypes), (m_PreparserOutput[0].Trim().Trim(new char[] { '\"' }).ToUpper()));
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

    public class ScopeResultTypeSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ScopeResultTypeSetCommand> ResponseHandler;
        public ScopeResultTypes ResultType;

        public override string Tx
        {
            get
            {
                // Sends the enum member name exactly as ToString produces it, with no quotes.
                return "SCOPE_RESULTTYPE " + ResultType.ToString();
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

    public class ScopeConfigGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ScopeConfigGetCommand> ResponseHandler;

        private double m_Fcent;
        private double m_RBW;
        private bool m_IsVBWOn;
        private double m_VBW;
        private double m_SweepTime;
        private double m_TimeRes;
        private double m_RL;

        public double Fcent
        {
            get { return m_Fcent; }
        }

        public double RBW
        {
            get { return m_RBW; }
        }

        public bool IsVBWOn
        {
            get { return m_IsVBWOn; }
        }

        public double VBW
        {
            get { return m_VBW; }
        }

        public double SweepTime
        {
            get { return m_SweepTime; }
        }

        public double TimeRes
        {
            get { return m_TimeRes; }
        }

        public double RL
        {
            get { return m_RL; }
        }

        public override string Tx
        {
            get
            {
                return "SCOPE_CONFIG?";
            }
        }

        /// <summary>
        /// Reads seven values in fixed order: Fcent, RBW, the VBW flag, VBW, SweepTime, TimeRes and
        /// RL. If an entry fails to parse, the fields assigned before it keep their new values.
        /// </summary>
        private void ParseConfig(List<string> Parameters)
        {
            m_Fcent = double.Parse(Parameters[0], NFI);
            m_RBW = double.Parse(Parameters[1], NFI);
            // True for any entry containing ON; OFF does not match.
            m_IsVBWOn = Parameters[2].Contains("ON");
            m_VBW = double.Parse(Parameters[3], NFI);
            m_SweepTime = double.Parse(Parameters[4], NFI);
            m_TimeRes = double.Parse(Parameters[5], NFI);
            m_RL = double.Parse(Parameters[6], NFI);
        }

        protected override void Parse()
        {
            try
            {
                // Eight entries are expected; ParseConfig reads only the first seven.
                if (m_PreparserOutput.Count == 8)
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

    public class ScopeConfigSetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ScopeConfigSetCommand> ResponseHandler;

        public double Fcent;
        public double RBW;
        public bool IsVBWOn;
        public double VBW;
        public double SweepTime;
        public double TimeRes;
        public double RL;

        public ScopeConfigSetCommand()
        {
        }

        /// <summary>
        /// Copies all seven values from a prior get, so a caller can change one and resend the
        /// others unchanged. A null LastConfiguration throws on the first access.
        /// </summary>
        public ScopeConfigSetCommand(ScopeConfigGetCommand LastConfiguration)
        {
            Fcent = LastConfiguration.Fcent;
            RBW = LastConfiguration.RBW;
            IsVBWOn = LastConfiguration.IsVBWOn;
            VBW = LastConfiguration.VBW;
            SweepTime = LastConfiguration.SweepTime;
            TimeRes = LastConfiguration.TimeRes;
            RL = LastConfiguration.RL;
        }

        public override string Tx
        {
            get
            {
                // Uses the same order in which ScopeConfigGetCommand.ParseConfig reads, with
                // IsVBWOn written as ON or OFF. Example: Fcent 1e9, RBW 1e6 and IsVBWOn false give
                // Scope_CONFIG 1000000000, 1000000 and OFF, followed by VBW, SweepTime, TimeRes
                // and RL, all joined by ParameterSeparator.
                return "Scope_CONFIG " + Fcent.ToString(NFI) + ParameterSeparator +
                    RBW.ToString(NFI) + ParameterSeparator +
                    (IsVBWOn ? "ON" : "OFF") + ParameterSeparator +
                    VBW.ToString(NFI) + ParameterSeparator +
                    SweepTime.ToString(NFI) + ParameterSeparator +
                    TimeRes.ToString(NFI) + ParameterSeparator +
                    RL.ToString(NFI);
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
