/*
 * Runs an Engine built on Codec over DigestEngine. The constructor fixes the direction and a
 * source that pairs input with a full copy of info; Transform handles pieces and TransformAll
 * finishes.
 */
using System;

#pragma warning disable 1591

internal sealed class StreamTransform
{
    private readonly Engine engine;

    public StreamTransform(bool forEncryption, byte[] input, byte[] info)
    {
        BlockCipher cipher = new Codec(new DigestEngine());
        engine = new Engine(cipher);
        BufferedSource source = new BufferedSource(new ByteSource(input), info, 0, info.Length);
        engine.__n496a8951cd601c6ef8f3f52c(forEncryption, source);
    }

    public byte[] Transform(byte[] input, int offset, int length)
    {
        // The engine sizes the output for length; when it reports zero or less, null is passed on
        // and returned.
        int size = engine.__nf33a6dd84488436aa74bd024(length);
        byte[] output = null;
        if (size > 0)
        {
            output = new byte[size];
        }
        else
        {
            size = 0;
        }
        engine.__n496a8951cd601c6ef8f3f52c(input, offset, length, output, 0);
        return output;
    }

    public byte[] TransformAll()
    {
        byte[] buffer = new byte[engine.__n496a8951cd601c6ef8f3f52c(0)];
        int written = 0;
        try
        {
            written = engine.__n496a8951cd601c6ef8f3f52c(buffer, 0);
        }
        catch
        {
            // Any failure in the final call returns the buffer as allocated, without the error.
            return buffer;
        }

        // Shorter results are trimmed: a 32-byte buffer with 20 written gives 20 bytes.
        if (written != buffer.Length)
        {
            byte[] result = new byte[written];
            Array.Copy(buffer, 0, result, 0, written);
            return result;
        }

        return buffer;
    }
}
