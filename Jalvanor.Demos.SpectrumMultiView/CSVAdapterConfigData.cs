using System.Linq;
using System.Text;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;

namespace Jalvanor.Demos.SpectrumMultiView
{
    /// <summary>
    /// provides the configuration data of the spectrum view in CSV format
    /// </summary>
    public class CSVAdapterConfigData : ICSVAdapter
    {
        #region Member Data

        /// <summary>
        /// One buffer per adapter, cleared at the start of GetNextDataBlock.
        /// </summary>
        private StringBuilder stbString = new StringBuilder();

        /// <summary>
        /// configuration object
        /// </summary>
        private SpectrumMultiViewConfigData m_ConfigData;

        /// <summary>
        /// number of available datablocks
        /// </summary>
        private const int m_NumberOfDataBlocks = 1;

        /// <summary>
        /// Current Datablock index
        /// </summary>
        private int m_DataBlockIndex;

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Cnstructor
        /// </summary>
        /// <param name="ConfigData">configuration data of the spectrum view</param>
        public CSVAdapterConfigData(SpectrumMultiViewConfigData ConfigData)
        {
            // The adapter keeps its own copy, so later edits to the caller's configuration do not
            // change what is exported. A null ConfigData throws inside the copy constructor.
            m_ConfigData = new SpectrumMultiViewConfigData(ConfigData);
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
        /// Fails always because there is no corresponding block
        /// </summary>
        /// <param name="CSVDelimiter">delimiter used to separate data columns</param>
        /// <param name="Header">name of block for headerline in CSV format</param>
        /// <returns>true if successful, false if not</returns>
        public bool GetHeader(ref string CSVDelimiter, ref string Header)
        {
            // The block is made of name/value rows with no column titles, so there is never a
            // header to return.
            return false;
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
            if (m_ConfigData != null) // if object is not null
            {
                // There is only one block. A second call returns false until ResetDataBlockIndex
                // is called.
                if (m_DataBlockIndex < m_NumberOfDataBlocks) // if data available
                {
                    stbString.Append("Unit");
                    stbString.Append(CSVDelimiter);
                    // StringBuilder.AppendLine with a null string appends only the line break, so
                    // a null Unit gives an empty value cell.
                    stbString.AppendLine(m_ConfigData.Unit);

                    stbString.Append("Fcent");
                    stbString.Append(CSVDelimiter);
                    stbString.AppendLine(m_ConfigData.Fcent.ToString());

                    stbString.Append("Fspan");
                    stbString.Append(CSVDelimiter);
                    stbString.AppendLine(m_ConfigData.Fspan.ToString());

                    stbString.Append("RBW");
                    stbString.Append(CSVDelimiter);
                    stbString.AppendLine(m_ConfigData.Rbw.Value.ToString());

                    stbString.Append("VBW");
                    stbString.Append(CSVDelimiter);
                    stbString.AppendLine(m_ConfigData.Vbw.Value.ToString());

                    stbString.Append("ReferenceLevel");
                    stbString.Append(CSVDelimiter);
                    stbString.AppendLine(m_ConfigData.Rl.Value.ToString());

                    // With averaging, the block has nine lines: six fixed rows plus AvgMethod,
                    // NumberAvgValue and TimeAvgValue[s].
                    if (m_ConfigData.AvgAvailable)
                    {
                        stbString.Append("AvgMethod");
                        stbString.Append(CSVDelimiter);
                        stbString.AppendLine(m_ConfigData.AvgMethod.ToString());

                        stbString.Append("NumberAvgValue");
                        stbString.Append(CSVDelimiter);
                        stbString.AppendLine(m_ConfigData.AvgNumberValue.ToString());

                        stbString.Append("TimeAvgValue[s]");
                        stbString.Append(CSVDelimiter);
                        stbString.AppendLine(m_ConfigData.AvgTimeValue.ToString());
                    }
                    else
                    {
                        // Three empty lines stand in for the three averaging rows, so the block
                        // keeps nine lines either way and whatever follows it in the file starts
                        // at the same position.
                        stbString.AppendLine();
                        stbString.AppendLine();
                        stbString.AppendLine();
                    }

                    DataBlock = stbString.ToString();
                    retval = true;
                    // Advanced only after the block is built, so a failed call does not use up the
                    // single block.
                    m_DataBlockIndex++;
                }
            }
            return retval;
        }

        #endregion
    }
}
