/*
 * One 12-byte IFD entry, the size TIFF defines: a 2-byte tag, a 2-byte type, a 4-byte count, and a
 * 4-byte value or offset.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.TiffEntries;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct TiffEntry
{
    public ushort Tag;

    public ushort Type;

    public uint Count;

    public uint Value;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TiffEntry(ushort tag, ushort type, uint count, uint value) : this()
    {
    }
}
