using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalvanor.Demos_Utils.Framework.Communication.Commands
{
    /// <summary>
    /// Preform a LEVEL? request
    /// </summary>
    public class LevelGetCommand : AbstractCommand  
    {
        public ResponseHandlerDelegate<LevelGetCommand> ResponseHandler;

        /// <summary>
        /// Appended to LEVEL? in Tx. Defaults to ALL.
        /// </summary>
        public string ResultType = "ALL";

        private enum ReturnValues
        {
            Sweepcounter = 0,
            AVGProgress = 1,
            NoSAVG = 2,
            NoOfTracesReturned = 3
        }

        private uint m_SweepCounter;
        private int m_AVGProgress;
        private int m_NoSAVG;
        private List<ResultTypeItem> m_ResultTypes = new List<ResultTypeItem>();

        public uint SweepCounter
        {
            get
            {
                return m_SweepCounter;
            }
        }
        public int AVGProgress
        {
            get
            {
                return m_AVGProgress;
            }
        }
        public int NoSAVG
        {
            get
            {
                return m_NoSAVG;
            }
        }
        public int SynCount;
        

        public int NoOfUsedResultTypes
        {
            get 
            {
                return m_ResultTypes.Count;
            }
        }

        public ResultTypeItem this[int Index]
        {
            get
            {
                return m_ResultTypes[Index];
            }
        }

        public ResultTypeItem this[string ResultTypeName]
        {
            get
            {
                // Exact, case-sensitive match on the unquoted name. Returns null when no result
                // type has that name.
                return m_ResultTypes.Find(delegate(LevelGetCommand.ResultTypeItem TI) {return (TI.Name == ResultTypeName);});
            }
        }


        public override string Tx
        {
            get { return "LEVEL? " + this.ResultType; }
        }



        /* According to the protocol the parameters come in the following order:
         * Sweepcounter, AVGProgress, No S AVG, No. of returned ResultTypes, ResultType, 'Yes/No', 'noise flag' or l/r-value, l/r-value ( + repeat) 
         * As the protocol does not define if the only the 'noise flag' or only the l/r-value is sent, we need a generic implementation which determines
         * the content of the Parameter[] and then inspects the values properly.
         */
        private void ParseLevel(List<string> Parameters, int NoOfTraces)
        {   
            m_SweepCounter = UInt32.Parse(Parameters[(int)ReturnValues.Sweepcounter]);
            m_AVGProgress = int.Parse(Parameters[(int)ReturnValues.AVGProgress]);
            m_NoSAVG = int.Parse(Parameters[(int)ReturnValues.NoSAVG]);

            // The list is cleared only here, so a reply with the wrong field count keeps the
            // previous list.
            m_ResultTypes.Clear();
            // Result types start right after the count field, at index 4. Each ResultTypeItem
            // consumes four fields.
            int i = (int)ReturnValues.NoOfTracesReturned + 1;
            // The loop stops one short of the end, so the trailing field is never read as a result
            // type.
            while (i < Parameters.Count - 1)
            {
                m_ResultTypes.Add(new ResultTypeItem(Parameters, ref i));
            }
        }

       


        protected override void Parse()
        {
            try
            {
                // The count is read before the length check. A reply with fewer than four fields
                // throws and becomes a parser error.
                int NoOfTraces = int.Parse(m_PreparserOutput[(int)ReturnValues.NoOfTracesReturned]);
                // The expected count is four header fields, four fields per result type and one
                // trailing field. For 2 result types that is 3 + 2 + 8 = 13 fields.
                if (m_PreparserOutput.Count == (int)ReturnValues.NoOfTracesReturned + 2 + (NoOfTraces * 4))
                {
                    ParseLevel(m_PreparserOutput, NoOfTraces);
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

        public class ResultTypeItem
        {
            string m_Name;
            bool m_Overdriven;
            string m_LRValue_NoiseFlag;
            double m_LRValue;

            public string Name
            {
                get
                {
                    return m_Name;
                }
            }
            public bool Overdriven
            {
                get
                {
                    return m_Overdriven;
                }
            }
            public string LRValue_NoiseFlag
            {
                get
                {
                    return m_LRValue_NoiseFlag;
                }
            }
            public double LRValue
            {
                get
                {
                    return m_LRValue;
                }
            }

            /// <summary>
            /// Generic parsing function which increments the ActualIndex according to how many elements of the Parameters[] array
            /// are used for the TraceItem
            /// </summary>
            /// <param name="Parameters">List of strings containing the return from the instrument</param>
            /// <param name="ActualIndex">Actual index in the Parameters[] array</param>
            public ResultTypeItem(List<string> Parameters, ref int ActualIndex)
            {
                // Always advances ActualIndex by exactly four, whatever the third field holds.
                m_Name =  Parameters[ActualIndex++].Trim().Trim(new char[] { '"' });
                // Case-sensitive substring test for "YES".
                m_Overdriven = Parameters[ActualIndex++].Contains("YES");
                m_LRValue_NoiseFlag = Parameters[ActualIndex++].Trim();
                // The fourth field must be numeric. A non-numeric value throws and fails the whole
                // LEVEL? parse.
                m_LRValue = double.Parse(Parameters[ActualIndex++], NFI);
            }

            public override string ToString()
            {
                return this.Name;
            }
        }
    }
}
