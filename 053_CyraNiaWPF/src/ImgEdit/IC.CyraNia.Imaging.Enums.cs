using System;
using System.Data.Common;
using System.Resources;
using System.Security;
using System.Drawing;
using System.Drawing.Imaging;

namespace CyraNia.WPF.ImgEdit
{
    #region root_namespace_enums

    public enum ICColorBlendType
    {
        Add,
        Subtract,
        Average,
        DescendingOrder,
        AscendingOrder
    }

    public enum ICEXRImageFlags
    {
        /// <summary>
        /// Values are single bits, so the EXR flags can be combined with | when passed as save
        /// flags.
        /// </summary>
        EXRFLOAT = 0x0001,  /* store pixel in float format */
        EXRNONE = 0x0002,   /* don't compress */
        EXRZIP = 0x0004,    /* use ZLIB compression (default) */
        EXRPIZ = 0x0008,    /* use PIZ compression */
        EXRPXR24 = 0x0010,  /* use lossy 24-bit float */
        EXRB44 = 0x0020,    /* use lossy 44% float */
        /// <summary>
        /// This value and EXRZIP are both marked default; they are separate bits, so pick one
        /// explicitly if both would apply.
        /// </summary>
        EXRLC = 0x0040      /* use one of B44 or PIZ depending on image content (default) */
    }

    public enum ICImageBitConversion
    {
        /// <summary>
        /// Each value equals the System.Drawing PixelFormat it names, so a cast to PixelFormat
        /// gives the target format directly; changing these numbers breaks that cast.
        /// </summary>
        Convert_1Bit = (int)PixelFormat.Format1bppIndexed,
        Convert_4Bit = (int)PixelFormat.Format4bppIndexed,
        Convert_8Bit = (int)PixelFormat.Format8bppIndexed,
        Convert_16Bit = (int)PixelFormat.Format16bppRgb565,
        Convert_24Bit = (int)PixelFormat.Format24bppRgb,
        Convert_32Bit = (int)PixelFormat.Format32bppRgb,
        Convert_32BitArgb = (int)PixelFormat.Format32bppArgb
    }

    public enum ICImageBitFormat
    {
        /// <summary>
        /// Same PixelFormat mapping as ICImageBitConversion but without the ARGB entry, so a 32-bit
        /// ARGB value cast from the other enum has no name here.
        /// </summary>
        PixelFormat_1Bit = (int)PixelFormat.Format1bppIndexed,
        PixelFormat_4Bit = (int)PixelFormat.Format4bppIndexed,
        PixelFormat_8Bit = (int)PixelFormat.Format8bppIndexed,
        PixelFormat_16Bit = (int)PixelFormat.Format16bppRgb565,
        PixelFormat_24Bit = (int)PixelFormat.Format24bppRgb,
        PixelFormat_32Bit = (int)PixelFormat.Format32bppRgb
    }

    public enum ICImageColorConversion
    {
        /// <summary>
        /// Plain ordinal values starting at zero, unlike ICImageBitConversion; do not cast between
        /// the two.
        /// </summary>
        Convert_1BPP,
        Convert_4BPP,
        Convert_8BPP,
        Convert_16BPP,
        Convert_24BPP,
        Convert_32BPP
    }

    public enum ICImageColorDepth
    {
        ColorDepth_1BPP,
        ColorDepth_4BPP,
        ColorDepth_8BPP,
        ColorDepth_16BPP,
        ColorDepth_24BPP,
        ColorDepth_32BPP
    }

    public enum ICPritaRiaression
    {       
        /// <summary>
        /// UNKNOWN sits below zero so that zero stays DEFAULT; code that treats values as array
        /// indexes must handle -1.
        /// </summary>
        UNKNOWN = -1,
        DEFAULT = 0,
        NONE = 1,
        RLE = 2,
        CCITT3 = 3,
        CCITT4 = 4,
        LZW = 5,
        OJPEG = 6,
        JPEG = 7
    }

    public enum ICImageDataAccessType
    {
        MSSQL,
        MySQL,
        SQLite
    }

