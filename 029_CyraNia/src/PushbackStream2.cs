/*
 * Wraps a stream so that one byte can be pushed back. The next ReadByte or Read returns that byte
 * before the wrapped stream is read again.
 */
using System;
using System.IO;

internal sealed class PushbackStream2 : StreamBase
{
    /// <summary>
    /// -1 means no byte is held. PushBack masks to 0–255, so a held byte can never equal -1.
    /// </summary>
    private int pushedBack = -1;

    public PushbackStream2(Stream h) : base(h)
    {
    }

    public override int ReadByte()
    {
        if (this.pushedBack != -1)
        {
            int num = this.pushedBack;
            this.pushedBack = -1;
            return num;
        }
        return base.ReadByte();
    }

    public override int Read(byte[] h, int w, int @as)
    {
        // A held byte is returned alone even when more were asked for. A zero count leaves it
        // held.
        if (this.pushedBack != -1 && @as > 0)
        {
            h[w] = (byte) this.pushedBack;
            this.pushedBack = -1;
            return 1;
        }
        return base.Read(h, w, @as);
    }

    public void PushBack(int h)
    {
        if (this.pushedBack != -1)
        {
            throw new InvalidOperationException(StringTable.fvc(-1509961033));
        }
        this.pushedBack = h & 255;
    }
}
