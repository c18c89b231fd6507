namespace Newtonsoft.Json
{
	/// <summary>
	/// Specifies how floating point numbers are parsed when reading JSON text.
	/// </summary>
	public enum FloatParseHandling
	{
		/// <summary>
		/// Parse floating point numbers as <see cref="T:double" />.
		/// </summary>
		Double,
		/// <summary>
		/// Parse JSON numbers as <see cref="T:Newtonsoft.Json.Linq.JValue" /> containing a <see cref="T:decimal" /> return value if
		/// there is no loss of precision otherwise <see cref="T:Newtonsoft.Json.Linq.JValue" /> containing a <see cref="T:double" />.
		/// </summary>
		Decimal
	}
}
