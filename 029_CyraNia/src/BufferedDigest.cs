using System;

internal sealed class BufferedDigest : CipherBufferBase
{
    private readonly IBlockProcessor processor;
    private byte[] buffer;
    private int position;

    public BufferedDigest(IBlockProcessor processor)
    {
        this.processor = processor;
    }

    internal int GetPosition()
    {
        return this.position;
    }

    /// <summary> Returns the name of the algoritmn, using the name of the message digest.</summary>
    public override string AlgorithmName
    {
        get
        {
            return this.processor.GetAlgorithmName();
        }
    }

    /// <summary> Returns the length of the MAC code. Same as the message digest length.</summary>
    public override int GetMacSize()
    {
        return this.processor.GetDigestSize();
    }

    /// <summary> Returns the count reported by the underlying processor.</summary>
    public override int BlockLength(int length)
    {
        return this.processor.GetCount();
    }

    public override int GetOutputSize(int length)
    {
        return 0;
    }

    public override void Init(bool flag,
                              ByteStream stream)
    {
        // On the first Init buffer is still null, so Reset changes nothing.
        this.Reset();
        this.processor.SetOption(flag,
                                 stream);
        // The buffer holds the whole message: the digest size plus one byte when flag is true, so
        // a 20-byte digest allows 21 bytes.
        this.buffer = new byte[this.processor.GetDigestSize() + (flag
                                                                     ? 1
                                                                     : 0)];
        this.position = 0;
    }

    /// <summary>
    /// Input is only buffered; output comes from DoFinal.
    /// </summary>
    public override byte[] ProcessByte(byte input)
    {
        if (this.position >= this.buffer.Length)
        {
            throw new DataLengthException("too large message");
        }

        this.buffer[this.position++] = input;
        return null;
    }

    public override byte[] ProcessBytes(byte[] input,
                                        int offset,
                                        int length)
    {
        // A zero or negative length returns before the null check, so a null array with length 0
        // is accepted.
        if (length < 1)
        {
            return null;
        }

        if (input == null)
        {
            throw new ArgumentNullException("null byte array added");
        }

        // The whole run is rejected if it would overflow the buffer, and nothing is copied.
        if (this.position + length > this.buffer.Length)
        {
            throw new DataLengthException("too large message");
        }

        Array.Copy(input,
                   offset,
                   this.buffer,
                   this.position,
                   length);
        this.position += length;
        return null;
    }

    /// <summary> Finishes MAC computing, by returning the message digest, if so, makes the object free.</summary>
    public override byte[] DoFinal()
    {
        byte[] result;
        // An empty message yields EmptyBytes without calling the processor.
        if (this.position <= 0)
        {
            result = CipherBufferBase.EmptyBytes;
        }
        else
        {
            result = this.processor.Process(this.buffer,
                                            0,
                                            this.position);
        }

        // The buffer is always cleared after finishing, so the next message starts at position 0.
        this.Reset();
        return result;
    }

    /// <summary>
    /// Runs a complete MAC algorithm over the specified messages, by taking specified offset and length. If
    /// so, makes the algorithm object free.
    /// </summary>
    public override byte[] ProcessBytesAndFinish(byte[] input,
                                                 int offset,
                                                 int length)
    {
        this.ProcessBytes(input,
                          offset,
                          length);
        return this.DoFinal();
    }

    /// <summary>
    /// Clears the buffered message and its length.
    /// </summary>
    public override void Reset()
    {
        if (this.buffer != null)
        {
            // The buffered bytes are zeroed, not just dropped, and the buffer keeps its size for
            // reuse.
            Array.Clear(this.buffer,
                        0,
                        this.buffer.Length);
            this.position = 0;
        }
    }
}
