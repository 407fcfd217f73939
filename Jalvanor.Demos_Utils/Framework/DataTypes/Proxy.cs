/*
 * Holds proxy connection settings on top of PropertyMonitoring: use flag, address, port, local
 * bypass, credentials and domain. Each public setter goes through CheckChangeProperty, so
 * assigning a different value marks the object dirty and, once notification is resumed, raises
 * PropertyChanged. The copy constructor and SetDefault write the fields directly and do neither.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    /// <summary>
    /// Klasse Proxy-Einstellung
    /// </summary>
    [Serializable()]
    public class pmProxySettings : PropertyMonitoring
    {
        #region private fields

        /// <summary>
        /// use Proxy?
        /// </summary>
        private bool m_UseProxy;
        /// <summary>
        /// Adress
        /// </summary>
        private string m_ProxyAddress = string.Empty;
        /// <summary>
        /// Bypass on Local
        /// </summary>
        private bool m_BypassOnLocal;
        /// <summary>
        /// use Password
        /// </summary>
        private bool m_UsePassword;
        /// <summary>
        /// Port
        /// </summary>
        private int m_ProxyPort;
        /// <summary>
        /// Username
        /// </summary>
        private string m_UserName = string.Empty;
        /// <summary>
        /// Password
        /// </summary>
        private string m_Password = string.Empty;
        /// <summary>
        /// Domain
        /// </summary>
        private String m_Domain = string.Empty;

        #endregion // private fields

        #region construction / destruction

        public pmProxySettings()
            : base()
        { }

        /// <param name="ObjectToCopy">Object das kopiert werden soll</param>
        public pmProxySettings(pmProxySettings ObjectToCopy)
            : base()
        {
            // Fields are copied directly rather than through the setters. The new instance
            // therefore starts with Dirty false and notification suspended, whatever state the
            // source had. The strings are shared references, which is harmless because strings are
            // immutable.
            m_BypassOnLocal = ObjectToCopy.BypassOnLocal;
            m_Domain = ObjectToCopy.Domain;
            m_Password = ObjectToCopy.Password;
            m_ProxyAddress = ObjectToCopy.ProxyAddress;
            m_ProxyPort = ObjectToCopy.ProxyPort;
            m_UsePassword = ObjectToCopy.UsePassword;
            m_UseProxy = ObjectToCopy.UseProxy;
            m_UserName = ObjectToCopy.UserName;
        }

        #endregion // construction / destruction

        /// <summary>
        /// Usa Proxy?
        /// </summary>
        public bool UseProxy
        {
            get { return m_UseProxy; }
            // Passing value by ref lets CheckChangeProperty assign it into the field. Assigning
            // the same value again returns false and leaves Dirty and listeners untouched.
            set { CheckChangeProperty<bool>("UseProxy", ref m_UseProxy, ref value); }
        }

        /// <summary>
        /// Usa Bypass on Local?
        /// </summary>
        public bool BypassOnLocal
        {
            get { return m_BypassOnLocal; }
            set { CheckChangeProperty<bool>("BypassOnLocal", ref m_BypassOnLocal, ref value); }
        }

        /// <summary>
        /// Usa Password?
        /// </summary>
        public bool UsePassword
        {
            get { return m_UsePassword; }
            set { CheckChangeProperty<bool>("Usepassword", ref m_UsePassword, ref value); }
        }

        /// <summary>
        /// Proxy-Adresse
        /// </summary>
        public String ProxyAddress
        {
            get { return m_ProxyAddress; }
            // Setting null on a non-empty address counts as a change, since string.Equals(null) is
            // false. Setting null when the field is already null is ignored.
            set { CheckChangeProperty<string>("ProxyAddress", ref m_ProxyAddress, ref value); }
        }

        /// <summary>
        /// Proxy-Port-Nr
        /// </summary>
        public int ProxyPort
        {
            get { return m_ProxyPort; }
            // Example: with port 0, setting 8080 stores it and marks the object dirty. Setting
            // 8080 again does nothing because the two values compare equal.
            set { CheckChangeProperty<int>("ProxyPort", ref m_ProxyPort, ref value); }
        }

        /// <summary>
        /// Benutzername 
        /// </summary>
        public String UserName
        {
            get { return m_UserName; }
            set { CheckChangeProperty<string>("UserName", ref m_UserName, ref value); }
        }

        /// <summary>
        /// Passwort
        /// </summary>
        public String Password
        {
            get { return m_Password; }
            set { CheckChangeProperty<string>("Password", ref m_Password, ref value); }
        }

        /// <summary>
        /// optional Domain
        /// </summary>
        public String Domain
        {
            get { return m_Domain; }
            set { CheckChangeProperty<string>("Domain", ref m_Domain, ref value); }
        }

        /// <summary>
        /// setzt ProxySettings auf DefaultEinstellung
        /// </summary>
        public void SetDefault()
        {
            // Fields are reset directly, bypassing CheckChangeProperty, so calling this neither
            // sets Dirty nor raises PropertyChanged. Listeners are not told of the reset.
            m_UseProxy = false;
            m_BypassOnLocal = false;
            m_UsePassword = false;

            m_ProxyAddress = string.Empty;
            m_ProxyPort = 0;
            m_UserName = string.Empty;
            m_Password = string.Empty;
            m_Domain = string.Empty;
        }
    }
}
