/*
 * Reads and writes one value in a SQL Server table through SqlClient. Reads use a configurable
 * select script, and writes use an update script with an @LICVALUE parameter. When the instance is
 * built with a parent object, the connection string and both scripts are read from and written to
 * the parent's properties of the same names instead of local fields. TestConnection, ExecuteGet
 * and ExecuteSet all go through MakeTestConnection, which creates one SqlConnection on first use
 * and opens it. The two execute methods close it afterwards but keep the object for later calls.
 * Failures do not throw: methods return false or null and leave the exception in
 * DataAccessException.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;
using Utils = CyraNia.Utilities;

namespace CyraNia.Shared.ImgEdit
{
    /// <summary>
    /// Provides data access to Microsoft SQL Server storage.
    /// </summary>
    public class ICMSSQLDataAccess : IDataAccess
    {
        #region fields
        /// <summary>
        /// Parent whose properties replace the local connection string and scripts when it is not
        /// null; only the hidden constructor sets it.
        /// </summary>
        object m_ICImageControl;
        string m_ConnectionString = "";

        string m_GetValueScript = "SELECT LicenseKey FROM Licenses WHERE LicenseType=4";
        string m_SetValueScript = "UPDATE Licenses SET LicenseKey=@LICVALUE WHERE LicenseType=4";
        /// <summary>
        /// Created on first use and reused afterwards, so a ConnectionString changed after that
        /// first use does not reach this connection.
        /// </summary>
        SqlConnection m_Connection;
        SqlCommand m_Command;
        /// <summary>
        /// Holds the last failure caught by any method; a later successful call does not clear it.
        /// </summary>
        Exception m_Exception = null;
        #endregion

        public ICMSSQLDataAccess()
        {

        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public ICMSSQLDataAccess(object parent)
        {
            m_ICImageControl = parent;
        }


        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get
            {
                // With a parent, the value is read from the parent's ConnectionString property
                // through the reflection helper and cast to string.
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
            get { return m_Exception; }
        }

        /// <summary>
        /// Gets the type of the data access.
        /// </summary>
        /// <value>The Data base type.</value>
        public ICImageDataAccessType DatabaseType
        {
            get
            {
                return ICImageDataAccessType.MSSQL;
            }
        }

        /// <summary>
        /// Returns true once the connection exists and is open; any exception is stored and gives
        /// false. With ClosetoConnection true, the finally block closes the connection again, so
        /// TestConnection only proves that opening worked. With false, the connection is left open
        /// for the caller's command.
        /// </summary>
        bool MakeTestConnection(bool ClosetoConnection)
        {
            try
            {
                if (m_Connection == null)
                    m_Connection = new SqlConnection(this.ConnectionString);
                if (m_Connection != null)
                    if (m_Connection.State != ConnectionState.Open)
                        m_Connection.Open();

            }
            catch (System.Exception ex)
            {
                m_Exception = ex;
                return false;
            }
            finally
            {
                if (ClosetoConnection)
                    if (m_Connection != null && m_Connection.State == ConnectionState.Open)
                        m_Connection.Close();
            }
            return true;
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
                // MakeTestConnection(false) leaves the connection open; the state check below
                // opens it again only if it is not open.
                if (MakeTestConnection(false))
                {
                    if (m_Connection != null)
                        if (m_Connection.State != ConnectionState.Open)
                            m_Connection.Open();
                    m_Command = new SqlCommand(GetValueScript, m_Connection);
                    m_Command.CommandType = CommandType.Text;

                    // ExecuteScalar yields the first column of the first row. It gives null when
                    // no rows come back and DBNull.Value when that column is NULL, and the value
                    // is returned uncast.
                    object resultvalue = m_Command.ExecuteScalar();
                    lResult = resultvalue;
                }
            }
            catch (System.Exception ex)
            {
                m_Exception = ex;
                lResult = null;
            }
            finally
            {
                // Closes after every call, whether it succeeded or failed, but keeps m_Connection,
                // so the next call reopens the same SqlConnection.
                if (m_Connection != null && m_Connection.State == ConnectionState.Open)
                    m_Connection.Close();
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
                    if (m_Connection != null)
                        if (m_Connection.State != ConnectionState.Open)
                            m_Connection.Open();
                    m_Command = new SqlCommand(SetValueScript, m_Connection);
                    m_Command.CommandType = CommandType.Text;
                    // AddWithValue infers the SQL type from the byte array, so the value is sent
                    // as binary data.
                    m_Command.Parameters.AddWithValue("@LICVALUE", ImageData);
                    m_Command.ExecuteNonQuery();
                    // The affected-row count from ExecuteNonQuery is ignored, so true means the
                    // statement ran without error even if no row matched.
                    lResult = true;
                }
            }
            catch (System.Exception ex)
            {
                m_Exception = ex;
                lResult = false;
            }
            finally
            {
                if (m_Connection != null && m_Connection.State == ConnectionState.Open)
                    m_Connection.Close();
            }

            return lResult;
        }

    }
}
