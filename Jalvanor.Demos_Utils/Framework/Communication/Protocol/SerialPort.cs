/*
 * Extends the framework serial port so that its BaseStream's finalizer is suppressed while the
 * port is open. On the first dispose, if the port is still open, it re-registers that finalizer
 * before the base class disposes it.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace Jalvanor.Demos_Utils.Framework.Communication.Protocol
{
    public class SerialPort : System.IO.Ports.SerialPort
    {
        private bool m_IsDisposed;

        /// <summary>
        /// Hides the base Open rather than overriding it, so this runs only when called through
        /// this type.
        /// </summary>
        public void Open()
        {
            base.Open();

            if (this.IsOpen)
            {
                GC.SuppressFinalize(this.BaseStream);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag keeps the re-registration to a single time even if Dispose is called again.
            if (!m_IsDisposed)
            {
                if (this.IsOpen)
                {
                    GC.ReRegisterForFinalize(this.BaseStream);
                }
                m_IsDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
