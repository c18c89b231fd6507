/*
 * Pairs an unsigned size with a native pointer. With 2-byte packing the pointer starts at offset
 * 4, straight after the size, with no padding.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Memory;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class MemoryReference
{
	internal uint Size;

	internal IntPtr Pointer;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal MemoryReference()
	{
	}
}
