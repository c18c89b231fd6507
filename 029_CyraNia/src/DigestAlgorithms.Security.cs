/*
 * Builds a readable name for an algorithm identifier. For two identifiers whose parameters are
 * present and differ from the shared null value, the digest identifier is taken out of the
 * parameters, mapped by GetDigestName and combined with a fixed suffix. Every other identifier
 * falls back to the text form of its own OID from gar().
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class AlgorithmNameResolver
{

    /// <summary>
    /// Parameters equal to this shared null value are treated the same as missing ones.
    /// </summary>
    private static readonly NullParameterSource nullParameters = NullParameters.vok;

    internal static void ApplyDefaultParameter(IBufferReader reader, ContentItem parameters)
    {
    }

    internal static string GetAlgorithmName(PackageInfo algorithm)
    {
        var localDigestAlgParams = algorithm.kgr();
        if (localDigestAlgParams != null)
        {
            if (!nullParameters.Equals(localDigestAlgParams))
            {
                if (algorithm.__nc89df8a5b54fef0c279097c8().Equals(KnownOids.msb))
                {
                    // For KnownOids.msb the parameters are parsed as a SignerInfo and its omn()
                    // value is read as the digest identifier; PackageLoader.CreatePssParameters
                    // builds such values from a digest identifier.
                    var digAlg = SignerInfo.omn(localDigestAlgParams).omn();
                    return GetDigestName(digAlg.__nc89df8a5b54fef0c279097c8()) + StringTable.fvc(-1510042186);
                }
                else if (algorithm.__nc89df8a5b54fef0c279097c8().Equals(HashOids.tim))
                {
                    // For HashOids.tim, element 0 of the parameter sequence is cast to Document,
                    // so a non-OID element there throws InvalidCastException.
                    var oid = ContentInfo2.syi(localDigestAlgParams).__n6150f7d39717e7ab5cac385f(0);
                    return GetDigestName((Document)oid) + StringTable.fvc(-1510402028);
                }
            }
        }
        return algorithm.__nc89df8a5b54fef0c279097c8().gar();
    }

    private static string GetDigestName(Document oid)
    {
        if (KnownOids.mst.Equals(oid))
        {
            return StringTable.fvc(-1510163043);
        }
        else if (DigestAlgorithms.gdf.Equals(oid))
        {
            return StringTable.fvc(-1510163026);
        }
        else if (EncryptionOids.vps.Equals(oid))
        {
            return StringTable.fvc(-1510163002);

        }
        else if (EncryptionOids.vpp.Equals(oid))
        {
            return StringTable.fvc(-1510163172);

        }
        else if (EncryptionOids.vpq.Equals(oid))
        {
            return StringTable.fvc(-1510163158);

        }
        else if (EncryptionOids.vpr.Equals(oid))
        {
            return StringTable.fvc(-1510163136);

        }
        else if (SignatureOids.rqy.Equals(oid))
        {
            return StringTable.fvc(-1510163104);

        }
        else if (SignatureOids.rqx.Equals(oid))
        {
            return StringTable.fvc(-1510163321);

        }
        else if (SignatureOids.rqz.Equals(oid))
        {
            return StringTable.fvc(-1510163238);

        }
        else if (CurveOids.szf.Equals(oid))
        {
            return StringTable.fvc(-1510029008);

        }
        // Digests outside the fixed list keep their OID text, so the caller still gets a name.
        return oid.gar();
    }
}
