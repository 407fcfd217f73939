using System;
using Jalvanor.Demos_Utils.Framework.ToolBox.Graph.GraphicalObjects2D;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos.SpectrumMultiView
{
    /// <summary>
    /// Management of spectrum traces used to display them 
    /// on a 2D background
    /// </summary>
    public class DataRefAdapter : IDataReference
    {
        /// <summary>
        /// refrence to spectrum data object
        /// </summary>
        private SpectrumBaseGetCommand m_Command;
        /// <summary>
        /// index of trace to be displayed
        /// </summary>
        private int m_TraceIndex;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Command">spectrum trace data</param>
        /// <param name="TraceIndex">index of trace to be displayed</param>
        public DataRefAdapter(SpectrumBaseGetCommand Command, int TraceIndex)
        {
            m_Command = Command;
            // Nothing is checked here. The trace index is tested only in NoOfValues.
            m_TraceIndex = TraceIndex;
        }

        /// <summary>
        /// number of available spectrum values
        /// </summary>
        public int NoOfValues
        {
            get
            { // evaluation routine
                int retval = 0;

                if (m_Command == null) // if data array not available ...
                {
                    return retval;
                }
                // With no traces, or an index at or past TraceCount, the trace is reported as
                // having no values.
                if (m_Command.TraceCount < 1 ||
                    m_TraceIndex >= m_Command.TraceCount)
                {
                    return retval;
                }

                try
                {
                    // A NoOfValues that cannot be converted to int, or is out of int range, is
                    // reported as zero values instead of throwing.
                    retval = Convert.ToInt32(m_Command[m_TraceIndex].NoOfValues);
                }
                catch (System.Exception)
                {
                    retval = 0;
                }                
                return retval;
            }
        }

        /// <summary>
        /// start frequency of spectrum
        /// </summary>
        public double UStart
        {
            get {
                if (m_Command == null)
                {
                    return 0;
                }

                // The value at index i lies at UStart + i * DeltaU. With Fmin 1000 and DeltaF 10,
                // index 3 is at 1030.
                return m_Command.Fmin;
            }
        }

        /// <summary>
        /// spacing between frequency channels
        /// </summary>
        public double DeltaU
        {
            get {
                if (m_Command == null)
                {
                    return 0;
                }

                return m_Command.DeltaF; 
            }
        }

        /// <summary>
        /// used to reissue a spectrum trace
        /// </summary>
        /// <param name="Data">spectrum trace data</param>
        public void UpdateData(Object Data)
        {
            // Anything that is not a SpectrumBaseGetCommand, null included, clears m_Command. The
            // adapter then reports zero values and 0 for UStart and DeltaU.
            SpectrumBaseGetCommand command = Data as SpectrumBaseGetCommand;
            m_Command = command;
        }

        /// <summary>
        /// returns a spectrum value
        /// </summary>
        /// <param name="Index">index in trace array</param>
        /// <returns>proper data value</returns>
        public double GetData(int Index)
        {
            if (m_Command == null)
            {
                return 0;
            }
            // Neither Index nor m_TraceIndex is range checked here. Callers must keep Index below
            // NoOfValues.
            return m_Command[m_TraceIndex][Index];
        }
    }
}
