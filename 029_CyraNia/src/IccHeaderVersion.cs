/*
 * Holds the four version bytes of a profile header and writes them back in the order the
 * constructor received them.
 */
using System.IO;
internal sealed class IccHeaderVersion
{
    /// <summary>
    /// WriteVersion writes exactly this many bytes, and IccHeader uses it to place DeviceClass
    /// after the version.
    /// </summary>
    public static readonly int VersionSize = 4;
    public byte MajorVersion;
    public byte MinorVersion;
    private readonly byte thirdByte;
    private readonly byte fourthByte;

    public IccHeaderVersion(byte major, byte minor, byte third, byte fourth)
    {
        this.MajorVersion = major;
        this.MinorVersion = minor;
        this.thirdByte = third;
        this.fourthByte = fourth;
    }

    public void WriteVersion(FileStream stream)
    {
        stream.WriteByte(this.MajorVersion);
        stream.WriteByte(this.MinorVersion);
        stream.WriteByte(this.thirdByte);
        stream.WriteByte(this.fourthByte);
    }

    /// <summary>
    /// Shows only the major and minor bytes; the other two appear only in the written output.
    /// </summary>
    public override string ToString()
    {
        return (StringTable.fvc(-1510094178) + this.MajorVersion + StringTable.fvc(-1510121590) + this.MinorVersion);
    }
}
