// DeviceStandIn: level mode (LEVEL?) and the LNB, preamp and audio demodulation settings.
using System;
using System.Collections.Generic;

namespace Jalvanor.Stubs
{
    public partial class DeviceStandIn
    {
        #region Level state
        private double m_LevelFcent;
        private double m_LevelRbw;
        private bool m_LevelVbwOn;
        private double m_LevelVbw;
        private double m_LevelRl;
        private double m_LevelAvgTime;
        private uint m_LevelSweepsDone;
        private double m_LevelAct, m_LevelAvg, m_LevelMin, m_LevelMinAvg, m_LevelMax, m_LevelMaxAvg;
        private bool m_LevelValid;

        private static readonly double[] VbwValues = new double[] { 10, 100, 1e3, 10e3, 100e3 };
        private static readonly double[] RlValues = new double[] { -40, -30, -20, -10, 0, 10, 20 };
        private static readonly double[] LevelAvgTimes = new double[] { 0.1, 0.5, 1, 2, 6, 10 };
        #endregion

        #region Feature state
        private bool m_LnbOn;
        private bool m_LnbHorizontal;
        private bool m_LnbHighBand;
        private bool m_LnbVoltageCorrection;
        private string m_Preamp;
        private string m_DemodMode;
        private double m_DemodSquelch;
        private double m_DemodBfo;
        private double m_AudioVolume;
        private bool m_AudioMute;

        private static readonly string[] DemodModes = new string[] { "OFF", "AM", "FM", "USB", "LSB", "CW" };
        private static readonly double[] SquelchValues = new double[] { 0, 0.25, 0.5, 0.75, 1 };
        private static readonly double[] VolumeValues = new double[] { 0, 0.25, 0.5, 0.75, 1 };
        #endregion

        #region Properties
        /// <summary>
        /// Gets the center frequency of the level measurement [Hz].
        /// </summary>
        public double LevelFcent
        {
            get { lock (m_Lock) { return m_LevelFcent; } }
        }

        /// <summary>
        /// Gets or sets the preamp state answered to ANT_HANDLE_PREAMP? (ON, OFF; UNPLUGGED answers 411).
        /// </summary>
        public string Preamp
        {
            get { lock (m_Lock) { return m_Preamp; } }
            set { lock (m_Lock) { m_Preamp = value; } }
        }

        /// <summary>
        /// Gets whether the LNB supply is on.
        /// </summary>
        public bool LnbOn
        {
            get { lock (m_Lock) { return m_LnbOn; } }
        }

        /// <summary>
        /// Gets the demodulation mode.
        /// </summary>
        public string DemodMode
        {
            get { lock (m_Lock) { return m_DemodMode; } }
        }
        #endregion

        private void ResetLevel()
        {
            m_LevelFcent = 935.2e6;
            m_LevelRbw = 100e3;
            m_LevelVbwOn = false;
            m_LevelVbw = 10e3;
            m_LevelRl = -10;
            m_LevelAvgTime = 1;
            ResetLevelResults(true);
        }

        private void ResetFeatures()
        {
            m_LnbOn = false;
            m_LnbHorizontal = true;
            m_LnbHighBand = false;
            m_LnbVoltageCorrection = false;
            m_Preamp = "OFF";
            m_DemodMode = "OFF";
            m_DemodSquelch = 0.5;
            m_DemodBfo = 0;
            m_AudioVolume = 0.5;
            m_AudioMute = false;
        }

        private void ResetLevelResults(bool All)
        {
            if (All)
            {
                m_LevelValid = false;
            }
            else
            {
                m_LevelMin = m_LevelMax = m_LevelAct;
                m_LevelMinAvg = m_LevelMaxAvg = m_LevelAvg;
            }
        }