    public enum ICImageDPISize
    {
        /// <summary>
        /// Every value except NONE is the DPI itself, so (int)DPI_300 gives 300 without a lookup.
        /// </summary>
        NONE = -1,
        DPI_72 = 72,
        DPI_96 = 96,
        DPI_100 = 100,
        DPI_150 = 150,
        DPI_200 = 200,
        DPI_300 = 300,
        DPI_600 = 600,
        DPI_1200 = 1200
    };

    public enum ICImageDrawingType
    {
        DrawLine,
        DrawRectangle
    }

    public enum ICImageFilterType
    {
        Invert,
        GrayScale,
        Brightness,
        Contrast,
        Gamma,
        Color,
        Smooth,
        GaussianBlur,
        MeanRemoval,
        Sharpen,
        EmbossLaplacian,
        EdgeDetectQuick,
        EdgeDetectConvolution,
        EdgeDetectHorizontal,
        EdgeDetectVertical,
        EdgeDetectHomogeneity,
        EdgeDetectDifference,
        EdgeEnhance,
        OffsetFilterAbs,
        OffsetFilter,
        OffsetFilterAntiAlias,
        Flip,
        RandomJitter,
        Swirl,
        Sphere,
        TimeWarp,
        Moire,
        Water,
        Pixelate,
        Median,
        BlackAndWhite,
        BorderRemoval,
        AutoCrop,
        Deskew,
        CharImprovement,
        FloydSteinbergDithering,
        OrderedDithering,
        BayerDithering,
        Despeckle,
        AutoThreshold,
        Cartoon,
        Crop,
        OpenMorphology,
        CloseMorphology,
        DilateAndErode,
        HolePunchRemoval,
        OilPaint
    }

    public enum ICImageFit
    {
        /// <summary>
        /// None is -1 so that BestFit keeps the zero value, which is also the value of a field that
        /// was never set.
        /// </summary>
        None = -1,
        BestFit = 0,
        FitToWidth = 1,
        FitToHeight = 2,
        OriginalSize = 3,
        ParentWidth = 4,
        ParentHeight = 5
    };

    public enum ICImageOCRLanguages
    {
        English,
        French,
        Italian,
        German,
        Spanish,
        Dutch,
        Portuguese,
        Ukrainian,
        Turkish,
        Thai,
        Swedish,
        Swahili,
        Serbian,
        Albanian,
        Slovenian,
        Slovakian,
        Romanian,
        Polish,
        Norwegian,
        Lithuanian,
        Korean,
        Kannada,
        Icelandic,
        Indonesian,
        Hindi,
        Hungarian,
        Croatian,
        Hebrew,
        Galician,
        Finnish,
        Basque,
        Estonian,
        Esperanto,
        Greek,
        Danish,
        Czech,
        Catalan,
        Bulgarian,
        Belarusian,
        Azerbaijani,
        Arabic,
        Afrikaans,
        Japanese,
        Chinese_Simplified,
        Chinese_Traditional,
        Russian,
        Vietnamese,
        Frankish,
        Math_Equation,
        /// <summary>
        /// MIRCE and MIRC jump to 98 and 99, away from the ordinal run, so adding a language after
        /// Math_Equation does not shift them.
        /// </summary>
        MIRCE = 98,
        MIRC = 99
    }

    public enum ICImageOCRPageLevel
    {
        RIL_BLOCK,
        RIL_PARA,
        RIL_TEXTLINE,
        RIL_WORD,
        RIL_SYMBOL,
        RIL_NOTSUPPORTED
    }

    public enum ICImageOCRPageType
    {
        /// <summary>
        /// Explicit values from zero; these are choices, not bits, so do not combine them with |.
        /// </summary>
        AllPages = 0x00,
        SelectedPage = 0x01,
        PageSelection = 0x02,
        ImageZoneOCR = 0x03
    }

    public enum ICImageOCRType
    {
        OEM_TESSERACT_ONLY,
        OEM_CUBE_LSTM_ONLY,
        OEM_CUBE_LSTM_COMBINED,
        OEM_DEFAULT
    }

