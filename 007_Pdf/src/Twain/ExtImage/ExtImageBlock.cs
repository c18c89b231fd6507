/*
 * An interop record describing one memory-transferred image strip: compression, row size,
 * dimensions, offsets, bytes written and a memory reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CyraNia.Shared.ImgScan.Twain;

using Twain.Memory;

namespace Twain.ExtImage;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class ExtImageBlock
{
    /// <summary>
    /// Marshalled as 2 bytes, so with Pack = 2 BytesPerRow starts right at byte 2.
    /// </summary>
    [MarshalAs(UnmanagedType.U2)]
    internal ICAP_COMPRESSION Compression;

    internal uint BytesPerRow;

    internal uint Columns;

    internal uint Rows;

    internal uint XOffset;

    internal uint YOffset;

    internal uint BytesWritten;

    internal MemoryReference? Memory;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ExtImageBlock()
    {
    }
}
