// DeviceStandIn: scope mode (SCOPE_*, Scope?, SCOPE_BINARY?): time samples of the level at fcent (smoothed by the VBW when on),
// I/Q as the sampled carriers in V, and the trigger state machine that arming and breaking drive.
using System;
using System.Collections.Generic;
using System.IO;

namespace Jalvanor.Stubs
{
    public partial class DeviceStandIn
    {
        #region Scope state
        private string m_ScopeResultType;
        private double m_ScopeFcent;
        private double m_ScopeRbw;
        private bool m_ScopeVbwOn;
        private double m_ScopeVbw;
        private double m_ScopeSweepTime;
        private double m_ScopeTimeRes;
        private double m_ScopeRl;

        private string m_TriggerMode;
        private double m_TriggerLevel;
        private string m_TriggerSlope;
        private double m_TriggerDelay;
        private string m_TriggerState;
        private bool m_ScopeMeasuring;
        private DateTime m_ScopeRunStart;
        private uint m_ScopeRuns;
        private uint m_ScopeTriggerCounter;

        private const int ScopeMaxValues = 1000;
        // in the order of their binary data ids 513..517
        private static readonly string[] ScopeResultTypes = new string[] { "ACTUAL", "CONDENSED", "IQ", "I", "Q" };
        private static readonly string[] TriggerModes = new string[] { "NO", "FREE_RUN", "USER", "TIME", "SINGLE", "MULTI" };
        private static readonly string[] TriggerStates = new string[] { "NO", "WAIT_ARMING", "ARMED", "TRIGGERED", "WAIT_NEXT_TRIGGER", "STOPPED", "IDLE" };
        private static readonly double[] TriggerLevels = new double[] { 0, -3, -6, -10, -20, -30, -40 };
        private static readonly double[] TriggerDelays = new double[] { 0, 10, 25, 50 };
        #endregion

        partial void ResetScope()
        {
            m_ScopeResultType = "ACTUAL";
            m_ScopeFcent = 935.201e6;
            m_ScopeRbw = 100e3;
            m_ScopeVbwOn = false;
            m_ScopeVbw = 10e3;
            m_ScopeSweepTime = 0.1;
            m_ScopeTimeRes = 1e-3;
            m_ScopeRl = -10;
            m_TriggerMode = "FREE_RUN";
            m_TriggerLevel = -10;
            m_TriggerSlope = "POSITIV";
            m_TriggerDelay = 0;
            RestartScope();
        }

        partial void ScopeSweepTime(ref double Time)
        {
            Time = m_ScopeSweepTime * 1000.0;
        }

        #region Scope model
        /// <summary>
        /// Values per run: the sweep time over the time resolution (1/RBW, or the set one when CONDENSED), at most ScopeMaxValues.
        /// </summary>
        private int ScopeValues()
        {
            double timeRes = (m_ScopeResultType == "CONDENSED") ? m_ScopeTimeRes : 1.0 / m_ScopeRbw;
            return (int)Math.Max(1, Math.Min(ScopeMaxValues, Math.Round(m_ScopeSweepTime / timeRes)));
        }

        private double ScopeTimeRes()
        {
            return m_ScopeSweepTime / ScopeValues();
        }

        /// <summary>
        /// Starts the measurement anew after a change of the settings: free run measures at once, the other modes wait for arming.
        /// </summary>
        private void RestartScope()
        {
            m_ScopeRuns = 0;
            m_ScopeTriggerCounter = 0;
            m_ScopeMeasuring = (m_TriggerMode == "FREE_RUN");
            m_TriggerState = m_ScopeMeasuring ? "IDLE" : "WAIT_ARMING";
            m_ScopeRunStart = DateTime.UtcNow;
        }