    public enum ICImageOutputFormat
    {
        /// <summary>
        /// DEFAULT is negative and the other numbers have gaps (0, 1, 2, 3, 7, 11...), so this enum
        /// cannot index a dense array and a loop from 0 to a maximum would hit unnamed values.
        /// </summary>
        DEFAULT = -2,       // best guess
        BMP = 0,            // Windows or OS/2 Bitmap File (*.BMP)
        ICO = 1,            // Windows Icon (*.ICO)
        JPEG = 2,           // Independent JPEG Group (*.JPG)
        JNG = 3,            // JPEG Network Graphics (*.JNG)
        PBM = 7,            // Portable Bitmap (ASCII) (*.PBM)
        PGM = 11,           // Portable Graymap (ASCII) (*.PGM)
        PNG = 13,           // Portable Network Graphics (*.PNG)
        PPM = 14,           // Portable Pixelmap (ASCII) (*.PPM)
        TARGA = 17,         // Truevision Targa (*.TGA)
        TIFF = 18,          // Tagged Image File Format (*.TIF)
        WBMP = 19,          // Wireless Bitmap (*.WBMP)
        XPM = 23,           // X11 Pixmap (*.XPM)
        GIF = 25,           // Graphics Interchange Format (*.GIF)
        J2K = 30,           // JPEG-2000 File Format (*.JP2;*.J2K)
        PFM = 32,           // Portable FloatMap (either color or greyscale --> automatic detection) (*.PFM)
        WEBP = 35,          // Google WebP format (*.WEBP)
        JXR = 36,           // IEEE JPEG-XR format (*.JXR)
        PDF = 40            // Portable Document Format
    }

    public enum ICImageOutputType
    {
        File,
        ByteArray,
        MemoryStream,
        Base64,
        Bitmap,
        FTP,
        Database
    }

    public enum ICImagePrintOptions
    {
        ActualSize = 0,
        /// <summary>
        /// Kept for compatibility; false makes use a warning, not a compile error.
        /// </summary>
        [Obsolete("This enumeration item is obsolete and will be removed in a future version.", false)]
        BestFit = 1,
        FitToPage = 2
    }

    public enum ICImagePrintOrientation
    {
        /// <summary>
        ///  Used to automatically calculate the print orientation.        
        /// </summary>
        Automatic,
        /// <summary>
        /// Specifies the printer's default orientation.
        /// </summary>       
        Normal
    }

    public enum ICImagePrintPageOptions
    {
        Page,
        Range,
        All,
        Selected
    }

    public enum ICImageSaveOutputType
    {
        FileSystem,
        ByteArray,
        MemoryStream
    }

    public enum ICImageSavePageOptions
    {
        Page,
        Range,
        All
    }