        /// <summary>
        /// Measures the sweeps that have completed since the last query.
        /// </summary>
        private void UpdateLevel()
        {
            uint sweeps = SweepCount(SweepTimeMs());
            if (sweeps < m_LevelSweepsDone)
            {
                m_LevelSweepsDone = 0;
            }
            uint first = Math.Max(m_LevelSweepsDone + 1, (sweeps > 50) ? sweeps - 50 : 1);
            double alpha = Math.Min(1.0, SweepTimeMs() / 1000.0 / Math.Max(m_LevelAvgTime, 0.001));
            for (uint i = first; i <= sweeps; i++)
            {
                m_LevelAct = Jitter(LevelAt(m_LevelFcent, m_LevelRbw));
                if (!m_LevelValid)
                {
                    m_LevelAvg = m_LevelMin = m_LevelMax = m_LevelMinAvg = m_LevelMaxAvg = m_LevelAct;
                    m_LevelValid = true;
                }
                m_LevelAvg += alpha * (m_LevelAct - m_LevelAvg);
                m_LevelMin = Math.Min(m_LevelMin, m_LevelAct);
                m_LevelMax = Math.Max(m_LevelMax, m_LevelAct);
                m_LevelMinAvg = Math.Min(m_LevelMinAvg, m_LevelAvg);
                m_LevelMaxAvg = Math.Max(m_LevelMaxAvg, m_LevelAvg);
            }
            m_LevelSweepsDone = sweeps;
        }

        private string LevelReply()
        {
            UpdateLevel();
            if (!m_LevelValid)
            {
                return Reply(0u, 0, 1, 0);
            }
            double noise = NoiseFloor(m_LevelRbw) + 3.0;
            string[] names = new string[] { "ACT", "AVG", "MIN", "MIN_AVG", "MAX", "MAX_AVG" };
            double[] values = new double[] { m_LevelAct, m_LevelAvg, m_LevelMin, m_LevelMinAvg, m_LevelMax, m_LevelMaxAvg };
            List<object> fields = new List<object> { m_LevelSweepsDone, 100, 1, names.Length };
            for (int i = 0; i < names.Length; i++)
            {
                fields.Add(Quote(names[i]));
                fields.Add(values[i] > m_LevelRl ? "YES" : "NO");
                fields.Add(values[i] < noise ? "YES" : "NO");
                fields.Add(Math.Round(InUnit(values[i]), 2));
            }
            return Reply(fields.ToArray());
        }