        /// <summary>
        /// Counts the runs completed since the last look: SINGLE and USER stop after one run, MULTI triggers again for each run.
        /// </summary>
        private void UpdateScope()
        {
            if (!m_ScopeMeasuring)
            {
                return;
            }
            double sweepMs = m_ScopeSweepTime * 1000.0;
            uint runs = (uint)Math.Max(0.0, Math.Floor((DateTime.UtcNow - m_ScopeRunStart).TotalMilliseconds / sweepMs));
            if (runs == 0)
            {
                return;
            }
            if ((m_TriggerMode == "SINGLE") || (m_TriggerMode == "USER"))
            {
                m_ScopeRuns++;
                m_ScopeMeasuring = false;
                m_TriggerState = "WAIT_ARMING";
                return;
            }
            if (m_TriggerMode == "MULTI")
            {
                m_ScopeTriggerCounter += runs;
            }
            m_ScopeRuns += runs;
            m_ScopeRunStart = m_ScopeRunStart.AddMilliseconds(runs * sweepMs);
        }

        /// <summary>
        /// Values of the current run measured so far.
        /// </summary>
        private uint ScopeCurrentValues()
        {
            double elapsed = (DateTime.UtcNow - m_ScopeRunStart).TotalMilliseconds;
            if (!m_ScopeMeasuring || elapsed < 0)
            {
                return 0;
            }
            return (uint)Math.Min(ScopeValues(), Math.Floor(elapsed / (m_ScopeSweepTime * 1000.0) * ScopeValues()));
        }

        /// <summary>
        /// Runs without gaps in between are possible from 50 ms sweep time on.
        /// </summary>
        private bool ScopeGapless()
        {
            return m_ScopeSweepTime >= 0.05;
        }

        private void ScopeArm()
        {
            UpdateScope();
            if (m_TriggerState != "WAIT_ARMING")
            {
                return;
            }
            double level = LevelAt(m_ScopeFcent, m_ScopeRbw);
            double trigger = m_ScopeRl + m_TriggerLevel;
            bool crossed = (m_TriggerSlope == "POSITIV") ? (level >= trigger) : (level <= trigger);
            if (m_TriggerMode == "FREE_RUN")
            {
                m_ScopeMeasuring = true;
                m_TriggerState = "IDLE";
                m_ScopeRunStart = DateTime.UtcNow;
            }
            else if ((m_TriggerMode == "USER") || crossed)
            {
                m_ScopeTriggerCounter++;
                m_ScopeMeasuring = true;
                m_TriggerState = "TRIGGERED";
                m_ScopeRunStart = DateTime.UtcNow.AddMilliseconds(m_TriggerDelay / 100.0 * m_ScopeSweepTime * 1000.0);
            }
            else
            {
                m_TriggerState = "ARMED";
            }
        }

        private void ScopeBreak()
        {
            UpdateScope();
            m_ScopeMeasuring = false;
            m_TriggerState = "WAIT_ARMING";
        }

