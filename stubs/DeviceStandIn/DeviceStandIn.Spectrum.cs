// DeviceStandIn: spectrum mode (SPECTRUM_CONFIG, averaging, full span, SPECTRUM? and SPECTRUM_BINARY?).
using System;
using System.Collections.Generic;
using System.IO;

namespace Jalvanor.Stubs
{
    public partial class DeviceStandIn
    {
        #region Spectrum state
        private const int SpectrumPoints = 501;
        private const double SpectrumFrequencyMax = 6e9;

        private double m_SpectrumFcent;
        private double m_SpectrumFspan;
        private double m_SpectrumRbw;
        private bool m_SpectrumVbwOn;
        private double m_SpectrumVbw;
        private double m_SpectrumRl;
        private string m_SpectrumAvgMethod;
        private double m_SpectrumAvgNumber;
        private double m_SpectrumAvgTime;
        private uint m_SpectrumSweepsDone;
        private bool m_SpectrumValid;
        private bool m_SpectrumOverdriven;

        // per point: ACT, AVG, MIN, MIN_AVG, MAX, MAX_AVG and REF (the level without jitter), in the order of the data ids 0x0102-0x0108
        private static readonly string[] SpectrumTraceNames = new string[] { "ACT", "AVG", "MIN", "MIN_AVG", "MAX", "MAX_AVG", "REF" };
        private readonly double[][] m_SpectrumTraces = new double[][]
        {
            new double[SpectrumPoints], new double[SpectrumPoints], new double[SpectrumPoints], new double[SpectrumPoints],
            new double[SpectrumPoints], new double[SpectrumPoints], new double[SpectrumPoints]
        };

        private static readonly double[] SpectrumAvgNumbers = new double[] { 1, 2, 5, 10, 20, 50, 100 };
        private static readonly double[] SpectrumAvgTimes = new double[] { 0.1, 0.5, 1, 2, 5, 10 };
        #endregion

        partial void ResetSpectrum()
        {
            m_SpectrumFcent = 1e9;
            m_SpectrumFspan = 2e9;
            m_SpectrumRbw = 1e6;
            m_SpectrumVbwOn = false;
            m_SpectrumVbw = 10e3;
            m_SpectrumRl = -10;
            m_SpectrumAvgMethod = "NUMBER";
            m_SpectrumAvgNumber = 10;
            m_SpectrumAvgTime = 1;
            ResetSpectrumResults(true);
        }

        partial void ResetSpectrumResults(bool All)
        {
            if (All)
            {
                m_SpectrumValid = false;
            }
            else
            {
                m_SpectrumTraces[0].CopyTo(m_SpectrumTraces[2], 0);
                m_SpectrumTraces[0].CopyTo(m_SpectrumTraces[4], 0);
                m_SpectrumTraces[1].CopyTo(m_SpectrumTraces[3], 0);
                m_SpectrumTraces[1].CopyTo(m_SpectrumTraces[5], 0);
            }
        }

        partial void SpectrumSweepTime(ref double Time)
        {
            Time = Math.Min(1000.0, Math.Max(20.0, m_SpectrumFspan / m_SpectrumRbw / 20.0));
        }

        /// <summary>
        /// Measures the sweeps that have completed since the last query (after a reset at least the current one).
        /// </summary>
        private void UpdateSpectrum()
        {
            uint sweeps = SweepCount(SweepTimeMs());
            if (sweeps < m_SpectrumSweepsDone)
            {
                m_SpectrumSweepsDone = 0;
            }
            uint first = m_SpectrumValid ? Math.Max(m_SpectrumSweepsDone + 1, (sweeps > 5) ? sweeps - 5 : 1) : sweeps;
            double alpha = (m_SpectrumAvgMethod == "TIME")
                ? Math.Min(1.0, SweepTimeMs() / 1000.0 / Math.Max(m_SpectrumAvgTime, 0.001))
                : 1.0 / Math.Max(m_SpectrumAvgNumber, 1.0);
            double fmin = m_SpectrumFcent - m_SpectrumFspan / 2.0;
            double df = m_SpectrumFspan / (SpectrumPoints - 1);
            double[][] t = m_SpectrumTraces;
            for (uint sweep = first; sweep <= sweeps; sweep++)
            {
                m_SpectrumOverdriven = false;
                for (int i = 0; i < SpectrumPoints; i++)
                {
                    t[6][i] = LevelAt(fmin + i * df, m_SpectrumRbw);
                    t[0][i] = Jitter(t[6][i]);
                    if (!m_SpectrumValid)
                    {
                        t[1][i] = t[2][i] = t[3][i] = t[4][i] = t[5][i] = t[0][i];
                    }
                    t[1][i] += alpha * (t[0][i] - t[1][i]);
                    t[2][i] = Math.Min(t[2][i], t[0][i]);
                    t[3][i] = Math.Min(t[3][i], t[1][i]);
                    t[4][i] = Math.Max(t[4][i], t[0][i]);
                    t[5][i] = Math.Max(t[5][i], t[1][i]);
                    m_SpectrumOverdriven |= (t[0][i] > m_SpectrumRl);
                }
                m_SpectrumValid = true;
            }
            m_SpectrumSweepsDone = sweeps;
        }

