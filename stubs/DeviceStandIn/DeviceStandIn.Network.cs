// DeviceStandIn: the network settings and the clock (what the Configurator reads and sets).
// The stand-in records the network settings it is given and reports them back; it is not a
// network stack and keeps listening where it was started.
using System;
using System.Collections.Generic;

namespace Jalvanor.Stubs
{
    public partial class DeviceStandIn
    {
        #region Network and clock state
        private bool m_Dhcp;
        private string m_IPAddress = "127.0.0.1";
        private string m_SubnetMask = "255.0.0.0";
        private string m_Gateway = "127.0.0.254";
        private string m_ServerType = "REMOTE";
        private uint m_ServerPort;
        private uint m_ServerClients = 1;
        private string m_ServerSocketMode = "DYN";
        private uint m_ServerSocketTime;

        private DateTime m_ClockSet = new DateTime(2025, 6, 15, 12, 0, 0);
        private DateTime m_ClockSetAtUtc = DateTime.UtcNow;
        #endregion

        /// <summary>
        /// The device clock: it moves on from the time last set.
        /// </summary>
        private DateTime Clock()
        {
            return m_ClockSet + (DateTime.UtcNow - m_ClockSetAtUtc);
        }

        private void SetClock(DateTime Value)
        {
            m_ClockSet = Value;
            m_ClockSetAtUtc = DateTime.UtcNow;
        }

        partial void RegisterNetworkCommands()
        {
            On("DATE?", a => Reply(Quote(Clock().ToString("dd.MM.yy", Invariant))));
            On("DATE", a => { SetClock(DateTime.ParseExact(a, "dd.MM.yy", Invariant).Add(Clock().TimeOfDay)); return "0"; });
            On("TIME?", a => Reply(Quote(Clock().ToString("HH:mm:ss", Invariant))));
            On("TIME", a => { SetClock(Clock().Date.Add(TimeSpan.ParseExact(a, "hh\\:mm\\:ss", Invariant))); return "0"; });

            // [1] of the reply is not read by the programs
            On("IP_CONFIG_ALL?", a => Reply(Quote("SRA-3006-A0042"), Quote(string.Empty), Quote("00:0A:3C:00:00:42"), m_Dhcp ? "ON" : "OFF",
                Quote(m_IPAddress), Quote(m_SubnetMask), Quote(m_Gateway)));
            On("IP_CONFIG", a =>
            {
                List<string> args = Args(a);
                m_Dhcp = args[0].ToUpperInvariant().Contains("ON");
                m_IPAddress = args[1];
                m_SubnetMask = args[2];
                m_Gateway = args[3];
                return "0";
            });
            On("IP_CONFIG_RENEW", a => null);
            // until a port is set, the server port reported is the one the stand-in listens on
            On("IP_SERVER?", a => Reply(m_ServerType, (m_ServerPort != 0) ? m_ServerPort : (uint)Port, m_ServerClients, m_ServerSocketMode, m_ServerSocketTime));
            On("IP_SERVER", a =>
            {
                List<string> args = Args(a);
                m_ServerType = args[0];
                m_ServerPort = uint.Parse(args[1], Invariant);
                m_ServerClients = uint.Parse(args[2], Invariant);
                m_ServerSocketMode = args[3];
                m_ServerSocketTime = uint.Parse(args[4], Invariant);
                return "0";
            });
        }
    }
}
