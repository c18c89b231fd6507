using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;
using CyraNia.WPF.Utilities.Reflection;

namespace CyraNia.WPF.ImgEdit
{
    /// <summary>
    /// Encapsulates Functionality for SQL Server Database Access
    /// </summary>
    public class ICMSSQLDataAccess : IDataAccess
    {
        #region Fields

        /// <summary>
        /// When set, every property reads and writes through this parent object instead of the
        /// local fields.
        /// </summary>
        private object _dataAccessNET35X = null;
        private SqlConnection _sqlConnection = null;
        private SqlCommand _sqlCmd = null;
        /// <summary>
        /// Default used only when no parent is given. It points at a local SQL Express instance
        /// with Windows authentication.
        /// </summary>
        private string _connectionString = string.Format("Data Source=(local)\\SQLEXPRESS;Initial Catalog=ICM_ImageBinary;Integrated Security=True");
        private string _getValueScript = "SELECT ImageData FROM ImageTable";
        /// <summary>
        /// The script must declare a parameter whose name matches the ImageData parameter name used
        /// in ExecuteSet.
        /// </summary>
        private string _setValueScript = "INSERT INTO ImageTable(ImageData) VALUES(@ImageData)";
        /// <summary>
        /// Only overwritten when an operation fails and never cleared, so it can still hold an
        /// earlier error after a later call succeeds.
        /// </summary>
        private Exception _dataAccessException = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ICMSSQLDataAccess() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent Object for Data Access Handler</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ICMSSQLDataAccess(object parent)
        {
            this._dataAccessNET35X = parent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets Connection String for Database Connection
        /// </summary>
        public string ConnectionString
        {
            // With a parent present, the value comes from the parent through reflection and the
            // local field is ignored.
            get
            {
                if (this._dataAccessNET35X != null)
                    return (string)PrivateType.InvokeProperty(this._dataAccessNET35X, Resources.ICMSQLDataAccess_Prop_ConnectionString);
                return this._connectionString;
            }
            set
            {
                if (this._dataAccessNET35X != null)
                    PrivateType.InvokeProperty(this._dataAccessNET35X, Resources.ICMSQLDataAccess_Prop_ConnectionString, value);
                else
                    this._connectionString = value;
            }
        }

        /// <summary>
        /// Gets or Sets SQL Script used to Retrieve an Image from Database
        /// </summary>
        public string GetValueScript
        {
            get
            {
                if (this._dataAccessNET35X != null)
                    return (string)PrivateType.InvokeProperty(this._dataAccessNET35X, Resources.ICMSQLDataAccess_Prop_GetValueScript);
                return this._getValueScript;
            }
            set
            {
                if (this._dataAccessNET35X != null)
                    PrivateType.InvokeProperty(this._dataAccessNET35X, Resources.ICMSQLDataAccess_Prop_GetValueScript, value);
                else
                    this._getValueScript = value;
            }
        }

        /// <summary>
        /// Gets or Sets SQL Script used to Save an Image to Database
        /// </summary>
        public string SetValueScript
        {
            get
            {
                if (this._dataAccessNET35X != null)
                    return (string)PrivateType.InvokeProperty(this._dataAccessNET35X, Resources.ICMSQLDataAccess_Prop_SetValueScript);
                return this._setValueScript;
            }
            set
            {
                if (this._dataAccessNET35X != null)
                    PrivateType.InvokeProperty(this._dataAccessNET35X, Resources.ICMSQLDataAccess_Prop_SetValueScript, value);
                else
                    this._setValueScript = value;
            }
        }

        /// <summary>
        /// Gets Data Access Exception
        /// </summary>
        public Exception DataAccessException
        {
            get
            {
                return this._dataAccessException;
            }
        }
        /// <summary>
        /// Gets Database Type
        /// </summary>
        public ICImageDataAccessType DatabaseType
        {
            get
            {
                return ICImageDataAccessType.MSSQL;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Opens Database Connection
        /// </summary>
        /// <param name="IsTestMode">Test Mode Flag</param>
        /// <returns>Success/Failure</returns>
        private bool OpenConnection(bool IsTestMode)
        {
            // The connection object is created once and then reused. Its connection string is
            // refreshed from ConnectionString whenever the connection is closed.
            try
            {
                //open a new connection if not exist or already closed
                if (this._sqlConnection == null)
                    this._sqlConnection = new SqlConnection(this.ConnectionString);
                else if (this._sqlConnection.State == ConnectionState.Closed)
                    this._sqlConnection.ConnectionString = this.ConnectionString;

                if (this._sqlConnection != null)
                    //open connection if it is closed
                    if (this._sqlConnection.State != ConnectionState.Open)
                        this._sqlConnection.Open();

                // Returns true with the connection left open, except in test mode, where the
                // finally block closes it.
                return (true);
            }
            catch (Exception ex)
            {
                // The error is kept for callers, who only see false.
                this._dataAccessException = ex;
                return (false);
            }
            finally
            {
                //close connection right away it is called by the test connection function
                if (IsTestMode == true && this._sqlConnection != null && this._sqlConnection.State == ConnectionState.Open)
                    this._sqlConnection.Close();
            }
        }

        /// <summary>
        /// Tests Database Connection
        /// </summary>
        /// <returns>Success/Failure</returns>
        public bool TestConnection()
        {
            // Opens and closes immediately. Any failure reason is left in DataAccessException.
            return (this.OpenConnection(true));
        }

        /// <summary>
        /// Execute Get to Retrieve Image from Database
        /// </summary>
        /// <returns>Boxed Database Value</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public object ExecuteGet()
        {
            object result = null;
            try
            {
                //open connection to sql server
                if (this.OpenConnection(false) == true)
                {

                    //open a new connection if not exist or already closed
                    if (this._sqlConnection != null)
                        //open connection if it is closed
                        if (this._sqlConnection.State != ConnectionState.Open)
                            this._sqlConnection.Open();

                    this._sqlCmd = new SqlCommand(this.GetValueScript, this._sqlConnection);
                    this._sqlCmd.CommandType = CommandType.Text;
                    // ExecuteScalar returns the first column of the first row, or null when there
                    // are no rows. A NULL column value comes back as DBNull.
                    result = this._sqlCmd.ExecuteScalar();

                }
            }
            catch (Exception ex)
            {
                this._dataAccessException = ex;
                // Failure and "no row" both surface as null. DataAccessException is the only way
                // to tell them apart.
                result = null;
            }
            finally
            {
                //close connection
                if (this._sqlConnection != null && this._sqlConnection.State == ConnectionState.Open)
                    this._sqlConnection.Close();
            }

            return result;
        }

        /// <summary>
        /// Execute Set to Save Image to Database
        /// </summary>
        /// <param name="ImageData">Byte Stream of Image Data</param>
        /// <returns>Success/Failure</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ExecuteSet(byte[] ImageData)
        {
            bool result = false;
            try
            {
                //open connection to sql server
                if (this.OpenConnection(false) == true)
                {

                    //open a new connection if not exist or already closed
                    if (this._sqlConnection != null)
                        //open connection if it is closed
                        if (this._sqlConnection.State != ConnectionState.Open)
                            this._sqlConnection.Open();

                    this._sqlCmd = new SqlCommand(this.SetValueScript, this._sqlConnection);
                    this._sqlCmd.CommandType = CommandType.Text;
                    // ImageData is passed as a parameter rather than put into the script text.
                    this._sqlCmd.Parameters.AddWithValue(Resources.ICMSQLDataAccess_Param_ImageData, ImageData);
                    this._sqlCmd.ExecuteNonQuery();
                    // True means the statement ran without throwing. The number of rows affected
                    // is not checked.
                    result = true;

                }
            }
            catch (Exception ex)
            {
                this._dataAccessException = ex;
                result = false;
            }
            finally
            {
                //close connection
                if (this._sqlConnection != null && this._sqlConnection.State == ConnectionState.Open)
                    this._sqlConnection.Close();
            }

            return result;
        }
        #endregion
    }
}
