using System;
using System.IO;

internal sealed class PaletteEncoder : ContentWriter
{
    /// <summary>
    /// 0 suppresses output in save. Layout 1 accepts 1, 2, 4, 8, 16 and 32; layout 2 accepts 1, 2,
    /// 4 and 8.
    /// </summary>
    private int bitsPerSample;
    /// <summary>
    /// Selects the sample block written after the depth marker. 0 suppresses output.
    /// </summary>
    private int compression;
    private ColorEntry colorMap;
    /// <summary>
    /// Layout 1 is the default. The constructors always overwrite it.
    /// </summary>
    private int fileHeaderOption = 1;
    /// <summary>
    /// The constructors always overwrite this value. The copy constructor takes the source's
    /// already capped density.
    /// </summary>
    private int resolution = 20;

    #region Public Constructors 

    /// <summary>
    /// Copies depth, sample index, density and palette from another encoder, but takes the header
    /// layout from the argument. The color table is rewrapped with this encoder's editor. The
    /// source must not be null.
    /// </summary>
    protected internal PaletteEncoder(TextWriter2 editor, int fileHeaderOption, PaletteEncoder bmp)
        : base(editor)
    {
        this.fileHeaderOption = fileHeaderOption;

        this.bitsPerSample = bmp.GetBitCount();
        this.compression = bmp.GetSampleIndex();
        this.resolution = bmp.GetDensity();
        this.colorMap = new ColorEntry(this.editor, bmp.GetColorTable());
    }

    /// <summary>
    /// A null colour falls back to black, RGB 0, 0, 0. bitsPerSample and compression are stored
    /// unchecked; save and getCompression decide what is valid.
    /// </summary>
    protected internal PaletteEncoder(TextWriter2 editor, int fileHeaderOption, int bitsPerSample, int compression, float dpi, RgbColor color)
        : base(editor)
    {
        this.fileHeaderOption = fileHeaderOption;

        this.bitsPerSample = bitsPerSample;
        this.compression = compression;
        // Scales dpi by 20 and caps at 75, then truncates toward zero. For example, dpi 2.5 gives
        // 50, dpi 4 gives 80 and is capped to 75, and dpi 0.04 gives 0.8, which truncates to 0. A
        // negative dpi stays negative and is not treated as zero.
        this.resolution = (int)Math.Min(dpi * 20d, 75d);

        // A density of zero clears the sample index. save then returns before writing, so nothing
        // is emitted for such an encoder.
        if (resolution == 0)
        {
            this.compression = 0;
        }

        if (color == null)
        {
            this.colorMap = new ColorEntry(this.editor, new RgbColor(0, 0, 0));
        }
        else
        {
            this.colorMap = new ColorEntry(this.editor, color);
        }
    }
    #endregion Constructors

