using System;
using System.Globalization;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command to set the internal time of the device.
    /// </summary>
    public class TimeSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<TimeSetCommand> ResponseHandler;

        /// <summary>
        /// Time of the device in format HH:mm:ss.
        /// </summary>
        public string Time = "";

        /// <summary>
        /// New time of the device.
        /// </summary>
        public DateTime dtTime
        {
            // Write-only helper that just fills Time, so Time can also be set directly with a
            // ready string.
            set
            {
                // HH is the 24-hour clock, so 14:05:09 stays 14:05:09 and does not become
                // 02:05:09. A colon in a custom format is the culture's time separator, and the
                // fixed de-DE culture makes it a colon.
                this.Time = value.ToString("HH:mm:ss", new CultureInfo("de-DE"));
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                // Time is sent without a check; the default empty string sends "TIME " with
                // nothing after the space.
                return @"TIME " + this.Time;
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            // The reply carries no fields to read, so the preparser output is only dropped.
            m_PreparserOutput = null; // Clean up
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            // The handler is optional; with none assigned, the response is ignored.
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
    }
}
