/*
 * Holds static lookup tables that the static constructor builds once. algorithms maps names, often
 * several aliases per entry, to OIDs. noParameterAlgorithms lists OIDs handled without parameters.
 * defaultParameters holds prebuilt parameter values for the five names mapped to KnownOids.msb.
 * LookupOid turns a name into an OID, ResolveAlgorithm then wraps an OID in a PackageInfo with
 * parameters chosen by name, and GetKnownNames exposes the table keys. ComputeDigest feeds encoded
 * parameters through an engine chosen by digest name and returns its output.
 */
using System;
using System.Collections;

internal sealed class PackageLoader
{
    /// <summary>
    /// Name-to-OID table; lookups upper-case the name first, so an entry can only be found if its
    /// key is stored in upper case.
    /// </summary>
    private static readonly System.Collections.Hashtable algorithms;
    private static readonly IChannelCollection noParameterAlgorithms;
    /// <summary>
    /// Keyed by name; only the five names that map to KnownOids.msb have entries.
    /// </summary>
    private static readonly System.Collections.Hashtable defaultParameters;
    static PackageLoader()
    {
        algorithms = new System.Collections.Hashtable();
        defaultParameters = new System.Collections.Hashtable();
        noParameterAlgorithms = new ObjectSet();

        // Hashtable.Add throws on a duplicate key, and a throw here fails the static constructor,
        // which makes the type unusable for the rest of the run.
        algorithms.Add(StringTable.fvc(-1510045338), KnownOids.mrt);
        algorithms.Add(StringTable.fvc(-1510045555), KnownOids.mrt);
        algorithms.Add(StringTable.fvc(-1510045518), KnownOids.mrv);
        algorithms.Add(StringTable.fvc(-1510045479), KnownOids.mrv);
        algorithms.Add(StringTable.fvc(-1510045490), KnownOids.mrw);
        algorithms.Add(StringTable.fvc(-1510045462), KnownOids.mrw);
        algorithms.Add(StringTable.fvc(-1510045672), KnownOids.msf);
        algorithms.Add(StringTable.fvc(-1510045638), KnownOids.msf);
        algorithms.Add(StringTable.fvc(-1510045650), KnownOids.msc);
        algorithms.Add(StringTable.fvc(-1510045624), KnownOids.msc);
        algorithms.Add(StringTable.fvc(-1510045572), KnownOids.msd);
        algorithms.Add(StringTable.fvc(-1510045794), KnownOids.msd);
        algorithms.Add(StringTable.fvc(-1510045822), KnownOids.mse);
        algorithms.Add(StringTable.fvc(-1510045780), KnownOids.mse);

        algorithms.Add(StringTable.fvc(-1510047736), KnownOids.msb);
        algorithms.Add(StringTable.fvc(-1510047695), KnownOids.msb);
        algorithms.Add(StringTable.fvc(-1510047652), KnownOids.msb);
        algorithms.Add(StringTable.fvc(-1510047621), KnownOids.msb);
        algorithms.Add(StringTable.fvc(-1510047642), KnownOids.msb);

        algorithms.Add(StringTable.fvc(-1510045744), SignatureOids.rrb);
        algorithms.Add(StringTable.fvc(-1510045711), SignatureOids.rrb);

        algorithms.Add(StringTable.fvc(-1510045928), SignatureOids.rrc);
        algorithms.Add(StringTable.fvc(-1510045895), SignatureOids.rrc);

        algorithms.Add(StringTable.fvc(-1510045920), SignatureOids.rrd);
        algorithms.Add(StringTable.fvc(-1510045887), SignatureOids.rrd);

        algorithms.Add(StringTable.fvc(-1510045848), HashOids.tjx);
        algorithms.Add(StringTable.fvc(-1510046050), HashOids.tjx);

        algorithms.Add(StringTable.fvc(-1510046068), EncryptionOids.vqk);

        algorithms.Add(StringTable.fvc(-1510046032), EncryptionOids.vql);

        algorithms.Add(StringTable.fvc(-1510046044), HashOids.tik);
        algorithms.Add(StringTable.fvc(-1510046008), HashOids.tik);

        algorithms.Add(StringTable.fvc(-1510045956), HashOids.tin);

        algorithms.Add(StringTable.fvc(-1510045978), HashOids.tio);

        algorithms.Add(StringTable.fvc(-1510046200), HashOids.tip);

        algorithms.Add(StringTable.fvc(-1510046158), HashOids.tiq);

        algorithms.Add(StringTable.fvc(-1510046172), CurveOids.szj);
        algorithms.Add(StringTable.fvc(-1510046141), CurveOids.szj);

        algorithms.Add(StringTable.fvc(-1510031394), CurveOids.szk);
        algorithms.Add(StringTable.fvc(-1510031365), CurveOids.szk);
        algorithms.Add(StringTable.fvc(-1510031591), CurveOids.szk);

        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(HashOids.tik);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(HashOids.tin);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(HashOids.tio);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(HashOids.tip);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(HashOids.tiq);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(HashOids.tjx);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(EncryptionOids.vqk);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(EncryptionOids.vql);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(CurveOids.szj);
        noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(CurveOids.szk);


        // Each entry reuses one of the msb name keys above and pairs a digest identifier that has
        // explicit null parameters with a salt length: 20, 28, 32, 48 and 64, in order.
        var rPSSwithRSAandSHA1 = new PackageInfo(DigestAlgorithms.gdf, NullParameters.vok);
        defaultParameters.Add(StringTable.fvc(-1510047736), CreatePssParameters(rPSSwithRSAandSHA1, 20));

        var rPSSwithRSAandSHA224 = new PackageInfo(EncryptionOids.vps, NullParameters.vok);
        defaultParameters.Add(StringTable.fvc(-1510047695), CreatePssParameters(rPSSwithRSAandSHA224, 28));

        var rPSSwithRSAandSHA256 = new PackageInfo(EncryptionOids.vpp, NullParameters.vok);
        defaultParameters.Add(StringTable.fvc(-1510047652), CreatePssParameters(rPSSwithRSAandSHA256, 32));

        var rPSSwithRSAandSHA384 = new PackageInfo(EncryptionOids.vpq, NullParameters.vok);
        defaultParameters.Add(StringTable.fvc(-1510047621), CreatePssParameters(rPSSwithRSAandSHA384, 48));

        var rPSSwithRSAandSHA512 = new PackageInfo(EncryptionOids.vpr, NullParameters.vok);
        defaultParameters.Add(StringTable.fvc(-1510047642), CreatePssParameters(rPSSwithRSAandSHA512, 64));
    }
    

