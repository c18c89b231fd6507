using System;

internal sealed class PngImageWriter
{
    /// <summary>
    /// Opened by Encode() and used by every Write method and Encode(byte[]), so those methods only
    /// work within Encode()'s call sequence.
    /// </summary>
    private BigEndianWriter fileWriter;
    private string fileName;
    private int height;
    private int width;
    private int componentCount;
    private int[] bitDepths;
    /// <summary>
    /// True when any component's depth differs from component 0; it adds the bits per component box
    /// and changes the header and returned lengths.
    /// </summary>
    private bool hasMixedBitDepths;
    private int codestreamLength;

    public PngImageWriter(string fileName, int height, int width, int componentCount, int[] bitDepths, int codestreamLength)
    {
        this.height = height;
        this.width = width;
        this.componentCount = componentCount;
        this.bitDepths = bitDepths;
        this.fileName = fileName;
        this.codestreamLength = codestreamLength;
        this.hasMixedBitDepths = false;

        int firstDepth = bitDepths[0];
        // Compares components count-1 down to 1 against bitDepths[0], so {8,8,16} sets the flag;
        // bitDepths needs at least componentCount entries and at least one.
        for (int i = componentCount - 1; i > 0; i--)
        {
            if (bitDepths[i] != firstDepth)
            {
                this.hasMixedBitDepths = true;
            }
        }
    }

    /// <summary>
    /// Reads the codestream already stored in the file, then rewrites the file
    /// with the format boxes in front of it. Returns the length of the header.
    /// </summary>
    public int Encode()
    {
        try
        {
            this.fileWriter = new BigEndianWriter(this.fileName, StringTable.Lookup(-1510100740));

            // The file must already begin with codestreamLength bytes of codestream; they are
            // buffered here because the Seek(0) and box writes overwrite them.
            byte[] codestream = new byte[this.codestreamLength];
            this.fileWriter.ReadFully(codestream, 0, this.codestreamLength);

            //  Signature box
            this.fileWriter.Seek(0);
            // The signature box is 12 bytes: a 4-byte length, a 4-byte type and 4 fixed content
            // bytes.
            this.fileWriter.WriteInt(12);
            this.fileWriter.WriteInt(0x6A502020);   //  'jP  '
            this.fileWriter.WriteInt(0x0D0A870A);

            // Boxes are written one after another from offset 0, so this order is the order in the
            // file.
            WriteSignature();
            WritePalette();
            Encode(codestream);

            this.fileWriter.Close();
        }
        catch (Exception ex)
        {
            // Any failure is rethrown as ApplicationException, with a message built from looked-up
            // strings, the original message and the stack trace.
            throw new ApplicationException(StringTable.Lookup(-1510100758) + ex.Message + StringTable.Lookup(-1510115991) + ex.StackTrace);
        }

        if (this.hasMixedBitDepths)
        {
            // Header bytes are 12 signature + 20 file type + 45 header super box + 8 codestream
            // box header = 85; the bits per component box adds 8 + componentCount, so 3 components
            // give 96.
            return 85 + this.componentCount + 8;
        }
        return 85;
    }

    /// <summary>
    /// Writes the file type box.
    /// </summary>
    public void WriteSignature()
    {
        this.fileWriter.WriteInt(20);
        this.fileWriter.WriteInt(0x66747970);   //  'ftyp'
        this.fileWriter.WriteInt(0x6A703220);   //  'jp2 '
        this.fileWriter.WriteInt(0);
        this.fileWriter.WriteInt(0x6A703220);   //  'jp2 '
    }

    /// <summary>
    /// Writes the header super box and the boxes it contains.
    /// </summary>
    public void WritePalette()
    {
        if (this.hasMixedBitDepths)
        {
            // 45 = 8-byte super box header + 22 image header + 15 colour box; the bits per
            // component box adds 8 + componentCount.
            this.fileWriter.WriteInt(53 + this.componentCount);
        }
        else
        {
            this.fileWriter.WriteInt(45);
        }
        this.fileWriter.WriteInt(0x6A703268);   //  'jp2h'

        WriteHeader();
        WriteAuxiliaryData();

        if (this.hasMixedBitDepths)
        {
            WritePaletteEntries();
        }
    }

    /// <summary>
    /// Writes the bits per component box.
    /// </summary>
    public void WritePaletteEntries()
    {
        this.fileWriter.WriteInt(8 + this.componentCount);
        this.fileWriter.WriteInt(0x62706363);   //  'bpcc'

        for (int i = 0; i < this.componentCount; i++)
        {
            // Each depth is stored minus one, so 16 becomes 15.
            this.fileWriter.WriteByte(this.bitDepths[i] - 1);
        }
    }

    /// <summary>
    /// Writes the colour specification box.
    /// </summary>
    public void WriteAuxiliaryData()
    {
        // 15 = 8-byte box header + 3 single bytes + a 4-byte value.
        this.fileWriter.WriteInt(15);
        this.fileWriter.WriteInt(0x636F6C72);   //  'colr'
        this.fileWriter.WriteByte(1);
        this.fileWriter.WriteByte(0);
        this.fileWriter.WriteByte(0);

        if (this.componentCount > 1)
        {
            this.fileWriter.WriteInt(16);
        }
        else
        {
            this.fileWriter.WriteInt(17);
        }
    }

    /// <summary>
    /// Writes the image header box.
    /// </summary>
    public void WriteHeader()
    {
        // 22 = 8-byte box header + 4 height + 4 width + 2 component count + 4 single bytes.
        this.fileWriter.WriteInt(22);
        this.fileWriter.WriteInt(0x69686472);   //  'ihdr'
        this.fileWriter.WriteInt(this.height);
        this.fileWriter.WriteInt(this.width);
        this.fileWriter.WriteShort(this.componentCount);

        if (this.hasMixedBitDepths)
        {
            // 255 stands in for a single depth when components differ; the per-component depths
            // follow in the bits per component box.
            this.fileWriter.WriteByte(255);
        }
        else
        {
            // The shared depth minus one, so 8 bits is written as 7.
            this.fileWriter.WriteByte(this.bitDepths[0] - 1);
        }

        this.fileWriter.WriteByte(7);
        this.fileWriter.WriteByte(1);
        this.fileWriter.WriteByte(0);
    }

    /// <summary>
    /// Writes the contiguous codestream box.
    /// </summary>
    public void Encode(byte[] codestream)
    {
        // The length includes the 8-byte box header in front of the codestream.
        this.fileWriter.WriteInt(this.codestreamLength + 8);
        this.fileWriter.WriteInt(0x6A703263);   //  'jp2c'

        for (int i = 0; i < this.codestreamLength; i++)
        {
            this.fileWriter.WriteByte((int)codestream[i]);
        }
    }
}
