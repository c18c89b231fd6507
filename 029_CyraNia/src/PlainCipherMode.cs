/*
 * A pass-through record mode with no key setup: both data Apply overloads return a new copy of the
 * requested range, and GetCode reports 0.
 */
using System;

internal sealed class PlainCipherMode : ImageProcessorBase
{
    internal override void Apply(byte[] secret, byte[] firstSeed, byte[] secondSeed)
    {
        // Key setup always throws in this mode.
        throw new CryptoException(StringTable.fvc(-1510042658));
    }

    internal override byte[] Apply(short compressionType, byte[] buffer, int offset, int length)
    {
        // The copy keeps the result separate from the caller's buffer.
        byte[] returnData = new byte[length];
        Array.Copy(buffer, offset, returnData, 0, length);
        return returnData;
    }

    internal override byte[] Apply(short compressionType, byte[] buffer, int offset, int length, ByteSource2 ReadEventSender)
    {
        byte[] returnData = new byte[length];
        Array.Copy(buffer, offset, returnData, 0, length);
        return returnData;
    }

    internal override short GetCode()
    {
        return 0;
    }
}
