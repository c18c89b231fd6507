/*
 * Holds database connection settings (a numeric server type, server, database and credentials)
 * plus two script strings for reading and writing values. Every property checks m_Parent first.
 * With a parent, it forwards the get or set by reflection to the parent's property of the same
 * name; without one, it uses its own field. The only constructor takes no parent and leaves
 * m_Parent null, so a new instance works from the field defaults below.
 */
namespace CyraNia.WPF.ImgEdit
{
    public class ICDatabaseSettings
    {
        public ICDatabaseSettings()
        {
        }

        public int ServerType
        {
            get
            {
                if (m_Parent != null)
                    return (int)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "ServerType");
                else
                    return m_ServerType;
            }
            set
            {
                // A forwarded write leaves m_ServerType untouched, so the local field and the
                // parent's value can differ.
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "ServerType", value);
                else
                    m_ServerType = value;
            }
        }

        public string Server
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "Server");
                else
                    return m_Server;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "Server", value);
                else
                    m_Server = value;
            }
        }

        public string Database
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "Database");
                else
                    return m_Database;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "Database", value);
                else
                    m_Database = value;
            }
        }

        public string Username
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "Username");
                else
                    return m_Username;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "Username", value);
                else
                    m_Username = value;
            }
        }

        public string Password
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "Password");
                else
                    return m_Password;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "Password", value);
                else
                    m_Password = value;
            }
        }

        /// <summary>
        /// Both script properties only hold text; nothing in this class runs or checks it.
        /// </summary>
        public string GetValueScript
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "GetValueScript");
                else
                    return m_GetValueScript;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "GetValueScript", value);
                else
                    m_GetValueScript = value;
            }
        }

        public string SetValueScript
        {
            get
            {
                if (m_Parent != null)
                    return (string)CyraNia.WPF.Utilities.ReflectionHelper.GetPropertyValue(m_Parent, "SetValueScript");
                else
                    return m_SetValueScript;
            }
            set
            {
                if (m_Parent != null)
                    CyraNia.WPF.Utilities.ReflectionHelper.SetPropertyValue(m_Parent, "SetValueScript", value);
                else
                    m_SetValueScript = value;
            }
        }

        /// <summary>
        /// Null in every new instance, which routes all properties below to the local fields.
        /// </summary>
        private object m_Parent;
        private int m_ServerType = 0;
        /// <summary>
        /// String fields start as string.Empty, so an unparented instance returns empty text rather
        /// than null until a caller assigns null.
        /// </summary>
        private string m_Server = string.Empty;
        private string m_Database = string.Empty;
        private string m_Username = string.Empty;
        private string m_Password = string.Empty;
        private string m_GetValueScript = string.Empty;
        private string m_SetValueScript = string.Empty;
    }
}
