/*
 * Holds FTP connection settings: URL, user name, password, domain, an anonymous flag and a
 * timeout. Each property uses its local field unless a parent object was given; in that case
 * reflection reads or writes the parent's member of the same name. The lookup combines field and
 * property flags, so the parent may expose either a field or a property under each name. All six
 * properties are data members.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
  [DataContractAttribute]
  public class ICFTPSettings
  {
    /// <summary>
    /// Selects the reflection path. Only the hidden constructor sets it, and a deserialized
    /// instance leaves it null.
    /// </summary>
    private object m_ParentObject;

    private string m_FTPUrl = string.Empty;
    private string m_FTPUserName = string.Empty;
    private string m_FTPPassword = string.Empty;
    private string m_FTPDomain = string.Empty;
    /// <summary>
    /// Standalone default is false. The user name and password are kept whatever the flag's value.
    /// </summary>
    private bool m_FTPAnonymous = false;
    /// <summary>
    /// Default timeout for a standalone instance. The class applies no unit or range check, so zero
    /// or negative values are kept as given.
    /// </summary>
    private int m_FTPTimeout = 100000;

    public ICFTPSettings()
    {
    }

    /// <summary>
    /// Hidden from designers and IntelliSense. The parent is not checked here, so a parent lacking,
    /// for example, a member named FTPUrl fails only when that property is first used.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ICFTPSettings(object parent)
    {
      m_ParentObject = parent;
    }

    [DataMemberAttribute]
    public string FTPUrl
    {
      get
      {
        // With both GetField and GetProperty set, InvokeMember tries a field of this name first
        // and falls back to a property, so either member kind on the parent works.
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("FTPUrl",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else
          return m_FTPUrl;
      }
      set
      {
        // SetField and SetProperty combine the same way for writes.
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("FTPUrl",
            System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else
          m_FTPUrl = value;
      }
    }

    [DataMemberAttribute]
    public string FTPUserName
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("FTPUserName",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else
          return m_FTPUserName;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("FTPUserName",
            System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else
          m_FTPUserName = value;
      }
    }

    [DataMemberAttribute]
    public string FTPPassword
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("FTPPassword",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else
          return m_FTPPassword;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("FTPPassword",
            System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else
          m_FTPPassword = value;
      }
    }

    [DataMemberAttribute]
    public string FTPDomain
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("FTPDomain",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else
          return m_FTPDomain;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("FTPDomain",
            System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else
          m_FTPDomain = value;
      }
    }

    [DataMemberAttribute]
    public bool FTPAnonymous
    {
      get
      {
        if (m_ParentObject != null)
          return (bool)m_ParentObject.GetType().InvokeMember("FTPAnonymous",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else
          return m_FTPAnonymous;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("FTPAnonymous",
            System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else
          m_FTPAnonymous = value;
      }
    }
        
    [DataMemberAttribute]
    public int FTPTimeout
    {
      get
      {
        // This is an unboxing cast, so the parent member, whether field or property, must yield an
        // int.
        if (m_ParentObject != null)
          return (int)m_ParentObject.GetType().InvokeMember("FTPTimeout",
            System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, m_ParentObject, null);
        else
          return m_FTPTimeout;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("FTPTimeout",
            System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.SetProperty, null, m_ParentObject, new object[] { value });
        else
          m_FTPTimeout = value;
      }
    }

  }

}
