/*
 * Holds small data types for image editing: PDF security settings, a float point, a float
 * rectangle and an image-similarity record, plus an SQLite store for image bytes that reaches
 * System.Data.SQLite only through reflection. The security, point, rectangle and data-access
 * classes share one pattern: built with a parent object, several of their properties read and
 * write the parent's property of the same name through Reflection.Helper, and otherwise use their
 * own backing fields. The data-access class loads the SQLite assembly once, when it is
 * constructed. Each read or insert then creates a connection, opens it, runs one command, and
 * closes and disposes the connection in a finally block. Failures are not thrown to the caller;
 * they are stored in DataAccessException, and the method returns null or false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using CyraNia.Utilities;
using Reflection = CyraNia.Utilities.Reflection;

namespace CyraNia.Shared.ImgEdit {
	/// <summary>
	/// PDF password, permission and encryption-strength settings. These are either stored locally
	/// or mirrored onto a parent object.
	/// </summary>
	[DataContract]
	public class ICPDFSecurity {
		/// <summary>
		/// When non-null, the five DataMember properties ignore their fields and go to this object
		/// by reflection.
		/// </summary>
		private object m_ParentObject;
		private string m_PDFPassword;
		private bool m_DocumentOpenPassword;
		/// <summary>
		/// The true default applies only to instances built without a parent.
		/// </summary>
		private bool m_Use128BitStrength = true;
		private PDFPermissionType m_PDFPermissions;
		private bool m_EnforceSecurity;
		private bool m_PasswordEvaluated;
		private bool m_IsEncrypted;

		public ICPDFSecurity() {
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public ICPDFSecurity(object parent) {
			this.m_ParentObject = parent;
		}
		/// <summary>
		/// Leaves the parent null, so values live in the fields; Use128BitStrength stays at its
		/// default of true.
		/// </summary>
		public ICPDFSecurity(string pdfPassword, PDFPermissionType pdfPermissions) {
			this.m_PDFPassword = pdfPassword;
			this.m_PDFPermissions = pdfPermissions;
		}
		[DataMember]
		public string PDFPassword {
			get {
				// Convert.ToString turns a null parent value into an empty string, so a parent
				// with no password reads as "" rather than null.
				if (this.m_ParentObject != null) return Convert.ToString(Reflection.Helper.GetPropertyValue(this.m_ParentObject, "PDFPassword"));
				else return this.m_PDFPassword;
			}
			set {
				if (this.m_ParentObject != null) Reflection.Helper.SetPropertyValue(this.m_ParentObject, "PDFPassword", value);
				else this.m_PDFPassword = value;
			}
		}
		[DataMember]
		public bool DocumentOpenPassword {
			get {
				// The unboxing cast throws if the parent's property returns null or any type other
				// than bool.
				if (this.m_ParentObject != null) return (bool)Reflection.Helper.GetPropertyValue(this.m_ParentObject, "DocumentOpenPassword");
				else return this.m_DocumentOpenPassword;
			}
			set {
				if (this.m_ParentObject != null) Reflection.Helper.SetPropertyValue(this.m_ParentObject, "DocumentOpenPassword", value);
				else this.m_DocumentOpenPassword = value;
			}
		}
		[DataMember]
		public PDFPermissionType PDFPermissions {
			get {
				if (this.m_ParentObject != null) return (PDFPermissionType)Reflection.Helper.GetPropertyValue(this.m_ParentObject, "PDFPermissions");
				else return this.m_PDFPermissions;
			}
			set {
				if (this.m_ParentObject != null) Reflection.Helper.SetPropertyValue(this.m_ParentObject, "PDFPermissions", value);
				else this.m_PDFPermissions = value;
			}
		}
		[DataMember]
		public bool Use128BitStrength {
			get {
				if (this.m_ParentObject != null) return (bool)Reflection.Helper.GetPropertyValue(this.m_ParentObject, "Use128BitStrength");
				else return this.m_Use128BitStrength;
			}
			set {
				if (this.m_ParentObject != null) Reflection.Helper.SetPropertyValue(this.m_ParentObject, "Use128BitStrength", value);
				else this.m_Use128BitStrength = value;
			}
		}
		[DataMember]
		public bool EnforceSecurity {
			get {
				if (this.m_ParentObject != null) return (bool)Reflection.Helper.GetPropertyValue(this.m_ParentObject, "EnforceSecurity");
				else return this.m_EnforceSecurity;
			}
			set {
				if (this.m_ParentObject != null) Reflection.Helper.SetPropertyValue(this.m_ParentObject, "EnforceSecurity", value);
				else this.m_EnforceSecurity = value;
			}
		}
		/// <summary>
		/// This and IsEncrypted never forward to the parent. They carry no DataMember, so a
		/// DataContract serializer skips them.
		/// </summary>
		public bool PasswordEvaluated {
			get {
				return this.m_PasswordEvaluated;
			}
			set {
				this.m_PasswordEvaluated = value;
			}
		}
		public bool IsEncrypted {
			get {
				return this.m_IsEncrypted;
			}
			set {
				this.m_IsEncrypted = value;
			}
		}
	}

	/// <summary>
	/// Float point with the same parent-forwarding scheme as ICPDFSecurity; Tag is always local.
	/// </summary>
	[DataContract]
	internal class ICPoint {

		private readonly object m_ParentObject;

		private float m_X;
		private float m_Y;
		private object m_Tag;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public ICPoint(object parent) {
			m_ParentObject = parent;
		}
		public ICPoint(float x, float y) {
			m_X = x;
			m_Y = y;
		}

		public float X {
			get {
				// Unboxing needs a boxed float exactly; a boxed double or int from the parent
				// throws InvalidCastException.
				if (m_ParentObject != null) return (float)Reflection.Helper.GetPropertyValue(m_ParentObject, "X");
				else return m_X;
			}
			set {
				if (m_ParentObject != null) Reflection.Helper.SetPropertyValue(m_ParentObject, "X", value);
				else m_X = value;
			}
		}

		public float Y {
			get {
				if (m_ParentObject != null) return (float)Reflection.Helper.GetPropertyValue(m_ParentObject, "Y");
				else return m_Y;
			}
			set {
				if (m_ParentObject != null) Reflection.Helper.SetPropertyValue(m_ParentObject, "Y", value);
				else m_Y = value;
			}
		}

		/// <summary>
		/// The int casts truncate toward zero, so (3.7, -2.5) becomes (3, -2); fractional parts are
		/// lost, not rounded.
		/// </summary>
		public Point ToPoint() {
			return new Point((int)X, (int)Y);
		}
		public object Tag {
			get {
				return m_Tag;
			}
			set {
				m_Tag = value;
			}
		}
		public override string ToString() {
			return string.Format("({0}, {1})", X, Y);
		}
	}

	/// <summary>
	/// Float rectangle that either owns its coordinates or reads and writes them on a parent
	/// object.
	/// </summary>
	[DataContract]
	public class ICRectangle {

		private readonly object m_ParentObject;

		private float m_X;
		private float m_Y;
		private float m_Width;
		private float m_Height;

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public ICRectangle(object parent) {
			m_ParentObject = parent;
		}
		public ICRectangle(float x, float y, float width, float height) {
			m_X = x;
			m_Y = y;
			m_Width = width;
			m_Height = height;
		}
		/// <summary>
		/// True only when all four values are zero. A zero-size rectangle at (3, 4) is not empty,
		/// and neither is (0, 0, 0, 5). With a parent, each check is a separate reflective read,
		/// stopping at the first nonzero value.
		/// </summary>
		public bool IsEmpty {
			get {
				return X == 0 && Y == 0 && Width == 0 && Height == 0;
			}
		}
		public float X {
			get {
				if (m_ParentObject != null) return (float)Reflection.Helper.GetPropertyValue(m_ParentObject, "X");
				else return m_X;
			}
			set {
				if (m_ParentObject != null) Reflection.Helper.SetPropertyValue(m_ParentObject, "X", value);
				else m_X = value;
			}
		}

		public float Y {
			get {
				if (m_ParentObject != null) return (float)Reflection.Helper.GetPropertyValue(m_ParentObject, "Y");
				else return m_Y;
			}
			set {
				if (m_ParentObject != null) Reflection.Helper.SetPropertyValue(m_ParentObject, "Y", value);
				else m_Y = value;
			}
		}

		public float Width {
			get {
				if (m_ParentObject != null) return (float)Reflection.Helper.GetPropertyValue(m_ParentObject, "Width");
				else return m_Width;
			}
			set {
				if (m_ParentObject != null) Reflection.Helper.SetPropertyValue(m_ParentObject, "Width", value);
				else m_Width = value;
			}
		}

		public float Height {
			get {
				if (m_ParentObject != null) return m_Height = (float)Reflection.Helper.GetPropertyValue(m_ParentObject, "Height");
				else return m_Height;
			}
			set {
				if (m_ParentObject != null) Reflection.Helper.SetPropertyValue(m_ParentObject, "Height", value);
				else m_Height = value;
			}
		}

		public override string ToString() {
			return string.Format("({0}, {1}, {2}x{3})", X, Y, Width, Height);
		}
	}

	/// <summary>
	/// Plain record pairing two image IDs with a similarity score; it has no parent forwarding.
	/// </summary>
	[DataContract]
	public class ICSimilarityImages {

		private string m_SourceID;
		public string SourceID {
			get {
				return m_SourceID;
			}
			set {
				m_SourceID = value;
			}
		}

		private string m_DestinationID;
		public string DestinationID {
			get {
				return m_DestinationID;
			}
			set {
				m_DestinationID = value;
			}
		}

		private double m_Similarity;
		public double Similarity {
			get {
				return m_Similarity;
			}
			set {
				m_Similarity = value;
			}
		}
		public override string ToString() {
			return string.Format("Source: {0} - Destination: {1} - Similariy: {2}", SourceID, DestinationID, Similarity);
		}
	}

	/// <summary>
	/// Stores and fetches image bytes in an SQLite table. The SQLite types are created by name from
	/// a runtime-loaded assembly, so this class has no compile-time reference to them.
	/// </summary>
	public class ICSQLiteDataAccess : IDataAccess {
		/// <summary>
		/// Null when loading fails. SetDBConnection then throws, and the error ends up in
		/// DataAccessException.
		/// </summary>
		private Assembly SQLiteDataAccessAssembly;


		/// <summary>
		/// Created on demand by SetDBConnection and set back to null after Close and Dispose. As a
		/// result, every ExecuteGet or ExecuteSet call starts with a fresh connection.
		/// </summary>
		private object m_Connection;


		private object m_Command;


		private object m_ParentObject;

		private Exception _DataAccessException;
		private string _ConnectionString = "";
		/// <summary>
		/// ExecuteScalar returns only the first column of the first row, so this query yields one
		/// image even if the table holds many.
		/// </summary>
		private string _GetValueScript = "SELECT [ImageData] FROM [IC1]";
		private string _SetValueScript = "INSERT INTO [IC1] ([ImageData]) VALUES (@p1);";

		public ICSQLiteDataAccess() {
			// The path lookup and load happen once per instance; a failed load is not retried
			// later.
			string strAssemblyName = "System.Data.SQLite";
			string assemblyFullPath = SystemTools.FindAssemblyPath(strAssemblyName, false);
			SQLiteDataAccessAssembly = Reflection.Helper.LoadAssembly(assemblyFullPath, strAssemblyName, string.Empty) as Assembly;
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public ICSQLiteDataAccess(object parent)
			: this() {
			this.m_ParentObject = parent;
		}

		public string ConnectionString {
			get {
				if (this.m_ParentObject != null)
					return (string)Reflection.Helper.GetPropertyValue(this.m_ParentObject, "ConnectionString");
				return this._ConnectionString;
			}
			set {
				if (this.m_ParentObject != null)
					Reflection.Helper.SetPropertyValue(this.m_ParentObject, "ConnectionString", value);
				else
					this._ConnectionString = value;
			}
		}

		public string GetValueScript {
			get {
				if (this.m_ParentObject != null)
					return (string)Reflection.Helper.GetPropertyValue(this.m_ParentObject, "GetValueScript");
				return this._GetValueScript;
			}
			set {
				if (this.m_ParentObject != null)
					Reflection.Helper.SetPropertyValue(this.m_ParentObject, "GetValueScript", value);
				else
					this._GetValueScript = value;
			}
		}

		public string SetValueScript {
			get {
				if (this.m_ParentObject != null)
					return (string)Reflection.Helper.GetPropertyValue(this.m_ParentObject, "SetValueScript");
				return this._SetValueScript;
			}
			set {
				if (this.m_ParentObject != null)
					Reflection.Helper.SetPropertyValue(this.m_ParentObject, "SetValueScript", value);
				else
					this._SetValueScript = value;
			}
		}

		/// <summary>
		/// Assigned only in the catch blocks and never reset by this class. After a later
		/// successful call it still holds the earlier failure.
		/// </summary>
		public Exception DataAccessException {
			get {
				return this._DataAccessException;
			}
		}

		public ICImageDataAccessType DatabaseType {
			get {
				return ICImageDataAccessType.SQLite;
			}
		}

		/// <summary>
		/// Builds the connection if needed and opens it. It returns true only when a closed
		/// connection ends up in the Open state. With CloseConnection set, the finally block closes
		/// and disposes the connection whatever the outcome.
		/// </summary>
		private bool SetDBConnection(bool CloseConnection) {
			try {
				if (this.SQLiteDataAccessAssembly == null)
					throw new Exception("The SQLite data access assembly could not be loaded.");

				if (this.m_Connection == null)
					this.m_Connection = Reflection.Helper.LoadAssemblyType(this.SQLiteDataAccessAssembly,
									"System.Data.SQLite.SQLiteConnection", new object[] { this.ConnectionString });

				if (this.m_Connection != null) {
					int dbConnectionState = Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State"));
					// 0 and 1 are the Closed and Open values of System.Data.ConnectionState, read
					// as an int because the state is fetched by reflection.
					if (dbConnectionState == 0 /* Closed */) {
						Reflection.Helper.InvokeMember(this.m_Connection, "Open", null);
						dbConnectionState = Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State"));
						if (dbConnectionState == 1/* Open */) return true;
					}
				}
				return false;
			}
			catch (Exception e) {
				this._DataAccessException = e;
				return false;
			}
			finally {
				// Runs even after a successful return, so TestConnection never leaves an open
				// connection behind.
				if (CloseConnection) {
					if (this.m_Connection != null && Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State")) != 0)
						Reflection.Helper.InvokeMember(this.m_Connection, "Close", null);

					if (this.m_Connection != null) {
						Reflection.Helper.InvokeMember(this.m_Connection, "Dispose", null);
						this.m_Connection = null;
					}
				}
			}
		}

		/// <summary>
		/// Opens a connection with the current ConnectionString and closes it at once. False means
		/// the open failed or the assembly is missing; check DataAccessException.
		/// </summary>
		public bool TestConnection() {
			return SetDBConnection(true);
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public object ExecuteGet() {
			int dbConnectionState = 0;
			try {
				if (this.SetDBConnection(false)) {
					if (this.m_Connection != null)
						dbConnectionState = Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State"));

					if (dbConnectionState == 0 /* Closed */) {
						Reflection.Helper.InvokeMember(this.m_Connection, "Open", null);
						dbConnectionState = Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State"));
					}

					if (dbConnectionState == 1 /* Open */) {
						this.m_Command = Reflection.Helper.LoadAssemblyType(this.SQLiteDataAccessAssembly, "System.Data.SQLite.SQLiteCommand",
																										new object[] { this.GetValueScript, this.m_Connection });
						if (this.m_Command != null) {
							// 1 is CommandType.Text, so the script is sent as SQL text rather than
							// as a procedure name.
							Reflection.Helper.SetPropertyValue(this.m_Command, "CommandType", 1 /* Text */);
							object result = Reflection.Helper.InvokeMember(this.m_Command, "ExecuteScalar", null);

							// The reflective call records failures in LastError instead of
							// throwing, so a message there is turned into an exception to reach
							// the catch block.
							if (!string.IsNullOrEmpty(Reflection.Helper.LastError))
								throw new Exception(Reflection.Helper.LastError);

							return result;
						}
					}
				}
			}
			catch (Exception e) {
				this._DataAccessException = e;
				return null;
			}
			finally {
				// The finally block runs after the result is taken, so the connection is closed
				// and disposed before the value reaches the caller.
				if (this.m_Connection != null && Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State")) != 0)
					Reflection.Helper.InvokeMember(this.m_Connection, "Close", null);

				if (this.m_Connection != null) {
					Reflection.Helper.InvokeMember(this.m_Connection, "Dispose", null);
					this.m_Connection = null;
				}
			}
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ExecuteSet(byte[] ImageData) {
			int dbConnectionState = 0;
			try {
				if (this.SetDBConnection(false)) {
					if (this.m_Connection != null)
						dbConnectionState = Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State"));

					if (dbConnectionState == 0 /* Closed */) {
						Reflection.Helper.InvokeMember(this.m_Connection, "Open", null);
						dbConnectionState = Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State"));
					}

					if (dbConnectionState == 1 /* Open */) {
						this.m_Command = Reflection.Helper.LoadAssemblyType(this.SQLiteDataAccessAssembly, "System.Data.SQLite.SQLiteCommand",
																										new object[] { this.SetValueScript, this.m_Connection });
						if (this.m_Command != null) {
							Reflection.Helper.SetPropertyValue(this.m_Command, "CommandType", 1 /* Text */);
							// Parameters is fetched reflectively and AddWithValue binds the byte
							// array to @p1, matching the default insert script.
							Reflection.Helper.InvokeMember(Reflection.Helper.GetPropertyValue(this.m_Command, "Parameters"), "AddWithValue", new object[] { "@p1", ImageData });
							Reflection.Helper.InvokeMember(this.m_Command, "ExecuteNonQuery", null);

							if (!string.IsNullOrEmpty(Reflection.Helper.LastError))
								throw new Exception(Reflection.Helper.LastError);

							// True is returned only once the set command was created and run
							// without an error.
							return true;
						}
					}
				}
			}
			catch (Exception e) {
				this._DataAccessException = e;
				return false;
			}
			finally {
				if (this.m_Connection != null && Convert.ToInt32(Reflection.Helper.GetPropertyValue(this.m_Connection, "State")) != 0)
					Reflection.Helper.InvokeMember(this.m_Connection, "Close", null);

				if (this.m_Connection != null) {
					Reflection.Helper.InvokeMember(this.m_Connection, "Dispose", null);
					this.m_Connection = null;
				}
			}
			// Reached when the connection did not open or the command could not be created. No
			// exception is recorded in that case.
			return false;
		}
	}
}
