// DeviceStandIn: multi-channel power mode (MCP?): service tables, their configuration and averaging,
// and the channel power of each service computed from the carriers of the measurement model.
using System;
using System.Collections.Generic;

namespace Jalvanor.Stubs
{
    public partial class DeviceStandIn
    {
        #region MCP state
        /// <summary>
        /// Service tables: long name, short name, then (service, fmin, fmax) triples.
        /// </summary>
        private static readonly object[][] ServiceTables = new object[][]
        {
            new object[] { "Mobile downlink (GSM, DCS, UMTS, LTE)", "MOBILE_DL", "GSM-R DL", 921e6, 925e6,
                "GSM 900 DL", 925e6, 960e6, "DCS 1800 DL", 1805e6, 1880e6, "UMTS DL", 2110e6, 2170e6, "LTE 3.5 GHz", 3400e6, 3800e6 },
            new object[] { "Broadcast and ISM", "BC_ISM",
                "FM radio", 87.5e6, 108e6, "ISM 433", 433.05e6, 434.79e6, "WLAN 2.4 GHz", 2400e6, 2483.5e6, "WLAN 5 GHz", 5150e6, 5725e6 }
        };

        private static readonly string[] McpTraces = new string[] { "ACT", "AVG", "MAX", "MAX_AVG", "MIN", "MIN_AVG" };
        private static readonly double[] McpAvgNumbers = new double[] { 2, 4, 8, 16, 32, 64 };
        private static readonly double[] McpAvgTimes = new double[] { 1, 2, 6, 10, 30, 60 };

        private int m_McpTable;
        private bool m_McpGaps;
        private string m_McpRbwMode;
        private double m_McpRbw;
        private double m_McpRl;
        private string m_McpAvgMethod;
        private double m_McpAvgNumber;
        private double m_McpAvgTime;
        private uint m_McpSweepsDone;
        private uint m_McpSweepsAveraged;
        private bool m_McpValid;

        /// <summary>
        /// Results [trace, channel]: the services of the table, then "total" and "others".
        /// </summary>
        private double[,] m_McpResults;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the long name of the selected service table.
        /// </summary>
        public string McpServiceTable
        {
            get { lock (m_Lock) { return (string)ServiceTables[m_McpTable][0]; } }
        }
        #endregion

        partial void ResetMcp()
        {
            m_McpTable = 0;
            m_McpGaps = false;
            m_McpRbwMode = "AUTO";
            m_McpRbw = 100e3;
            m_McpRl = -10;
            m_McpAvgMethod = "NUMBER";
            m_McpAvgNumber = 8;
            m_McpAvgTime = 6;
            ResetMcpResults(true);
        }

        partial void ResetMcpResults(bool All)
        {
            if (All || !m_McpValid)
            {
                m_McpValid = false;
                m_McpSweepsAveraged = 0;
                return;
            }
            for (int c = 0; c < m_McpResults.GetLength(1); c++)
            {
                m_McpResults[2, c] = m_McpResults[4, c] = m_McpResults[0, c];
                m_McpResults[3, c] = m_McpResults[5, c] = m_McpResults[1, c];
            }
        }

        partial void McpSweepTime(ref double Time)
        {
            Time = 10.0 * ServiceCount() * Math.Max(1.0, Math.Sqrt(100e3 / McpRbw(0)));
        }

        #region MCP model
        private int ServiceCount()
        {
            return (ServiceTables[m_McpTable].Length - 2) / 3;
        }

        private double ServiceBound(int Service, int Bound)
        {
            return (double)ServiceTables[m_McpTable][3 + 3 * Service + Bound];
        }

        /// <summary>
        /// The RBW a service is measured with: the set one (MANUAL), the largest below a tenth of the
        /// narrowest service (AUTO) or below a tenth of the service's own width (INDIVIDUAL).
        /// </summary>
        private double McpRbw(int Service)
        {
            if (m_McpRbwMode == "MANUAL")
            {
                return m_McpRbw;
            }
            double width = double.MaxValue;
            for (int s = 0; s < ServiceCount(); s++)
            {
                if (m_McpRbwMode == "AUTO" || s == Service)
                {
                    width = Math.Min(width, ServiceBound(s, 1) - ServiceBound(s, 0));
                }
            }
            double rbw = RbwValues[0];
            foreach (double value in RbwValues)
            {
                if (value <= width / 10.0)
                {
                    rbw = value;
                }
            }
            return rbw;
        }

