/*
 * Signs a key's bytes using password-based parameters. The Document and BuildRequest overloads
 * convert their input and call the SigningKey overload, which does all the work. It checks the
 * algorithm, builds parameters from salt and iteration count, derives key material from the
 * password, then signs.
 */
using System;

internal sealed class SignatureFactory
{
    public static SignedResult Sign(Document document, char[] password, byte[] salt, int iterationCount, BuildRequest request)
    {
        return Sign(document.gar(), password, salt, iterationCount, OptionsMapper.hwx(request));
    }
    public static SignedResult Sign(string algorithm, char[] password, byte[] salt, int iterationCount, BuildRequest request)
    {
        return Sign(algorithm, password, salt, iterationCount, OptionsMapper.hwx(request));
    }
    public static SignedResult Sign(string algorithm, char[] password, byte[] salt, int iterationCount, SigningKey key)
    {
        // An unsupported algorithm is rejected before any parameters are built.
        if (!CryptoHelper.udm(algorithm))
        {
            throw new ArgumentException(StringTable.fvc(-1510047564));
        }

        RsaSigner signer = CryptoHelper.zgr(algorithm) as RsaSigner;
        // This parameter item feeds the derivation below and is also returned in PackageInfo, so
        // salt and iteration count stay with the signature.
        ContentItem item = CryptoHelper.udi(algorithm, salt, iterationCount);
        ByteStream stream = CryptoHelper.udi(algorithm, password, item);
        signer.__n496a8951cd601c6ef8f3f52c(true, stream);
        byte[] data = key.pyh();
        byte[] signature = signer.__nf33a6dd84488436aa74bd024(data);
        return new SignedResult(new PackageInfo(CryptoHelper.udi(algorithm), item), signature);
    }
}
