/*
 * Asks the instrument to describe one return code. Tx sends CodeNumber. Parse builds a
 * ReturnCodeItem from the reply, which the ReturnCode property exposes, or records a parser error.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Gets definition data of a return code
    /// </summary>
    public class ReturnCodeGetCommand : AbstractCommand
    {
        public ResponseHandlerDelegate<ReturnCodeGetCommand> ResponseHandler;

        /// <summary>
        /// Number of the return code
        /// </summary>
        public int CodeNumber = 0;

        /// <summary>
        /// Null until a Parse succeeds. A failed Parse keeps the previous item.
        /// </summary>
        private ReturnCodeItem m_ReturnCode;

        /// <summary>
        /// Definition data of the return code
        /// </summary>
        public ReturnCodeItem ReturnCode
        {
            get
            {
                return m_ReturnCode;
            }
        }

        public override string Tx
        {
            get { return "RETURN_CODE? " + this.CodeNumber.ToString(); }
        }

        protected override void Parse()
        {
            try
            {
                // This only rules out an empty reply. A reply with fewer than four entries makes
                // ReturnCodeItem throw, which ends as a parser error.
                if (m_PreparserOutput.Count > 0)
                {
                    // Reading starts at entry 1, so entry 0 is skipped and entries 1 to 3 make the
                    // item.
                    int actualIndex = 1;
                    m_ReturnCode = new ReturnCodeItem(m_PreparserOutput, ref actualIndex);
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
}
