using System;
using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Provides a query to get a list of RBW of the device.
    /// </summary>
    public class RBWListGetCommand : AbstractCommand
    {
        /// <summary>
        /// Delegate that will be called after the response for this query has been received..
        /// </summary>
        public ResponseHandlerDelegate<RBWListGetCommand> ResponseHandler;

        private RBW[] m_RBWs;
        /// <summary>
        /// Returns the number of RBWs hold by this instance.
        /// </summary>
        public int Count
        {
            get
            {
                return this.m_RBWs.Length;
            }
        }
        /// <summary>
        /// Returns an instance of RBW.
        /// </summary>
        /// <param name="Index">The index to a RBW.</param>
        /// <returns></returns>
        public RBW this[int Index]
        {
            get
            {
                return this.m_RBWs[Index];
            }
        }

        /// <summary>
        /// Tx string of the command;
        /// </summary>
        public override string Tx
        {
            get
            {
                return @"RBW_LIST?";
            }
        }

        /// <summary>
        /// Parses all RBWs of the device.
        /// </summary>
        /// <param name="Parameters"></param>
        private void ParseRBWs(List<string> Parameters)
        {
            for (int i = 0; i < this.m_RBWs.Length; i++)
            {
                this.m_RBWs[i] = new RBW();
                this.m_RBWs[i].DisplayString = Parameters[2 * i + 1].Trim().Trim('\"');
                this.m_RBWs[i].Value = Double.Parse(Parameters[2 * i + 2], NFI);

            }
        }

        /// <summary>
        /// Parses the string that was received after sending the command to the device.
        /// </summary>
        protected override void Parse()
        {
            try
            {
                int NoOfRBW = int.Parse(this.m_PreparserOutput[0]);
                this.m_RBWs = new RBW[NoOfRBW];
                this.ParseRBWs(this.m_PreparserOutput);
            }
            catch (Exception)
            {
                m_Error = new CommandError((int)Protocol.ReturnCode.ErrorCommandParserError);
            }
            finally
            {
                m_PreparserOutput = null; // Clean up
            }
        }

        /// <summary>
        /// Calls the specific ResponseHandler.
        /// </summary>
        protected internal override void OnResponse()
        {
            if (this.ResponseHandler != null)
            {
                this.ResponseHandler(this);
            }
        }

        /// <summary>
        /// Provides access to Value and DisplayName of a RBW.
        /// </summary>
        public class RBW
        {
            /// <summary>
            /// Returns the value of a RBW.
            /// </summary>
            public double Value;
            /// <summary>
            /// returns the display name of a RBW.
            /// </summary>
            public string DisplayString = string.Empty;

            /// <summary>
            /// Overrides the ToString method, returns the display name.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return this.DisplayString;
            }
        }
    }
}
