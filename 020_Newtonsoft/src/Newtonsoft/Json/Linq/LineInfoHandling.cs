namespace Newtonsoft.Json.Linq
{
	/// <summary>
	/// Specifies how line information is handled when loading JSON.
	/// </summary>
	public enum LineInfoHandling
	{
		/// <summary>
		/// Ignore line information.
		/// </summary>
		Ignore,
		/// <summary>
		/// Load line information.
		/// </summary>
		Load
	}
}
