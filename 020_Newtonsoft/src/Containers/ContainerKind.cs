using System;

namespace Containers
{
	/// <summary>
	/// Kind of the current container.
	/// </summary>
	internal enum ContainerKind
	{
		/// <summary>None</summary>
		None,
		/// <summary>Object</summary>
		Object,
		/// <summary>Array</summary>
		Array,
		/// <summary>Constructor</summary>
		Constructor,
	}
}
