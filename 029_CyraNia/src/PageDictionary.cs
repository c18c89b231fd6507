/*
 * Builds the attribute object for one page. The constructor passes the content stream, a parent
 * attribute, an optional integer and up to four metadata values to phi, and Refresh swaps in a
 * transposed content stream. Four shared CodeMessage instances hold the quarter-turn values.
 */
using System.Collections;

internal sealed class PageDictionary : AttributeBase
{
    /// <summary>
    /// keys and kinds are parallel: the value found under keys[i] is registered under kinds[i], so
    /// both arrays must keep the same order and length.
    /// </summary>
    private static string[] keys;

    private static MessageKind[] kinds;

    public static CodeMessage Rotate0;

    public static CodeMessage Rotate90;

    public static CodeMessage Rotate180;

    public static CodeMessage Rotate270;

    private ContentStream content;

    internal PageDictionary(ContentStream currentImage, Hashtable metadata, AttributeBase _loc3_, int ifd)
        : base(AttributeBase.phd)
    {
        content = currentImage;
        phi(MessageKind.lwe, currentImage);
        phi(MessageKind.max, _loc3_);
        // A zero ifd adds no entry.
        if (ifd != 0)
        {
            phi(MessageKind.mbp, new CodeMessage(ifd));
        }
        for (var i = 0; i < keys.Length; i++)
        {
            // A missing key gives null from the Hashtable and is skipped; a value of any other
            // type makes the cast throw.
            var value = (GlyphReference) metadata[keys[i]];
            if (value != null)
            {
                phi(kinds[i], value);
            }
        }
    }

    static PageDictionary()
    {
        keys = new[]
        { 
        StringTable.fvc(-1510152507),
        StringTable.fvc(-1510152573),
        StringTable.fvc(-1510152555),
        StringTable.fvc(-1510178414), };
        kinds = new[]
        {
            MessageKind.lnz,
            MessageKind.mey,
            MessageKind.lko,
            MessageKind.llp
        };
        Rotate0 = new CodeMessage(0);
        Rotate90 = new CodeMessage(90);
        Rotate180 = new CodeMessage(180);
        Rotate270 = new CodeMessage(270);
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool IsDirty()
    {
        return false;
    }

    internal void SetFilter(DataBlock values)
    {
        phi(MessageKind.BytesData, values);
    }

    internal ContentStream Refresh()
    {
        // Registers again under lwe so that the stored entry is the same object as content.
        content = content.Transpose();
        phi(MessageKind.lwe, content);
        return content;
    }

    internal ContentStream GetContent()
    {
        return content;
    }
}
