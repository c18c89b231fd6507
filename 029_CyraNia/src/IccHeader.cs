/*
 * Maps a fixed-size profile header between a byte array, a FileStream and text. The static offsets
 * are chained so that each field starts where the one before it ends. Every position therefore
 * follows from the widths before it and from sizes held by IccHeaderVersion, IccDateTime and
 * IccProfileId. The byte-array constructor decodes each field at its offset, WriteHeader seeks to
 * the same offsets to write the fields back, and ToString lists them. Integer fields are
 * big-endian both ways, while the three composite fields come from ICCProfile helpers and are
 * written by their own types.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using CyraNia.Imaging.Plugins.Icc;
internal sealed class IccHeader
{
    private static readonly string LineBreak = Environment.NewLine;
    /// <summary>
    /// Packs the first four ASCII bytes of a table string into an int, most significant byte first,
    /// giving the same value ReadBigEndianInt yields when those characters appear in profile data.
    /// </summary>
    private static readonly int MarkerTagFirst = ICCProfile.ReadBigEndianInt(Encoding.ASCII.GetBytes(StringTable.fvc(-1510091235)), 0);
    /// <summary>
    /// Built the same way as MarkerTagFirst, from another table string.
    /// </summary>
    public static int MarkerTagSecond = ICCProfile.ReadBigEndianInt(Encoding.ASCII.GetBytes(StringTable.fvc(-1510091256)), 0);
    /// <summary>
    /// Offsets count from the first header byte. With VersionSize at 4, the chain gives CmmType 4,
    /// Version 8, DeviceClass 12, ColorSpace 16, ConnectionSpace 20 and DateTime 24. Positions from
    /// Platform on also depend on IccDateTime.RecordSize and IccProfileId.kor.
    /// </summary>
    private static readonly int ProfileSizeOffset = 0;
    /// <summary>
    /// Static fields initialize in textual order, so each offset must stay below the one it builds
    /// on; moved above it, it would read 0 and shift every later field.
    /// </summary>
    private static readonly int CmmTypeOffset = ProfileSizeOffset + 4;
    private static readonly int VersionOffset = CmmTypeOffset + 4;
    private static readonly int DeviceClassOffset = VersionOffset + IccHeaderVersion.VersionSize;
    private static readonly int ColorSpaceOffset = DeviceClassOffset + 4;
    private static readonly int ConnectionSpaceOffset = ColorSpaceOffset + 4;
    private static readonly int DateTimeOffset = ConnectionSpaceOffset + 4;
    private static readonly int PlatformOffset = DateTimeOffset + IccDateTime.RecordSize;
    private static readonly int FlagsOffset = PlatformOffset + 4;
    private static readonly int ManufacturerOffset = FlagsOffset + 4;
    private static readonly int ModelOffset = ManufacturerOffset + 4;
    private static readonly int AttributesOffset = ModelOffset + 4;
    private static readonly int RenderingIntentOffset = AttributesOffset + 4;
    private static readonly int IlluminantOffset = RenderingIntentOffset + 4;
    private static readonly int CreatorOffset = IlluminantOffset + 4;
    private static readonly int ProfileIdOffset = CreatorOffset + 4;
    /// <summary>
    /// IccProfileId.kor is the width reserved for the profile ID, so Checksum begins right after
    /// the ID's bytes.
    /// </summary>
    private static readonly int ChecksumOffset = ProfileIdOffset + IccProfileId.kor;
    private static readonly int PaddingOffset = ChecksumOffset + 4;
    /// <summary>
    /// The 44 padding bytes close the header, so TotalLength is the smallest array the byte
    /// constructor can read; it matches the length of Padding.
    /// </summary>
    public static int TotalLength = PaddingOffset + 44;
    public int ProfileSize;
    public int CmmType;
    public int DeviceClass;
    public int ColorSpace;
    public int ConnectionSpace;
    public int Platform;
    public int Flags;
    public int Manufacturer;
    public int Model;
    public int Attributes;
    public int RenderingIntent;
    public int Illuminant;
    public int Creator;
    public int Checksum;
    public IccHeaderVersion Version;
    public IccDateTime DateTime;
    public IccProfileId ProfileId;
    public byte[] Padding = new byte[44];

    /// <summary>
    /// Leaves every integer at 0 and Version, DateTime and ProfileId null. Those three must be
    /// assigned before WriteHeader, which calls a method on each, while ToString prints a null one
    /// as empty text.
    /// </summary>
    public IccHeader()
    {
    }

    /// <summary>
    /// Expects data to hold the header from index 0 through TotalLength - 1; for a shorter array,
    /// the padding copy throws IndexOutOfRangeException at the latest. Each field reads at its own
    /// absolute offset, so statement order here does not matter.
    /// </summary>
    public IccHeader(byte[] data)
    {
        this.ProfileSize = ICCProfile.ReadBigEndianInt(data, IccHeader.ProfileSizeOffset);
        this.CmmType = ICCProfile.ReadBigEndianInt(data, IccHeader.CmmTypeOffset);
        this.DeviceClass = ICCProfile.ReadBigEndianInt(data, IccHeader.DeviceClassOffset);
        this.ColorSpace = ICCProfile.ReadBigEndianInt(data, IccHeader.ColorSpaceOffset);
        this.ConnectionSpace = ICCProfile.ReadBigEndianInt(data, IccHeader.ConnectionSpaceOffset);
        this.Platform = ICCProfile.ReadBigEndianInt(data, IccHeader.PlatformOffset);
        this.Flags = ICCProfile.ReadBigEndianInt(data, IccHeader.FlagsOffset);
        this.Manufacturer = ICCProfile.ReadBigEndianInt(data, IccHeader.ManufacturerOffset);
        this.Model = ICCProfile.ReadBigEndianInt(data, IccHeader.ModelOffset);
        this.Attributes = ICCProfile.ReadBigEndianInt(data, IccHeader.AttributesOffset);
        this.RenderingIntent = ICCProfile.ReadBigEndianInt(data, IccHeader.RenderingIntentOffset);
        this.Illuminant = ICCProfile.ReadBigEndianInt(data, IccHeader.IlluminantOffset);
        this.Creator = ICCProfile.ReadBigEndianInt(data, IccHeader.CreatorOffset);
        this.Checksum = ICCProfile.ReadBigEndianInt(data, IccHeader.ChecksumOffset);
        // The version, date-time and profile ID come from ICCProfile helpers that return the
        // matching composite types, each starting at its field's offset.
        this.Version = ICCProfile.ReadColorant(data, IccHeader.VersionOffset);
        this.DateTime = ICCProfile.ReadPrimaryShorts(data, IccHeader.DateTimeOffset);
        this.ProfileId = ICCProfile.ReadVector(data, IccHeader.ProfileIdOffset);
        // Copies byte by byte into the instance's own 44-byte array, so later changes to data do
        // not reach Padding.
        for (int i = 0; i < this.Padding.Length; i++)
        {
            this.Padding[i] = data[IccHeader.PaddingOffset + i];
        }
    }

    /// <summary>
    /// Writes at absolute positions from the stream's start, seeking before each field so that no
    /// field's place depends on where the previous write stopped. The stream must support seeking
    /// and writing; after the last write its position is TotalLength.
    /// </summary>
    public void WriteHeader(FileStream stream)
    {
        // Example: a ProfileSize of 0x210 goes out as bytes 00 00 02 10, since HostToNetworkOrder
        // swaps on little-endian hosts and BitConverter then yields big-endian bytes on any
        // machine.
        stream.Seek((long) ProfileSizeOffset, SeekOrigin.Begin);
        // Each integer field fills its 4-byte slot most significant byte first, as ReadBigEndianInt
        // reads it back.
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.ProfileSize)), 0, 4);
        stream.Seek((long) CmmTypeOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.CmmType)), 0, 4);
        stream.Seek((long) VersionOffset, SeekOrigin.Begin);
        // The version object writes its own bytes; it must fill exactly VersionSize of them for
        // DeviceClass to land where the reader looks.
        this.Version.WriteVersion(stream);
        stream.Seek((long) DeviceClassOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.DeviceClass)), 0, 4);
        stream.Seek((long) ColorSpaceOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.ColorSpace)), 0, 4);
        stream.Seek((long) ConnectionSpaceOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.ConnectionSpace)), 0, 4);
        stream.Seek((long) DateTimeOffset, SeekOrigin.Begin);
        this.DateTime.Save(stream);
        stream.Seek((long) PlatformOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Platform)), 0, 4);
        stream.Seek((long) FlagsOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Flags)), 0, 4);
        stream.Seek((long) ManufacturerOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Manufacturer)), 0, 4);
        stream.Seek((long) ModelOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Model)), 0, 4);
        stream.Seek((long) AttributesOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Attributes)), 0, 4);
        stream.Seek((long) RenderingIntentOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.RenderingIntent)), 0, 4);
        stream.Seek((long) IlluminantOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Illuminant)), 0, 4);
        stream.Seek((long) CreatorOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Creator)), 0, 4);
        stream.Seek((long) ProfileIdOffset, SeekOrigin.Begin);
        // The ID gets the stream already positioned at ProfileIdOffset and writes from there.
        this.ProfileId.__na74153f7fd54ba5cc5733be3(stream);
        stream.Seek((long) ChecksumOffset, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.Checksum)), 0, 4);
        stream.Seek((long) PaddingOffset, SeekOrigin.Begin);
        // Padding goes out unchanged, so the bytes taken by the array constructor round-trip.
        stream.Write(this.Padding, 0, this.Padding.Length);
    }

    public override string ToString()
    {
        // Each integer shows as lowercase hexadecimal without leading zeros, e.g. 0x210 gives
        // "210", and a negative value prints as its 32-bit two's complement, so -1 gives
        // "ffffffff".
        StringBuilder builder = new StringBuilder(StringTable.fvc(-1510093696));
        builder.Append(LineBreak + StringTable.fvc(-1510093650) + Convert.ToString(this.ProfileSize, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093621) + Convert.ToString(this.CmmType, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093580) + Convert.ToString(this.DeviceClass, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093807) + Convert.ToString(this.ColorSpace, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093774) + Convert.ToString(this.ConnectionSpace, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093729) + Convert.ToString(this.Platform, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093704) + Convert.ToString(this.Flags, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093723) + Convert.ToString(this.Manufacturer, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093946) + Convert.ToString(this.Model, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093917) + Convert.ToString(this.Attributes, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093876) + Convert.ToString(this.RenderingIntent, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510093847) + Convert.ToString(this.Creator, 0x10));
        builder.Append(LineBreak + StringTable.fvc(-1510094070) + Convert.ToString(this.Checksum, 0x10));
        // A null composite field leaves its label with nothing after it, because concatenating a
        // null string adds no text.
        builder.Append(LineBreak + StringTable.fvc(-1510094025) + ((this.Version == null) ? null : this.Version.ToString()));
        builder.Append(LineBreak + StringTable.fvc(-1510094000) + ((this.DateTime == null) ? null : this.DateTime.ToString()));
        builder.Append(LineBreak + StringTable.fvc(-1510093955) + ((this.ProfileId == null) ? null : this.ProfileId.ToString()));
        return builder.Append(']').ToString();
    }
}
