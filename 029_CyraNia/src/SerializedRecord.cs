using System;

/// <summary>
/// A record made of a header, a payload and an optional extension.
/// </summary>
internal sealed class SerializedRecord : ContentItem {
    internal PackageInfo Header;
    internal ResultPart Payload;
    internal ContentInfo2 Extension;

    /// <summary>
    /// Initializes a new instance of the <see cref="SerializedRecord" /> class.
    /// </summary>
    /// <param name="header">The record header.</param>
    /// <param name="payload">The record payload.</param>
    /// <param name="extension">The optional extension, or <b>null</b>.</param>
    /// <exception cref="ArgumentException"><paramref name="header" /> or <paramref name="payload" /> is <b>null</b>.</exception>
    public SerializedRecord(PackageInfo header, ResultPart payload, ContentInfo2 extension) {
        if (header == null)
            throw new ArgumentException(StringTable.GetString(-1509973330));
        if (payload == null)
            throw new ArgumentException(StringTable.GetString(-1509973289));

        Header = header;
        Payload = payload;
        Extension = extension;
    }

    /// <summary>
    /// Item 0 is the header and item 1 the payload. The extension is read only when there are
    /// exactly three items, so any other count leaves it null.
    /// </summary>
    private SerializedRecord(ContentInfo2 info) {
        Header = PackageInfo.FromObject(info.GetItem(0));
        Payload = (ResultPart)info.GetItem(1);
        if (info.GetCount() == 3)
            Extension = ContentInfo2.Decode((SourceRequest)info.GetItem(2), true);
    }

    /// <summary>
    /// Creates a record from stored data.
    /// </summary>
    public static SerializedRecord CreateFromBlob(SourceRequest request, bool option) {
        return FromObject(ContentInfo2.Decode(request, option));
    }

    /// <summary>
    /// Converts an object into a record.
    /// </summary>
    /// <exception cref="ArgumentException"><paramref name="value" /> cannot be converted.</exception>
    public static SerializedRecord FromObject(object value) {
        // A null value comes back as null, and an existing record is returned as the same
        // instance.
        if (value == null || value is SerializedRecord)
            return (SerializedRecord)value;
        if (value is ContentInfo2)
            return new SerializedRecord((ContentInfo2)value);
        throw new ArgumentException(StringTable.GetString(-1509978381) + value.GetType().Name, StringTable.GetString(-1510165537));
    }

    /// <summary>
    /// Gets the record header.
    /// </summary>
    public PackageInfo GetHeader() {
        return Header;
    }

    /// <summary>
    /// Gets the record payload.
    /// </summary>
    public ResultPart GetPayload() {
        return Payload;
    }

    /// <summary>
    /// Gets the record extension, or <b>null</b> when there is none.
    /// </summary>
    public ContentInfo2 GetExtension() {
        return Extension;
    }

    public override HashUtil Serialize() {
        // Header first, then payload, matching indices 0 and 1 that the private constructor reads
        // back.
        var items = new ItemCollection(new ContentItem[] { Header, Payload });
        // The extension is written, wrapped, only when present, so decoding sees a third item only
        // in that case.
        if (Extension != null)
            items.AddRange(new ContentItem[] { new NodeWrapper(true, 0, Extension) });
        return new ItemEnumerable(items);
    }
}
