using System;
using System.Globalization;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a command to set the internal date of the device.
    /// </summary>
    public class DateSetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this command has been received..
        /// </summary>
        public ResponseHandlerDelegate<DateSetCommand> ResponseHandler;

        /// <summary>
        /// Date of the device in format dd.MM.yy
        /// </summary>
        public string Date = "";

        /// <summary>
        /// New date of the device.
        /// </summary>
        public DateTime dtDate
        {
            // Write-only helper that just fills Date, so Date can also be set directly with a
            // ready string.
            set
            {
                // A fixed culture keeps the text independent of the machine's culture settings;
                // the day and month are padded to two digits and the year is cut to its last two.
                this.Date = value.ToString("dd.MM.yy", new CultureInfo("de-DE"));
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                // Date is sent without a check; the default empty string sends "DATE " with
                // nothing after the space.
                return @"DATE " + this.Date;
            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            m_PreparserOutput = null; // Clean up
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (ResponseHandler != null)
                ResponseHandler(this);
        }
    }
}
