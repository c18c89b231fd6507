/*
 * Holds FTP connection settings: URL, user name, password, domain, an anonymous-login flag and a
 * timeout. Each property has its own field. Whenever m_Parent is non-null, the property instead
 * forwards its get or set by reflection to the parent property with the same name. The only
 * constructor leaves m_Parent null, so a fresh instance uses the field defaults.
 */
namespace CyraNia.WPF.ImgEdit
{
    public class ICFTPSettings
    {
        public ICFTPSettings()
        {
        }

        public string FTPUrl
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "FTPUrl");
                else
                    return m_FTPUrl;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "FTPUrl", value);
                else
                    m_FTPUrl = value;
            }
        }

        public string FTPUserName
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "FTPUserName");
                else
                    return m_FTPUserName;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "FTPUserName", value);
                else
                    m_FTPUserName = value;
            }
        }

        public string FTPPassword
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "FTPPassword");
                else
                    return m_FTPPassword;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "FTPPassword", value);
                else
                    m_FTPPassword = value;
            }
        }

        public string FTPDomain
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "FTPDomain");
                else
                    return m_FTPDomain;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "FTPDomain", value);
                else
                    m_FTPDomain = value;
            }
        }

        public bool FTPAnonymous
        {
            get
            {
                // Unboxing with (bool) requires the parent to return a boxed bool; a null throws
                // NullReferenceException and any other type throws InvalidCastException.
                if (m_Parent != null)
                    return (bool)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "FTPAnonymous");
                else
                    return m_FTPAnonymous;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "FTPAnonymous", value);
                else
                    m_FTPAnonymous = value;
            }
        }

        public int FTPTimeout
        {
            get
            {
                // The same unboxing rule applies for int: a parent property of type long throws
                // rather than converting.
                if (m_Parent != null)
                    return (int)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "FTPTimeout");
                else
                    return m_FTPTimeout;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "FTPTimeout", value);
                else
                    m_FTPTimeout = value;
            }
        }

        private object m_Parent;
        /// <summary>
        /// These start as empty strings rather than null, so reading an unconfigured instance gives
        /// "" for every text setting.
        /// </summary>
        private string m_FTPUrl = string.Empty;
        private string m_FTPUserName = string.Empty;
        private string m_FTPPassword = string.Empty;
        private string m_FTPDomain = string.Empty;
        private bool m_FTPAnonymous = false;
        /// <summary>
        /// FTPTimeout returns this default of 100000 while no parent is set and nothing else has
        /// been assigned.
        /// </summary>
        private int m_FTPTimeout = 100000;
    }
}
