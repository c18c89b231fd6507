/*
 * Builds the record-protection objects picked by a numeric code, and writes out the list of codes
 * it supports. WriteHeader writes that list. Create maps a code to a key size, a digest engine and
 * the value that GetCode later returns. It hands the work to CreateMode or CreateAltMode, which
 * differ only in the digest engine behind their two Codec ciphers. Every code that WriteHeader
 * lists has a case in Create, so the two must be edited together.
 */
using System.IO;

internal sealed class CipherFactory
{
    internal static void WriteHeader(Stream stream)
    {
        // Create handles every value here; a value added without a matching case would send Create
        // to its error path.
        var codes = new int[] {57, 56, 51, 50, 22, 19, 53, 47, 10};
        // The prefix is the byte length of the list at two bytes per entry, so nine codes give 18.
        BinaryWriterHelper.pmg(2*codes.Length, stream);
        for (var i = 0; i < codes.Length; i++)
        {
            BinaryWriterHelper.pmg(codes[i], stream);
        }
    }

    internal static ImageProcessorBase Create(int compress_type, ByteSource2 strw)
    {
        var num = compress_type;
        // Codes 22 and below use the alternate digest engine with size 24; higher codes use the
        // default engine with 16 or 32.
        if (num <= 22)
        {
            switch (num)
            {
                case 10:
                    return CreateAltMode(24, 1);
                case 19:
                    return CreateAltMode(24, 3);
                case 22:
                    return CreateAltMode(24, 5);
            }
        }
        else
        {
            switch (num)
            {
                case 47:
                    return CreateMode(16, 1);
                case 48:
                case 49:
                case 52:
                case 54:
                case 55:
                    // These codes lie inside the range but break out to the error path, like any
                    // other unlisted value.
                    break;
                case 50:
                    return CreateMode(16, 3);
                case 51:
                    return CreateMode(16, 5);
                default:
                    switch (num)
                    {
                        case 53:
                            return CreateMode(32, 1);
                        case 56:
                            return CreateMode(32, 3);
                        case 57:
                            return CreateMode(32, 5);
                    }
                    break;
            }
        }
        // Any unmatched code ends here: the source is told through ply(2, 40) and null is
        // returned, so callers must handle null.
        strw.ply(2, 40);
        return null;
    }

    private static ImageProcessorBase CreateMode(int nbits, short predictor)
    {
        var decoder = CreateCodec();
        var encoder = CreateCodec();
        var predictorReadeFilter = new ByteBuffer();
        var predictorWriteFilter = new ByteBuffer();
        // nbits becomes the key-slice length that PaddedCipherMode cuts from its derived key
        // block, and predictor becomes the value its GetCode returns.
        var bufferSize = nbits;
        var samplesperpixelvalue = predictor;
        return new PaddedCipherMode(decoder, encoder, predictorReadeFilter, predictorWriteFilter, bufferSize, samplesperpixelvalue);
    }

    private static ImageProcessorBase CreateAltMode(int nbits, short predictor)
    {
        var decoder = CreateAltCodec();
        var encoder = CreateAltCodec();
        var predictorReadeFilter = new ByteBuffer();
        var predictorWriteFilter = new ByteBuffer();
        var bufferSize = nbits;
        var samplesperpixelvalue = predictor;
        return new PaddedCipherMode(decoder, encoder, predictorReadeFilter, predictorWriteFilter, bufferSize, samplesperpixelvalue);
    }

    private static Codec CreateCodec()
    {
        return new Codec(new DigestEngine());
    }

    private static Codec CreateAltCodec()
    {
        return new Codec(new AltDigestEngine());
    }
}
