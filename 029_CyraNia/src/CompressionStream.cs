/*
 * Adapts a DeflateState2 to the write-only Stream interface: Write hands the caller's bytes to the
 * state and, pass by pass, lets it fill the 4096-byte buffer, copying each pass's output to the
 * wrapped stream. The constructor used fixes isCompressing, which picks the state calls for the
 * object's whole life. The expected order is writes, then FinishStream to drain and flush, then
 * EndCompression, which nulls state so later data writes fail.
 */
using System;
using System.IO;

sealed class CompressionStream : Stream
{
    protected internal DeflateState2 state = new DeflateState2();
    /// <summary>
    /// Fixed at 4096; InitBuffer sizes buffer from it, and every pass offers the state exactly this
    /// much output space.
    /// </summary>
    protected internal int bufferSize = 4096;
    protected internal int bufferPosition = 0;
    protected internal byte[] buffer;
    protected internal byte[] singleByte = new byte[1];
    protected internal bool isCompressing;

    private Stream unterstrom; // underlying output stream

    #region public stuff

    /// <summary>
    /// Construct the stream in decompression mode, writing to the given stream
    /// </summary>
    public CompressionStream(Stream stream)
    {
        InitBuffer();

        unterstrom = stream;
        state.qfd();
        isCompressing = false;
    }

    /// <summary>
    /// Construct the stream in compression mode, writing to the given stream. Takes compression level as argument.
    /// </summary>
    public CompressionStream(Stream stream, int level)
    {
        InitBuffer();

        unterstrom = stream;
        state.qff(level);
        isCompressing = true;
    }

    // reset the position and allocate the working buffer
    private void InitBuffer()
    {
        bufferPosition = 0;
        buffer = new byte[bufferSize];
    }

    public int GetBufferPosition()
    {
        return bufferPosition;
    }

    /// <summary>
    /// Write passes this value to qfg or qfe on every pass; FinishStream passes 4 instead.
    /// </summary>
    public void SetBufferPosition(int level)
    {
        this.bufferPosition = level;
    }

    public long GetTotalIn()
    {
        return state.qes;
    }
    public long GetTotalOut()
    {
        return state.qew;
    }

    #region pump_for_vector
    /// <summary>
    /// Write the low byte of the value through the stream
    /// </summary>
    public void WriteSingleByte(int v)
    {
        // The cast keeps only the low 8 bits, so 300 is written as 44.
        singleByte[0] = (byte)v;
        this.Write(singleByte, 0, 1);
        return;
    }

    #endregion pump_for_vector

    public override void WriteByte(byte aByte)
    {

        byte[] buf = new byte[1];
        buf[0] = (byte)aByte;
        WriteSingleByte(buf[0]);
    }

    public override void Write(byte[] b, int offset, int count)
    {
        if (count == 0)
            return;
        int err;

        // The whole caller array is copied, so offset and count still index the copy.
        byte[] newbytes = new byte[b.Length];
        Buffer.BlockCopy(b, 0, newbytes, 0, b.Length);
        state.qep = newbytes;
        state.qeq = offset;
        state.qer = count;

        // Loops while input remains (qer above 0) or the last pass used all output space (qev is
        // 0).
        do
        {
            state.qet = this.buffer;
            state.qeu = 0;
            state.qev = this.bufferSize;
            if (isCompressing)
                err = state.qfg(GetBufferPosition());
            else
                err = state.qfe(GetBufferPosition());
            // Only 0 and 1 mean success; any other code throws with qex appended to the message.
            if (err != 0 && err != 1)
                throw new CompressionException((isCompressing ? StringTable.Lookup(-1510136435) : StringTable.Lookup(-1510136428)) + StringTable.Lookup(-1510136390) + state.qex);
            // bufferSize minus the remaining space qev is this pass's output: a qev of 4000 leaves
            // 96 bytes to copy.
            unterstrom.Write(this.buffer, 0,
                this.bufferSize - state.qev);
        }
        while (state.qer > 0 || state.qev == 0);
    }


    /// <summary>
    /// Same loop as Write with 4 as the step argument and no new input, skipping passes that
    /// produced nothing; an exception from the final Flush is swallowed.
    /// </summary>
    public void FinishStream()
    {
        int err;
        do
        {
            state.qet = this.buffer;
            state.qeu = 0;
            state.qev = this.bufferSize;

            if (isCompressing)
                err = state.qfg(4);
            else
                err = state.qfe(4);

            if (err != 1 && err != 0)
                throw new CompressionException((isCompressing ? StringTable.Lookup(-1510136435) : StringTable.Lookup(-1510136428)) + StringTable.Lookup(-1510136390) + state.qex);
            if (this.bufferSize - state.qev > 0)
            {
                unterstrom.Write(this.buffer, 0,
                    this.bufferSize - state.qev);
            }
        }
        while (state.qer > 0 || state.qev == 0);
        try
        {
            Flush();
        }
        catch { }
    }


    /// <summary>
    /// Release the compression state and drop its reference
    /// </summary>
    public void EndCompression()
    {
        if (isCompressing)
            state.qfh();
        else
            state.qff();
        // After this, state is null, so a second call throws NullReferenceException.
        state.ynn();
        state = null;
    }

    /// <summary>
    /// Flush the stream
    /// </summary>
    public override void Flush()
    {
        this.unterstrom.Flush();
    }
    #endregion

    #region implementation of Stream
    /// <summary>
    /// Reading, seeking and length are not supported: these members return 0 or do nothing.
    /// </summary>
    public override int Read(byte[] b, int offset, int count)
    {
        return 0;
    }
    public override void SetLength(long value) { }
    public override long Seek(long offset, SeekOrigin origin) { return 0; }
    #endregion
    #region properties
    public override bool CanRead { get { return false; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return true; } }
    public override long Length { get { return 0; } }
    public override long Position { get { return 0; } set { ; } }
    #endregion
}
