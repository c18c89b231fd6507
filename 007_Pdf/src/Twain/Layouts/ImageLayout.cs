/*
 * Record with public fields for an item type, four integer frame edges and a document number,
 * packed to 2 bytes in declaration order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Layouts;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class ImageLayout
{
	internal TWTY ItemType;

	internal int FrameLeft;

	internal int FrameTop;

	internal int FrameRight;

	internal int FrameBottom;

	internal int DocumentNumber;

	/// <summary>
	/// Returns the constant 22, whatever the field values are.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal int GetLayoutFlags()
	{
		return 22;
	}
}
