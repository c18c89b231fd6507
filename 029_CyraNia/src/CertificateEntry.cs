/// <summary>
/// Holds three required parts and one optional ContentInfo2, built either directly from values or
/// by parsing a ContentInfo2 sequence through GetInstance. ToAsn1Object emits the three required
/// parts in order. It appends the optional part, wrapped in a NodeWrapper, only when it is present,
/// matching how the parsing constructor reads index 3. Each field has two getters that return the
/// same value.
/// </summary>
internal sealed class CertificateEntry : ContentItem
{
    private readonly Asn1Value firstItem;
    private readonly PackageInfo secondItem;
    private readonly ResultPart thirdItem;
    private readonly ContentInfo2 optionalItem;

    public CertificateEntry(Asn1Value first, PackageInfo second, ResultPart third, ContentInfo2 optional)
    {
        firstItem = first;
        secondItem = second;
        thirdItem = third;
        optionalItem = optional;
    }

    private CertificateEntry(ContentInfo2 sequence)
    {
        firstItem = Asn1Value.isj((object) sequence.__n6150f7d39717e7ab5cac385f(0));
        secondItem = PackageInfo.kgr((object) sequence.__n6150f7d39717e7ab5cac385f(1));
        // Elements 0 and 1 are converted, but element 2 is cast directly, so it must already be a
        // ResultPart or an InvalidCastException is thrown.
        thirdItem = (ResultPart) sequence.__n6150f7d39717e7ab5cac385f(2);

        // The fourth element is read only when more than 3 is reported. Otherwise optionalItem
        // stays null and is left out when serializing.
        if (sequence.__n5300fce29f38d00420efbe43() > 3)
        {
            optionalItem = ContentInfo2.syi((SourceRequest) sequence.__n6150f7d39717e7ab5cac385f(3), true);
        }
    }

    public static CertificateEntry GetInstance(SourceRequest request, bool explicitly) => GetInstance(ContentInfo2.syi(request, explicitly));

    public static CertificateEntry GetInstance(object obj)
    {
        // Null input returns null here rather than throwing.
        if (obj == null)
        {
            return null;
        }
        else if (obj is CertificateEntry entry)
        {
            return entry;
        }
        else if (obj is ContentInfo2 sequence)
        {
            return new CertificateEntry(sequence);
        }

        throw new System.ArgumentException(StringTable.Lookup(-1509978381) + obj.GetType().Name, StringTable.Lookup(-1510165537));
    }

    public Asn1Value GetFirstItem() => firstItem;
    public Asn1Value GetPrimaryItem() => firstItem;

    public PackageInfo GetSecondItem() => secondItem;

    public PackageInfo GetSecondItemValue() => secondItem;

    public ResultPart GetThirdItem() => thirdItem;

    public ResultPart GetThirdItemValue() => thirdItem;

    public ContentInfo2 GetOptionalItem() => optionalItem;

    public ContentInfo2 GetOptionalItemValue() => optionalItem;

    public override HashUtil ToAsn1Object()
    {
        var collection = new ItemCollection(new ContentItem[] {firstItem, secondItem, thirdItem});
        if (optionalItem != null)
        {
            // The wrapper is built with true and 0 so that the parsing constructor can read it
            // back at index 3 through ContentInfo2.syi with true.
            collection.rnf(new ContentItem[] {new NodeWrapper(true, 0, optionalItem)});
        }

        return new ItemEnumerable(collection);
    }
}
