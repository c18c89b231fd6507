/// <summary>
/// Presents a ByteSource2 as an AbstractReader. Read forwards to source.ply, ReadByte returns -1
/// when that yields no bytes, and Close closes the source before the base.
/// </summary>
internal sealed class SourceStreamAdapter : AbstractReader
{
    private readonly ByteSource2 source;

    internal SourceStreamAdapter(ByteSource2 readEventSender)
    {
        source = readEventSender;
    }

    public override int Read(byte[] buffer, int offset, int length)
    {
        return source.ply(buffer, offset, length);
    }

    public override int ReadByte()
    {
        var numArray = new byte[1];
        return Read(numArray, 0, 1) <= 0 ? -1 : numArray[0];
    }

    public override void Close()
    {
        source.__n9fbe31579f4a23c8670be18b();
        base.Close();
    }

}
