/*
 * Sends "SCOPE_TRIGGER_CONFIG?" and parses the reply into trigger mode, trigger level, slope,
 * delay, date and time, exposed as read-only properties. Parse requires exactly seven parameters,
 * and ParseConfig reads elements 0 to 5. A wrong count or a failing parse sets a command parser
 * error. These six values are the same fields that ScopeTriggerConfigSetCommand sends.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ScopeTriggerConfigGetCommand : AbstractCommand
    {
        #region Public Eventhanlder Members

        /// <summary>
        /// 
        /// </summary>
        public ResponseHandlerDelegate<ScopeTriggerConfigGetCommand> ResponseHandler = null;

        #endregion

        #region PUBLIC Properties

        /// <summary>
        /// 
        /// </summary>
        public ScopeTriggerMode TriggerMode
        {
            get
            {
                return m_TriggerMode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double TriggerLevel
        {
            get
            {
                return m_TriggerLevel;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ScopeSlopeMode Slope
        {
            get
            {
                return m_Slope;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double Delay
        {
            get
            {
                return m_Delay;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Date
        {
            get
            {
                return m_Date;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Time
        {
            get
            {
                return m_Time;
            }
        }

        #endregion

        #region PRIVATE Members

        /// <summary>
        /// 
        /// </summary>
        private ScopeTriggerMode m_TriggerMode;

        /// <summary>
        /// 
        /// </summary>
        private double m_TriggerLevel;

        /// <summary>
        /// 
        /// </summary>
        private ScopeSlopeMode m_Slope;

        /// <summary>
        /// 
        /// </summary>
        private double m_Delay;

        /// <summary>
        /// 
        /// </summary>
        private string m_Date;

        /// <summary>
        /// 
        /// </summary>
        private string m_Time;

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                return "SCOPE_TRIGGER_CONFIG?";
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
            m_TriggerMode  = (ScopeTriggerMode)Enum.Parse(typeof(ScopeTriggerMode), Parameters[0].Trim().Trim(new char[] { '"' }).ToUpper());
            // The level, like the delay, is parsed with NFI.
            m_TriggerLevel = double.Parse(Parameters[1], NFI);
            // Mode and slope texts lose spaces and quotes and are upper-cased before Enum.Parse,
            // so a name with no matching member throws and becomes a parser error.
            m_Slope        = (ScopeSlopeMode)Enum.Parse(typeof(ScopeSlopeMode), Parameters[2].Trim().Trim(new char[] { '"' }).ToUpper());
            m_Delay        = double.Parse(Parameters[3], NFI);
            // Date and time are kept as text with spaces and double quotes removed; they are
            // neither checked nor converted.
            m_Date         = Parameters[4].Trim().Trim(new char[] { '"' });
            m_Time         = Parameters[5].Trim().Trim(new char[] { '"' });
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
                // Exactly 7 elements are needed; element 6 is not read by ParseConfig.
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
            // Passes the command to the handler with the parsed configuration or the error.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }

        #endregion
    }
}
