/*
 * Creates a new algorithm instance from a name, or from a document's id. The name is upper-cased
 * with the invariant culture and then looked up in a static alias table that the static
 * constructor fills once. A name with no alias is used as it stands. Plain and keyed algorithms
 * are resolved separately, and a name that neither method recognises raises
 * UnknownAlgorithmException, whose message includes the name as given.
 */
using System;
using System.Collections;

internal sealed class AlgorithmFactory
{
    private static readonly Hashtable aliasMap;

    static AlgorithmFactory()
    {
        aliasMap = new Hashtable();
        // The only alias maps the keyed-algorithm id to the same looked-up name that
        // CreateKeyedAlgorithm tests for.
        aliasMap[HashOids.KeyedAlgorithmOid.GetId()] = StringTable.Lookup(-1510387360);
    }

    public static IAlgorithm CreateAlgorithm(Document document)
    {
        return CreateAlgorithm(document.GetId());
    }

    public static IAlgorithm CreateAlgorithm(string name)
    {
        String upper = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        String alias = (string)aliasMap[upper];
        if (alias == null)
        {
            alias = upper;
        }
        // Two different names both produce DefaultAlgorithm.
        if (alias == StringTable.Lookup(-1510387564)
            || alias == StringTable.Lookup(-1510387571))
        {
            return new DefaultAlgorithm();
        }
        else if (alias == StringTable.Lookup(-1510020884))
        {
            return new AlternateAlgorithm();
        }
        else if (alias == StringTable.Lookup(-1510021093))
        {
            return new ThirdAlgorithm();
        }
        else
        {
            throw new UnknownAlgorithmException(StringTable.Lookup(-1510387535) + name
                                                + StringTable.Lookup(-1510387496));
        }
    }

    public static IAlgorithm CreateKeyedAlgorithm(Document document, string key)
    {
        return CreateKeyedAlgorithm(document.GetId(), key);
    }

    public static IAlgorithm CreateKeyedAlgorithm(string name, string key)
    {
        String upper = name.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        String alias = (string)aliasMap[upper];
        if (alias == null)
        {
            alias = upper;
        }
        if (alias == StringTable.Lookup(-1510387360))
        {
            // Each call builds a fresh entropy source over a new byte buffer, so keyed instances
            // share none.
            return new KeyedAlgorithm(key, new EntropySourceWrapper(new ByteBuffer()));
        }
        throw new UnknownAlgorithmException(StringTable.Lookup(-1510387517) + name
                                            + StringTable.Lookup(-1510387496));
    }

    public static string ResolveCanonicalName(Document document)
    {
        // Uses the raw id without upper-casing and returns null when the id has no alias.
        return (string)aliasMap[document.GetId()];
    }
}
