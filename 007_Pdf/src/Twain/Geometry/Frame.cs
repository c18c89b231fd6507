/*
 * Four fixed-point edges laid out in order left, top, right and bottom, with 2-byte packing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Twain.Fixed;

namespace Twain.Geometry;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class Frame
{
	internal Fix32 Left;

	internal Fix32 Top;

	internal Fix32 Right;

	internal Fix32 Bottom;
}
