/*
 * A sequential, 2-byte-packed image-info record for interop: resolutions, pixel dimensions, sample
 * and pixel bit depths, a planar flag, the pixel type and the compression.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CyraNia.Shared.ImgScan.Twain;

namespace Twain.CapabilityNames;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class CapabilityName
{
    public int XResolution;

    public int YResolution;

    public int ImageWidth;

    public int ImageLength;

    public short SamplesPerPixel;

    /// <summary>
    /// Marshalled inline as eight shorts (16 bytes), not as a pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public short[]? BitsPerSample;

    public short BitsPerPixel;

    public short Planar;

    public short PixelType;

    public ICAP_COMPRESSION Compression;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CapabilityName()
    {
    }
}
