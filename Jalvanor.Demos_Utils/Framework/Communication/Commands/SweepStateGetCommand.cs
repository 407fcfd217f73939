using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get the sweep-state.
    /// </summary>
    public class SweepStateGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<SweepStateGetCommand> ResponseHandler;

        private uint m_SweepCounter, m_SweepTime, m_SweepProgress, m_AverageProgress;
        /// <summary>
        /// Returns the sweep-counter value from last power-on of the device.
        /// </summary>
        public uint SweepCounter
        {
            get { return m_SweepCounter; }
        }

        /// <summary>
        /// Returns the sweep-time value that has been used for the actual trace (in ms).
        /// </summary>
        public uint SweepTime
        {
            get { return m_SweepTime; }
        }

        /// <summary>
        /// Return the measure progrss of the actual trace measurement (in total number of trace points).
        /// </summary>
        public uint SweepProgress
        {
            get { return m_SweepProgress; }
        }

        /// <summary>
        /// Returns the average count progress of the actual trace measurement.
        /// </summary>
        public uint AverageProgress
        {
            get { return m_AverageProgress; }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"SWEEP_STATE?";
            }
        }

        /// <summary>
        /// Parses the sweep-state of the device.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseSweepState(List<string> Parameters)
        {
            // UInt32.Parse throws on negative, non-numeric or out-of-range text, and the catch in
            // Parse turns that into a parser error. A failure on a later value leaves the earlier
            // fields already updated and the rest holding their previous values.
            this.m_SweepCounter = UInt32.Parse(Parameters[0]);
            this.m_SweepTime = UInt32.Parse(Parameters[1]);
            this.m_SweepProgress = UInt32.Parse(Parameters[2]);
            this.m_AverageProgress = UInt32.Parse(Parameters[3]);
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                // Five entries are expected: four unsigned values in the order counter, time,
                // progress, average progress, plus a trailing entry that is not read.
                if (this.m_PreparserOutput.Count == 5)
                {
                    this.ParseSweepState(this.m_PreparserOutput);
                }
                else
                {   // Data does not match format
                    m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
                }
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                // Runs whether parsing succeeded, failed the count check or threw.
                m_PreparserOutput = null; // Clean up
            }
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
                this.ResponseHandler(this);
        }
    }
}
