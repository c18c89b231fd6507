/*
 * ByteBlock keeps a flags byte and a byte array of the given width, and prints both.
 * GradientSource parses a big-endian record at offset p: three 32-bit ints, then EntryCount
 * unsigned 16-bit entries. It also offers static conversions from 16-bit and 8.8 fixed-point
 * values to doubles and back.
 */
using System;
using System.Text;
using CyraNia.Imaging.Plugins.Icc;

internal abstract class ByteBlock : ComponentBase {
    protected internal byte blockFlags;
    protected internal byte[] byteData;

    protected internal ByteBlock(int width, byte ct) : base(null, width) {
        byteData = new byte[width];
        blockFlags = ct;
    }

    protected internal ByteBlock(GradientSource par, int w, byte ct) : base(par, w) {
        blockFlags = ct;
        byteData = new byte[w];
    }

    public override String ToString() {
        StringBuilder sb = new StringBuilder(StringTable.Lookup(-1510092384));
        sb.Append(StringTable.Lookup(-1510092271) + blockFlags.ToString());
        sb.Append(StringTable.Lookup(-1510092275) + blockFlags.ToString());
        return sb.Append(']').ToString();
    }

    public virtual String ToDetailedString() {
        StringBuilder sb =
            new StringBuilder(StringTable.Lookup(-1510092331) + ComponentBase.ush);

        sb.Append(StringTable.Lookup(-1510092296) + blockFlags.ToString() + ComponentBase.ush);

        for (int i = 0; i < usj; i++) {
            sb.Append(StringTable.Lookup(-1510092215) + i.ToString() + StringTable.Lookup(-1510092305) +
                        byteData[i].ToString() + ComponentBase.ush);
        }

        return sb.Append(']').ToString();
    }

    public byte GetByte(int index) { return byteData[index]; }
}

internal sealed class GradientSource : IccBase {
    public int Signature;
    public int Reserved;
    public int EntryCount;
    public int[] Entries;

    protected internal GradientSource(int length, byte[] buf, int p, int n) :
        base(length, buf, p, p + 8) {

        Signature = ICCProfile.ReadBigEndianInt(buf, p);
        Reserved = ICCProfile.ReadBigEndianInt(buf, p + 4);
        EntryCount = ICCProfile.ReadBigEndianInt(buf, p + 8);

        // The end offset is computed as a long so a large count cannot wrap. A negative count, or
        // one running past the buffer, throws before the array is made.
        if (EntryCount < 0 || (long)p + 12 + (long)EntryCount * 2 > buf.Length) {
            throw new ArgumentException();
        }

        Entries = new int[EntryCount];

        for (int i = 0; i < EntryCount; i++) {
            // Masking keeps each entry in 0 to 65535, whatever sign the short read gives.
            Entries[i] = ICCProfile.ReadBigEndianShort(buf, p + 12 + i * 2) & 0xFFFF;
        }
    }

    public override String ToString() {
        StringBuilder sb = new StringBuilder(StringTable.Lookup(-1510134125));

        sb.Append(base.ToString()).Append(StringTable.Lookup(-1510093265));
        sb.Append(Convert.ToString(EntryCount));
        sb.Append(StringTable.Lookup(-1510093230) + Convert.ToString(Entries.Length) + StringTable.Lookup(-1510093248));
        return sb.Append(']').ToString();
    }

    /// <summary>
    /// Maps 0..65535 onto 0..1, so 65535 gives 1.0.
    /// </summary>
    public static double UnitFromUInt16(int x) {
        int xx = x;

        return (xx / (double) 0x0000FFFF);
    }

    public static short UnitToInt16(double x) {
        double xx = x;

        // Adding 0.5 before flooring rounds to the nearest value, with halves going up. For
        // example, 0.25 gives 16383.75 + 0.5, which floors to 16384.
        return (short) Math.Floor(xx * (double) 0x0000FFFF + 0.5);
    }

    public static double U8Fix8ToDouble(int x) {
        int xx = x;

        // Treats x as 8.8 fixed point, so 0x0180 gives 1.5.
        return (xx / (double) 0x00000100);
    }

    public int GetEntry(int index) { return Entries[index]; }
}
