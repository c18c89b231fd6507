/*
 * Pairs a TWTY item type with a value of any type in a sequential record packed to 2 bytes, each
 * reached through a plain property.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Items;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class CapabilityItem
{
	private TWTY itemType;

	private object value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CapabilityItem()
	{
	}

	/// <summary>
	/// The body is empty, so itemType and value keep their defaults until the properties set them.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CapabilityItem(TWTY type, int data)
	{
	}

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
	/// The value is typed object, so a stored int is boxed and readers must cast it back.
	/// </summary>
	internal object Value
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this.value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this.value = value;
		}
	}
}
