/*
 * Holds the three chunks of a RIFF WAVE audio file and writes them to disk. The chunk objects
 * start out describing stereo 44.1 kHz audio with 32-bit IEEE float samples. The parameterised
 * constructor changes the channel count, rate and sample width, then recomputes the derived fields
 * through Recalc. The caller fills Data.floatArray and calls Sava, which works out the data and
 * RIFF sizes from the array length and writes the header, format and data chunks in that order.
 */
using System;
using System.IO;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    public class WaveData
    {
        # region Riff File and list Chunk structures
        public class HeaderChunk
        {
            public char[] ChunkID = new char[] { 'R', 'I', 'F', 'F' };
            public uint ChunkDataSize;
            public char[] ChunkData = new char[] { 'W', 'A', 'V', 'E' };
        }

        public class FormatChunk
        {
            public char[] ChunkID = new char[] { 'f', 'm', 't', ' ' };
            public uint ChunkDataSize = 16;
            public ushort FormatTag = 3; // 3 = WAV_FORMAT_IEEE_FLOAT; 1 = WAV_FORMAT_PCM
            public ushort Channels = 2;
            public uint SampleRate = 44100;
            /// <summary>
            /// The defaults agree with each other: 44100 samples per second times 8 bytes per frame
            /// is 352800.
            /// </summary>
            public uint AvgBytesPerSec = 352800;
            public ushort BlockAlign = 8;
            public ushort BitsPerSample = 32;
            public void Recalc()
            {
                // Integer division turns the bit count into whole bytes. For example, mono 16-bit
                // at 48000 Hz gives BlockAlign 2 and AvgBytesPerSec 96000. Call this after any
                // change to Channels, SampleRate or BitsPerSample.
                BlockAlign = (ushort)(Channels * (BitsPerSample / 8));
                AvgBytesPerSec = SampleRate * BlockAlign;
            }
        }

        public class DataChunk
        {
            public char[] ChunkID = new char[] { 'd', 'a', 't', 'a' };
            public uint ChunkDataSize;
            /// <summary>
            /// Sample values written by Sava; they must be assigned before saving, because Sava
            /// reads the array's Length.
            /// </summary>
            public float[] floatArray;
        }
        #endregion

        public WaveData.HeaderChunk Header = new WaveData.HeaderChunk();
        public WaveData.FormatChunk Format = new WaveData.FormatChunk();
        public WaveData.DataChunk Data = new WaveData.DataChunk();

        /// <summary>
        /// Set up wavedata member that contains the wavedata.
        /// </summary>
        public WaveData()
        {
        }

        /// <summary>
        /// Set up wavedata member that contains the wavedata.
        /// </summary>
        /// <param name="Channels">0x01=mono, 0x02=stereo</param>
        /// <param name="SampleRate">3000000 = 3MHz</param>
        /// <param name="BitsPerSample">16, 24, 32 should work</param>
        public WaveData(ushort Channels, uint SampleRate, ushort BitsPerSample)
        {
            Format.Channels = Channels;
            Format.SampleRate = SampleRate;
            Format.BitsPerSample = BitsPerSample;
            // FormatTag is not changed here and keeps its default of 3.
            Format.Recalc();
        }

        /// <summary>
        /// Used to save wav file to disk with the specified FileName.
        /// </summary>
        /// <param name="FileName">File name</param>
        public void Sava(string FileName)
        {			
            try
            {
                // FileMode.Create replaces any existing file with the same name.
                using (FileStream fs = new FileStream(FileName, FileMode.Create)) // open the file stream.
                {
                    using (BinaryWriter w = new BinaryWriter(fs)) // create a binary writer.
                    {
                        int bytesPerSample = Format.BitsPerSample / 8;
                        // Example: 1000 samples at 32 bits give a data size of 4000 and a RIFF
                        // size of 12+16+8+4000 = 4036.
                        Data.ChunkDataSize = Convert.ToUInt32(Data.floatArray.Length * bytesPerSample);
                        // Update the header info structure.
                        Header.ChunkDataSize = 12 + Format.ChunkDataSize + 8 + Data.ChunkDataSize;

                        // BinaryWriter writes these char arrays as one byte per ASCII letter and
                        // writes the numbers little-endian, which produces the fixed byte layout
                        // of the RIFF and fmt headers.
                        w.Write(Header.ChunkID);
                        w.Write(Header.ChunkDataSize);
                        w.Write(Header.ChunkData);

                        w.Write(Format.ChunkID);
                        w.Write(Format.ChunkDataSize);
                        w.Write(Format.FormatTag);
                        w.Write(Format.Channels);
                        w.Write(Format.SampleRate);
                        w.Write(Format.AvgBytesPerSec);
                        w.Write(Format.BlockAlign);
                        w.Write(Format.BitsPerSample);

                        w.Write(Data.ChunkID);
                        w.Write(Data.ChunkDataSize);
                        foreach (float f in Data.floatArray)
                        {
                            // Floating-point values are written only for format 3 with 4- or
                            // 8-byte samples; every other combination is written as a truncated
                            // integer.
                            if (Format.FormatTag == 3 && bytesPerSample == 4)
                            {
                                w.Write(f);
                            }
                            else if (Format.FormatTag == 3 && bytesPerSample == 8)
                            {
                                w.Write((double)f);
                            }
                            else
                            {
                                // The cast drops the fraction, so values must already be scaled to
                                // the integer sample range; values between -1 and 1 become 0. For
                                // example, 1000.7 at 16 bits becomes 1000 and is written low byte
                                // first as E8 03.
                                int s = (int)f;
                                for (int b = 0; b < bytesPerSample; b++)
                                {
                                    w.Write((byte)(s >> (8 * b)));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { throw; }

        }


        private void Initialize()
        {
        }

    }
}
