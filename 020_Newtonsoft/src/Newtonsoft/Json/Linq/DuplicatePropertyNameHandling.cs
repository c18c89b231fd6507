namespace Newtonsoft.Json.Linq
{
	/// <summary>
	/// Specifies how duplicate property names are handled when loading <see cref="T:Newtonsoft.Json.Linq.JObject" />.
	/// </summary>
	public enum DuplicatePropertyNameHandling
	{
		/// <summary>
		/// Replace the original value when a duplicate property is encountered.
		/// </summary>
		Replace,
		/// <summary>
		/// Ignore the duplicate value.
		/// </summary>
		Ignore,
		/// <summary>
		/// Throw a <see cref="T:Newtonsoft.Json.JsonException" /> when a duplicate property is encountered.
		/// </summary>
		Error
	}
}