        /// <summary>
        /// The traces a request names: ALL for the six result traces, else the one named.
        /// </summary>
        private static int[] SpectrumTraceIndices(string Trace)
        {
            string name = Trace.Trim().ToUpperInvariant();
            if (name == "ALL")
            {
                return new int[] { 0, 1, 2, 3, 4, 5 };
            }
            int index = Array.IndexOf(SpectrumTraceNames, name);
            if (index < 0)
            {
                throw new ArgumentException("unknown trace " + Trace);
            }
            return new int[] { index };
        }

        private string SpectrumReply(string Trace)
        {
            int[] traces = SpectrumTraceIndices(Trace);
            UpdateSpectrum();
            List<object> fields = new List<object> { m_SpectrumSweepsDone, (uint)Math.Round(SweepTimeMs()), 100, 1,
                m_SpectrumFcent - m_SpectrumFspan / 2.0, m_SpectrumFspan / (SpectrumPoints - 1), traces.Length };
            foreach (int trace in traces)
            {
                fields.Add(Quote(SpectrumTraceNames[trace]));
                fields.Add(m_SpectrumOverdriven ? "YES" : "NO");
                fields.Add(SpectrumPoints);
                foreach (double value in m_SpectrumTraces[trace])
                {
                    fields.Add(Math.Round(InUnit(value), 2));
                }
            }
            return Reply(fields.ToArray());
        }

        private byte[] SpectrumBinaryReply(string Trace)
        {
            int[] traces = SpectrumTraceIndices(Trace);
            UpdateSpectrum();
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            WriteBaseHeader(writer, (ushort)((traces.Length > 1) ? 0x0101 : 0x0102 + traces[0]), 1, SpectrumPoints, 4 * traces.Length);
            writer.Write(m_SpectrumFcent - m_SpectrumFspan / 2.0);
            writer.Write(m_SpectrumFspan / (SpectrumPoints - 1));
            writer.Write((ushort)0);
            writer.Write((ushort)(m_SpectrumOverdriven ? 1 : 0));
            writer.Write(m_SpectrumSweepsDone);
            writer.Write((uint)Math.Round(SweepTimeMs()));
            writer.Write((ushort)100);
            writer.Write((ushort)1);
            writer.Write(new byte[72]);
            for (int i = 0; i < SpectrumPoints; i++)
            {
                foreach (int trace in traces)
                {
                    writer.Write((float)InUnit(m_SpectrumTraces[trace][i]));
                }
            }
            writer.Flush();
            return BinaryBlock(stream.ToArray());
        }

        partial void RegisterSpectrumCommands()
        {
            ResetSpectrum();
            On("SPECTRUM_CONFIG?", a => Reply(m_SpectrumFcent, m_SpectrumFspan, m_SpectrumRbw, m_SpectrumVbwOn ? "ON" : "OFF", m_SpectrumVbw, m_SpectrumRl));
            On("SPECTRUM_CONFIG", a =>
            {
                List<string> args = Args(a);
                m_SpectrumFcent = Number(args[0]);
                m_SpectrumFspan = Number(args[1]);
                m_SpectrumRbw = Number(args[2]);
                m_SpectrumVbwOn = args[3].ToUpperInvariant().Contains("ON");
                m_SpectrumVbw = Number(args[4]);
                m_SpectrumRl = Number(args[5]);
                ResetSpectrumResults(true);
                RestartSweeps();
                return "0";
            });
            On("SPECTRUM_FULLSPAN", a =>
            {
                m_SpectrumFcent = SpectrumFrequencyMax / 2.0;
                m_SpectrumFspan = SpectrumFrequencyMax;
                ResetSpectrumResults(true);
                RestartSweeps();
                return "0";
            });
            On("SPECTRUM_AVG_CONFIG?", a => Reply(m_SpectrumAvgMethod, m_SpectrumAvgNumber, m_SpectrumAvgTime));
            On("SPECTRUM_AVG_CONFIG", a =>
            {
                List<string> args = Args(a);
                string method = args[0].ToUpperInvariant();
                if ((method != "NUMBER") && (method != "TIME"))
                {
                    return "402";
                }
                m_SpectrumAvgMethod = method;
                m_SpectrumAvgNumber = Number(args[1]);
                m_SpectrumAvgTime = Number(args[2]);
                ResetSpectrumResults(true);
                return "0";
            });
            On("SPECTRUM_AVG_LIST?", a =>
            {
                bool time = a.Trim().ToUpperInvariant() == "TIME";
                List<object[]> items = new List<object[]>();
                foreach (double value in time ? SpectrumAvgTimes : SpectrumAvgNumbers)
                {
                    items.Add(new object[] { Quote(value.ToString("0.##", Invariant) + (time ? " s" : "")), value });
                }
                return ListReply(items);
            });
            On("SPECTRUM?", a => SpectrumReply(a));
            On("SPECTRUM_BINARY?", a => SpectrumBinaryReply(a));
        }
    }
}
