/*
 * Exports the trigger settings (mode, level, slope and delay) as one CSV block of name and value
 * lines. The block count is fixed at 1, so GetNextDataBlock succeeds once per reset, and GetHeader
 * always returns false. The constructor builds a new ScopeTriggerConfigData from its argument and
 * keeps that.
 */
using System.Text;

using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.Scope
{
	public class CSVAdapterTriggerData : ICSVAdapter
	{
		private StringBuilder stbString = new StringBuilder();
		private const int m_NumberOfDataBlocks = 1;
		private int m_DataBlockIndex;
		private ScopeTriggerConfigData m_ConfigData;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ConfigData">Config data</param>
		public CSVAdapterTriggerData( ScopeTriggerConfigData ConfigData )
		{
			m_ConfigData = new ScopeTriggerConfigData( ConfigData );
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
			return false;
		}
		public bool GetNextDataBlock( ref string CSVDelimiter, ref string DataBlock )
		{
			bool RetVal = false;

			// The builder is shared between calls, so it is emptied before the block is built.
			stbString.Length = 0;

			if ( ( m_ConfigData != null ) &&
						 ( m_DataBlockIndex < m_NumberOfDataBlocks ) )
			{
				stbString.Append( "TriggerMode" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.TriggerMode.ToString() );

				stbString.Append( "TriggerLevel" );
				stbString.Append( CSVDelimiter );
				// Level and delay write ValueRel of the selected item, the same value that is sent
				// to the device.
				stbString.AppendLine( m_ConfigData.TriggerLevel.ValueRel.ToString() );

				stbString.Append( "TriggerSlope" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.TriggerSlope.ToString() );

				stbString.Append( "TriggerDelay" );
				stbString.Append( CSVDelimiter );
				stbString.AppendLine( m_ConfigData.TriggerDelay.ValueRel.ToString() );

				DataBlock = stbString.ToString();
				RetVal = true;
				// Moving to index 1 makes the next call return false until ResetDataBlockIndex
				// runs.
				m_DataBlockIndex++;
			}

			return RetVal;
		}
	}
}
