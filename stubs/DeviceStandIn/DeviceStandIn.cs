// DeviceStandIn: a plain stand-in for the radio-frequency measuring device that the Jalvanor
// programs remote-control. The device itself can't be had here; this is not a rebuild of it.
// It listens on 127.0.0.1, keeps a small device state that the set commands change and the
// get commands report, computes the measurement replies from that state (a noise floor plus a
// few carriers, sweep counters that advance with time) and answers every command the programs
// send in the form their Parse() reads (see ../shared/protocol.md). Tests use it in-process
// (port 0); Program.cs starts it on its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Jalvanor.Stubs
{
    /// <summary>
    /// The device stand-in: a TCP server on 127.0.0.1 answering the device's text and binary protocol.
    /// </summary>
    public partial class DeviceStandIn : IDisposable
    {
        #region Private Variables
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        private readonly object m_Lock = new object();
        private readonly Dictionary<string, Func<string, object>> m_Handlers = new Dictionary<string, Func<string, object>>();
        private readonly Dictionary<string, int?> m_Overrides = new Dictionary<string, int?>();
        private readonly List<string> m_Received = new List<string>();
        private readonly Random m_Random = new Random(1);
        private TcpListener m_Listener;
        private Thread m_AcceptThread;
        private readonly List<TcpClient> m_Clients = new List<TcpClient>();
        private volatile bool m_Running;

        private string m_ProductName;
        private bool m_RemoteOn;
        private bool m_SelftestFailed;
        private string m_Mode = "LEVEL";
        private string m_Unit = "dBm";
        private DateTime m_SweepStart = DateTime.UtcNow;
        #endregion

        /// <summary>
        /// Creates the stand-in; Start() opens the port.
        /// </summary>
        /// <param name="ProductName">The product name DEV_INFO? reports (with "LNB" the LNB feature shows).</param>
        public DeviceStandIn(string ProductName)
        {
            m_ProductName = ProductName;
            RegisterCommonCommands();
            RegisterLevelCommands();
            RegisterFeatureCommands();
            RegisterMcpCommands();
            RegisterScopeCommands();
            RegisterSpectrumCommands();
            RegisterNetworkCommands();
        }

        /// <summary>
        /// Creates the stand-in with the default product name.
        /// </summary>
        public DeviceStandIn()
            : this("Jalvanor SRA-3006 LNB")
        {
        }

        partial void RegisterMcpCommands();
        partial void RegisterScopeCommands();
        partial void RegisterSpectrumCommands();
        partial void RegisterNetworkCommands();

        #region Properties
        /// <summary>
        /// Gets the TCP port the stand-in listens on.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Gets or sets the product name reported by DEV_INFO?.
        /// </summary>
        public string ProductName
        {
            get { lock (m_Lock) { return m_ProductName; } }
            set { lock (m_Lock) { m_ProductName = value; } }
        }

        /// <summary>
        /// Gets or sets whether remote control is on.
        /// </summary>
        public bool RemoteOn
        {
            get { lock (m_Lock) { return m_RemoteOn; } }
            set { lock (m_Lock) { m_RemoteOn = value; } }
        }

        /// <summary>
        /// Gets or sets whether the device's self test failed: REMOTE? then answers 430 and SELFTEST_DETAIL? lists the failed test.
        /// </summary>
        public bool SelftestFailed
        {
            get { lock (m_Lock) { return m_SelftestFailed; } }
            set { lock (m_Lock) { m_SelftestFailed = value; } }
        }

        /// <summary>
        /// Gets the operating mode (LEVEL, MCP, SCOPE, SPECTRUM).
        /// </summary>
        public string Mode
        {
            get { lock (m_Lock) { return m_Mode; } }
        }

        /// <summary>
        /// Gets the unit the measurement values are reported in.
        /// </summary>
        public string Unit
        {
            get { lock (m_Lock) { return m_Unit; } }
        }

        /// <summary>
        /// Gets a copy of every request received so far (without the terminating ';').
        /// </summary>
        public List<string> Received
        {
            get { lock (m_Lock) { return new List<string>(m_Received); } }
        }
        #endregion

        #region Start / Stop
        /// <summary>
        /// Starts listening on 127.0.0.1 at the given port (0 = any free port).
        /// </summary>
        public void Start(int Port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, Port);
            m_Listener.Start();
            this.Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            m_Running = true;
            m_AcceptThread = new Thread(AcceptLoop);
            m_AcceptThread.IsBackground = true;
            m_AcceptThread.Start();
            OnStarted();
        }

        partial void OnStarted();
        partial void OnStopped();

        /// <summary>
        /// Stops listening and drops the connections.
        /// </summary>
        public void Stop()
        {
            m_Running = false;
            try { m_Listener.Stop(); } catch (Exception) { }
            lock (m_Clients)
            {
                foreach (TcpClient client in m_Clients)
                {
                    try { client.Close(); } catch (Exception) { }
                }
                m_Clients.Clear();
            }
            OnStopped();
        }

        /// <summary>
        /// Stops the stand-in.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }
        #endregion

        #region Test control
        /// <summary>
        /// Makes the stand-in answer the command (its first word, e.g. "DEV_INFO?") with just this return code.
        /// </summary>
        public void SetReturnCode(string Command, int ReturnCode)
        {
            lock (m_Lock) { m_Overrides[Command.ToUpperInvariant()] = ReturnCode; }
        }

        /// <summary>
        /// Makes the stand-in leave the command (its first word) unanswered.
        /// </summary>
        public void SetNoReply(string Command)
        {
            lock (m_Lock) { m_Overrides[Command.ToUpperInvariant()] = null; }
        }

        /// <summary>
        /// Answers the command normally again.
        /// </summary>
        public void ClearOverride(string Command)
        {
            lock (m_Lock) { m_Overrides.Remove(Command.ToUpperInvariant()); }
        }

        /// <summary>
        /// Forgets the requests received so far.
        /// </summary>
        public void ClearReceived()
        {
            lock (m_Lock) { m_Received.Clear(); }
        }
        #endregion

        #region Connection handling
        private void AcceptLoop()
        {
            while (m_Running)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (m_Clients) { m_Clients.Add(client); }
                Thread thread = new Thread(() => ClientLoop(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void ClientLoop(TcpClient Client)
        {
            StringBuilder request = new StringBuilder();
            byte[] buffer = new byte[4096];
            try
            {
                NetworkStream stream = Client.GetStream();
                while (m_Running)
                {
                    int count = stream.Read(buffer, 0, buffer.Length);
                    if (count <= 0)
                    {
                        break;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        char c = (char)buffer[i];
                        if (c != ';')
                        {
                            request.Append(c);
                            continue;
                        }
                        byte[] reply = Answer(request.ToString().Trim());
                        request.Length = 0;
                        if (reply != null)
                        {
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                lock (m_Clients) { m_Clients.Remove(Client); }
                Client.Close();
            }
        }

        /// <summary>
        /// Answers one request: the bytes to send back, or null when the request gets no reply.
        /// </summary>
        public byte[] Answer(string Request)
        {
            string keyword = Request;
            string arguments = string.Empty;
            int space = Request.IndexOf(' ');
            if (space > 0)
            {
                keyword = Request.Substring(0, space);
                arguments = Request.Substring(space + 1).Trim();
            }
            keyword = keyword.ToUpperInvariant();

            Func<string, object> handler;
            lock (m_Lock)
            {
                m_Received.Add(Request);
                int? code;
                if (m_Overrides.TryGetValue(keyword, out code))
                {
                    return code.HasValue ? Latin1.GetBytes(code.Value.ToString(Invariant) + ";") : null;
                }
                if (!m_Handlers.TryGetValue(keyword, out handler))
                {
                    return Latin1.GetBytes("401;");
                }
            }

            object result;
            try
            {
                lock (m_Lock)
                {
                    result = handler(arguments);
                }
            }
            catch (Exception)
            {
                result = "402";
            }

            byte[] binary = result as byte[];
            if (binary != null)
            {
                return binary;
            }
            string text = result as string;
            return (text == null) ? null : Latin1.GetBytes(text + ";");
        }
        #endregion

        #region Reply helpers
        /// <summary>
        /// Registers the handler of a command keyword (case-insensitive).
        /// </summary>
        protected void On(string Keyword, Func<string, object> Handler)
        {
            m_Handlers[Keyword.ToUpperInvariant()] = Handler;
        }

        /// <summary>
        /// Joins the fields of a reply and appends the return code 0.
        /// </summary>
        protected static string Reply(params object[] Fields)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object field in Fields)
            {
                sb.Append(Format(field)).Append(',');
            }
            return sb.Append('0').ToString();
        }

        /// <summary>
        /// Formats one field: numbers in invariant culture, everything else as text.
        /// </summary>
        protected static string Format(object Field)
        {
            if (Field is double)
            {
                return ((double)Field).ToString("R", Invariant);
            }
            if (Field is float)
            {
                return ((float)Field).ToString("R", Invariant);
            }
            IFormattable formattable = Field as IFormattable;
            return (formattable != null) ? formattable.ToString(null, Invariant) : Convert.ToString(Field, Invariant);
        }

        /// <summary>
        /// Quotes a text field.
        /// </summary>
        protected static string Quote(string Text)
        {
            return "\"" + Text + "\"";
        }

        /// <summary>
        /// Splits the arguments of a request at ',' outside quotes and removes the quotes.
        /// </summary>
        protected static List<string> Args(string Arguments)
        {
            List<string> result = new List<string>();
            bool inQuotes = false;
            StringBuilder field = new StringBuilder();
            foreach (char c in Arguments)
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                }
                else if (c == ',' && !inQuotes)
                {
                    result.Add(field.ToString().Trim());
                    field.Length = 0;
                }
                else
                {
                    field.Append(c);
                }
            }
            if (field.Length > 0 || result.Count > 0)
            {
                result.Add(field.ToString().Trim());
            }
            return result;
        }

        /// <summary>
        /// Parses a number in invariant culture.
        /// </summary>
        protected static double Number(string Text)
        {
            return double.Parse(Text, NumberStyles.Float, Invariant);
        }

        /// <summary>
        /// Builds a list reply: the count, then the fields of each item.
        /// </summary>
        protected static string ListReply(IList<object[]> Items)
        {
            List<object> fields = new List<object>();
            fields.Add(Items.Count);
            foreach (object[] item in Items)
            {
                fields.AddRange(item);
            }
            return Reply(fields.ToArray());
        }

        /// <summary>
        /// Wraps a binary payload into a definite length block: '#', the digit count, the length, the bytes.
        /// </summary>
        protected static byte[] BinaryBlock(byte[] Payload)
        {
            string length = Payload.Length.ToString(Invariant);
            byte[] head = Latin1.GetBytes("#" + length.Length.ToString(Invariant) + length);
            byte[] block = new byte[head.Length + Payload.Length];
            Buffer.BlockCopy(head, 0, block, 0, head.Length);
            Buffer.BlockCopy(Payload, 0, block, head.Length, Payload.Length);
            return block;
        }

        /// <summary>
        /// Writes the 24-byte BinBaseHeader (little-endian) of a binary reply.
        /// </summary>
        protected static void WriteBaseHeader(BinaryWriter Writer, ushort DataId, ushort DataVersion, int NumberOfDatablocks, int LengthOfDatablock)
        {
            Writer.Write((uint)0x1000);
            Writer.Write(DataId);
            Writer.Write(DataVersion);
            Writer.Write((uint)0);
            Writer.Write((uint)NumberOfDatablocks);
            Writer.Write((uint)LengthOfDatablock);
            Writer.Write((uint)0);
        }
        #endregion

        #region Measurement model
        /// <summary>
        /// Carriers the stand-in "receives": frequency [Hz] and level [dBm].
        /// </summary>
        protected static readonly double[,] Carriers = new double[,]
        {
            { 100.5e6, -35.0 }, { 433.92e6, -52.0 }, { 935.2e6, -41.0 }, { 1842.6e6, -47.0 },
            { 2140.0e6, -44.0 }, { 2442.0e6, -58.0 }, { 3550.0e6, -61.0 }, { 5500.0e6, -66.0 }
        };

        /// <summary>
        /// Noise floor [dBm] in the given resolution bandwidth.
        /// </summary>
        protected static double NoiseFloor(double Rbw)
        {
            return -174.0 + 10.0 * Math.Log10(Math.Max(Rbw, 1.0)) + 12.0;
        }

        /// <summary>
        /// Level [dBm] measured at a frequency with a Gaussian filter of the given bandwidth, without noise jitter.
        /// </summary>
        protected static double LevelAt(double Frequency, double Rbw)
        {
            double power = Math.Pow(10.0, NoiseFloor(Rbw) / 10.0);
            for (int i = 0; i < Carriers.GetLength(0); i++)
            {
                double x = (Frequency - Carriers[i, 0]) / Math.Max(Rbw, 1.0);
                double attenuation = 12.0 * x * x;
                if (attenuation < 200.0)
                {
                    power += Math.Pow(10.0, (Carriers[i, 1] - attenuation) / 10.0);
                }
            }
            return 10.0 * Math.Log10(power);
        }

        /// <summary>
        /// Level with a little random jitter, as a single sweep would give it.
        /// </summary>
        protected double Jitter(double Level)
        {
            return Level + (m_Random.NextDouble() - 0.5) * 1.5;
        }

        /// <summary>
        /// Converts a level [dBm] into the current unit.
        /// </summary>
        protected double InUnit(double LevelDbm)
        {
            return InUnit(LevelDbm, m_Unit);
        }

        /// <summary>
        /// Converts a level [dBm] into the given unit (dBm, dBuV, dBµV, V, W).
        /// </summary>
        protected static double InUnit(double LevelDbm, string Unit)
        {
            switch (Unit.ToUpperInvariant())
            {
                case "DBUV":
                case "DBµV":
                case "DBΜV":
                    return LevelDbm + 107.0;
                case "V":
                    return Math.Sqrt(Math.Pow(10.0, LevelDbm / 10.0) / 1000.0 * 50.0);
                case "W":
                    return Math.Pow(10.0, LevelDbm / 10.0) / 1000.0;
                default:
                    return LevelDbm;
            }
        }

        /// <summary>
        /// Starts the sweep counting anew (after a change of the settings).
        /// </summary>
        protected void RestartSweeps()
        {
            m_SweepStart = DateTime.UtcNow;
        }

        partial void McpSweepTime(ref double Time);
        partial void ScopeSweepTime(ref double Time);
        partial void SpectrumSweepTime(ref double Time);

        /// <summary>
        /// Sweep time [ms] of the current mode.
        /// </summary>
        protected double SweepTimeMs()
        {
            double time = 50.0;
            switch (m_Mode)
            {
                case "MCP":
                    McpSweepTime(ref time);
                    break;
                case "SCOPE":
                    ScopeSweepTime(ref time);
                    break;
                case "SPECTRUM":
                    SpectrumSweepTime(ref time);
                    break;
            }
            return time;
        }

        /// <summary>
        /// Number of sweeps completed since the last restart, for the given sweep time [ms].
        /// </summary>
        protected uint SweepCount(double SweepTimeMs)
        {
            double elapsed = (DateTime.UtcNow - m_SweepStart).TotalMilliseconds;
            return (uint)Math.Floor(elapsed / Math.Max(SweepTimeMs, 1.0));
        }
        #endregion

        #region Common commands
        private static readonly object[][] ReturnCodes = new object[][]
        {
            new object[] { 0, "INFO", Quote("No error") },
            new object[] { 201, "WARNING", Quote("Parameter(s) corrected.") },
            new object[] { 402, "ERROR", Quote("Invalid parameter!") }
        };

        private void RegisterCommonCommands()
        {
            On("REMOTE?", a => m_SelftestFailed ? (m_RemoteOn ? "ON" : "OFF") + ",430" : Reply(m_RemoteOn ? "ON" : "OFF"));
            On("SELFTEST_DETAIL?", a => ListReply(SelftestDetails()));
            On("REMOTE", a => { m_RemoteOn = a.ToUpperInvariant().Contains("ON"); return "0"; });
            On("RETURN_CODE_LIST?", a => ListReply(ReturnCodes));
            On("DEV_INFO?", a => Reply(Quote(m_ProductName), Quote("3006/01"), Quote("A-0042"), Quote("SRA-01"), Quote("V2.1.0 build 130"),
                "12.03.24", "01.06.25", "01.06.27"));
            On("S?", a => Reply(0, Quote("V2.1.0")));
            On("MODE?", a => Reply(m_Mode));
            On("MODE", a => { m_Mode = a.Trim().ToUpperInvariant(); RestartSweeps(); return "0"; });
            On("UNIT?", a => Reply(m_Unit));
            On("UNIT", a => { m_Unit = a.Trim(); return "0"; });
            On("SU_DEFAULT", a => { SetDefaults(); return "0"; });
            On("POWER_OFF", a => { m_RemoteOn = false; return null; });
            On("FORMAT_BINARY", a => "0");
            On("SWEEP_STATE?", a =>
            {
                double time = SweepTimeMs();
                double elapsed = (DateTime.UtcNow - m_SweepStart).TotalMilliseconds;
                uint progress = (uint)(100.0 * (elapsed % time) / time);
                return Reply(SweepCount(time), (uint)Math.Round(time), progress, 100u);
            });
            On("RBW_LIST?", a => ListReply(BandwidthList(RbwValues)));
        }

        /// <summary>
        /// The self tests and their results (number, "name", "step", OK/FAILED, "comment", error count).
        /// </summary>
        private List<object[]> SelftestDetails()
        {
            List<object[]> tests = new List<object[]>();
            tests.Add(new object[] { 1, Quote("Power supply"), Quote("Battery voltage"), "OK", Quote(""), 0 });
            tests.Add(new object[] { 2, Quote("Synthesizer"), Quote("PLL lock"), m_SelftestFailed ? "FAILED" : "OK",
                Quote(m_SelftestFailed ? "PLL not locked" : ""), m_SelftestFailed ? 1 : 0 });
            tests.Add(new object[] { 3, Quote("RF input"), Quote("Calibration data"), "OK", Quote(""), 0 });
            return tests;
        }

        partial void ResetMcp();
        partial void ResetScope();
        partial void ResetSpectrum();

        /// <summary>
        /// The factory set-up: every setting back to its default.
        /// </summary>
        private void SetDefaults()
        {
            ResetLevel();
            ResetFeatures();
            ResetMcp();
            ResetScope();
            ResetSpectrum();
            m_Unit = "dBm";
            RestartSweeps();
        }

        /// <summary>
        /// Resolution bandwidths the device offers [Hz].
        /// </summary>
        protected static readonly double[] RbwValues = new double[] { 1e3, 3e3, 10e3, 30e3, 100e3, 300e3, 1e6, 3e6 };

        /// <summary>
        /// Builds ("display", value) items for bandwidths.
        /// </summary>
        protected static List<object[]> BandwidthList(double[] Values)
        {
            List<object[]> items = new List<object[]>();
            foreach (double value in Values)
            {
                items.Add(new object[] { Quote(HzText(value)), value });
            }
            return items;
        }

        /// <summary>
        /// A frequency as display text (e.g. "30 kHz").
        /// </summary>
        protected static string HzText(double Value)
        {
            if (Value >= 1e9) return (Value / 1e9).ToString("0.###", Invariant) + " GHz";
            if (Value >= 1e6) return (Value / 1e6).ToString("0.###", Invariant) + " MHz";
            if (Value >= 1e3) return (Value / 1e3).ToString("0.###", Invariant) + " kHz";
            return Value.ToString("0.###", Invariant) + " Hz";
        }
        #endregion
    }
}
