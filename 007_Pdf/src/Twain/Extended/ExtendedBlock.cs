/*
 * An interop record that pairs a Frame with its document, page and frame numbers, laid out
 * sequentially with 2-byte packing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Twain.Geometry;

namespace Twain.Extended;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class ExtendedBlock
{
    internal Frame Frame;

    internal uint DocumentNumber;

    internal uint PageNumber;

    internal uint FrameNumber;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExtendedBlock()
    {
    }
}
