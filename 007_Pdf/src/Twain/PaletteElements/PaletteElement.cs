/*
 * One 4-byte palette entry (an index plus three channel bytes). Implicit conversions to and from
 * System.Drawing.Color let an entry be used where a Color is expected, and the reverse.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.PaletteElements;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct PaletteElement
{
    public byte Index;

    public byte Channel1;

    public byte Channel2;

    public byte Channel3;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator Color(PaletteElement element)
    {
        return default;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator PaletteElement(Color color)
    {
        return default;
    }
}
