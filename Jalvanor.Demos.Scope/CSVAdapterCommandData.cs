/*
 * Turns the traces of a scope get-command into CSV text: one header line, then one row per sample
 * index. The constructor takes the row count from the first trace, and each row reads the same
 * index from every trace. GetHeader and GetNextDataBlock share one StringBuilder, and each clears
 * it before building. Callers call GetNextDataBlock until it returns false, and
 * ResetDataBlockIndex rewinds to row zero.
 */
using System;
using System.Text;

using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.Scope
{
	public class CSVAdapterCommandData : ICSVAdapter
	{
		private StringBuilder stbString = new StringBuilder();
		private ScopeBaseGetCommand m_Data;
		private int m_NumberOfDataBlocks;
		private int m_DataBlockIndex;

		public CSVAdapterCommandData( ScopeBaseGetCommand Data )
		{
			if( Data != null )
			{
				try
				{
					m_Data = Data;
					if ( m_Data.NoOfTraces > 0 )
					{
						// Only trace 0 sets the row count, and every other trace is read with the
						// same row indices.
						m_NumberOfDataBlocks = Convert.ToInt32( m_Data[ 0 ].NoOfValues );
					}
				}
				catch( Exception )
				{
					// If reading the trace or converting its count throws, the adapter is left
					// empty, so both getters return false.
					m_Data = null;
					m_NumberOfDataBlocks = 0;
				}
			}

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
			bool RetVal = false;

			stbString.Length = 0;

			if( m_Data != null )
			{
				stbString.Append( "Time" );

				for( int i = 0; i < m_Data.NoOfTraces; i++ )
				{
					// Each trace adds one column whose name is its trace type in single quotes,
					// after the leading Time column.
					stbString.Append( CSVDelimiter );
					stbString.Append( "'" );
					stbString.Append( m_Data[ i ].TraceType.ToString() );
					stbString.Append( "'" );
				}

				Header = stbString.ToString();
				RetVal = true;
			}

			return RetVal;
		}
		public bool GetNextDataBlock( ref string CSVDelimiter, ref string DataBlock )
		{
			bool RetVal = false;

			stbString.Length = 0;

			if( ( m_Data != null ) &&
						( m_DataBlockIndex < m_NumberOfDataBlocks ) )
			{
				// The first column is the sample time, index times TimeRes; for example, index 3
				// with TimeRes 0.001 gives 0.003.
				stbString.Append( m_DataBlockIndex * m_Data.TimeRes );

				for( int i = 0; i < m_Data.NoOfTraces; i++ )
				{
					stbString.Append( CSVDelimiter );
					stbString.Append( m_Data[ i ][ m_DataBlockIndex ] );
				}
				DataBlock = stbString.ToString();
				RetVal = true;
				// The index moves only after a row is built, so a false return leaves it where it
				// was.
				m_DataBlockIndex++;
			}

			return RetVal;
		}
	}
}
