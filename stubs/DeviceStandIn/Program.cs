// DeviceStandIn program: starts the device stand-in (see DeviceStandIn.cs) on 127.0.0.1.
// Usage: mono DeviceStandIn.exe [port (default 55555)] [product name] [--selftest-failed]
// (--selftest-failed: a device whose self test failed; REMOTE? answers 430)
using System;
using System.Collections.Generic;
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
            List<string> args = new List<string>(Args);
            bool selftestFailed = args.Remove("--selftest-failed");
            int port = (args.Count > 0) ? int.Parse(args[0], CultureInfo.InvariantCulture) : 55555;
            DeviceStandIn device = (args.Count > 1) ? new DeviceStandIn(args[1]) : new DeviceStandIn();
            device.SelftestFailed = selftestFailed;
            device.Start(port);
            Console.WriteLine("Device stand-in '" + device.ProductName + "' listening on 127.0.0.1:" + device.Port);
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
