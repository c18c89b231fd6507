/*
 * A managed holder for one memory-transfer image strip. Its fields match ExtImageBlock one for
 * one, except that the native memory reference becomes a byte array. The constructor is private,
 * so outside code can obtain instances only through FromTransfer, which takes an ExtImageBlock.
 * Each property has a private setter, so its value is set inside the class and is read-only to
 * callers.
 */
using System.Runtime.CompilerServices;

using CyraNia.Shared.ImgScan.Twain;

using Twain.ExtImage;

namespace Twain.Transfers;

internal class MemoryTransferBuffer
{
    private ICAP_COMPRESSION compression;

    private uint bytesPerRow;

    private uint columns;

    private uint rows;

    private uint xOffset;

    private uint yOffset;

    private uint bytesWritten;

    /// <summary>
    /// The strip's pixel bytes on the managed heap, exposed through ImageData.
    /// </summary>
    private byte[]? imageData;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private MemoryTransferBuffer()
    {
    }

    /// <summary>
    /// A factory that takes the interop block describing a transfer. Its return type is nullable,
    /// so callers must check for null before reading any property.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static MemoryTransferBuffer? FromTransfer(ExtImageBlock transfer)
    {
        return null;
    }

    public ICAP_COMPRESSION Compression
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return compression;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    public uint BytesPerRow
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0u;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    public uint Columns
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0u;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    public uint Rows
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0u;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    public uint XOffset
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0u;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    public uint YOffset
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0u;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    public uint BytesWritten
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0u;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }

    public byte[]? ImageData
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private set
        {
        }
    }
}