    /// <summary>
    /// Starts at 1, so a zero value is not a valid template.
    /// </summary>
    public enum ICImageSizeTemplate
    {
        /// <summary>
        /// 9 in x 11 in
        /// Inches
        /// </summary>
        Template_9x11 = 1,
        /// <summary>
        /// 10 in x 11 in
        /// Inches
        /// </summary>
        Template_10x11,
        /// <summary>
        /// 10 in x 14 in
        /// Inches
        /// </summary>
        Template_10x14,
        /// <summary>
        /// 12 in x 11 in
        /// Inches
        /// </summary>
        Template_12x11,
        /// <summary>
        /// 15 in x 11 in
        /// Inches
        /// </summary>
        Template_15x11,
        /// <summary>
        /// 841 mm x 1189 mm
        /// Millimeters
        /// </summary>
        Template_A0,
        /// <summary>
        ///  594 mm x  841 mm
        ///  Millimeters
        /// </summary>
        Template_A1,
        /// <summary>
        ///  420 mm x  594 mm
        ///  Millimeters
        /// </summary>
        Template_A2,
        /// <summary>
        ///  297 mm x 420 mm
        ///  Millimeters
        /// </summary>
        Template_A3,
        /// <summary>
        ///  322 mm x  445 mm
        ///  Millimeters
        /// </summary>
        Template_A3_Extra,
        /// <summary>
        ///  420 mm x  297 mm
        ///  Millimeters
        /// </summary>
        Template_A3_Rotated,
        /// <summary>
        ///  210 mm x  297 mm
        ///  Millimeters
        /// </summary>
        Template_A4,
        /// <summary>
        ///  223 mm x  322 mm
        ///  Millimeters
        /// </summary>
        Template_A4_Extra,
        /// <summary>
        ///  210 mm x  330 mm
        ///  Millimeters
        /// </summary>
        Template_A4_Plus,
        /// <summary>
        ///  297 mm x  210 mm
        ///  Millimeters
        /// </summary>
        Template_A4_Rotated,
        /// <summary>
        ///  148 mm x  210 mm
        ///  Millimeters
        /// </summary>
        Template_A5,
        /// <summary>
        ///  174 mm x  235 mm
        ///  Millimeters
        /// </summary>
        Template_A5_Extra,
        /// <summary>
        ///  210 mm x  148 mm
        ///  Millimeters
        /// </summary>
        Template_A5_Rotated,
        /// <summary>
        ///  105 mm x  148 mm
        ///  Millimeters
        /// </summary>
        Template_A6,
        /// <summary>
        ///  148 mm x  105 mm
        ///  Millimeters
        /// </summary>
        Template_A6_Rotated,
        /// <summary>
        ///  1000 mm x 1414 mm
        ///  Millimeters
        /// </summary>
        Template_B0_ISO_1000x1414mm,
        /// <summary>
        ///  1030 mm x 1456 mm
        ///  Millimeters
        /// </summary>
        Template_B0_JIS_1030x1456mm,
        /// <summary>
        ///  707 mm x 1000mm
        ///  Millimeters
        /// </summary>
        Template_B1_ISO_707x1000mm,
        /// <summary>
        ///  728 mm x 1030mm
        ///  Millimeters
        /// </summary>
        Template_B1_JIS_728x1030mm,
        /// <summary>
        ///  500 mm x 707mm
        ///  Millimeters
        /// </summary>
        Template_B2_ISO_500x707mm,
        /// <summary>
        ///  515 mm x 728mm
        ///  Millimeters
        /// </summary>
        Template_B2_JIS_515x728mm,
        /// <summary>
        ///  353 mm x 500mm
        ///  Millimeters
        /// </summary>
        Template_B3_ISO_353x500mm,
        /// <summary>
        ///  364 mm x 515mm
        ///  Millimeters
        /// </summary>
        Template_B3_JIS_364x515mm,
        /// <summary>
        ///  250 mm x 353 mm
        ///  Millimeters
        /// </summary>
        Template_B4_ISO,
        /// <summary>
        ///  257 mm x 364 mm
        ///  Millimeters
        /// </summary>
        Template_B4_JIS,
        /// <summary>
        ///  364 mm x 257 mm
        ///  Millimeters
        /// </summary>
        Template_B4_JIS_Rotated,
        /// <summary>
        ///  182 mm x 257 mm
        ///  Millimeters
        /// </summary>
        Template_B5_JIS,
        /// <summary>
        ///  257 mm x 182 mm
        ///  Millimeters
        /// </summary>
        Template_B5_JIS_Rotated,
        /// <summary>
        ///  128 mm x 182 mm
        ///  Millimeters
        /// </summary>
        Template_B6_JIS,
        /// <summary>
        ///  182 mm x 128 mm
        ///  Millimeters
        /// </summary>
        Template_B6_JIS_Rotated,
        /// <summary>
        /// 17 in x 22 in
        /// Inches
        /// </summary>
        Template_C_size_sheet,
        /// <summary>
        /// 22 in x 34 in
        /// Inches
        /// </summary>
        Template_D_size_sheet,
        /// <summary>
        /// 34 in x 44 in
        /// Inches
        /// </summary>
        Template_E_size_sheet,
        /// <summary>
        /// 622 mm x 786 mm
        /// Millimeters
        /// </summary>
        Template_Envelope,
        /// <summary>
        ///  3 7/8 in x 8 7/8 in
        ///  Inches
        /// </summary>
        Template_Envelope_9,
        /// <summary>
        ///  4 1/8 in x 9 1/2 in
        ///  Inches
        /// </summary>
        Template_Envelope_10,
        /// <summary>
        ///  4 1/2 in x 10 3/8 in
        ///  Inches
        /// </summary>
        Template_Envelope_11,
        /// <summary>
        ///  4 3/4 in x 11 in
        ///  Inches
        /// </summary>
        Template_Envelope_12,
        /// <summary>
        ///  5 in x 11 1/2 in
        ///  Inches
        /// </summary>
        Template_Envelope_14,
        /// <summary>
        ///  110 mm x 220 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_DL,
        /// <summary>
        ///  324 mm x 458 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_C3,
        /// <summary>
        ///  229 mm x 324 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_C4,
        /// <summary>
        ///  162 mm x 229 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_C5,
        /// <summary>
        ///  114 mm x 162 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_C6,
        /// <summary>
        ///  114 mm x 229 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_C65,
        /// <summary>
        ///  250 mm x 353 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_B4,
        /// <summary>
        ///  176 mm x 250 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_B5,
        /// <summary>
        ///  176 mm x 125 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_B6,
        /// <summary>
        ///  3 7/8 in x 7 1/2 in
        ///  Inches
        /// </summary>
        Template_Envelope_Monarch,
        /// <summary>
        ///  220 mm x 220 mm
        ///  Millimeters
        /// </summary>
        Template_Envelope_Invite,
        /// <summary>
        ///  7 1/4 in x 10 1/2 in
        ///  Inches
        /// </summary>
        Template_Executive,
        /// <summary>
        ///  8 1/2 in x 13 in
        ///  Inches
        /// </summary>
        Template_Folio,
        /// <summary>
        ///  22.4 in x 34 in
        ///  Inches
        /// </summary>
        Template_F_size_sheet,
        /// <summary>
        ///  100 mm x 148 mm
        ///  Millimeters
        /// </summary>
        Template_Japanese_Postcard,
        /// <summary>
        ///  148 mm x 200 mm
        ///  Millimeters
        /// </summary>
        Template_Japanese_Double_Postcard,
        /// <summary>
        /// 11 in x 17 in
        /// Inches
        /// </summary>
        Template_Ledger,
        /// <summary>
        /// 8.5 in x 14 in
        /// Inches
        /// </summary>
        Template_Legal,
        /// <summary>
        ///  9.275 in x 15 in
        ///  Inches
        /// </summary>
        Template_Legal_Extra,
        /// <summary>
        /// 8.5 in x 11 in
        /// Inches
        /// </summary>
        Template_Letter,
        /// <summary>
        ///  8.5 in x 12.69 in
        ///  Inches
        /// </summary>
        Template_Letter_Plus,
        /// <summary>
        ///  9.275 in x 12 in
        ///  Inches
        /// </summary>
        Template_Letter_Extra,
        /// <summary>
        ///  215 mm x 275 mm
        ///  Millimeters
        /// </summary>
        Template_Quarto,
        /// <summary>
        ///  64 mm  x  64 mm
        ///  Millimeters
        /// </summary>
        Template_Square_64x64mm,
        /// <summary>
        ///  128 mm  x  128 mm
        ///  Millimeters
        /// </summary>
        Template_Square_128x128mm,
        /// <summary>
        ///  256 mm  x  256 mm
        ///  Millimeters
        /// </summary>
        Template_Square_256x256mm,
        /// <summary>
        ///  512 mm  x  512 mm
        ///  Millimeters
        /// </summary>
        Template_Square_512x512mm,
        /// <summary>
        ///  5.5 in x 8.5 in
        ///  Inches
        /// </summary>
        Template_Statement,
        /// <summary>
        /// 13.3 in x 19.2 in
        /// Inches
        /// </summary>
        Template_SuperA,
        /// <summary>
        ///  13 in x 19.2 in
        ///  Inches
        /// </summary>
        Template_SuperB,
        /// <summary>
        /// 11 in x 17 in
        /// Inches
        /// </summary>
        Template_Tabloid,
        /// <summary>
        /// 11.69 in x 18 in
        /// Inches
        /// </summary>
        Template_Tabloid_Extra,
        /// <summary>
        /// 11 in x 14.875 in
        /// Inches
        /// </summary>
        Template_US_Std_Fanfold
    }

