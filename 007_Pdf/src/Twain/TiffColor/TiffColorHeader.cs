/*
 * Lays out the start of a colour TIFF file as one contiguous struct: the 8-byte header, an IFD of
 * fourteen 12-byte entries, the next-IFD offset, three bits-per-sample values, and two
 * resolutions. The constructor takes width, height, resolution and data size.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Twain.TiffEntries;

namespace Twain.TiffColor;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct TiffColorHeader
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
    /// The three 16-bit bits-per-sample values for red, green and blue occupy bytes 182 to 187.
    /// XResolution follows at byte 188 and YResolution at 196, for 204 bytes in all.
    /// </summary>
    public ushort BitsPerSampleRed;

    public ushort BitsPerSampleGreen;

    public ushort BitsPerSampleBlue;

    public ulong XResolution;

    public ulong YResolution;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TiffColorHeader(uint width, uint height, uint resolution, uint dataSize) : this()
    {
    }
}
