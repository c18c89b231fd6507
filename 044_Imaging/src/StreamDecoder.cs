/*
 * Decodes a buffer in place and returns the same array. Each byte is xored with sKey[1], with a
 * keystream byte from a linear congruential generator, and with a value chained from the previous
 * encoded byte. sKey must hold at least three bytes.
 */
using System.Security.Cryptography;

internal static class StreamDecoder
{
    public static byte[] Decode(byte[] sKey, byte[] sourceBuffer)
    {
        var sKeyLen = sKey[1];
        var dataLen = sourceBuffer.Length;

        // The chain seed mixes the buffer length with sKey[1]. For a 5-byte buffer and sKey[1] = 1
        // it is 16 ^ 8 = 24.
        var ch =
            (byte)(dataLen + 11 ^
            sKeyLen + 7);

        uint mask =
            (sKey[0] |
            (uint)sKey[2] << 8) +
            ((uint)ch << 3);

        ushort randomBits = 0;
        for (int i = 0; i < dataLen; i++)
        {
            // Each generator step yields 16 bits: the low byte serves an even index and the high
            // byte the odd index after it.
            if ((i & 1) == 0)
            {
                mask = unchecked(mask * 214013u + 2531011u);
                randomBits = (ushort)(mask >> 16);
            }

            byte keyByte = (byte)randomBits;
            randomBits = (ushort)(randomBits >> 8);
            byte sourceByte = sourceBuffer[i];

            sourceBuffer[i] =
                (byte)(sourceByte ^
                sKeyLen ^
                ch + 3 ^
                keyByte);

            // The chain value becomes this byte as it was before decoding, so each output depends
            // on the preceding encoded byte.
            ch = sourceByte;
        }

        return sourceBuffer;
    }
}