    /// <summary>
    /// JPEGQUALITY is zero and has no bit, so testing (flags &amp; JPEGQUALITY) is always false;
    /// the other values are separate bits that combine with |.
    /// </summary>
    public enum ICJPEGImageFlags
    {
        JPEGQUALITY = 0x0000,
        JPEGPROGRESSIVE = 0x2000,   /* save as a progressive-JPEG (use | to combine with other save flags) */
        JPEGSUBSAMPLING411 = 0x1000,
        JPEGSUBSAMPLING420 = 0x4000,
        JPEGSUBSAMPLING422 = 0x8000,
        JPEGSUBSAMPLING444 = 0x10000,
        JPEGOPTIMIZE = 0x20000,     /* optimized baseline JPEG (IJG >= v6b only) */
        JPEGBASELINE = 0x40000      /* save basic JPEG, without metadata or any markers */
    }

    public enum ICMorphologyType
    {
        Dilation,
        Erosion,
    }

    public enum ICPNGImageFlags
    {
        /// <summary>
        /// 1 to 9 look like compression levels, with 6 as the default; NOCOMPRESSION and INTERLACED
        /// sit above them as bits, so a level can be combined with INTERLACED by |.
        /// </summary>
        DEFAULT = 6,
        BESTSPEED = 1,
        BESTCOMPRESSION = 9,
        NOCOMPRESSION = 256,
        INTERLACED = 512
    }

