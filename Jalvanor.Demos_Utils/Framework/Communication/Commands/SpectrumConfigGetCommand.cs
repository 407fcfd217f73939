/*
 * Sends "SPECTRUM_CONFIG?" and parses the reply into the Fcent, Fspan, RBW, VBW-on flag, VBW and
 * RL values, exposed as read-only properties. Parse requires exactly seven parameters, and
 * ParseConfig reads elements 0 to 5. A wrong count or a failing parse sets a command parser error.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class SpectrumConfigGetCommand : AbstractCommand
    {
        #region Public Eventhanlder Members

        /// <summary>
        /// 
        /// </summary>
        public ResponseHandlerDelegate<SpectrumConfigGetCommand> ResponseHandler = null;

        #endregion

        #region PUBLIC Properties

        /// <summary>
        /// 
        /// </summary>
        public double Fcent
        {
            get
            {
                return m_Fcent;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double Fspan
        {
            get
            {
                return m_Fspan;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double RBW
        {
            get
            {
                return m_RBW;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsVBWOn
        {
            get
            {
                return m_VBWOn;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double VBW
        {
            get
            {
                return m_VBW;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double RL
        {
            get
            {
                return m_RL;
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private double m_Fcent;

        /// <summary>
        /// 
        /// </summary>
        private double m_Fspan;

        /// <summary>
        /// 
        /// </summary>
        private double m_RBW;

        /// <summary>
        /// 
        /// </summary>
        private bool m_VBWOn;

        /// <summary>
        /// 
        /// </summary>
        private double m_VBW;

        /// <summary>
        /// 
        /// </summary>
        private double m_RL;

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                return "SPECTRUM_CONFIG?";
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private void ParseConfig(List<string> Parameters)
        {
            /* General Infos */
            m_Fcent  = double.Parse(Parameters[0], NFI);
            // Every numeric field here is parsed with NFI.
            m_Fspan  = double.Parse(Parameters[1], NFI);
            m_RBW    = double.Parse(Parameters[2], NFI);
            // The flag is set when the text contains "ON". This text is not upper-cased first, so
            // "on" reads as off.
            m_VBWOn  = Parameters[3].Contains("ON");
            m_VBW    = double.Parse(Parameters[4], NFI);
            m_RL     = double.Parse(Parameters[5], NFI);
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Seven elements are required; element 6 is not read.
                if (m_PreparserOutput.Count == 7)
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
                // Fields set before the failing element keep their new values.
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // The parameter list is released in every case.
                m_PreparserOutput = null;
            }
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected internal override void OnResponse()
        {
            // Passes the command to the handler with the parsed values or the error.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }

        #endregion

    }
}
