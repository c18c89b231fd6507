/*
 * Lays out the start of a grayscale TIFF file as one contiguous struct: the 8-byte header, an IFD
 * of fourteen 12-byte entries, the next-IFD offset, and two resolution values. The constructor
 * takes width, height, resolution and data size.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Twain.TiffEntries;

namespace Twain.TiffGrayscale;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct TiffGrayscaleHeader
{
    public ushort ByteOrder;

    public ushort Version;

    public uint FirstIfdOffset;

    /// <summary>
    /// Sits at byte 8, with Entry01 at byte 10. Fourteen entries end at byte 178, where
    /// NextIfdOffset starts.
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

    public uint NextIfdOffset;

    /// <summary>
    /// Each resolution is an 8-byte TIFF RATIONAL. They sit at bytes 182 and 190, making the struct
    /// 198 bytes.
    /// </summary>
    public ulong XResolution;

    public ulong YResolution;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TiffGrayscaleHeader(uint width, uint height, uint resolution, uint dataSize) : this()
    {
    }
}
