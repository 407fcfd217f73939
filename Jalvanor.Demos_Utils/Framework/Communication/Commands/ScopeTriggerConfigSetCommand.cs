/*
 * Sends a trigger configuration built from six public fields. Tx joins mode, level, slope, delay,
 * date and time after "SCOPE_TRIGGER_CONFIG ", with ParameterSeparator between them. The copy
 * constructor starts a new command from a previous one's values. The reply carries nothing that
 * Parse reads.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ScopeTriggerConfigSetCommand : AbstractCommand
    {
        #region Public Eventhanlder Members

        /// <summary>
        /// 
        /// </summary>
        public ResponseHandlerDelegate<ScopeTriggerConfigSetCommand> ResponseHandler = null;

        #endregion

        #region PUBLIC Members

        /// <summary>
        /// 
        /// </summary>
        public ScopeTriggerMode TriggerMode;

        /// <summary>
        /// 
        /// </summary>
        public double TriggerLevel;

        /// <summary>
        /// 
        /// </summary>
        public ScopeSlopeMode Slope;

        /// <summary>
        /// 
        /// </summary>
        public double Delay;

        /// <summary>
        /// 
        /// </summary>
        public String Date = "01.01.01";

        /// <summary>
        /// 
        /// </summary>
        public String Time = "00:00:00";

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        public ScopeTriggerConfigSetCommand()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public ScopeTriggerConfigSetCommand(ScopeTriggerConfigSetCommand LastConfiguration)
        {
            // Copies only the six configuration fields; ResponseHandler is not copied, so the new
            // command starts with no handler. A null LastConfiguration throws
            // NullReferenceException.
            TriggerMode     = LastConfiguration.TriggerMode;
            TriggerLevel    = LastConfiguration.TriggerLevel;
            Slope           = LastConfiguration.Slope;
            Delay           = LastConfiguration.Delay;
            Date            = LastConfiguration.Date;
            Time            = LastConfiguration.Time;
        }

        #endregion

        #region PUBLIC Overloads

        /// <summary>
        /// 
        /// </summary>
        public override string Tx
        {
            get
            {
                // Enums are sent by member name and numbers through NFI, so FREE_RUN mode is sent
                // as "FREE_RUN". Date and Time are sent as stored, keeping their default texts if
                // never set.
                return "SCOPE_TRIGGER_CONFIG " + TriggerMode.ToString() + ParameterSeparator +
                       TriggerLevel.ToString(NFI) + ParameterSeparator +
                       Slope.ToString() + ParameterSeparator +
                       Delay.ToString(NFI) + ParameterSeparator +
                       Date + ParameterSeparator +
                       Time;
            }
        }

        #endregion

        #region PROTECTED Overloads

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            // The reply is not read, so parsing never sets an error.
            m_PreparserOutput = null;
        }

        /// <summary>
        /// 
        /// </summary>
        protected internal override void OnResponse()
        {
            // Runs the handler with this command after the reply arrives.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }

        #endregion

    }
}
