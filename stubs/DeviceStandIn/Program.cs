// DeviceStandIn program: starts the device stand-in (see DeviceStandIn.cs) on 127.0.0.1.
// Usage: mono DeviceStandIn.exe [port (default 55555)] [product name]
using System;
using System.Globalization;
using System.Threading;

namespace Jalvanor.Stubs
{
    /// <summary>
    /// Starts the device stand-in and keeps it running until the process is ended.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Entry point.
        /// </summary>
        public static int Main(string[] Args)
        {
            int port = (Args.Length > 0) ? int.Parse(Args[0], CultureInfo.InvariantCulture) : 55555;
            DeviceStandIn device = (Args.Length > 1) ? new DeviceStandIn(Args[1]) : new DeviceStandIn();
            device.Start(port);
            Console.WriteLine("Device stand-in '" + device.ProductName + "' listening on 127.0.0.1:" + device.Port);
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