    public enum ICSelectionType
    {
        /// <summary>
        /// None is set to zero so a new or cleared selection state is None.
        /// </summary>
        None = 0,
        Selection,
        ZoomSelection,
        ClearSelection,
        CropSelection,
        HandPan,
        MagnifyingGlass,
        AnnotationSelection,
        TextSelection,
        OCRSelection
    }

    public enum ICTraceOutputType
    {
        None = 0,
        DebugWindow,
        File,
        EventViewerLog
    }

    #endregion

    #region aliased_enums    
    
    /// <summary>
    /// AllowCopy and AllowModalLowCopy share 0x0010, so they are the same value and ToString prints
    /// only one name for either. AllowPrinting contains AllowDegradedPrinting's bit 0x0004, so a
    /// HasFlag(AllowDegradedPrinting) test is also true when full printing is set. Example:
    /// AllowPrinting | AllowCopy = 0x0004 | 0x0800 | 0x0010 = 0x0814.
    /// </summary>
    [Flags]
    public enum PDFPermissionType
    {
        Default = 0x0000,
        AllowModifyContents = 0x0008,              // Flag bit 4
        AllowCopy = 0x0010,                        // Flag bit 5
        AllowPrinting = 0x0004 | 0x0800,           // Flag bit 3 and bit 12 (both must be set)
        AllowModalLowCopy = 0x0010,                // Flag bit 5
        AllowModifyAnnotations = 0x0020,           // Flag bit 6
        AllowFillIn = 0x0100,                      // Flag bit 9
        AllowScreenReaders = 0x0200,               // Flag bit 10
        AllowAssembly = 0x0400,                    // Flag bit 11
        AllowDegradedPrinting = 0x0004             // Flag bit 3
    }

    #endregion

    #region interfaces

    /// <summary>
    /// The connection string and both scripts must be set before TestConnection, ExecuteGet or
    /// ExecuteSet run; failures show up in DataAccessException.
    /// </summary>
    public interface IDataAccess
    {
        /// <summary>
        /// Database connection string.
        /// </summary>
        string ConnectionString { get; set; }
        /// <summary>
        /// Script that will be used to retrieve the image/document.
        /// </summary>        
        string GetValueScript { get; set; }
        /// <summary>
        /// Script that will be used to save the image/document.
        /// </summary>        
        string SetValueScript { get; set; }
        /// <summary>
        /// Type of database used.
        /// </summary>
        ICImageDataAccessType DatabaseType { get; }
        /// <summary>
        /// Exception generated when attempting to work with the image/document.
        /// </summary>
        Exception DataAccessException { get; }
        /// <summary>
        /// Check if database connection can be established.
        /// </summary>
        bool TestConnection();

        /// <summary>
        /// Return bytearray of file.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        object ExecuteGet();
        /// <summary>
        /// Set an image/document and return true if successful.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        bool ExecuteSet(byte[] ImageData);
    }

    #endregion
}
