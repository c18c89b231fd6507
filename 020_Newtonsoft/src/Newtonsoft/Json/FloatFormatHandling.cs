namespace Newtonsoft.Json
{
	/// <summary>
	/// Specifies float format handling options when writing special floating point numbers, e.g. <see cref="F:System.Double.NaN" />,
	/// <see cref="F:System.Double.PositiveInfinity" /> and <see cref="F:System.Double.NegativeInfinity" /> with <see cref="T:Newtonsoft.Json.JsonWriter" />.
	/// </summary>
	public enum FloatFormatHandling
	{
		/// <summary>
		/// Write special floating point numbers as strings.
		/// If <c>JsonSerializerSettings.FloatParseHandling</c>, is set to <c>Double</c> then populate with
		/// <c>Double.NaN</c>, <c>Double.PositiveInfinity</c>  or <c>Double.NegativeInfinity</c>,
		/// otherwise <c>Decimal.MinValue</c> for NaN and Infinity values.
		/// E.g. <c>"NaN"</c> / <c>"Infinity"</c> / <c>"-Infinity"</c>.
		/// </summary>
		String,
		/// <summary>
		/// Write special floating point numbers as symbols.
		/// If <c>JsonSerializerSettings.FloatParseHandling</c>, is set to <c>Double</c> then populate with
		/// <c>Double.NaN</c>, <c>Double.PositiveInfinity</c>  or <c>Double.NegativeInfinity</c>,
		/// otherwise <c>Decimal.MinValue</c> for NaN and Infinity values.
		/// E.g. <c>NaN</c> / <c>Infinity</c> / <c>-Infinity</c> (unquoted and case sensitive).
		/// </summary>
		Symbol,
		/// <summary>
		/// Write special floating point numbers as the property's default value when using
		/// <c>JsonSerializer</c> or <c>null</c> with <c>JsonTextWriter</c>.
		/// </summary>
		DefaultValue
	}
}
