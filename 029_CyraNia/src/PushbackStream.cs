/*
 * Wraps a stream so that one byte can be handed back and read again before any further source
 * data. Only ReadByte and Read look at the pending byte. Length, position, seeking, writing,
 * flushing and closing go straight to the source, and closing this stream closes the wrapped one.
 */
#pragma warning disable 1591
#pragma warning disable 1573
using System;
using System.IO;

internal sealed class PushbackStream : Stream
{
    private readonly Stream m_Source;
    /// <summary>
    /// Holds 0..255 when a byte is pending and -1 when none is, which is why PushBack masks its
    /// argument.
    /// </summary>
    private int m_Pushback = -1;

    public PushbackStream(Stream source)
    {
        m_Source = source;
    }

    public override bool CanRead
    {
        get
        {
            return m_Source.CanRead;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return m_Source.CanSeek;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return m_Source.CanWrite;
        }
    }

    public override long Length
    {
        get
        {
            return m_Source.Length;
        }
    }

    public override long Position
    {
        get
        {
            return m_Source.Position;
        }
        set
        {
            m_Source.Position = value;
        }
    }

    public override void Close()
    {
        m_Source.Close();
    }

    public override void Flush()
    {
        m_Source.Flush();
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return m_Source.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        m_Source.SetLength(value);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        m_Source.Write(buffer, offset, count);
    }

    public override void WriteByte(byte value)
    {
        m_Source.WriteByte(value);
    }

    public override int ReadByte()
    {
        if (m_Pushback != -1)
        {
            int pushback = m_Pushback;
            m_Pushback = -1;
            return pushback;
        }

        return m_Source.ReadByte();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        // Returns only the pending byte even when count is larger, so callers must loop for more
        // data; a zero count leaves the byte pending.
        if (m_Pushback != -1 && count > 0)
        {
            buffer[offset] = (byte)m_Pushback;
            m_Pushback = -1;
            return 1;
        }

        return m_Source.Read(buffer, offset, count);
    }

    public void PushBack(int value)
    {
        if (m_Pushback != -1)
        {
            throw new InvalidOperationException(StringTable.fvc(-1509961033));
        }

        // The mask keeps the stored value clear of the -1 sentinel: PushBack(-1) stores 255, and
        // PushBack(0x1FF) also stores 255.
        m_Pushback = value & 0xFF;
    }
}
