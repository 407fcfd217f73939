using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.SpectrumMultiView
{
    /// <summary>
    /// provides the thumbnail data to a CSV writer
    /// </summary>
    public class CSVAdapterThumbnails : ICSVAdapter
    {
        #region Member Data
        private StringBuilder stbString = new StringBuilder();


        /// <summary>
        /// number of available datablocks
        /// </summary>
        private const int m_NumberOfDataBlocks = 1;
        
        /// <summary>
        /// Current Datablock index
        /// </summary>
        private int m_DataBlockIndex;

        /// <summary>
        /// List of thumbnail data
        /// </summary>
        private List<ThumbnailData> m_ThumbnailsData = new List<ThumbnailData>();

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Thumbnails">list of thumbnails</param>
        public CSVAdapterThumbnails(List<ThumbnailGraphItem> Thumbnails)
        {
            m_ThumbnailsData.Clear();
            // A null list gives no thumbnail entries. GetNextDataBlock still returns one block
            // made only of blank padding lines.
            if (Thumbnails == null)
            {
                return;
            }
            foreach (var item in Thumbnails)
            {
                // Every thumbnail is kept, including deactivated ones. Filtering happens when the
                // block is written.
                m_ThumbnailsData.Add(new ThumbnailData(item.Data));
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
        /// </summary>
        /// <param name="CSVDelimiter">delimiter used to separate data columns</param>
        /// <param name="Header">name of block for headerline in CSV format</param>
        /// <returns>true if successful, false if not</returns>
        public bool GetHeader(ref string CSVDelimiter, ref string Header)
        {
            // Always succeeds, even with no thumbnails. The header is two lines: the "Thumbnail
            // Views:" title, then the column names.
            stbString.Length = 0;
            stbString.AppendLine("Thumbnail Views:");
            stbString.Append("ViewName");
            stbString.Append(CSVDelimiter);
            stbString.Append("Fstart");
            stbString.Append(CSVDelimiter);
            stbString.Append("Fstop");
            Header = stbString.ToString();
            return true;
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
            if (m_ThumbnailsData != null) // if object is not null
            {
                if (m_DataBlockIndex < m_NumberOfDataBlocks) // if data available
                {
                    // Pads the block to 16 lines. Each activated thumbnail takes one line and the
                    // rest are blank: 5 activated gives 11 blank lines, 16 in total. With more
                    // than 16 activated, counter goes negative, no padding is added and the block
                    // grows past 16 lines.
                    int counter = 16;
                    foreach (var item in m_ThumbnailsData)
                    {
                        // Deactivated thumbnails are skipped and do not use up one of the 16
                        // lines.
                        if (item.IsActivated)
                        {
                            stbString.Append(item.Title);
                            stbString.Append(CSVDelimiter);
                            stbString.Append(item.Fmin.ToString());
                            stbString.Append(CSVDelimiter);
                            stbString.AppendLine(item.Fmax.ToString());
                            counter--;
                        }
                    }

                    for (int i = 0; i < counter; i++)
                    {
                        stbString.AppendLine();
                    }
                    
                    DataBlock = stbString.ToString();
                    retval = true;
                    // One block only. Later calls return false until ResetDataBlockIndex.
                    m_DataBlockIndex++;
                }
            }
            return retval;
        }

        #endregion
    }
}
