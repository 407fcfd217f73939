using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Jalvanor.Utils.CyreTix
{
    /// <summary>
    /// Represents the method that handles a reply to the search.
    /// </summary>
    public delegate void DeviceFoundEventHandler(object sender, DeviceFoundEventArgs e);

    /// <summary>
    /// Represents the method that handles the end of a search.
    /// </summary>
    public delegate void SearcherStoppedEventHandler(object sender, SearcherStoppedEventArgs e);

    /// <summary>
    /// Searches the network for devices: sends the discovery query "DEV_SEARCH?;" over UDP to port 55555
    /// of the search mask (a broadcast address, or a single host such as 127.0.0.1) and collects the replies,
    /// one device record each ("Model","PN","SN","Firmware","MAC","HostName",IP,TcpPort,ReturnCode;),
    /// for the minimum search time or until <see cref="StopAll"/>. The events reach the thread that created the searcher.
    /// </summary>
    public class Searcher
    {
        #region Constants
        /// <summary>
        /// UDP port the devices take the discovery query on.
        /// </summary>
        public const int DiscoveryPort = 55555;

        /// <summary>
        /// The discovery query.
        /// </summary>
        public const string DiscoveryQuery = "DEV_SEARCH?;";
        #endregion

        #region Private Variables
        /// <summary>
        /// A stop generation counter that StopAll increments. A search ends once this no longer
        /// equals the value it captured.
        /// </summary>
        private static int s_StopCount;
        private IPAddress m_SearchMask;
        private int m_MinimumSearchTime;
        private int m_StopCount;
        private SynchronizationContext m_Context;
        #endregion

        /// <summary>
        /// Creates a searcher; <see cref="Search"/> runs the search.
        /// </summary>
        /// <param name="SearchMask">Address the query is sent to.</param>
        /// <param name="MinimumSearchTime">Seconds the replies are collected.</param>
        public Searcher(IPAddress SearchMask, int MinimumSearchTime)
        {
            m_SearchMask = SearchMask;
            m_MinimumSearchTime = MinimumSearchTime;
            // The counter is captured here, so a StopAll issued before construction does not stop
            // this searcher. One issued after it does, even before Search starts.
            m_StopCount = s_StopCount;
            // On a thread without a context, the default context's Send runs the events directly
            // on the searching thread.
            m_Context = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        #region Events
        /// <summary>
        /// Occurs when the search starts.
        /// </summary>
        public event EventHandler SearcherStarted;

        /// <summary>
        /// Occurs for each reply (with the device, or with the error that kept it from being read).
        /// </summary>
        public event DeviceFoundEventHandler DeviceFound;

        /// <summary>
        /// Occurs when the search has ended, with the exception if one ended it.
        /// </summary>
        public event SearcherStoppedEventHandler SearcherStopped;
        #endregion

        #region Public Methods
        /// <summary>
        /// Stops every search that is running.
        /// </summary>
        public static void StopAll()
        {
            // Interlocked, so concurrent stop requests are never lost. Every searcher created
            // before this call sees a changed value and leaves its loop.
            Interlocked.Increment(ref s_StopCount);
        }

        /// <summary>
        /// Runs the search (on a background thread); always ends with <see cref="SearcherStopped"/>.
        /// </summary>
        public void Search()
        {
            // Set only when an exception ends the search. It stays null after a timeout or a stop.
            Exception error = null;
            try
            {
                OnSearcherStarted();
                using (UdpClient client = new UdpClient())
                {
                    byte[] query = Encoding.ASCII.GetBytes(DiscoveryQuery);
                    // Required when the mask is a broadcast address; otherwise the send to it
                    // fails.
                    client.EnableBroadcast = true;
                    client.Send(query, query.Length, new IPEndPoint(m_SearchMask, DiscoveryPort));

                    // UTC, so clock shifts do not stretch or cut the window. With
                    // MinimumSearchTime 5, replies are collected for 5 s after the query goes out.
                    DateTime end = DateTime.UtcNow.AddSeconds(m_MinimumSearchTime);
                    while ((DateTime.UtcNow < end) && (m_StopCount == Thread.VolatileRead(ref s_StopCount)))
                    {
                        // Waits at most 100000 µs (0.1 s), so a stop request is noticed within
                        // about 100 ms even when no reply arrives.
                        if (client.Client.Poll(100000, SelectMode.SelectRead))
                        {
                            IPEndPoint sender = null;
                            // ISO-8859-1 maps every byte to one char, so no reply byte is dropped
                            // or rejected.
                            string reply = Encoding.GetEncoding("ISO-8859-1").GetString(client.Receive(ref sender));
                            DeviceData device;
                            Exception parseError = null;
                            // A reply that fails to parse is still reported, with parseError set,
                            // and the loop goes on.
                            DeviceData.TryParse(reply, out device, ref parseError);
                            OnDeviceFound(new DeviceFoundEventArgs(device, parseError));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            // This is outside the try so that the stopped event fires on every path, errors
            // included.
            OnSearcherStopped(new SearcherStoppedEventArgs(error));
        }
        #endregion

        #region Private Methods
        private void OnSearcherStarted()
        {
            // Send blocks until the handlers have run on the creating thread, so the receive loop
            // pauses while they work.
            m_Context.Send(delegate { if (SearcherStarted != null) { SearcherStarted(this, EventArgs.Empty); } }, null);
        }

        private void OnDeviceFound(DeviceFoundEventArgs Args)
        {
            m_Context.Send(delegate { if (DeviceFound != null) { DeviceFound(this, Args); } }, null);
        }

        private void OnSearcherStopped(SearcherStoppedEventArgs Args)
        {
            m_Context.Send(delegate { if (SearcherStopped != null) { SearcherStopped(this, Args); } }, null);
        }
        #endregion
    }
}
