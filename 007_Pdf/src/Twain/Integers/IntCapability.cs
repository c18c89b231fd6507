/*
 * Pairs a TWTY item type with an int value in a sequential record packed to 2 bytes. Each field is
 * exposed through a property that reads or writes it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Integers;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class IntCapability
{
	private TWTY itemType;

	private int value;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal IntCapability()
	{
	}

	/// <summary>
	/// The body is empty, so both fields keep their defaults. Set ItemType and Value through the
	/// properties when they matter.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal IntCapability(TWTY type, int data)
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

	internal int Value
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this.value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			// The this qualifier is needed because the setter's implicit value parameter hides the
			// field of the same name.
			this.value = value;
		}
	}
}
