/*
 * Reads the preamp state and maps both normal replies and instrument errors onto Preamp_States.
 * AllowErrors returns true, and Parse takes its result from Error. One specific error number means
 * unplugged, no error means the reply text is read, and any other error means not supported.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Get the current status of the preamp
    /// </summary>
    public class PreampGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<PreampGetCommand> ResponseHandler;

        public enum Preamp_States
        {
            OFF,
            ON,
            UNPLUGGED,
            NOT_SUPPORTED
        }

        /// <summary>
        /// Starts as NOT_SUPPORTED and keeps its previous value when Parse records a parser error.
        /// </summary>
        Preamp_States m_PreampState = Preamp_States.NOT_SUPPORTED;

        public Preamp_States PreampState
        {
            get 
            {
                return m_PreampState;
            }
        }

        public override string Tx 
        { 
            get 
            {
                return "ANT_HANDLE_PREAMP?"; 
            } 
        }

        public override bool AllowErrors
        {
            get
            {
                return true;
            }
        }

        protected override void Parse()
        {
            try
            {
                // A missing Error object is treated as an unreadable reply, because every accepted
                // outcome goes through Error.
                if (Error != null)
                {
                    // Error number 411 is checked first and maps to UNPLUGGED before the category
                    // is looked at.
                    if (Error.ErrorNo == 411)
                        m_PreampState = Preamp_States.UNPLUGGED;
                    else if (Error.Category == ErrorCategory.NoError)
                    {
                        // Entry 0 containing "ON" means ON; any other text, such as "OFF", means
                        // OFF.
                        if (m_PreparserOutput[0].Contains("ON")) 
                            m_PreampState = Preamp_States.ON;
                        else 
                            m_PreampState = Preamp_States.OFF;
                    }
                    else
                        m_PreampState = Preamp_States.NOT_SUPPORTED; 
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