    /// <summary>
    /// Markers and blocks are parsed once, when the type is first used, and shared by all
    /// instances. Writes pass the whole array.
    /// </summary>
    protected internal static byte[] Depth1Marker = ByteConverter.Parse(StringTable.Get(-1509962097));
    protected internal static byte[] Depth2Marker = ByteConverter.Parse(StringTable.Get(-1509962050));
    protected internal static byte[] Depth4Marker = ByteConverter.Parse(StringTable.Get(-1509962071));
    protected internal static byte[] Depth8Marker = ByteConverter.Parse(StringTable.Get(-1509962024));
    protected internal static byte[] Depth32Marker = ByteConverter.Parse(StringTable.Get(-1509962037));
    protected internal static byte[] Depth16Marker = ByteConverter.Parse(StringTable.Get(-1509961990));
    protected internal static byte[] Mode1Marker = ByteConverter.Parse(StringTable.Get(-1509961995));
    protected internal static byte[] Mode2Marker = ByteConverter.Parse(StringTable.Get(-1509962012));
    protected internal static byte[] Mode4Marker = ByteConverter.Parse(StringTable.Get(-1509962217));
    protected internal static byte[] ModeDefaultMarker = ByteConverter.Parse(StringTable.Get(-1509962234));
    protected internal static byte[] SeparatorBlock = ByteConverter.Parse(StringTable.Get(-1509962191));
    protected internal static byte[] TerminatorBlock = ByteConverter.Parse(StringTable.Get(-1509962206));
    protected internal static byte[] SampleBlock01 = ByteConverter.Parse(StringTable.Get(-1509962148));
    protected internal static byte[] SampleBlock02 = ByteConverter.Parse(StringTable.Get(-1509962167));
    protected internal static byte[] SampleBlock03 = ByteConverter.Parse(StringTable.Get(-1509962117));
    protected internal static byte[] SampleBlock04 = ByteConverter.Parse(StringTable.Get(-1509962123));
    protected internal static byte[] SampleBlock05 = ByteConverter.Parse(StringTable.Get(-1509962140));
    protected internal static byte[] SampleBlock06 = ByteConverter.Parse(StringTable.Get(-1509962348));
    protected internal static byte[] SampleBlock07 = ByteConverter.Parse(StringTable.Get(-1509962364));
    protected internal static byte[] SampleBlock08 = ByteConverter.Parse(StringTable.Get(-1509962314));
    protected internal static byte[] SampleBlock09 = ByteConverter.Parse(StringTable.Get(-1509962329));
    protected internal static byte[] SampleBlock10 = ByteConverter.Parse(StringTable.Get(-1509962283));
    protected internal static byte[] SampleBlock11 = ByteConverter.Parse(StringTable.Get(-1509962245));
    protected internal static byte[] SampleBlock12 = ByteConverter.Parse(StringTable.Get(-1509962263));
    protected internal static byte[] SampleBlock13 = ByteConverter.Parse(StringTable.Get(-1509962465));
    protected internal static byte[] SampleBlock14 = ByteConverter.Parse(StringTable.Get(-1509962493));
    protected internal static byte[] SampleBlock15 = ByteConverter.Parse(StringTable.Get(-1509962447));
    protected internal static byte[] SampleBlock16 = ByteConverter.Parse(StringTable.Get(-1509962457));
    protected internal static byte[] SampleBlock17 = ByteConverter.Parse(StringTable.Get(-1509962421));
    protected internal static byte[] SampleBlock18 = ByteConverter.Parse(StringTable.Get(-1509962375));
    protected internal static byte[] SampleBlock19 = ByteConverter.Parse(StringTable.Get(-1509962385));
    protected internal static byte[] SampleBlock20 = ByteConverter.Parse(StringTable.Get(-1509962605));
    protected internal static byte[] SampleBlock21 = ByteConverter.Parse(StringTable.Get(-1509962621));
    protected internal static byte[] SampleBlock22 = ByteConverter.Parse(StringTable.Get(-1509962575));
    protected internal static byte[] SampleBlock23 = ByteConverter.Parse(StringTable.Get(-1509962533));
    protected internal static byte[] SampleBlock24 = ByteConverter.Parse(StringTable.Get(-1509962551));


    //--------------------- Public API ---------------------//

    #region Public Methods 

