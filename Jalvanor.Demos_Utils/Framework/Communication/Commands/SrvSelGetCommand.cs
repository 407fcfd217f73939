/*
 * Reads which service device is selected. Parse accepts exactly three reply entries and stores the
 * first two, trimmed and unquoted, as the long and short name. Any other reply records a parser
 * error and keeps the previous names.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Get the selected service device
    /// </summary>
    public class SrvSelGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<SrvSelGetCommand> ResponseHandler;

        private string m_LongName = String.Empty;
        private string m_ShortName = String.Empty;

        public string LongName
        {
            get
            {
                return m_LongName;
            }
        }

        public string ShortName
        {
            get
            {
                return m_ShortName;
            }
        }

        public override string Tx
        {
            get { return "SRV_SEL?"; }
        }

        protected override void Parse()
        {
            try
            {
                // The third entry must be present but is never read.
                if (m_PreparserOutput.Count == 3)
                {
                    // Whitespace is trimmed before the quotes, so " \"X\" " becomes X.
                    m_LongName = m_PreparserOutput[0].Trim().Trim(new char[] { '"' });
                    m_ShortName = m_PreparserOutput[1].Trim().Trim(new char[] { '"' });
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
