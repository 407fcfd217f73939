// DeviceStandIn: answers the device finder's discovery query ("DEV_SEARCH?;", see CyreTix's Searcher) on
// UDP 127.0.0.1:55555 with its device record. Only one stand-in can hold that port; the others go without discovery.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Jalvanor.Stubs
{
    public partial class DeviceStandIn
    {
        #region Discovery
        /// <summary>
        /// UDP port the stand-in takes the discovery query on.
        /// </summary>
        public const int DiscoveryPort = 55555;

        private UdpClient m_Discovery;

        partial void OnStarted()
        {
            lock (m_Lock)
            {
                On("DEV_SEARCH?", a => Reply(Quote(m_ProductName), Quote("3006/01"), Quote("A-0042"), Quote("V2.1.0"),
                    Quote("00:1A:2B:3C:00:42"), Quote("SRA3006-A0042"), "127.0.0.1", Port));
            }
            UdpClient discovery = new UdpClient(AddressFamily.InterNetwork);
            try
            {
                discovery.ExclusiveAddressUse = true;
                discovery.Client.Bind(new IPEndPoint(IPAddress.Loopback, DiscoveryPort));
            }
            catch (SocketException)
            {
                discovery.Close();
                return;
            }
            m_Discovery = discovery;
            Thread thread = new Thread(() => DiscoveryLoop(discovery));
            thread.IsBackground = true;
            thread.Start();
        }

        partial void OnStopped()
        {
            if (m_Discovery != null)
            {
                m_Discovery.Close();
                m_Discovery = null;
            }
        }

        private void DiscoveryLoop(UdpClient Discovery)
        {
            try
            {
                while (m_Running)
                {
                    IPEndPoint sender = null;
                    byte[] reply = Answer(Latin1.GetString(Discovery.Receive(ref sender)).Trim().TrimEnd(';').Trim());
                    if (reply != null)
                    {
                        Discovery.Send(reply, reply.Length, sender);
                    }
                }
            }
            catch (Exception)
            {
                // closed by Stop()
            }
        }
        #endregion
    }
}