    public override void save(Stream saveTo)
    {
        // Any zero among sample index, bit count or density means nothing is written. The trailer
        // is skipped too, so the output is left untouched.
        if (this.compression == 0 || this.bitsPerSample == 0 || this.resolution == 0)
        {
            return;
        }
        // A header layout other than 1 or 2 falls through the switch and writes nothing, not even
        // the trailer.
        switch (this.fileHeaderOption)
        {
            case 1:
                {
                    switch (this.bitsPerSample)
                    {
                        case 1:
                            saveTo.Write(Depth1Marker, 0, Depth1Marker.Length);
                            break;
                        case 2:
                            saveTo.Write(Depth2Marker, 0, Depth2Marker.Length);
                            break;
                        case 4:
                            saveTo.Write(Depth4Marker, 0, Depth4Marker.Length);
                            break;
                        case 8:
                            saveTo.Write(Depth8Marker, 0, Depth8Marker.Length);
                            break;
                        case 16:
                            saveTo.Write(Depth16Marker, 0, Depth16Marker.Length);
                            break;
                        case 32:
                            saveTo.Write(Depth32Marker, 0, Depth32Marker.Length);
                            break;
                        default:
                            // An unsupported bit count returns before any byte is written, so the
                            // stream never receives a partial header.
                            return;
                    }

                    // Fixed write order: depth marker, sample block, separator, density,
                    // terminator, palette index, then the editor trailer. Both layouts share this
                    // sequence after the marker.
                    byte[] compressionBytes = getCompression();
                    saveTo.Write(compressionBytes, 0, compressionBytes.Length);
                    saveTo.Write(SeparatorBlock, 0, SeparatorBlock.Length);
                    byte[] resolutionBytes = toBytes(this.resolution);
                    saveTo.Write(resolutionBytes, 0, resolutionBytes.Length);
                    saveTo.Write(TerminatorBlock, 0, TerminatorBlock.Length);
                    // Writes the palette entry's index, not the colour components.
                    byte[] colorBytes = toBytes(this.colorMap.GetIndex());
                    saveTo.Write(colorBytes, 0, colorBytes.Length);
                    // The trailer is written only after a full header has been emitted. Every
                    // early return skips it.
                    this.editor.WriteTrailer(saveTo);
                    break;
                }
            case 2:
                {
                    switch (this.bitsPerSample)
                    {
                        case 1:
                            saveTo.Write(Mode1Marker, 0, Mode1Marker.Length);
                            break;
                        case 2:
                            saveTo.Write(Mode2Marker, 0, Mode2Marker.Length);
                            break;
                        case 4:
                            saveTo.Write(Mode4Marker, 0, Mode4Marker.Length);
                            break;
                        case 8:
                            saveTo.Write(ModeDefaultMarker, 0, ModeDefaultMarker.Length);
                            break;
                        default:
                            // This layout accepts only 1, 2, 4 and 8 bits. 16 and 32 write nothing
                            // here, although layout 1 accepts them.
                            return;
                    }
                    byte[] compressionBytes = getCompression();
                    saveTo.Write(compressionBytes, 0, compressionBytes.Length);
                    saveTo.Write(SeparatorBlock, 0, SeparatorBlock.Length);
                    byte[] resolutionBytes = toBytes(this.resolution);
                    saveTo.Write(resolutionBytes, 0, resolutionBytes.Length);
                    saveTo.Write(TerminatorBlock, 0, TerminatorBlock.Length);
                    byte[] colorBytes = toBytes(this.colorMap.GetIndex());
                    saveTo.Write(colorBytes, 0, colorBytes.Length);
                    this.editor.WriteTrailer(saveTo);
                    break;
                }
        }
    }
    #endregion Public Methods

    /// <summary>
    /// Maps the sample index 1 to 24 to its block. Index 0 yields an empty array. Any other value,
    /// including negative ones, yields block 01.
    /// </summary>
    private byte[] getCompression()
    {
        switch (this.compression)
        {
            case 0:
                // save returns early when the index is 0, so this case is reached only through
                // other callers.
                return new byte[0];
            case 1:
                return SampleBlock01;
            case 2:
                return SampleBlock02;
            case 3:
                return SampleBlock03;
            case 4:
                return SampleBlock04;
            case 5:
                return SampleBlock05;
            case 6:
                return SampleBlock06;
            case 7:
                return SampleBlock07;
            case 8:
                return SampleBlock08;
            case 9:
                return SampleBlock09;
            case 10:
                return SampleBlock10;
            case 11:
                return SampleBlock11;
            case 12:
                return SampleBlock12;
            case 13:
                return SampleBlock13;
            case 14:
                return SampleBlock14;
            case 15:
                return SampleBlock15;
            case 16:
                return SampleBlock16;
            case 17:
                return SampleBlock17;
            case 18:
                return SampleBlock18;
            case 19:
                return SampleBlock19;
            case 20:
                return SampleBlock20;
            case 21:
                return SampleBlock21;
            case 22:
                return SampleBlock22;
            case 23:
                return SampleBlock23;
            case 24:
                return SampleBlock24;
            default:
                return SampleBlock01;
        }
    }

    protected ColorEntry GetColorTable()
    {
        return this.colorMap;
    }

    protected int GetBitCount()
    {
        return this.bitsPerSample;
    }

    /// <summary>
    /// Returns the stored sample index. The constructor may have forced it to 0.
    /// </summary>
    protected int GetSampleIndex()
    {
        return this.compression;
    }

    protected int GetFormat()
    {
        return this.fileHeaderOption;
    }

    protected int GetDensity()
    {
        return this.resolution;
    }
}