        /// <summary>
        /// The traces of one run: level samples in the current unit (CONDENSED: MAX, AVG, MIN per interval), I/Q samples in V.
        /// </summary>
        private List<KeyValuePair<string, float[]>> ScopeTraces()
        {
            int n = ScopeValues();
            double timeRes = ScopeTimeRes();
            string[] names;
            switch (m_ScopeResultType)
            {
                case "CONDENSED": names = new string[] { "MAX", "AVG", "MIN" }; break;
                case "IQ": names = new string[] { "I", "Q" }; break;
                case "I": names = new string[] { "I" }; break;
                case "Q": names = new string[] { "Q" }; break;
                default: names = new string[] { "ACT" }; break;
            }
            List<KeyValuePair<string, float[]>> traces = new List<KeyValuePair<string, float[]>>();
            foreach (string name in names)
            {
                traces.Add(new KeyValuePair<string, float[]>(name, new float[n]));
            }

            double level = LevelAt(m_ScopeFcent, m_ScopeRbw);
            double noiseV = InUnit(NoiseFloor(m_ScopeRbw), "V");
            // the video filter smooths the level: the jitter shrinks with the square root of VBW/RBW
            double smoothing = m_ScopeVbwOn ? Math.Sqrt(Math.Min(1.0, m_ScopeVbw / m_ScopeRbw)) : 1.0;
            for (int k = 0; k < n; k++)
            {
                if (m_ScopeResultType == "ACTUAL")
                {
                    traces[0].Value[k] = (float)InUnit(level + Jitter(0.0) * smoothing);
                }
                else if (m_ScopeResultType == "CONDENSED")
                {
                    double avg = Jitter(level);
                    traces[0].Value[k] = (float)InUnit(avg + m_Random.NextDouble() * 1.5);
                    traces[1].Value[k] = (float)InUnit(avg);
                    traces[2].Value[k] = (float)InUnit(avg - m_Random.NextDouble() * 1.5);
                }
                else
                {
                    double i = (m_Random.NextDouble() - 0.5) * 2.0 * noiseV;
                    double q = (m_Random.NextDouble() - 0.5) * 2.0 * noiseV;
                    for (int c = 0; c < Carriers.GetLength(0); c++)
                    {
                        double x = (Carriers[c, 0] - m_ScopeFcent) / m_ScopeRbw;
                        if (12.0 * x * x < 200.0)
                        {
                            double amplitude = Math.Sqrt(2.0) * InUnit(Carriers[c, 1] - 12.0 * x * x, "V");
                            double phase = 2.0 * Math.PI * (Carriers[c, 0] - m_ScopeFcent) * k * timeRes;
                            i += amplitude * Math.Cos(phase);
                            q += amplitude * Math.Sin(phase);
                        }
                    }
                    traces[0].Value[k] = (float)((m_ScopeResultType == "Q") ? q : i);
                    if (traces.Count > 1)
                    {
                        traces[1].Value[k] = (float)q;
                    }
                }
            }
            return traces;
        }

        private object[] ScopeStateFields()
        {
            UpdateScope();
            return new object[] { ScopeCurrentValues(), ScopeValues(), m_ScopeRuns, m_ScopeTriggerCounter, m_TriggerMode, m_TriggerState, ScopeGapless() ? "ON" : "OFF" };
        }

        private string ScopeReply()
        {
            List<object> fields = new List<object>(ScopeStateFields());
            List<KeyValuePair<string, float[]>> traces = ScopeTraces();
            string overdriven = (LevelAt(m_ScopeFcent, m_ScopeRbw) > m_ScopeRl) ? "YES" : "NO";
            fields.Add(ScopeTimeRes());
            fields.Add(traces.Count);
            foreach (KeyValuePair<string, float[]> trace in traces)
            {
                fields.Add(Quote(trace.Key));
                fields.Add(overdriven);
                fields.Add(trace.Value.Length);
                foreach (float value in trace.Value)
                {
                    fields.Add(value);
                }
            }
            return Reply(fields.ToArray());
        }

        private byte[] ScopeBinaryReply()
        {
            object[] state = ScopeStateFields();
            List<KeyValuePair<string, float[]>> traces = ScopeTraces();
            int n = traces[0].Value.Length;
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            WriteBaseHeader(writer, (ushort)(513 + Array.IndexOf(ScopeResultTypes, m_ScopeResultType)), 1, n, 4 * traces.Count);
            writer.Write(ScopeTimeRes());
            writer.Write((ushort)((m_ScopeResultType == "ACTUAL" || m_ScopeResultType == "CONDENSED") ? 0 : 1));
            writer.Write((ushort)(((LevelAt(m_ScopeFcent, m_ScopeRbw) > m_ScopeRl) ? 1 : 0) | (ScopeGapless() ? 2 : 0)));
            writer.Write((uint)state[0]);
            writer.Write((uint)(int)state[1]);
            writer.Write(m_ScopeRuns);
            writer.Write(m_ScopeTriggerCounter);
            writer.Write((ushort)Array.IndexOf(TriggerModes, m_TriggerMode));
            writer.Write((ushort)Array.IndexOf(TriggerStates, m_TriggerState));
            writer.Write(new byte[72]);
            for (int k = 0; k < n; k++)
            {
                foreach (KeyValuePair<string, float[]> trace in traces)
                {
                    writer.Write(trace.Value[k]);
                }
            }
            writer.Flush();
            return BinaryBlock(stream.ToArray());
        }
        #endregion

