/*
 * Reads and writes image bytes in a MySQL database through objects reached only by reflection: a
 * database wrapper and a command wrapper created via Helper from a separately held assembly, with
 * their properties and methods invoked by name. TestConnection, ExecuteGet and ExecuteSet all go
 * through OpenConnection, which creates the database wrapper if needed and opens it; Get and Set
 * then build a command from GetValueScript or SetValueScript, run it and check Helper.LastError.
 * Each of the three ends by closing, disposing and clearing the database wrapper, so every call
 * starts with a new one. Exceptions raised inside their try blocks are caught, stored in
 * DataAccessException and reported as false or null. When built with a parent object, the
 * connection string and both scripts are read from and written to that parent instead of the local
 * fields.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using CyraNia.WPF.Utilities.Reflection;

namespace CyraNia.WPF.ImgEdit
{
    /// <summary>
    /// Encapsulates Functionality for MySQL Database Access
    /// </summary>
    public class ICMySQLDataAccess : IDataAccess
    {
        #region Fields
        /// <summary>
        /// Assembly the wrappers are created from; while it is null OpenConnection records an
        /// exception and returns false.
        /// </summary>
        private Assembly _mysqlAssemblyNET35X = null;
        /// <summary>
        /// Database wrapper, created in OpenConnection from ConnectionString and discarded at the
        /// end of each public call, so a changed ConnectionString takes effect on the next call.
        /// </summary>
        private object _mySqlDatabaseNET35X = null;
        /// <summary>
        /// Command wrapper from the latest ExecuteGet or ExecuteSet, replaced on each such call.
        /// </summary>
        private object _mySqlCommandNET35X = null;
        /// <summary>
        /// Parent object; when non-null, the three string properties forward to it by reflection
        /// and the local fields are ignored.
        /// </summary>
        private object _dataAccessNET35X = null;
        /// <summary>
        /// Latest exception caught by any data call; it is only assigned in catch blocks, so a
        /// later success does not clear it.
        /// </summary>
        private Exception _dataAccessException = null;
        /// <summary>
        /// Local defaults, used only while no parent is attached.
        /// </summary>
        private string _connectionString = string.Format("Data Source=(local)\\SQLEXPRESS;Initial Catalog=ICM_ImageBinary;Integrated Security=True");
        private string _getValueScript = "SELECT ImageData FROM ImageTable";
        private string _setValueScript = "INSERT INTO ImageTable(ImageData) VALUES(@ImageData)";
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public ICMySQLDataAccess()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent Object for Data Access Handler</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ICMySQLDataAccess(object parent)
            : this()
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
            get
            {
                // The property name comes from Resources and the reflected result is cast to
                // string.
                if (this._dataAccessNET35X != null)
                    return (string)PrivateType.InvokeProperty(this._dataAccessNET35X, Resources.ICMSQLDataAccess_Prop_ConnectionString);
                return this._connectionString;
            }
            set
            {
                // A set goes to the parent or to the field, never both, so the field stays
                // unchanged while a parent is attached.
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
                return (this._dataAccessException);
            }
        }
        /// <summary>
        /// Gets Database Type
        /// </summary>
        public ICImageDataAccessType DatabaseType
        {
            get
            {
                return ICImageDataAccessType.MySQL;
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
            // True only when the wrapper's ConnectionState reads 0 before Open and 1 after it; an
            // existing wrapper in any other state, a missing assembly or an exception yields
            // false, the exception being stored.
            try
            {
                //check that MySql.Data.dll library is loaded
                if (this._mysqlAssemblyNET35X == null)
                    throw (new Exception("MySql.Data.dll failed to load..."));

                //call ImageCom_Data_Func class which inherits from IDisposable
                if (this._mySqlDatabaseNET35X == null)
                    this._mySqlDatabaseNET35X = Helper.LoadAssemblyType(this._mysqlAssemblyNET35X, "ImageCom_Data_Func", new object[] { this.ConnectionString });

                if (this._mySqlDatabaseNET35X != null)
                    //test the database connection
                    if (Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState")) == 0)
                    {
                        Helper.InvokeMember(this._mySqlDatabaseNET35X, "Open");

                        if (Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState")) == 1)
                            return (true);
                    }

                return (false);
            }
            catch (Exception ex)
            {
                this._dataAccessException = ex;
                return (false);
            }
            finally
            {
                //close connection and dispose object is called by the test connection function
                if (IsTestMode == true)
                {
                    // In test mode the wrapper is closed when its state is not 0, then disposed
                    // and cleared, so TestConnection leaves nothing behind.
                    if (Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState")) != 0)
                    {
                        Helper.InvokeMember(this._mySqlDatabaseNET35X, "Close");
                    }
                    if (this._mySqlDatabaseNET35X != null)
                    {
                        Helper.InvokeMember(this._mySqlDatabaseNET35X, "Dispose");
                        this._mySqlDatabaseNET35X = null;
                    }
                }
            }
        }

        /// <summary>
        /// Tests Database Connection
        /// </summary>
        /// <returns>Success/Failure</returns>
        public bool TestConnection()
        {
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
            try
            {
                // On success OpenConnection leaves the wrapper with state 1, so the check below
                // skips the second Open.
                if (this.OpenConnection(false) == true)
                {
                    int cnnState = 0;
                    //open the database connection
                    if (this._mySqlDatabaseNET35X != null)
                    {
                        cnnState = Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState"));
                        // Only state 0 triggers Open; the state is read again so the command is
                        // built only when it reads 1.
                        if (cnnState == 0)
                        {
                            Helper.InvokeMember(this._mySqlDatabaseNET35X, "Open");
                            cnnState = Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState"));
                        }
                    }

                    //call ImageCom_Data_Comm class which inherits from IDisposable
                    if (cnnState == 1)
                    {
                        // Built from GetValueScript and the open database wrapper; if no object
                        // comes back, control falls through to the null return.
                        this._mySqlCommandNET35X = Helper.LoadAssemblyType(this._mysqlAssemblyNET35X, "ImageCom_Data_Comm", new object[] { this.GetValueScript, this._mySqlDatabaseNET35X });
                        if (this._mySqlCommandNET35X != null)
                        {
                            //set the command type to text
                            Helper.SetPropertyValue(this._mySqlCommandNET35X, "CommandType", 1);
                            //execute get command
                            object result = Helper.InvokeMember(this._mySqlCommandNET35X, "ExecuteScalar");
                            // A non-empty Helper.LastError after ExecuteScalar is turned into an
                            // exception, so it lands in DataAccessException and the call returns
                            // null instead of the scalar.
                            if (string.IsNullOrEmpty(Helper.LastError) == false)
                                throw (new Exception(Helper.LastError));
                            else
                                return (result);
                        }
                    }
                }
                // Reached when OpenConnection fails, the state never reaches 1 or no command
                // wrapper was created.
                return (null);
            }
            catch (Exception ex)
            {
                this._dataAccessException = ex;
                return (null);
            }
            finally
            {
                //close connection and dispose object
                if (Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState")) != 0)
                {
                    // The finally block runs after the return value is chosen, closing a wrapper
                    // whose state is not 0 and then disposing and clearing it.
                    Helper.InvokeMember(this._mySqlDatabaseNET35X, "Close");
                }
                if (this._mySqlDatabaseNET35X != null)
                {
                    Helper.InvokeMember(this._mySqlDatabaseNET35X, "Dispose");
                    this._mySqlDatabaseNET35X = null;
                }
            }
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
            try
            {
                //open connection to sql server
                if (this.OpenConnection(false) == true)
                {
                    int cnnState = 0;
                    //open the database connection
                    if (this._mySqlDatabaseNET35X != null)
                    {
                        cnnState = Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState"));
                        if (cnnState == 0)
                        {
                            Helper.InvokeMember(this._mySqlDatabaseNET35X, "Open");
                            cnnState = Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState"));
                        }
                    }

                    //call ImageCom_Data_Comm class which inherits from IDisposable
                    if (cnnState == 1)
                    {
                        // Same flow as ExecuteGet, but from SetValueScript; the image bytes go in
                        // as a named parameter through the wrapper's MySqlCommand property before
                        // ExecuteNonQuery.
                        this._mySqlCommandNET35X = Helper.LoadAssemblyType(this._mysqlAssemblyNET35X, "ImageCom_Data_Comm", new object[] { this.SetValueScript, this._mySqlDatabaseNET35X });
                        if (this._mySqlCommandNET35X != null)
                        {
                            //set the command type to text
                            Helper.SetPropertyValue(this._mySqlCommandNET35X, "CommandType", 1);
                            //add image data parameter to command
                            Helper.InvokeMember(Helper.GetPropertyValue(this._mySqlCommandNET35X, "MySqlCommand"), "AddWithValue", new object[] { Resources.ICMSQLDataAccess_Param_ImageData, ImageData });
                            //execute set command
                            Helper.InvokeMember(this._mySqlCommandNET35X, "ExecuteNonQuery");

                            // LastError is checked once after both reflective calls; a non-empty
                            // value makes the method return false and keeps the message in
                            // DataAccessException.
                            if (string.IsNullOrEmpty(Helper.LastError) == false)
                                throw (new Exception(Helper.LastError));

                            // Returned only once the set command ran without an error.
                            return (true);
                        }
                    }
                }
                // False here means the connection or the command wrapper could not be obtained, so
                // the insert was never attempted.
                return (false);
            }
            catch (Exception ex)
            {
                this._dataAccessException = ex;
                return (false);
            }
            finally
            {
                //close connection and dispose object
                if (Convert.ToInt32(Helper.GetPropertyValue(this._mySqlDatabaseNET35X, "ConnectionState")) != 0)
                {
                    Helper.InvokeMember(this._mySqlDatabaseNET35X, "Close");
                }
                if (this._mySqlDatabaseNET35X != null)
                {
                    Helper.InvokeMember(this._mySqlDatabaseNET35X, "Dispose");
                    this._mySqlDatabaseNET35X = null;
                }
            }
        }
        #endregion
    }
}
