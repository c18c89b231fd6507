/*
 * Lays out the start of a bitonal TIFF file as one contiguous struct: the 8-byte file header, an
 * IFD of sixteen 12-byte entries, the next-IFD offset, and two resolution values. The constructor
 * takes width, height, resolution and data size.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Twain.TiffEntries;

namespace Twain.TiffBitonal;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct TiffBitonalHeader
{
    public ushort ByteOrder;

    public ushort Version;

    public uint FirstIfdOffset;

    /// <summary>
    /// With Pack = 2 this count sits at byte 8 and Entry01 at byte 10. Sixteen entries end at byte
    /// 202, where NextIfdOffset starts.
    /// </summary>
    public ushort EntryCount;

    public TiffEntry Entry01;

    public TiffEntry Entry02;

    public TiffEntry Entry03;

    public TiffEntry Entry04;

    public TiffEntry Entry05;

    public TiffEntry Entry06;

    public TiffEntry Entry07;

    public TiffEntry Entry08;

    public TiffEntry Entry09;

    public TiffEntry Entry10;

    public TiffEntry Entry11;

    public TiffEntry Entry12;

    public TiffEntry Entry13;

    public TiffEntry Entry14;

    public TiffEntry Entry15;

    public TiffEntry Entry16;

    public uint NextIfdOffset;

    /// <summary>
    /// Each resolution is 8 bytes, the size of a TIFF RATIONAL. They sit at bytes 206 and 214,
    /// making the struct 222 bytes.
    /// </summary>
    public ulong XResolution;

    public ulong YResolution;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TiffBitonalHeader(uint width, uint height, uint resolution, uint dataSize) : this()
    {
    }
}
