/*
 * Exports a scope configuration as a single CSV block of name and value lines, one line per
 * setting. NumberOfDataBlocks is fixed at 1, so GetNextDataBlock yields the block once and then
 * returns false until ResetDataBlockIndex is called. GetHeader always returns false, so this
 * export has no header row. The constructor builds a new ScopeConfigData from its argument and
 * stores that, not the argument.
 */
using System.Text;

using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.Scope
{
	public class CSVAdapterConfigData : ICSVAdapter
	{
		private StringBuilder stbString = new StringBuilder();
		private const int m_NumberOfDataBlocks = 1;
		private int m_DataBlockIndex;
		private ScopeConfigData m_ConfigData;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ConfigData">Config data</param>
		public CSVAdapterConfigData( ScopeConfigData ConfigData )
		{
			m_ConfigData = new ScopeConfigData( ConfigData );
		}

		/// <summary>Returns the number of data blocks.</summary>
		public int NumberOfDataBlocks
		{
			get { return m_NumberOfDataBlocks; }
		}
		/// <summary>Returns the index of the current data block.</summary>
		public int DataBlockIndex
		{
			get { return m_DataBlockIndex; }
		}

		/// <summary>Resets the data block index to the start value.</summary>
		public void ResetDataBlockIndex()
		{
			
			m_DataBlockIndex = 0;
		}
		public bool GetHeader( ref string CSVDelimiter, ref string Header )
		{
			// No header exists for this block, and Header is left as the caller passed it.
			return false;
		}
		public bool GetNextDataBlock( ref string CSVDelimiter, ref string DataBlock )
		{
			bool RetVal = false;

			// Clearing the shared builder keeps text from an earlier call out of this block.
			stbString.Length = 0;

			if ( ( m_ConfigData != null ) &&
						 ( m_DataBlockIndex < m_NumberOfDataBlocks ) )
			{
				// Each setting is one line: the name, the delimiter, then the value, ended by
				// AppendLine. With ";" as the delimiter, the first line reads "Unit;" followed by
				// the unit text.
				stbString.Append( "Unit" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.Unit );

				stbString.Append( "Fcent" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.Fcent.ToString() );

				stbString.Append( "RBW" );
				stbString.Append( CSVDelimiter );
				// RBW, VBW and reference level write the Value of their setting objects, while the
				// other entries are written as they are.
				stbString.AppendLine( m_ConfigData.Rbw.Value.ToString() );

				stbString.Append( "VBW" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.Vbw.Value.ToString() );

				stbString.Append( "ReferenceLevel" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.Rl.Value.ToString() );

				stbString.Append( "SweepTime" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.SweepTime.ToString() );

                stbString.Append("TimeResolution");
                stbString.Append(CSVDelimiter);
                stbString.AppendLine(m_ConfigData.TimeResolution.ToString());

                DataBlock = stbString.ToString();
				RetVal = true;
				// After this the index equals the fixed count of 1, so later calls return false
				// until a reset.
				m_DataBlockIndex++;
			}

			return RetVal;
		}
	}
}