        /// <summary>
        /// Channel power [dBm] between two frequencies: the carriers inside plus the noise of the band;
        /// with Others, the carriers of the span that fall into no service.
        /// </summary>
        private double ChannelPower(double Fmin, double Fmax, bool Others)
        {
            double power = Math.Pow(10.0, (NoiseFloor(1.0) + 10.0 * Math.Log10(Fmax - Fmin)) / 10.0);
            for (int i = 0; i < Carriers.GetLength(0); i++)
            {
                double f = Carriers[i, 0];
                bool inside = f >= Fmin && f <= Fmax;
                for (int s = 0; Others && inside && s < ServiceCount(); s++)
                {
                    inside = f < ServiceBound(s, 0) || f > ServiceBound(s, 1);
                }
                if (inside)
                {
                    power += Math.Pow(10.0, Carriers[i, 1] / 10.0);
                }
            }
            return 10.0 * Math.Log10(power);
        }

        /// <summary>
        /// Levels [dBm] without jitter: each service of the table, the total and the others (the carriers of the span outside the services).
        /// </summary>
        private double[] McpLevels()
        {
            int services = ServiceCount();
            double fmin = ServiceBound(0, 0), fmax = ServiceBound(services - 1, 1), sum = 0.0;
            double[] levels = new double[services + 2];
            for (int s = 0; s < services; s++)
            {
                levels[s] = ChannelPower(ServiceBound(s, 0), ServiceBound(s, 1), false);
                sum += Math.Pow(10.0, levels[s] / 10.0);
            }
            levels[services] = m_McpGaps ? ChannelPower(fmin, fmax, false) : 10.0 * Math.Log10(sum);
            levels[services + 1] = ChannelPower(fmin, fmax, true);
            return levels;
        }

        /// <summary>
        /// Measures the sweeps that have completed since the last query (traces ACT, AVG, MAX, MAX_AVG, MIN, MIN_AVG).
        /// </summary>
        private void UpdateMcp()
        {
            double[] levels = McpLevels();
            uint sweeps = SweepCount(SweepTimeMs());
            if (sweeps < m_McpSweepsDone || m_McpResults == null || m_McpResults.GetLength(1) != levels.Length)
            {
                m_McpSweepsDone = 0;
                ResetMcpResults(true);
                m_McpResults = new double[McpTraces.Length, levels.Length];
            }
            double alpha = (m_McpAvgMethod == "TIME") ? Math.Min(1.0, SweepTimeMs() / 1000.0 / m_McpAvgTime) : 1.0 / m_McpAvgNumber;
            for (uint i = Math.Max(m_McpSweepsDone + 1, (sweeps > 50) ? sweeps - 50 : 1); i <= sweeps; i++)
            {
                for (int c = 0; c < levels.Length; c++)
                {
                    double act = Jitter(levels[c]);
                    double avg = m_McpValid ? m_McpResults[1, c] + alpha * (act - m_McpResults[1, c]) : act;
                    m_McpResults[0, c] = act;
                    m_McpResults[1, c] = avg;
                    m_McpResults[2, c] = m_McpValid ? Math.Max(m_McpResults[2, c], act) : act;
                    m_McpResults[3, c] = m_McpValid ? Math.Max(m_McpResults[3, c], avg) : avg;
                    m_McpResults[4, c] = m_McpValid ? Math.Min(m_McpResults[4, c], act) : act;
                    m_McpResults[5, c] = m_McpValid ? Math.Min(m_McpResults[5, c], avg) : avg;
                }
                m_McpValid = true;
                m_McpSweepsAveraged++;
            }
            m_McpSweepsDone = sweeps;
        }

