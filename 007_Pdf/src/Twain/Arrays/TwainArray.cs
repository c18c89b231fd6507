/*
 * Sequential record, packed to 2 bytes, holding an item count and then an inline array of value
 * entries.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Arrays;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class TwainArray
{
	internal int ItemCount;

	/// <summary>
	/// Because SizeConst is 1, exactly one entry is marshalled inline, whatever ItemCount holds.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
	internal Twain.Values.ValueEntry[] Items;
}
