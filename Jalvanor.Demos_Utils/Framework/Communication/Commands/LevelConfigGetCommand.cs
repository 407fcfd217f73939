/*
 * Reads the instrument's measurement setup: center frequency, resolution bandwidth, video
 * bandwidth state and value, and reference level. Tx sends a fixed query. Parse accepts only a
 * reply of the expected length and hands it to ParseConfig, which fills the five private fields
 * behind the read-only properties. A LevelConfigSetCommand can take this object in its constructor
 * to copy all five values.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Get the current configuration of the instrument
    /// </summary>
    public class LevelConfigGetCommand : AbstractCommand 
    {
        public ResponseHandlerDelegate<LevelConfigGetCommand> ResponseHandler;
        
        /// <summary>
        /// Positions of the values in the pre-parsed reply. E is the entry count a valid reply must
        /// have, one more than the five values read.
        /// </summary>
        private enum ReturnValues
        {
            FCent = 0,
            RBW = 1,
            VideoBWOn = 2,
            VBW = 3,
            RL = 4,
            E = 6
        }

        private double m_Fcent;
        private double m_RBW;
        private bool m_IsVBWOn;
        private double m_VBW;
        private double m_RL;

        /// <summary>
        /// Center frequency
        /// </summary>
        public double Fcent
        {
            get
            {
                return m_Fcent;
            }
        }

        /// <summary>
        /// Resolution bandwidth
        /// </summary>
        public double RBW
        {
            get 
            {
                return m_RBW;
            }
        }

        /// <summary>
        /// Is the VBW on?
        /// </summary>
        public bool IsVBWOn
        {
            get
            {
                return m_IsVBWOn;
            }
        }

        /// <summary>
        /// Value of the VBW
        /// </summary>
        public double VBW
        {
            get
            {
                return m_VBW;
            }
        }

        /// <summary>
        /// Value of Reference level
        /// </summary>
        public double RL
        {
            get
            {
                return m_RL;
            }
        }

        public override string Tx
        {
            get { return "LEVEL_CONFIG?"; }
        }



        private void ParseConfig(List<string> Parameters)
        {
            m_Fcent = double.Parse(Parameters[(int)ReturnValues.FCent], NFI);
            m_RBW = double.Parse(Parameters[(int)ReturnValues.RBW], NFI);
            // Any text containing "ON" counts as on, so "ON" gives true and "OFF" gives false.
            m_IsVBWOn = Parameters[(int)ReturnValues.VideoBWOn].Contains("ON");
            m_VBW = double.Parse(Parameters[(int)ReturnValues.VBW], NFI);
            // Fields are assigned in order. If a later value fails to parse, the earlier fields
            // already hold the new reply's values.
            m_RL = double.Parse(Parameters[(int)ReturnValues.RL], NFI);
        }

        

        protected override void Parse()
        {
            try
            {
                // Any count other than six leaves all five values untouched and records a parser
                // error.
                if (m_PreparserOutput.Count == (int)ReturnValues.E)
                {
                    ParseConfig(m_PreparserOutput);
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