    /// <summary>
    /// Builds a four-part parameter value: the digest identifier, an identifier for KnownOids.mrz
    /// that carries the same digest as its parameter, the given salt length, and the fixed value 1.
    /// </summary>
    private static SignerInfo CreatePssParameters(PackageInfo digest, int saltLength)
    {
        return new SignerInfo(digest, new PackageInfo(KnownOids.mrz, digest), new WrappedEntry(saltLength), new WrappedEntry(1));
    }

    internal static Document LookupOid(string name)
    {
        // Invariant culture keeps the upper-casing the same in every locale; a null name throws
        // NullReferenceException here.
        name = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        if (algorithms.ContainsKey(name))
        {
            return (Document)algorithms[name];
        }
        else
        {
            // A name not found in the table is passed to the Document constructor as it stands
            // after upper-casing.
            return new Document(name);
        }
    }

    internal static PackageInfo ResolveAlgorithm(Document algorithm, string name)
    {
        // This check runs before the name is used, so a null name only throws when this branch is
        // not taken.
        if (noParameterAlgorithms.__n79f77ad00adbb2e8b10efee1(algorithm))
        {
            return new PackageInfo(algorithm);
        }
        name = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

        if (defaultParameters.ContainsKey(name))
        {
            // The stored parameter value for this name is passed to PackageInfo; any other name
            // gets explicit null parameters.
            return new PackageInfo(algorithm, (ContentItem)defaultParameters[name]);
        }
        else
        {
            return new PackageInfo(algorithm, NullParameters.vok);
        }
    }


    internal static System.Collections.IEnumerable GetKnownNames()
    {
        // Keys come back in Hashtable order, which is unspecified and not the insertion order.
        return new ReadOnlyKeyCollection(algorithms.Keys);
    }


    internal static byte[] ComputeDigest(Document algorithm, string digestName, BuildRequest request, BuildOptions mgfGenerator, ContentItem encodedParams)
    {
        if (algorithm == null)
        {
            throw new System.ArgumentNullException(StringTable.fvc(-1510402044));
        }
        IBufferReader localObject = HashFactory.zgt(digestName);
        // The engine is configured with the request itself, or with the request and mgfGenerator
        // wrapped in a CipherTransform2 when a generator is supplied.
        if (mgfGenerator != null)
        {
            localObject.Configure(true, new CipherTransform2(request, mgfGenerator));
        }
        else
        {
            localObject.Configure(true, request);
        }
        // The whole encoding from pyi() is written in one call and the engine's output is
        // returned; a null encodedParams throws NullReferenceException here.
        byte[] arrayOfByte = encodedParams.pyi();
        localObject.WriteRange(arrayOfByte, 0, arrayOfByte.Length);
        return localObject.__nd6da1945b27ee47a6d457756();
    }

}
