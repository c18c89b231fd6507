namespace Newtonsoft.Json
{
	/// <summary>
	/// Specifies type name assembly format handling options when writing JSON text.
	/// </summary>
	public enum TypeNameAssemblyFormatHandling
	{
		/// <summary>
		/// Write assembly name without version, culture or public key token.
		/// </summary>
		Simple,
		/// <summary>
		/// Write assembly name with all metadata.
		/// </summary>
		Full
	}
}
