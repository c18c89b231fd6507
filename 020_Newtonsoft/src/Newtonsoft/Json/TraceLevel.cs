namespace Newtonsoft.Json
{
	/// <summary>
	/// Specifies what messages to output to the <see cref="T:Newtonsoft.Json.Serialization.ITraceWriter" />.
	/// </summary>
	public enum TraceLevel
	{
		/// <summary>
		/// Output no tracing and debugging messages.
		/// </summary>
		Off,
		/// <summary>
		/// Output error-handling messages.
		/// </summary>
		Error,
		/// <summary>
		/// Output warnings and error-handling messages.
		/// </summary>
		Warning,
		/// <summary>
		/// Output informational messages, warnings, and error-handling messages.
		/// </summary>
		Info,
		/// <summary>
		/// Output all debugging and tracing messages.
		/// </summary>
		Verbose
	}
}
