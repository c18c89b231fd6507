/*
 * Holds database connection settings (server type, server, database, user name, password) and two
 * script strings named GetValueScript and SetValueScript. Each property reads and writes either
 * its local field or, when a parent object was supplied, a field of the same name on that parent,
 * found by reflection. All seven properties are data members, so DataContract serialization
 * captures whichever source is active. Because m_ParentObject is not a data member, a deserialized
 * instance works from its own fields.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CyraNia.Shared.ImgEdit
{
  [DataContractAttribute]
  public class ICDatabaseSettings
  {
    /// <summary>
    /// Switches every accessor to reflection on the parent. The GetField and SetField flags mean
    /// the parent needs fields, not properties, with these names.
    /// </summary>
    private object m_ParentObject;
    /// <summary>
    /// Plain int with default 0; nothing here maps its values to kinds of server.
    /// </summary>
    private int m_ServerType;
    /// <summary>
    /// String fields start empty, so a standalone instance returns no null until a caller assigns
    /// one. Deserialization skips these initializers, so a member missing from the data leaves
    /// null.
    /// </summary>
    private string m_Server = string.Empty;
    private string m_Database = string.Empty;
    private string m_Username = string.Empty;
    private string m_Password = string.Empty;
    private string m_GetValueScript = string.Empty;
    private string m_SetValueScript = string.Empty;

    public ICDatabaseSettings()
    {
    }

    /// <summary>
    /// Hidden from designers and IntelliSense. Any mismatch between a parent field's type and the
    /// casts in the getters surfaces as an InvalidCastException on read; for example, a long
    /// ServerType field fails the int unboxing.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ICDatabaseSettings(object parent)
    {
      m_ParentObject = parent;
    }

    [DataMemberAttribute]
    public int ServerType
    {
      get
      {
        // This is an unboxing cast, so the parent field must hold an int.
        if (m_ParentObject != null)
          return (int)m_ParentObject.GetType().InvokeMember("ServerType",
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_ServerType;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("ServerType",
            System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_ServerType = value;
      }
    }
    
    [DataMemberAttribute]
    public string Server
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("Server",
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_Server;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("Server",
            System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_Server = value;
      }
    }

    [DataMemberAttribute]
    public string Database
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("Database",
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_Database;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("Database",
            System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_Database = value;
      }
    }

    [DataMemberAttribute]
    public string Username
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("Username",
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_Username;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("Username",
            System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_Username = value;
      }
    }

    [DataMemberAttribute]
    public string Password
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("Password",
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_Password;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("Password",
            System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_Password = value;
      }
    }

    [DataMemberAttribute]
    public string GetValueScript
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("GetValueScript",
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_GetValueScript;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("GetValueScript",
            System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_GetValueScript = value;
      }
    }

    [DataMemberAttribute]
    public string SetValueScript
    {
      get
      {
        if (m_ParentObject != null)
          return (string)m_ParentObject.GetType().InvokeMember("SetValueScript",
            System.Reflection.BindingFlags.GetField, null, m_ParentObject, null);
        else
          return m_SetValueScript;
      }
      set
      {
        if (m_ParentObject != null)
          m_ParentObject.GetType().InvokeMember("SetValueScript",
            System.Reflection.BindingFlags.SetField, null, m_ParentObject, new object[] { value });
        else
          m_SetValueScript = value;
      }
    }

  }

}