        private void RegisterLevelCommands()
        {
            ResetLevel();
            On("LEVEL_CONFIG?", a => Reply(m_LevelFcent, m_LevelRbw, m_LevelVbwOn ? "ON" : "OFF", m_LevelVbw, m_LevelRl));
            On("LEVEL_CONFIG", a =>
            {
                List<string> args = Args(a);
                m_LevelFcent = Number(args[0]);
                m_LevelRbw = Number(args[1]);
                m_LevelVbwOn = args[2].ToUpperInvariant().Contains("ON");
                m_LevelVbw = Number(args[3]);
                m_LevelRl = Number(args[4]);
                ResetLevelResults(true);
                RestartSweeps();
                return "0";
            });
            On("LEVEL_AVG_CONFIG?", a => Reply(m_LevelAvgTime));
            On("LEVEL_AVG_CONFIG", a => { m_LevelAvgTime = Number(Args(a)[0]); ResetLevelResults(true); return "0"; });
            On("LEVEL_AVG_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (double time in LevelAvgTimes)
                {
                    items.Add(new object[] { Quote(time.ToString("0.##", Invariant) + " s"), time });
                }
                return ListReply(items);
            });
            On("VBW_LIST?", a => ListReply(BandwidthList(VbwValues)));
            On("RL_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (double rl in RlValues)
                {
                    items.Add(new object[] { Quote(rl.ToString("0", Invariant) + " dBm"), rl });
                }
                return ListReply(items);
            });
            On("LEVEL?", a => LevelReply());
            On("RESULTTYPE_RESET", a => { ResetResults(true); return "0"; });
            On("RESULTTYPE_RESET_MIN_MAX", a => { ResetResults(false); return "0"; });
        }

        partial void ResetMcpResults(bool All);
        partial void ResetSpectrumResults(bool All);

        private void ResetResults(bool All)
        {
            UpdateLevel();
            ResetLevelResults(All);
            ResetMcpResults(All);
            ResetSpectrumResults(All);
        }

        private void RegisterFeatureCommands()
        {
            ResetFeatures();
            On("LNB_CTRL?", a => Reply(m_LnbOn ? "ON" : "OFF"));
            On("LNB_CTRL", a => { m_LnbOn = a.ToUpperInvariant().Contains("ON"); return "0"; });
            On("LNB_CTRL_POL?", a => Reply(m_LnbHorizontal ? "HORIZONTAL" : "VERTICAL"));
            On("LNB_CTRL_POL", a => { m_LnbHorizontal = a.ToUpperInvariant().Contains("HORIZONTAL"); return "0"; });
            On("LNB_CTRL_BAND?", a => Reply(m_LnbHighBand ? "HIGH" : "LOW"));
            On("LNB_CTRL_BAND", a => { m_LnbHighBand = a.ToUpperInvariant().Contains("HIGH"); return "0"; });
            On("LNB_CTRL_VOLTAGE_CORRECTION?", a => Reply(m_LnbVoltageCorrection ? "ON" : "OFF"));
            On("LNB_CTRL_VOLTAGE_CORRECTION", a => { m_LnbVoltageCorrection = a.ToUpperInvariant().Contains("ON"); return "0"; });
            On("ANT_HANDLE_PREAMP?", a => (m_Preamp == "UNPLUGGED") ? "411" : Reply(m_Preamp));
            On("ANT_HANDLE_PREAMP", a =>
            {
                if (m_Preamp == "UNPLUGGED")
                {
                    return "411";
                }
                m_Preamp = a.ToUpperInvariant().Contains("ON") ? "ON" : "OFF";
                return "0";
            });
            On("DEMOD_MODE?", a => Reply(m_DemodMode));
            On("DEMOD_MODE", a =>
            {
                string mode = a.Trim().ToUpperInvariant();
                if (Array.IndexOf(DemodModes, mode) < 0)
                {
                    return "402";
                }
                m_DemodMode = mode;
                return "0";
            });
            On("DEMOD_MODE_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (string mode in DemodModes)
                {
                    items.Add(new object[] { mode });
                }
                return ListReply(items);
            });
            On("DEMOD_SQUELCH?", a => Reply(m_DemodSquelch));
            On("DEMOD_SQUELCH", a => { m_DemodSquelch = Number(a); return "0"; });
            On("DEMOD_SQUELCH_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (double value in SquelchValues)
                {
                    double absolute = -120.0 + 80.0 * value;
                    items.Add(new object[] { Quote((value * 100).ToString("0", Invariant) + " %"), Quote(absolute.ToString("0", Invariant) + " dBm"), value, absolute });
                }
                return ListReply(items);
            });
            On("DEMOD_BFO?", a => Reply(m_DemodBfo));
            On("DEMOD_BFO", a => { m_DemodBfo = Number(a); return "0"; });
            On("AUDIO_VOLUME?", a => Reply(m_AudioVolume));
            On("AUDIO_VOLUME", a => { m_AudioVolume = Number(a); return "0"; });
            On("AUDIO_VOLUME_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (double value in VolumeValues)
                {
                    items.Add(new object[] { Quote((value * 100).ToString("0", Invariant) + " %"), value });
                }
                return ListReply(items);
            });
            On("AUDIO_MUTE?", a => Reply(m_AudioMute ? "ON" : "OFF"));
            On("AUDIO_MUTE", a => { m_AudioMute = a.ToUpperInvariant().Contains("ON"); return "0"; });
        }
    }
}
