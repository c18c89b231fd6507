/*
 * Writes two fixed byte headers to the stream: this class's Header, then EntryBlock.Header1.
 */
using System.IO;

internal sealed class HeaderedWriter : ContentWriter
{
    public static byte[] Header = ByteConverter.sel(StringTable.fvc(-1509963162));

    public override void __n7cc244e3b3abbbba90dbc2a8(Stream h)
    {
        h.Write(Header, 0, Header.Length);
        h.Write(EntryBlock.Header1, 0, EntryBlock.Header1.Length);
    }
}