        private string McpReply(string Trace)
        {
            if (Trace != "ALL" && Array.IndexOf(McpTraces, Trace) < 0)
            {
                return "402";
            }
            UpdateMcp();
            int services = ServiceCount();
            string[] traces = (Trace == "ALL") ? McpTraces : new string[] { Trace };
            double progress = (m_McpAvgMethod == "TIME") ? m_McpSweepsAveraged * SweepTimeMs() / 10.0 / m_McpAvgTime : 100.0 * m_McpSweepsAveraged / m_McpAvgNumber;
            List<object> fields = new List<object> { m_McpSweepsDone, (uint)Math.Round(SweepTimeMs()), (int)Math.Min(100.0, progress), 1,
                m_McpGaps ? "ON" : "OFF", m_McpRbwMode, traces.Length };
            foreach (string trace in traces)
            {
                int t = Array.IndexOf(McpTraces, trace);
                double total = m_McpValid ? m_McpResults[t, services] : -999.0;
                double others = (m_McpValid && m_McpGaps) ? m_McpResults[t, services + 1] : -999.0;
                fields.AddRange(new object[] { Quote(trace), total > m_McpRl ? "YES" : "NO", McpValue(total), McpNoise(total, ServiceBound(0, 0), ServiceBound(services - 1, 1)),
                    McpValue(others), McpNoise(others, ServiceBound(0, 0), ServiceBound(services - 1, 1)), services });
                for (int s = 0; s < services; s++)
                {
                    double value = m_McpValid ? m_McpResults[t, s] : -999.0;
                    fields.AddRange(new object[] { McpValue(value), McpNoise(value, ServiceBound(s, 0), ServiceBound(s, 1)), Quote((string)ServiceTables[m_McpTable][2 + 3 * s]),
                        McpRbw(s), ServiceBound(s, 0), ServiceBound(s, 1) });
                }
            }
            return Reply(fields.ToArray());
        }

        private double McpValue(double Level)
        {
            return (Level <= -999.0) ? Level : Math.Round(InUnit(Level), 2);
        }

        private static string McpNoise(double Level, double Fmin, double Fmax)
        {
            return (Level > -999.0 && Level < NoiseFloor(1.0) + 10.0 * Math.Log10(Fmax - Fmin) + 3.0) ? "YES" : "NO";
        }
        #endregion

        partial void RegisterMcpCommands()
        {
            ResetMcp();
            On("MCP_MODE", a => "0");
            On("SRV_LIST?", a =>
            {
                List<object[]> items = new List<object[]>();
                foreach (object[] table in ServiceTables)
                {
                    items.Add(new object[] { Quote((string)table[0]) });
                }
                return ListReply(items);
            });
            On("SRV_SEL?", a => Reply(Quote((string)ServiceTables[m_McpTable][0]), Quote((string)ServiceTables[m_McpTable][1])));
            On("SRV_SEL", a =>
            {
                int table = Array.FindIndex(ServiceTables, t => (string)t[0] == Args(a)[0]);
                if (table < 0)
                {
                    return "402";
                }
                m_McpTable = table;
                ResetMcpResults(true);
                RestartSweeps();
                return "0";
            });
            On("MCP_CONFIG?", a => Reply(m_McpGaps ? "ON" : "OFF", m_McpRbwMode, McpRbw(0), m_McpRl));
            On("MCP_CONFIG", a =>
            {
                List<string> args = Args(a);
                m_McpGaps = args[0].ToUpperInvariant().Contains("ON");
                m_McpRbwMode = (m_McpGaps && args[1] == "INDIVIDUAL") ? "AUTO" : args[1];
                m_McpRbw = Number(args[2]);
                m_McpRl = Number(args[3]);
                ResetMcpResults(true);
                RestartSweeps();
                return "0";
            });
            On("MCP_AVG_CONFIG?", a => Reply(m_McpAvgMethod, m_McpAvgNumber, m_McpAvgTime));
            On("MCP_AVG_CONFIG", a =>
            {
                List<string> args = Args(a);
                m_McpAvgMethod = args[0];
                m_McpAvgNumber = Number(args[1]);
                m_McpAvgTime = Number(args[2]);
                ResetMcpResults(true);
                return "0";
            });
            On("MCP_AVG_LIST?", a =>
            {
                bool time = a.Trim().ToUpperInvariant() == "TIME";
                List<object[]> items = new List<object[]>();
                foreach (double value in time ? McpAvgTimes : McpAvgNumbers)
                {
                    items.Add(new object[] { Quote(value.ToString(Invariant) + (time ? " s" : "")), value });
                }
                return ListReply(items);
            });
            On("MCP?", a => McpReply(a.Trim().ToUpperInvariant()));
        }
    }
}
