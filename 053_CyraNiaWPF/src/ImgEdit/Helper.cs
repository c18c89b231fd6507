/*
 * Defines small geometry and result types, plus a SQLite-backed store for one configuration value.
 * Each type can hold its own values or forward every property read and write by reflection to a
 * wrapped parent object. ICPoint and ICRectangle keep floats locally unless built with a parent;
 * with one, each access goes through Helper.GetPropertyValue or SetPropertyValue by property name.
 * ICSQLiteDataAccess builds its connection and command by reflection from an assembly loaded in
 * its constructor, runs the get or set script, and closes and disposes the connection after each
 * call. Failures are caught and kept in DataAccessException instead of being thrown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using CyraNia.Shared;
using CyraNia.WPF.Utilities;
using CyraNia.WPF.Utilities.Reflection;
using Helper = CyraNia.WPF.Utilities.Reflection.Helper;
using System.Windows;

namespace CyraNia.WPF.ImgEdit
{
    /// <summary>
    /// Float point that is either standalone or a reflective view of a parent's X and Y; a non-null
    /// parent wins, and the local fields are then ignored by getters and setters alike.
    /// </summary>
    public class ICPoint
    {
        /// <summary>
        /// With a parent, every later X and Y access reads or writes that object's properties of
        /// those names, so the parent must expose them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public ICPoint(object parent) { m_Parent = parent; }
        public ICPoint(float x, float y) { m_X = x; m_Y = y; }
        public float X
        {
            // The (float) cast unboxes, so the value coming back for the parent's X must be a
            // boxed float or this getter throws InvalidCastException.
            get { return m_Parent != default(object) ? (float)Helper.GetPropertyValue(m_Parent, "X") : m_X; }
            set { if (m_Parent != default(object)) Helper.SetPropertyValue(m_Parent, "X", value); else m_X = value; }
        }
        public float Y
        {
            get { return m_Parent != default(object) ? (float)Helper.GetPropertyValue(m_Parent, "Y") : m_Y; }
            set { if (m_Parent != default(object)) Helper.SetPropertyValue(m_Parent, "Y", value); else m_Y = value; }
        }
        /// <summary>
        /// The int casts truncate toward zero rather than round, so (12.9, -3.7) becomes (12, -3).
        /// </summary>
        public System.Drawing.Point ToPoint()
        {
            return new System.Drawing.Point((int)(X), (int)(Y));
        }

        public object Tag { get { return m_Tag; } set { m_Tag = value; } }
        public override string ToString()
        {
           return String.Format(@"{0}, {1}", X, Y);
        }

        private object m_Parent;
        private float m_X;
        private float m_Y;
        private object m_Tag;
    }
    /// <summary>
    /// Rectangle counterpart of ICPoint, with the same parent-forwarding rule for X, Y, Width and
    /// Height.
    /// </summary>
    public class ICRectangle
    {
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public ICRectangle(object parent) { m_Parent = parent; }
        public ICRectangle(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }
        /// <summary>
        /// Empty only when all four values are exactly zero, so a zero-size rectangle at (5, 5) is
        /// not empty; with a parent this makes four reflective reads.
        /// </summary>
        public bool IsEmpty { get { return X == 0 && Y == 0 && Width == 0 && Height == 0; } }
        public float X
        {
            get { return m_Parent != default(object) ? (float)Helper.GetPropertyValue(m_Parent, "X") : m_X; }
            set { if (m_Parent != default(object)) Helper.SetPropertyValue(m_Parent, "X", value); else m_X = value; }
        }
        public float Y
        {
            get { return m_Parent != default(object) ? (float)Helper.GetPropertyValue(m_Parent, "Y") : m_Y; }
            set { if (m_Parent != default(object)) Helper.SetPropertyValue(m_Parent, "Y", value); else m_Y = value; }
        }
        public float Width
        {
            get { return m_Parent != default(object) ? (float)Helper.GetPropertyValue(m_Parent, "Width") : m_Width; }
            set { if (m_Parent != default(object)) Helper.SetPropertyValue(m_Parent, "Width", value); else m_Width = value; }
        }
        public float Height
        {
            // Unlike the other properties, reading Height through a parent also copies the value
            // into m_Height, so the local field tracks the parent's last-read height.
            get {
                if (m_Parent != default(object))
                { float result = (float)Helper.GetPropertyValue(m_Parent, "Height"); m_Height = result; return result; }
                return m_Height; }
            set { if (m_Parent != default(object)) Helper.SetPropertyValue(m_Parent, "Height", value); else m_Height = value; }
        }
        public override string ToString() { return String.Format(@"{0}, {1}, {2}, {3}", X, Y, Width, Height);}

        private object m_Parent;
        private float m_X;
        private float m_Y;
        private float m_Width;
        private float m_Height;
    }

    public class ICSimilarityImages
    {
        public string SourceID { get { return m_SourceID; } set { m_SourceID = value; } }
        public string DestinationID { get { return m_DestinationID; } set { m_DestinationID = value; } }
        public double Similarity { get { return m_Similarity; } set { m_Similarity = value; } }
        public override string ToString()
        {
            // Similarity prints with four decimals, so 0.87654 shows as 0.8765.
            return String.Format(
                @"SourceID= {0}, DestinationID= {1}, Similarity= {2:0.0000}",
                SourceID, DestinationID, Similarity
                );
        }

        private string m_SourceID;
        private string m_DestinationID;
        private double m_Similarity;
    }
    /// <summary>
    /// The database classes are never referenced directly: the connection and command are created
    /// and driven by type and member name through reflection.
    /// </summary>
    public class ICSQLiteDataAccess : IDataAccess
    {
        /// <summary>
        /// If the loaded result is not an Assembly, the field stays null and every later open
        /// fails.
        /// </summary>
        public ICSQLiteDataAccess() { m_DataAccessAssembly = Helper.LoadAssembly(typeof(ICSQLiteDataAccess).Assembly.Location, "librarysystem") as Assembly; }
        /// <summary>
        /// With a parent, ConnectionString, GetValueScript and SetValueScript forward to the
        /// parent's properties of the same names; this() still loads the assembly first.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public ICSQLiteDataAccess(object parent) : this() { m_Parent = parent; }
        public string ConnectionString{ get { return m_Parent != null ? (String)Helper.GetPropertyValue(m_Parent, "ConnectionString") : m_ConnectionString; } set { if (m_Parent != null) Helper.SetPropertyValue(m_Parent, "ConnectionString", value); else m_ConnectionString = value; } }
        public string GetValueScript { get { return m_Parent != null ? (String)Helper.GetPropertyValue(m_Parent, "GetValueScript") : m_GetValueScript; } set { if (m_Parent != null) Helper.SetPropertyValue(m_Parent, "GetValueScript", value); else m_GetValueScript = value; } }
        public string SetValueScript { get { return m_Parent != null ? (String)Helper.GetPropertyValue(m_Parent, "SetValueScript") : m_SetValueScript; } set { if (m_Parent != null) Helper.SetPropertyValue(m_Parent, "SetValueScript", value); else m_SetValueScript = value; } }
        /// <summary>
        /// Holds the last exception caught by any method here; nothing in this class clears it, so
        /// read it only after a call reports failure.
        /// </summary>
        public Exception DataAccessException { get { return m_DataAccessException; } }
        public ICImageDataAccessType DatabaseType { get { return ICImageDataAccessType.SQLite; } }
        #region Helper
        /// <summary>
        /// Returns true only when the connection object was in State 0 and Open moved it to State
        /// 1; a connection already in another state yields false. The object is created once from
        /// ConnectionString and reused until disposed. With disposeConnection set, the finally
        /// block closes and disposes it whatever the outcome.
        /// </summary>
        private bool OpenLibrarySystem(bool disposeConnection)
        {
            try
            {
                // The assembly is loaded by the constructor from librarysystem.dll beside this
                // one; without it no database call can proceed.
                if (m_DataAccessAssembly == default(Assembly))
                    throw new Exception("librarysystem.dll can't be loaded");
                if (m_DataAccessObject == null)
                    m_DataAccessObject = CyraNia.WPF.Utilities.Reflection.Helper.LoadAssemblyType(m_DataAccessAssembly,
                        "WPF.EnvironmentLibrary.SQLiteDataAccess",
                        new object[] { ConnectionString });
                // State is read as an integer throughout this class, with 0 treated as closed and
                // 1 as open.
                if (m_DataAccessObject != null && Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(
                    m_DataAccessObject, "State")) == 0)
                {
                    CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Open", null);
                    if (Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(
                        m_DataAccessObject, "State")) == 1)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                m_DataAccessException = ex; return false;
            }
            finally
            {
                if (disposeConnection)
                {
                    if (Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(
                        m_DataAccessObject, "State")) != 0)
                        CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Close", null);
                    if (m_DataAccessObject != null)
                    {
                        CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Dispose", null);
                        m_DataAccessObject = null;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// برای تست کردن اتصال
        /// </summary>
        public bool TestConnection()
        {
            // Passing true closes and disposes the connection right after the open attempt, so a
            // test leaves nothing open; on false, any cause is in DataAccessException.
            return OpenLibrarySystem(true);
        }
        /// <summary>
        /// Runs GetValueScript as a scalar query. OpenLibrarySystem gets false so the connection
        /// survives into this method, and the state is rechecked and reopened if it reads 0. A null
        /// result means either the query returned null or something failed. The finally block
        /// always closes and disposes the connection, so each call opens a new one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public object ExecuteGet()
        {
            try
            {
                if (OpenLibrarySystem(false))
                {
                    int state = 0;
                    if (m_DataAccessObject != null)
                    {
                        state = Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(m_DataAccessObject, "State"));
                        if (state == 0)
                        {
                            CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Open", null);
                            state = Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(m_DataAccessObject, "State"));
                        }
                    }
                    if (state == 1)
                    {
                        m_Command = CyraNia.WPF.Utilities.Reflection.Helper.LoadAssemblyType(m_DataAccessAssembly,
                            "WPF.EnvironmentLibrary.SQLiteCommand",
                            new object[] { GetValueScript, m_DataAccessObject });
                        if (m_Command != null)
                        {
                            CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(m_Command, "CommandType", 1);
                            object result = CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_Command, "ExecuteScalar", null);
                            // Errors reported through Helper.LastError after the reflective call
                            // are turned into an exception, so they end up in DataAccessException
                            // and a null result.
                            if (!string.IsNullOrEmpty(CyraNia.WPF.Utilities.Reflection.Helper.LastError))
                                throw new Exception(CyraNia.WPF.Utilities.Reflection.Helper.LastError);
                            return result;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                m_DataAccessException = ex; return null;
            }
            finally
            {
                if (Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(
                m_DataAccessObject, "State")) != 0)
                    CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Close", null);
                if (m_DataAccessObject != null)
                {
                    CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Dispose", null);
                    m_DataAccessObject = null;
                }
            }
        }
        /// <summary>
        /// Writes ImageData by running SetValueScript as a non-query, using the same open, recheck
        /// and always-close sequence as ExecuteGet. Returns true once ExecuteNonQuery finishes
        /// without a reported error, even when the update matches no row.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool ExecuteSet(byte[] ImageData)
        {
            try
            {
                if (OpenLibrarySystem(false))
                {
                    int state = 0;
                    if (m_DataAccessObject != null)
                    {
                        state = Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(m_DataAccessObject, "State"));
                        if (state == 0)
                        {
                            CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Open", null);
                            state = Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(m_DataAccessObject, "State"));
                        }
                    }
                    if (state == 1)
                    {
                        m_Command = CyraNia.WPF.Utilities.Reflection.Helper.LoadAssemblyType(m_DataAccessAssembly,
                            "WPF.EnvironmentLibrary.SQLiteCommand", new object[] { SetValueScript, m_DataAccessObject });
                        if (m_Command != null)
                        {
                            CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(m_Command, "CommandType", 1);
                            // The byte array is the single added parameter, OutValue, which fills
                            // the one ? placeholder in SetValueScript.
                            CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(CyraNia.WPF.Utilities.Reflection.Helper.
                                GetPropertyValue(m_Command, "Parameters"), "AddByValue", new object[] { "OutValue", ImageData });
                            CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_Command, "ExecuteNonQuery", null);
                            if (!string.IsNullOrEmpty(CyraNia.WPF.Utilities.Reflection.Helper.LastError))
                                throw new Exception(CyraNia.WPF.Utilities.Reflection.Helper.LastError);
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                m_DataAccessException = ex; return false;
            }
            finally
            {
                if (Convert.ToInt32(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(
                m_DataAccessObject, "State")) != 0)
                    CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Close", null);
                if (m_DataAccessObject != null)
                {
                    CyraNia.WPF.Utilities.Reflection.Helper.InvokeMember(m_DataAccessObject, "Dispose", null);
                    m_DataAccessObject = null;
                }
            }
        }
        #region Field
        // Fields...
        private System.Reflection.Assembly m_DataAccessAssembly;
        /// <summary>
        /// Default database path, used only when no parent supplies ConnectionString.
        /// </summary>
        private string m_ConnectionString = @"Data Source=Environment\Database\Config_Build.pdb";
        private object m_DataAccessObject = default(object);
        private object m_Parent = default(object);
        private object m_Command = default(object);
        /// <summary>
        /// Default read query; ExecuteGet returns this Value column as its scalar result.
        /// </summary>
        private string m_GetValueScript = @"SELECT top (1) Value FROM         Config WHERE     (Name = 'DefaultImage')";
        private string m_SetValueScript = @"UPDATE   Config SET       Value = ? WHERE     (Name = 'DefaultImage')";
        private System.Exception m_DataAccessException;
        #endregion
    }
}
