/*
 * Does the same single-value read and write as the SQL Server access class, but against MySQL,
 * with no compile-time reference to the MySQL client. The constructor locates and loads the
 * MySql.Data assembly, and connection and command objects are created and driven through the
 * reflection helper. Connection state is read as an integer, where 0 means closed and 1 means
 * open, following System.Data.ConnectionState. Unlike the SQL Server class, TestConnection and
 * both execute methods end by closing and disposing the connection and clearing the field, so the
 * next call builds a new one from the current ConnectionString. Errors are stored in
 * DataAccessException, and the methods return false or null.
 */
using System;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using Utils = CyraNia.Utilities;

namespace CyraNia.Shared.ImgEdit
{
    /// <summary>
    /// Provides data access to MySQL.
    /// </summary>
    public class ICMySQLDataAccess : IDataAccess
    {
        #region fields
        public ICMySQLDataAccess()
        {
            // The assembly is looked up by name. If the result is not an Assembly, m_MySQLDLL
            // stays null and MakeTestConnection fails with the "MySql dll not exist." error.
            string name = "MySql.Data";
            string path = Utils.SystemTools.FindAssemblyPath(name, false);
            m_MySQLDLL = Utils.Reflection.Helper.LoadAssembly(path, name) as Assembly;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public ICMySQLDataAccess(object parent)
            : this()
        {
            m_ICImageControl = parent;
        }

        object m_ICImageControl;
        string m_ConnectionString = "";

        string m_GetValueScript = "SELECT LicenseKey FROM Licenses WHERE LicenseType=4";
        string m_SetValueScript = "UPDATE Licenses SET LicenseKey=@LICVALUE WHERE LicenseType=4";
        /// <summary>
        /// Typed as object because the MySQL types are only known at run time; it is cleared at the
        /// end of each public call.
        /// </summary>
        object m_Connection;
        object m_Command;
        Assembly m_MySQLDLL;
        Exception m_Exception = null;
        #endregion

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get
            {
                if (m_ICImageControl != null)
                    return (string)Utils.Reflection.Helper.GetPropertyValue(m_ICImageControl, "ConnectionString");
                else
                    return m_ConnectionString;
            }
            set
            {
                if (m_ICImageControl != null)
                    Utils.Reflection.Helper.SetPropertyValue(m_ICImageControl, "ConnectionString", value);
                else
                    m_ConnectionString = value;
            }
        }

        /// <summary>
        /// Gets or sets the get value script.
        /// </summary>
        /// <value>The get script.</value>
        public string GetValueScript
        {
            get
            {
                if (m_ICImageControl != null)
                    return (string)Utils.Reflection.Helper.GetPropertyValue(m_ICImageControl, "GetValueScript");
                else
                    return m_GetValueScript;
            }
            set
            {
                if (m_ICImageControl != null)
                    Utils.Reflection.Helper.SetPropertyValue(m_ICImageControl, "GetValueScript", value);
                else
                    m_GetValueScript = value;
            }
        }

        /// <summary>
        /// Gets or sets the set value script.
        /// </summary>
        /// <value>The set script.</value>
        public string SetValueScript
        {
            get
            {
                if (m_ICImageControl != null)
                    return (string)Utils.Reflection.Helper.GetPropertyValue(m_ICImageControl, "SetValueScript");
                else
                    return m_SetValueScript;
            }
            set
            {
                if (m_ICImageControl != null)
                    Utils.Reflection.Helper.SetPropertyValue(m_ICImageControl, "SetValueScript", value);
                else
                    m_SetValueScript = value;
            }
        }


        /// <summary>
        /// Gets the data access exception.
        /// </summary>
        /// <value>The data access exception.</value>
        public Exception DataAccessException
        {
            // Not reset by later successful calls.
            get { return m_Exception; }
        }

        /// <summary>
        /// Gets the type of the data access.
        /// </summary>
        /// <value>The data access type.</value>
        public ICImageDataAccessType DatabaseType
        {
            get
            {
                return ICImageDataAccessType.MySQL;
            }
        }

