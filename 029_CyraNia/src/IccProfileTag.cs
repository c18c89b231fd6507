/*
 * Parses an ICC tag from a profile buffer: three 32-bit header fields, then a text payload whose
 * stored length includes a trailing terminator.
 */
using System.Drawing.Imaging;
using CyraNia.Imaging.Plugins.Icc;


sealed class IccProfileTag : IccBase
{
    public int Signature;

    public int Version;

    public int Length;

    public byte[] Data;

    protected internal IccProfileTag(int tag, byte[] buffer, int offset, int size)
		: base(tag, buffer, offset, size)
    {
		Signature = ICCProfile.ReadInt32(buffer, offset);
		offset += 4;
		Version = ICCProfile.ReadInt32(buffer, offset);
		offset += 4;
		Length = ICCProfile.ReadInt32(buffer, offset);
		offset += 4;
		// At least 1 is required and Length - 1 bytes must remain after the header; with a
		// 100-byte buffer and offset 20, Length 81 fits and 82 throws.
		if (Length < 1 || Length - 1 > buffer.Length - offset)
		{
			throw new System.ArgumentOutOfRangeException("buffer", "ICC tag data length exceeds the profile data.");
		}
		Data = new byte[Length - 1];  // null terminated
		System.Array.Copy(buffer, offset, Data, 0, Length - 1);
	}

	public override string ToString()
	{
		return StringTable.Get(-1510134125) + base.ToString() + StringTable.Get(-1510093678) + System.Text.Encoding.ASCII.GetString(Data) + StringTable.Get(-1510093685);
	}
} ;
