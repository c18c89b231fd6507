/*
 * Holds native image information as a class whose fields follow declaration order with 2-byte
 * packing. BitsPerSample always takes eight 16-bit slots (16 bytes) inline, regardless of
 * SamplesPerPixel, and Compression, a ushort enum, takes two bytes.
 */
using System.Runtime.InteropServices;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine.DataStructures
{
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public class twImageInfo
    {
        public twFix32 XResolution;
        public twFix32 YResolution;
        public int ImageWidth;
        public int ImageLength;
        public short SamplesPerPixel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public short[] BitsPerSample;
        public short BitsPerPixel;
        public PlanarChunky Planar;
        public PixelType PixelType ;
        public Compression Compression ;
    }
}
