/// <summary>
/// Holds a three-part value and converts it to and from a ContentInfo2 sequence, where element 0
/// becomes an ItemList2, element 1 a PackageInfo and element 2 a ResultPart. The constructor is
/// private, so instances come only through GetInstance, and ToAsn1Object writes the parts back in
/// the same order.
/// </summary>
internal sealed class CertificateData : ContentItem
{
    private readonly ItemList2 items;
    private readonly PackageInfo label;
    private readonly ResultPart flag;

    private CertificateData(ContentInfo2 sequence)
    {
        // The sequence must return exactly 3 from __n5300fce29f38d00420efbe43. Any other value
        // throws ArgumentException before any field is set.
        if (sequence.__n5300fce29f38d00420efbe43() != 3)
        {
            throw new System.ArgumentException(StringTable.Lookup(-1510076631), StringTable.Lookup(-1509978747));
        }
        items = ItemList2.njz((object) sequence.__n6150f7d39717e7ab5cac385f(0));
        label = PackageInfo.kgr((object) sequence.__n6150f7d39717e7ab5cac385f(1));
        flag = ResultPart.fzj((object) sequence.__n6150f7d39717e7ab5cac385f(2));
    }

    public static CertificateData GetInstance(SourceRequest request, bool explicitly) => GetInstance(ContentInfo2.syi(request, explicitly));

    public static CertificateData GetInstance(object obj)
    {
        if (obj is CertificateData data)
        {
            return data;
        }
        else if (obj is ContentInfo2 sequence)
        {
            return new CertificateData(sequence);
        }

        // Any object that is neither of these two types throws, with its runtime type name
        // appended to the message.
        throw new System.ArgumentException(StringTable.Lookup(-1509978381) + obj.GetType().Name, StringTable.Lookup(-1510165537));
    }

    public ItemList2 GetItems() => items;
    public ItemEntry[] GetItemArray() => items.xua();
    public System.Collections.IEnumerable GetItemEnumerable() => items.xub();
    public PackageInfo GetLabel() => label;
    public ResultPart GetFlag() => flag;
    public int GetCount() => items.njz();

    public ResourceName GetItemStatus() => items.xty();

    public ItemDetails GetItemDetails() => items.xtz();

    public ItemDetails GetItemSummary() => items.nka();

    public override HashUtil ToAsn1Object()
    {
        // This order must match the constructor's indexes 0 to 2, or a rebuilt value would not
        // parse back the same way.
        var parts = new ContentItem[3];
        parts[0] = items;
        parts[1] = label;
        parts[2] = flag;
        return new ItemEnumerable(parts);
    }
}
