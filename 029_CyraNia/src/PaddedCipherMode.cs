/*
 * Protects records by appending a keyed digest, padding to the cipher's block size and encrypting
 * every block, and undoes this on input. The three-argument Apply must run first. It derives one
 * key block from the secret and two seeds, then slices it into digest keys, cipher keys and
 * block-sized segments for each direction. Writing and reading each keep their own
 * RecordCipherState and cipher, so each direction counts its own sequence.
 */
using System;

internal sealed class PaddedCipherMode : ImageProcessorBase
{
    private BlockCipher writeCipher;

    private BlockCipher readCipher;

    private HashAlgorithm writeMac;

    private HashAlgorithm readMac;

    private int keySize;

    private short code;

    private RecordCipherState writeState;

    private RecordCipherState readState;

    internal PaddedCipherMode(BlockCipher decoder, BlockCipher encoder, HashAlgorithm predictorReadeFilter, HashAlgorithm predictorWriteFilter, int bufferSize, short samplesperpixelvalue)
    {
        writeCipher = decoder;
        readCipher = encoder;
        writeMac = predictorReadeFilter;
        readMac = predictorWriteFilter;
        keySize = bufferSize;
        code = samplesperpixelvalue;
    }

    internal override void Apply(byte[] predictorData, byte[] predictorOffset, byte[] predicterCount)
    {
        // Sized for two digest keys, two cipher keys and two block-sized segments; both digest
        // slices and both segments use the write side's sizes, so the two sides must match.
        var __commentstring = new byte[2*keySize + 2*writeMac.__nae6f3c71e1044c8bdfc47536() + 2*writeCipher.__n6b050deff804a5cf9893486a()];
        // The seeds are joined with the third argument first, then the second.
        var buffer2 = new byte[predictorOffset.Length + predicterCount.Length];
        Array.Copy(predictorOffset, 0, buffer2, predicterCount.Length, predictorOffset.Length);
        Array.Copy(predicterCount, 0, buffer2, 0, predicterCount.Length);
        BinaryWriterHelper.pmg(predictorData, BinaryWriterHelper.pmg(StringTable.fvc(-1510042722)), buffer2, __commentstring);
        var startIndex = 0;
        // With digest key size m and cipher key size k the layout is: write digest key [0,m), read
        // digest key [m,2m), write cipher key [2m,2m+k), read cipher key [2m+k,2m+2k), then the
        // write segment at 2m+2k and the read segment after it.
        writeState = new RecordCipherState(writeMac, __commentstring, startIndex, writeMac.__nae6f3c71e1044c8bdfc47536());
        startIndex += writeMac.__nae6f3c71e1044c8bdfc47536();
        readState = new RecordCipherState(readMac, __commentstring, startIndex, readMac.__nae6f3c71e1044c8bdfc47536());
        startIndex += readMac.__nae6f3c71e1044c8bdfc47536();
        InitCipher(true, writeCipher, __commentstring, keySize, startIndex, startIndex + keySize*2);
        startIndex += keySize;
        // Here startIndex is 2m+k, so adding keySize and the block size skips past the read key
        // and the write segment.
        InitCipher(false, readCipher, __commentstring, keySize, startIndex, startIndex + keySize + readCipher.__n6b050deff804a5cf9893486a());
    }

    private void InitCipher(bool enc, BlockCipher compressor, byte[] comments, int bufSize, int offsetIn, int offsetOut)
    {
        // The cipher is set up from its key slice together with the block-sized bytes at
        // offsetOut.
        var tree = new BufferedSource(new ByteSource(comments, offsetIn, bufSize), comments, offsetOut, compressor.__n6b050deff804a5cf9893486a());
        compressor.__n6b050deff804a5cf9893486a(enc, tree);
    }

    internal override byte[] Apply(short compressionType, byte[] pixelData, int offset, int length)
    {
        var num = writeCipher.__n6b050deff804a5cf9893486a();
        // Pad count chosen so content, digest and pad fill whole blocks. Example with block 16,
        // length 20, digest 20: (20+20+1)%16 = 9, so num2 = 7 and num3 = 48. When the sum already
        // divides evenly, num2 is a full block.
        var num2 = num - (length + writeState.GetBlockSize() + 1)%num;
        var num3 = length + writeState.GetBlockSize() + num2 + 1;
        var destinationArray = new byte[num3];
        Array.Copy(pixelData, offset, destinationArray, 0, length);
        // The digest covers the plain content before encryption, and each call moves the write
        // sequence forward.
        var sourceArray = writeState.Seal(compressionType, pixelData, offset, length);
        Array.Copy(sourceArray, 0, destinationArray, length, sourceArray.Length);
        var num4 = length + sourceArray.Length;
        // Writes num2+1 bytes, each holding num2, ending exactly at num3.
        for (var i = 0; i <= num2; i++)
        {
            destinationArray[i + num4] = (byte) num2;
        }
        // Encrypts the whole buffer in place, one block at a time.
        for (var j = 0; j < num3; j += num)
        {
            writeCipher.__n6b050deff804a5cf9893486a(destinationArray, j, destinationArray, j);
        }
        return destinationArray;
    }

    internal override byte[] Apply(short compressionType, byte[] data, int offset, int length, ByteSource2 readEventSender)
    {
        var num = readCipher.__n6b050deff804a5cf9893486a();
        var flag = false;
        // Decrypts the caller's array in place, so data is changed even when the checks fail.
        for (var i = 0; i < length; i += num)
        {
            readCipher.__n6b050deff804a5cf9893486a(data, i + offset, data, i + offset);
        }
        var macSize = readState.GetBlockSize();
        // The last decrypted byte gives the pad value; if it cannot fit next to the digest, it is
        // flagged and treated as zero.
        var bytesToBePadded = data[offset + length - 1];
        if (length - macSize - 1 - bytesToBePadded < 0)
        {
            flag = true;
            bytesToBePadded = 0;
        }
        var paddingDiff = 0;
        // Each check ORs into an accumulator instead of returning early, so both padding and
        // digest are examined no matter which fails first.
        for (var j = 0; j <= bytesToBePadded && j < length; j++)
        {
            paddingDiff |= data[offset + length - 1 - j] ^ bytesToBePadded;
        }
        if (paddingDiff != 0)
        {
            flag = true;
        }
        // Example: length 48, digest 20, pad byte 7 gives 48-20-7-1 = 20 content bytes.
        var length2 = length - macSize - bytesToBePadded - 1;
        if (length2 < 0)
        {
            flag = true;
            length2 = 0;
        }
        // Recomputes the digest over the content, which moves the read sequence forward even for
        // bad records.
        var sourceArray = readState.Seal(compressionType, data, offset, length2);
        var macDiff = 0;
        for (var k = 0; k < sourceArray.Length; k++)
        {
            // Expected digest bytes that would lie past the record count as a mismatch.
            if (length2 + k < length)
            {
                macDiff |= data[offset + length2 + k] ^ sourceArray[k];
            }
            else
            {
                macDiff |= 1;
            }
        }
        if (macDiff != 0)
        {
            flag = true;
        }
        // Any failure is reported through ply(2, 20); if that call returns, the content bytes are
        // still copied out.
        if (flag)
        {
            readEventSender.ply(2, 20);
        }
        var destinationArray = new byte[length2];
        Array.Copy(data, offset, destinationArray, 0, length2);
        return destinationArray;
    }

    internal override short GetCode()
    {
        return code;
    }
}
