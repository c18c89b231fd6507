/*
 * Holds an item type, a current index, a default index, an item count and an object array. Each
 * scalar sits behind a property that gets or sets its private field directly. No StructLayout
 * attribute is applied to this class.
 */
using System.Runtime.CompilerServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Enumerations;

internal class CapabilityList
{
	private TWTY itemType;

	private int currentIndex;

	private int defaultIndex;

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

	/// <summary>
	/// Nothing ties CurrentIndex or DefaultIndex to ItemCount or to the length of Items, so callers
	/// must keep both in range before they index.
	/// </summary>
	internal int CurrentIndex
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return currentIndex;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			currentIndex = value;
		}
	}

	internal int DefaultIndex
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return defaultIndex;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			defaultIndex = value;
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
	/// Returns the constant 14, whatever ItemType holds.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal int GetTypeCode()
	{
		return 14;
	}
}