        partial void RegisterScopeCommands()
        {
            ResetScope();
            On("SCOPE_RESULTTYPE?", a => Reply(m_ScopeResultType));
            On("SCOPE_RESULTTYPE", a =>
            {
                string type = a.Trim().ToUpperInvariant();
                if (Array.IndexOf(ScopeResultTypes, type) < 0)
                {
                    return "402";
                }
                m_ScopeResultType = type;
                RestartScope();
                return "0";
            });
            On("SCOPE_CONFIG?", a => Reply(m_ScopeFcent, m_ScopeRbw, m_ScopeVbwOn ? "ON" : "OFF", m_ScopeVbw, m_ScopeSweepTime, ScopeTimeRes(), m_ScopeRl));
            On("SCOPE_CONFIG", a =>
            {
                List<string> args = Args(a);
                if (Number(args[4]) <= 0 || Number(args[1]) <= 0)
                {
                    return "402";
                }
                m_ScopeFcent = Number(args[0]);
                m_ScopeRbw = Number(args[1]);
                m_ScopeVbwOn = args[2].ToUpperInvariant().Contains("ON");
                m_ScopeVbw = Number(args[3]);
                m_ScopeSweepTime = Number(args[4]);
                if (m_ScopeResultType == "CONDENSED")
                {
                    m_ScopeTimeRes = Number(args[5]);
                }
                m_ScopeRl = Number(args[6]);
                RestartScope();
                return "0";
            });
            On("SCOPE_STATE?", a => Reply(ScopeStateFields()));
            On("SCOPE?", a => ScopeReply());
            On("SCOPE_BINARY?", a => ScopeBinaryReply());
            On("SCOPE_TRIGGER_CONFIG?", a => Reply(m_TriggerMode, m_TriggerLevel, m_TriggerSlope, m_TriggerDelay, Quote("01.01.01"), Quote("00:00:00")));
            On("SCOPE_TRIGGER_CONFIG", a =>
            {
                List<string> args = Args(a);
                string mode = args[0].ToUpperInvariant();
                string slope = args[2].ToUpperInvariant();
                if (Array.IndexOf(TriggerModes, mode) < 0 || (slope != "POSITIV" && slope != "NEGATIV"))
                {
                    return "402";
                }
                m_TriggerMode = mode;
                m_TriggerLevel = Number(args[1]);
                m_TriggerSlope = slope;
                m_TriggerDelay = Number(args[3]);
                RestartScope();
                return "0";
            });
            On("SCOPE_TRIGGER_LEVEL_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (double level in TriggerLevels)
                {
                    items.Add(new object[] { Quote(level.ToString("0", Invariant) + " dB"), Quote((m_ScopeRl + level).ToString("0", Invariant) + " dBm"), level, m_ScopeRl + level });
                }
                return ListReply(items);
            });
            On("SCOPE_TRIGGER_DELAY_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (double delay in TriggerDelays)
                {
                    double seconds = delay / 100.0 * m_ScopeSweepTime;
                    items.Add(new object[] { Quote(delay.ToString("0", Invariant) + " %"), Quote((seconds * 1000.0).ToString("0.###", Invariant) + " ms"), delay, seconds });
                }
                return ListReply(items);
            });
            On("SCOPE_TRIGGER_ARM", a => { ScopeArm(); return "0"; });
            On("SCOPE_TRIGGER_BREAK", a => { ScopeBreak(); return "0"; });
        }
    }
}
