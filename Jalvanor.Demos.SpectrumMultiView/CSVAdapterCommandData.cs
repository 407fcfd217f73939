using System;
using System.Linq;
using System.Text;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos.SpectrumMultiView
{
    /// <summary>
    /// Delivers the data of a SpectrumBaseGetCommand in CSV format
    /// </summary>
    public class CSVAdapterCommandData : ICSVAdapter
    {
        #region Member Data
        /// <summary>
        /// One buffer per adapter, cleared at the start of each Get method, so text from one call
        /// never carries into the next.
        /// </summary>
        private StringBuilder stbString = new StringBuilder();
        /// <summary>
        /// Refrence to Command with spectrum data
        /// </summary>
        private SpectrumBaseGetCommand m_Data;
        /// <summary>
        /// number of available datablocks ( = number of values of the first trace)
        /// </summary>
        private int m_NumberOfDataBlocks;

        /// <summary>
        /// Current Datablock index
        /// </summary>
        private int m_DataBlockIndex;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Data">reference to command with spectrum data</param>
        public CSVAdapterCommandData( SpectrumBaseGetCommand Data )
        {
            // A null Data leaves m_Data null and the block count at 0, so GetHeader and
            // GetNextDataBlock both return false.
            if (Data != null)
            {
                try
                {
                    m_Data = Data;
                    if (m_Data.TraceCount > 0)
                    {
                        // The block count comes from trace 0 only. Each data line reads the same
                        // index from every trace, so every trace must hold at least this many
                        // values. Convert.ToInt32 throws if NoOfValues is out of int range.
                        m_NumberOfDataBlocks = Convert.ToInt32(m_Data[0].NoOfValues);
                    }
                }
                catch (System.Exception)
                {
                    // Any failure leaves the adapter empty rather than half set up, so later calls
                    // return false.
                    m_Data = null;
                    m_NumberOfDataBlocks = 0;
                }
            }
        }

        #endregion

        #region ICSVAdapter Members

        /// <summary>
        /// Number of available datablocks
        /// </summary>
        public int NumberOfDataBlocks
        {
            get { return m_NumberOfDataBlocks; }
        }

        /// <summary>
        /// Current Datablock index
        /// </summary>
        public int DataBlockIndex
        {
            get { return m_DataBlockIndex; }
        }

        /// <summary>
        /// completes a current write process and resets the current datablock pointer to zero
        /// </summary>
        public void ResetDataBlockIndex()
        {
            m_DataBlockIndex = 0;
        }

        /// <summary>
        /// Returns the headerline
        /// Fails if no spectrum data is available
        /// </summary>
        /// <param name="CSVDelimiter">delimiter used to separate data columns</param>
        /// <param name="Header">name of block for headerline in CSV format</param>
        /// <returns>true if successful, false if not</returns>
        public bool GetHeader(ref string CSVDelimiter, ref string Header)
        {
            bool retval = false;
            stbString.Length = 0;
            if (m_Data != null)
            {
                stbString.Append("SweepTime");
                stbString.Append(CSVDelimiter);
                // The header spans several lines: a SweepTime row, a blank row, then the column
                // titles.
                stbString.AppendLine(m_Data.SweepTime.ToString());

                stbString.AppendLine();

                // Column "f" is the frequency, followed by one column per trace in trace order,
                // matching the order of values in each data line.
                stbString.Append("f");
                for (int i = 0; i < m_Data.TraceCount; i++)
                {
                    stbString.Append(CSVDelimiter);
                    stbString.Append(m_Data[i].Name);
                }
                Header = stbString.ToString();
                retval = true;
            }
            return retval;
        }

        /// <summary>
        /// Returns a single data line, return value false on error
        /// </summary>
        /// <param name="CSVDelimiter">delimiter used to separate data columns</param>
        /// <param name="DataBlock">next data block in CSV format</param>
        /// <returns>true if successful, false if not</returns>
        public bool GetNextDataBlock(ref string CSVDelimiter, ref string DataBlock)
        {
            bool retval = false;
            stbString.Length = 0;
            if (m_Data != null)
            {
                if (m_DataBlockIndex < m_NumberOfDataBlocks)
                {
                    // The frequency of a block is derived, not stored: with Fmin 1000, DeltaF 10
                    // and index 3 the first cell is 1030.
                    stbString.Append(m_Data.Fmin + (m_DataBlockIndex * m_Data.DeltaF));
                    for (int i = 0; i < m_Data.TraceCount; i++)
                    {
                        stbString.Append(CSVDelimiter);
                        stbString.Append(m_Data[i][m_DataBlockIndex].ToString());
                    }
                    // On a false return DataBlock keeps whatever the caller passed in.
                    DataBlock = stbString.ToString();
                    retval = true;
                    // The index advances only after a line is produced. Once it reaches
                    // NumberOfDataBlocks every call returns false until ResetDataBlockIndex.
                    m_DataBlockIndex++;
                }
            }
            return retval;
        }

        #endregion
    }
}
