/*
 * Passes event handlers either a DeviceData record or the Exception raised while getting it. Both
 * are fixed at construction, and both stay null with the parameterless constructor.
 */
using System;

namespace Jalvanor.Utils.CyreTix {
    public class DeviceFoundEventArgs : EventArgs {
        private DeviceData m_Device;
        private Exception m_Error;

        public DeviceFoundEventArgs() {
        }

        public DeviceFoundEventArgs(DeviceData Device, Exception Error) {
            m_Device = Device;
            m_Error = Error;
        }

        public DeviceData Device {
            get { return m_Device; }
        }
        public Exception Error {
            get { return m_Error; }
        }
    }
}
