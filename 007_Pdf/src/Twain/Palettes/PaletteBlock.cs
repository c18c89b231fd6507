/*
 * An interop palette record: a colour count, a palette type marshalled as 2 bytes, and a fixed
 * inline array of 256 four-byte PaletteElement entries, 1024 bytes in all.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CyraNia.Shared.ImgScan.Twain;

using Twain.PaletteElements;

namespace Twain.Palettes;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class PaletteBlock
{
    public ushort ColorCount;

    [MarshalAs(UnmanagedType.U2)]
    public TW_PALETTE8 PaletteType;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public PaletteElement[]? Colors;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PaletteBlock()
    {
    }
}
