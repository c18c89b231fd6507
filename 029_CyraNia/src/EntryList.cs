/// <summary>
/// Presents a wrapped ContentInfo2 as a list of Element objects, optionally narrowed to those whose
/// qdl() value equals a given Document. Wrap builds instances from several input types, Filter
/// walks the wrapped source, and GetSource returns that same source.
/// </summary>
internal sealed class EntryList : ContentItem {
    private ContentInfo2 source;

    public EntryList(ContentInfo2 h) {
        source = h;
    }

    public static readonly Document PrimaryKey = KnownOids.mty;

    public static readonly Document SecondaryKey = KnownOids.mtz;

    public static readonly Document TertiaryKey = KnownOids.mua;

    public static readonly Document NamedKey = new Document(StringTable.Lookup(-1509973452));

    public static readonly Document QuaternaryKey = KnownOids.msp;

    public static readonly Document QuinaryKey = KnownOids.msq;

    /// <summary>
    /// Null or an existing EntryList comes back unchanged. A ValueConverter is wrapped via the
    /// value its ymw() result returns for 0. Any other type throws ArgumentException with the type
    /// name.
    /// </summary>
    public static EntryList Wrap(object h) {
        if (h == null || h is EntryList) {
            return (EntryList)h;
        }

        if (h is ContentInfo2) {
            return new EntryList((ContentInfo2)h);
        }

        if (h is ValueConverter) {
            return new EntryList((ContentInfo2)((ValueConverter)h).ymw().__n2d931b6109728ccf4301c112(0));
        }

        throw new System.ArgumentException(StringTable.Lookup(-1509978381) + h.GetType().Name, StringTable.Lookup(-1510165537));
    }

    /// <summary>
    /// A null h keeps every item. Otherwise an item is kept only when h.Equals its qdl() value.
    /// Source order is kept, and each call returns a new list.
    /// </summary>
    public System.Collections.ArrayList Filter(Document h) {
        System.Collections.ArrayList w = new System.Collections.ArrayList();
        if (h == null) {
            foreach (object item in source) {
                Element element = Element.qdl(item);
                w.Add(element);
            }
        } else {
            foreach (object item in source) {
                Element element = Element.qdl(item);
                if (h.Equals(element.qdl())) {
                    w.Add(element);
                }
            }
        }

        return w;
    }

    public override HashUtil GetSource() {
        return source;
    }
}
