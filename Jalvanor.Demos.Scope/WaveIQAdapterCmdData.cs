using System;
using System.IO;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using Jalvanor.Demos_Utils.Framework.DataTypes;
using Jalvanor.Demos_Utils.Framework.ToolBox.Widgets;

namespace Jalvanor.Demos.Scope
{
	/// <summary>
	/// Adapter realizing the IBinaryAdapter interface for data of type ScopeBaseGetCommand.
	/// Data will be written in WAVE format that equals methods IBinaryAdapter.WriteHeader,
	/// IBinaryAdapter.WriteData, IBinaryAdapter.WriteDataStart and IBinaryAdapter.WriteNextDataBlock.
	/// </summary>
	/// <remarks>
	/// This class required a ScopeTraceType.WaveI and a ScopeTraceType.WaveQ trace data.
	/// otherwise all methods of IBinaryAdapter will return false.
	/// </remarks>
	public class WaveIQAdapterCmdData : IBinaryAdapter
	{
		private ScopeBaseGetCommand m_Data;
		private int m_NumberOfDataBlocks;
		private int m_DataBlockIndex;
		private WaveData m_WaveData;

		public WaveIQAdapterCmdData( ScopeBaseGetCommand Data )
		{
			if( ( Data != null ) &&
						( Data.NoOfTraces > 0 ) &&
						( Data.ContainsI == true ) &&
						( Data.ContainsQ == true ) )
			{
				try
				{
					m_Data = Data;

                    UInt32 SampleRate = 0;
                    // A time resolution of 0 leaves the sample rate at 0 instead of dividing by
                    // zero. Example: 1e-6 s gives 1000000.
                    if (Data.TimeRes != 0)
                    {
                        SampleRate = Convert.ToUInt32(1 / Data.TimeRes);
                    }

                    m_WaveData = new WaveData(2, SampleRate, 32);
					// One block is one sample pair, counted from the first trace.
					m_NumberOfDataBlocks = Convert.ToInt32( m_Data[ 0 ].NoOfValues );

					// Two channels of 4-byte floats give 8 bytes per block. Example: 1000 blocks
					// give 8000 bytes.
					m_WaveData.Data.ChunkDataSize = Convert.ToUInt32( m_NumberOfDataBlocks * 8 );
                    // Size of everything after this field: 12 bytes plus the format chunk, then 8
                    // plus the data. Example: a 16-byte format chunk and 8000 data bytes give
                    // 8036.
                    m_WaveData.Header.ChunkDataSize = 12 + m_WaveData.Format.ChunkDataSize + 8 + m_WaveData.Data.ChunkDataSize;
				}
				catch( Exception )
				{
					// A failed conversion leaves the adapter without data, so nothing is written.
					m_Data = null;
					m_NumberOfDataBlocks = 0;
				}
			}
		}
		public string FileExtension
		{
			get{ return "wav";}
		}
		public string FileExtensionFilter
		{
			get{ return "WAV-files (*.wav)|*.wav";}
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
			// Call this before writing again; the index only grows otherwise.
			m_DataBlockIndex = 0;
		}

		public bool WriteHeader( BinaryWriter writer )
		{
			bool RetVal = false;
			try
			{
                writer.Write(m_WaveData.Header.ChunkID);
                writer.Write(m_WaveData.Header.ChunkDataSize);
                writer.Write(m_WaveData.Header.ChunkData);

                writer.Write(m_WaveData.Format.ChunkID);
                writer.Write(m_WaveData.Format.ChunkDataSize);
                writer.Write(m_WaveData.Format.FormatTag);
                writer.Write(m_WaveData.Format.Channels);
                writer.Write(m_WaveData.Format.SampleRate);
                writer.Write(m_WaveData.Format.AvgBytesPerSec);
                writer.Write(m_WaveData.Format.BlockAlign);
                writer.Write(m_WaveData.Format.BitsPerSample);

                writer.Write(m_WaveData.Data.ChunkID);
                writer.Write(m_WaveData.Data.ChunkDataSize);
	
				RetVal = true;
			}
			catch( Exception )
			{
			}

			return RetVal;
		}
		public bool WriteNextDataBlock( BinaryWriter writer )
		{
			bool RetVal = false;

			// Returns false once every block has been written.
			if( ( m_Data != null ) &&
						( m_DataBlockIndex < m_NumberOfDataBlocks ) )
			{
				try
				{
					// Write a data value as 32 bit float in Little Endian format
					writer.Write( (Single)m_Data[ "I" ][ m_DataBlockIndex ] );
					writer.Write( (Single)m_Data[ "Q" ][ m_DataBlockIndex ] );

					m_DataBlockIndex++;

					RetVal = true;
				}
				catch( Exception )
				{
				}
			}

			return RetVal;
		}
	}
}
