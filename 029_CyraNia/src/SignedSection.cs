/// <summary>
/// Writes a section whose text may be compressed, optionally preceded by a colour entry and dither markers.
/// </summary>
internal sealed class SignedSection : ContentWriter
{
    /// <summary>
    /// A null definition leaves dither at 0, no palette and an empty filename.
    /// </summary>
    public SignedSection(TextWriter2 controller, SectionDefinition data) : base(controller)
    {
        if (data == null) return;

        if (data.GetProperties() != null && data.GetProperties()[StringTable.GetString(-1510206375)] != null)
            mDither = (float)data.GetProperties()[StringTable.GetString(-1510206375)];

        if (data.GetProperties() != null && data.GetProperties()[StringTable.GetString(-1510206341)] != null)
            mPalette = new ColorEntry(Controller, (RgbColor)((object[])data.GetProperties()[StringTable.GetString(-1510206341)])[0]);

        mExportInterlaced = new QueryTemplate(controller, data.GetSubNode());
        mFilename = data.GetNodeValue();
    }
    
    static byte[] DitherProp = ByteConverter.GetBytes("DitherProp");
    static byte[] PaletteProp = ByteConverter.GetBytes("PaletteProp");
    static byte[] PNGProcChunk = ByteConverter.GetBytes("PNGProcChunk");
    static byte[] EndPNGProcChunk = ByteConverter.GetBytes("EndPNGProcChunk");

    #region FileProcessor Members

    /// <summary>
    /// The header and bENDBODY are written only with a palette, so they always pair. A negative
    /// dither writes DitherProp and a positive one writes PNGProcChunk. Any non-zero dither is
    /// closed by EndPNGProcChunk after the text; zero writes no marker.
    /// </summary>
    public override void WriteStream(System.IO.Stream stream)
    {
        if (mPalette != null)
        {
            stream.Write(ContentWriter.bHEADER, 0, ContentWriter.bHEADER.Length);
        }
        mExportInterlaced?.WriteStart(stream);
        if (mDither < 0)
        {
            stream.Write(DitherProp, 0, DitherProp.Length);
        }
        else if (mDither > 0)
        {
            stream.Write(PNGProcChunk, 0, PNGProcChunk.Length);
        }
        if (mPalette != null)
        {
            stream.Write(PaletteProp, 0, PaletteProp.Length);
            byte[] data = Zip(mPalette.GetIndex());
            stream.Write(data, 0, data.Length);
        }
        stream.Write(ContentWriter.bBODY, 0, ContentWriter.bBODY.Length);
        // The text is compressed if either this section or the controller options ask for it.
        Controller.WriteText(stream, mFilename, false, mCompressed || Controller.GetOptions().CompressText());
        if (mDither != 0)
        {
            stream.Write(EndPNGProcChunk, 0, EndPNGProcChunk.Length);
        }
        // The template's closing part goes after the text, still inside the header/end-body pair.
        mExportInterlaced?.WritePaletteAndAlpha(stream);
        if (mPalette != null)
        {
            stream.Write(ContentWriter.bENDBODY, 0, ContentWriter.bENDBODY.Length);
        }
    }

    public override void WriteData(TextWriter2 writer)
    {
        base.WriteData(writer);
        mExportInterlaced?.WriteData(Controller);
    }

    #endregion

    #region Parameter Members

    public void SetCompressed(bool value)
    {
        mCompressed = value;
    }

    public bool IsCompressed()
    {
        return mCompressed;
    }

    #endregion

    private QueryTemplate mExportInterlaced;
    private bool mCompressed;
    private float mDither;
    private ColorEntry mPalette;
    private string mFilename = string.Empty;
}
