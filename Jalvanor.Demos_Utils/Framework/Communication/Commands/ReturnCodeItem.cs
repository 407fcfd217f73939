/*
 * Holds one return code's number, type and description, read from three consecutive reply entries.
 * The constructor advances the caller's index past them, so ReturnCodeGetCommand and
 * ReturnCodeListGetCommand can read several items in a row.
 */
using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    public class ReturnCodeItem
    {
        protected int m_CodeNumber;
        protected string m_Description = String.Empty;
        protected ReturnCodeTypes m_ReturnCodeType;

        public int CodeNumber
        {
            get
            {
                return m_CodeNumber;
            }
        }

        public ReturnCodeTypes ReturnCodeType
        {
            get
            {
                return m_ReturnCodeType;
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        public ReturnCodeItem(List<string> Parameters, ref int ActualIndex)
        {
            m_CodeNumber = int.Parse(Parameters[ActualIndex++]);
            // The text is trimmed, unquoted and upper-cased, and must then match a ReturnCodeTypes
            // name; otherwise Enum.Parse throws.
            m_ReturnCodeType = (ReturnCodeTypes)Enum.Parse(typeof(ReturnCodeTypes), Parameters[ActualIndex++].Trim().Trim(new char[] { '"' }).ToUpper());
            m_Description = Parameters[ActualIndex++].Trim().Trim(new char[] { '"' });
        }

        public override string ToString()
        {
            // Joins the number, type and description with "; ".
            return m_CodeNumber.ToString() + "; " + m_ReturnCodeType.ToString() + "; " + m_Description;
        }
    }
}
