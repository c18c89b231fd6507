using System;

namespace BinaryFormats
{
	/// <summary>
	/// Only the obsolete subtypes 2 and 3 are named; casting any other byte to this type still
	/// succeeds.
	/// </summary>
	internal enum BinarySubtype : byte
	{
		/// <summary>
		/// This type has been deprecated and may be removed in a future release. Please use Binary instead.
		/// </summary>
		[Obsolete("This type has been deprecated in the BSON specification. Use Binary instead.")]
		OldBinary = 2,
		/// <summary>
		/// This type has been deprecated and may be removed in a future release. Please use Uuid instead.
		/// </summary>
		[Obsolete("This type has been deprecated in the BSON specification. Use Uuid instead.")]
		OldUuid = 3
	}
}