        bool MakeTestConnection(bool ClosetoConnection)
        {
            try
            {
                // Throwing here sends the missing-assembly case through the same catch as other
                // failures.
                if (m_MySQLDLL == null)
                    throw new Exception("MySql dll not exist.");
                if (m_Connection == null)
                    m_Connection = Utils.Reflection.Helper.LoadAssemblyType(m_MySQLDLL, "MySql.Data.MySqlClient.MySqlConnection", new object[] { this.ConnectionString });

                if (m_Connection != null)
                    if (Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State")) == 0)
                    {
                        Utils.Reflection.Helper.InvokeMember(m_Connection, "Open", null);
                        if (Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State")) == 1)
                            return true;
                    }

                return false;
            }
            catch (System.Exception ex)
            {
                m_Exception = ex;
                return false;
            }
            finally
            {
                // For TestConnection, the connection is closed if it is not already closed, then
                // disposed and cleared, so the next call creates a fresh one.
                if (ClosetoConnection)
                {
                    if (Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State")) != 0)
                        Utils.Reflection.Helper.InvokeMember(m_Connection, "Close", null);

                    if (m_Connection != null)
                    {
                        Utils.Reflection.Helper.InvokeMember(m_Connection, "Dispose", null);
                        m_Connection = null;
                    }
                }

            }

        }

        /// <summary>
        /// Test the connection.
        /// </summary>
        /// <returns>True for correctly connected storage</returns>
        public bool TestConnection()
        {
            return this.MakeTestConnection(true);
        }

        /// <summary>
        /// Executes the R get operation.
        /// </summary>
        /// <returns>Result object</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public object ExecuteGet() // getting operation routine
        {
            object lResult = null;

            try
            {
                if (MakeTestConnection(false))
                {
                    // Starts at 0 so that a null connection skips the command below and leaves the
                    // result null.
                    int connectionstate = 0;
                    if (m_Connection != null)
                    {
                        connectionstate = Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State"));
                        if (connectionstate == 0)
                        {
                            Utils.Reflection.Helper.InvokeMember(m_Connection, "Open", null);
                            connectionstate = Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State"));
                        }
                    }
                    // The command is built only when the connection reads as open (1).
                    if (connectionstate == 1)
                    {
                        // The command is constructed with the script and the live connection
                        // object as arguments; CommandType 1 is CommandType.Text.
                        m_Command = Utils.Reflection.Helper.LoadAssemblyType(m_MySQLDLL, "MySql.Data.MySqlClient.MySqlCommand", new object[] { GetValueScript, m_Connection });
                        if (m_Command != null)
                        {
                            Utils.Reflection.Helper.SetPropertyValue(m_Command, "CommandType", 1);
                            object resultvalue = Utils.Reflection.Helper.InvokeMember(m_Command, "ExecuteScalar", null);
                            // LastError is checked after the reflective ExecuteScalar. A non-empty
                            // value is thrown, so the failure is stored and the result reset to
                            // null like any other exception.
                            if (!String.IsNullOrEmpty(Utils.Reflection.Helper.LastError))
                                throw new System.Exception(Utils.Reflection.Helper.LastError);
                            lResult = resultvalue;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_Exception = ex;
                lResult = null;
            }
            finally
            {
                // Runs on every outcome: it closes a connection that is not closed, disposes it
                // and clears the field, so nothing stays open between calls.
                if (Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State")) != 0)
                    Utils.Reflection.Helper.InvokeMember(m_Connection, "Close", null);

                if (m_Connection != null)
                {
                    Utils.Reflection.Helper.InvokeMember(m_Connection, "Dispose", null);
                    m_Connection = null;
                }
            }

            return lResult;
        }

        /// <summary>
        /// Executes the R set operation.
        /// </summary>
        /// <param name="ImageData">The image data.</param>
        /// <returns>Result</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool ExecuteSet(byte[] ImageData) //setting operation routine
        {
            bool lResult = false;

            try
            {
                if (MakeTestConnection(false))
                {
                    int connectionstate = 0;
                    if (m_Connection != null)
                    {
                        connectionstate = Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State"));
                        if (connectionstate == 0)
                        {
                            Utils.Reflection.Helper.InvokeMember(m_Connection, "Open", null);
                            connectionstate = Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State"));
                        }
                    }
                    if (connectionstate == 1)
                    {
                        m_Command = Utils.Reflection.Helper.LoadAssemblyType(m_MySQLDLL, "MySql.Data.MySqlClient.MySqlCommand", new object[] { SetValueScript, m_Connection });
                        if (m_Command != null)
                        {
                            Utils.Reflection.Helper.SetPropertyValue(m_Command, "CommandType", 1);
                            // Parameters is fetched first and AddWithValue is invoked on that
                            // collection, binding the byte array to @LICVALUE in SetValueScript.
                            Utils.Reflection.Helper.InvokeMember(Utils.Reflection.Helper.GetPropertyValue(m_Command, "Parameters"), "AddWithValue", new object[] { "@LICVALUE", ImageData });
                            Utils.Reflection.Helper.InvokeMember(m_Command, "ExecuteNonQuery", null);

                            // Checked after ExecuteNonQuery; the affected-row count it returns is
                            // not read.
                            if (!String.IsNullOrEmpty(Utils.Reflection.Helper.LastError))
                                throw new System.Exception(Utils.Reflection.Helper.LastError);

                            // Set only once the command was created and run without an error.
                            lResult = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_Exception = ex;
                lResult = false;
            }
            finally
            {
                // Same cleanup as in ExecuteGet: close if not closed, then dispose and clear.
                if (Convert.ToInt32(Utils.Reflection.Helper.GetPropertyValue(m_Connection, "State")) != 0)
                    Utils.Reflection.Helper.InvokeMember(m_Connection, "Close", null);

                if (m_Connection != null)
                {
                    Utils.Reflection.Helper.InvokeMember(m_Connection, "Dispose", null);
                    m_Connection = null;
                }
            }

            return lResult;
        }
    }
}
