/*
 * Pairs a ByteStream with its own copy of a byte range. The constructor rejects a null stream or
 * array, and GetBuffer hands out a fresh clone each time.
 */
using System;

#pragma warning disable 1591

internal sealed class BufferedSource : ByteStream
{
    private readonly ByteStream inner;
    private readonly byte[] buffer;

    public BufferedSource(ByteStream decorated, byte[] info, int offset, int length)
    {
        if (decorated == null)
        {
            throw new ArgumentNullException("decorated");
        }

        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        inner = decorated;
        buffer = new byte[length];
        // Array.Copy throws when offset and length fall outside info; a zero length gives an empty
        // buffer.
        Array.Copy(info, offset, buffer, 0, length);
    }

    public byte[] GetBuffer()
    {
        BufferedSource v = this;
        return (byte[])v.buffer.Clone();
    }

    public ByteStream GetInner()
    {
        BufferedSource v = this;
        return v.inner;
    }
}
