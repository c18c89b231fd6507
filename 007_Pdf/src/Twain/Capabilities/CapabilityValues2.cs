/*
 * Holds an item type, an item count and an object array in a sequential record packed to 2 bytes.
 * Each scalar is reached through a property that reads or writes its private field without any
 * checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Capabilities;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class CapabilityValues2
{
	private TWTY itemType;

	private int itemCount;

	internal object[] Items;

	private byte reserved;

	internal TWTY ItemType
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return itemType;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			itemType = value;
		}
	}

	internal int ItemCount
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return itemCount;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			itemCount = value;
		}
	}

	/// <summary>
	/// Returns the fixed value 6, whatever ItemCount or Items hold.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal int GetSlotCount()
	{
		return 6;
	}
}
