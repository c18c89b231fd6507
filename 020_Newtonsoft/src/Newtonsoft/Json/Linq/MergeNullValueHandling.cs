using System;

namespace Newtonsoft.Json.Linq
{
	/// <summary>
	/// Specifies how null value properties are merged.
	/// </summary>
	[Flags]
	public enum MergeNullValueHandling
	{
		/// <summary>
		/// The content's null value properties will be ignored during merging.
		/// </summary>
		Ignore,
		/// <summary>
		/// The content's null value properties will be merged.
		/// </summary>
		Merge
	}
}
