namespace Newtonsoft.Json
{
	/// <summary>
	/// String escape handling options used when writing JSON text, specifying which character sets to escape.
	/// </summary>
	public enum StringEscapeHandling
	{
		/// <summary>
		/// Only control characters (e.g. newline) are escaped.
		/// </summary>
		Default,
		/// <summary>
		/// Non-ASCII and control characters (e.g. newline) are escaped.
		/// </summary>
		EscapeNonAscii,
		/// <summary>
		/// HTML (&lt;, &gt;, &amp;, &apos;, &quot;) and control characters (e.g. newline) are escaped.
		/// </summary>
		EscapeHtml
	}
}
