/*
 * Copies a byte range at construction and returns a fresh clone from every GetBytes call, so the
 * stored copy stays unchanged.
 */
using System;

#pragma warning disable 1591

internal sealed class ByteSegment : IBaseData
{
    private readonly byte[] bytes;

    public ByteSegment(byte[] source, int offset, int length)
    {
        bytes = new byte[length];
        Array.Copy(source, offset, bytes, 0, length);
    }

    public byte[] GetBytes()
    {
        ByteSegment v = this;
        return (byte[])v.bytes.Clone();
    }
}
