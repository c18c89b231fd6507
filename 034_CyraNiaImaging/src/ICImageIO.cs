/*
 * Declares the integer-backed option enums used across the imaging code, among them the
 * orientation, page-type and barcode-type enums that ICImageBarcodeValues carries, and ICImageIO,
 * a disposable type whose Dispose does no work. Every enum member has an explicit value, so a
 * number keeps its meaning wherever its member sits in the list. These enums have no DataContract
 * attribute, so when DataContractSerializer writes them inside a contract it writes member names:
 * renaming a member changes the wire form, while renumbering changes what casts from int produce.
 */
namespace CyraNia.Imaging { 
    using System.ServiceModel;
    using System;
    using System.ServiceModel.Channels;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Ink;
    
    
    /// <summary>
    /// Dispose has an empty body, so a using block around an ICImageIO releases nothing, and the
    /// class holds no state of its own.
    /// </summary>
    public class ICImageIO : System.IDisposable {
        public void Dispose() {
        }
    }
}
namespace CyraNia.Imaging {
    using System;
    
    
    public enum AnnotationType : int {
        
        None = 0,
        
        ArrowAnnotation = 1,
        
        BarcodeZoneAnnotation = 2,
        
        EllipseAnnotation = 3,
        
        EmbeddedImageAnnotation = 4,
        
        HideAnnotation = 5,
        
        HighlightAnnotation = 6,
        
        LineAnnotation = 7,
        
        OCRZoneAnnotation = 8,
        
        StampAnnotation = 9,
        
        TextAnnotation = 10,
        
        ZoomToZoneAnnotation = 11,
        
        LinkedImageAnnotation = 12,
        
        /// <summary>
        /// No member has the value 13. (AnnotationType)13 is still a legal value but has no name,
        /// so ToString gives "13" and a switch over the named members falls to its default branch.
        /// </summary>
        LineSegmentsAnnotation = 14,
    }
    
    public enum ICImageAcquireMode : int {
        
        Auto = 0,
        
        Single = 1,
        
        Append = 2,
        
        Insert = 3,
    }
    
    public enum ICImageBarcodeOrientation : int {
        
        /// <summary>
        /// Auto is -1 rather than 0, so a fresh field of this type means LeftToRight. The other
        /// members are not declared in numeric order: sorted by value they run LeftToRight 0,
        /// BottomToTop 1, RightToLeft 2, TopToBottom 3.
        /// </summary>
        Auto = -1,
        
        LeftToRight = 0,
        
        TopToBottom = 3,
        
        RightToLeft = 2,
        
        BottomToTop = 1,
    }
    
    /// <summary>
    /// Values 0 to 2 match ICImageOCRPageType name for name, so a cast between the two enums keeps
    /// AllPages, SelectedPage and PageSelection, while value 3 turns ImageBarcodeZones into
    /// ImageZoneOCR.
    /// </summary>
    public enum ICImageBarcodePageType : int {
        
        AllPages = 0,
        
        SelectedPage = 1,
        
        PageSelection = 2,
        
        ImageBarcodeZones = 3,
    }
    
    public enum ICImageBarcodeType : int {
        
        NONE = 0,
        
        EAN13 = 1,
        
        UPCA = 2,
        
        ILV2OF5 = 3,
        
        CODE39 = 4,
        
        CODE11 = 5,
        
        CODE93 = 6,
        
        EAN8 = 7,
        
        CODABAR = 8,
        
        CODE128 = 9,
        
        CODE128A = 10,
        
        CODE128B = 11,
        
        CODE128C = 12,
        
        CODE39EXT = 13,
        
        /// <summary>
        /// The 2-D codes the reader finds, numbered as in the shared barcode types that callers
        /// cast the read type to.
        /// </summary>
        PDF417 = 1024,
        
        /// <summary>
        /// PDF417 and QRCODE are single bits (1024 and 2048), but the enum has no Flags attribute.
        /// A combined value such as 3072 therefore has no name, and ToString prints the number.
        /// </summary>
        QRCODE = 2048,
    }
    
    public enum ICImageBitConversion : int {
        
        /// <summary>
        /// These numbers are used exactly as given and are not in bit-depth order (Convert_16Bit is
        /// smaller than Convert_1Bit), so they cannot be worked out from a depth.
        /// ICImageColorConversion is the enum that runs 0 to 5 by depth.
        /// </summary>
        Convert_1Bit = 196865,
        
        Convert_4Bit = 197634,
        
        Convert_8Bit = 198659,
        
        Convert_16Bit = 135173,
        
        Convert_24Bit = 137224,
        
        Convert_32Bit = 139273,
    }
    
    public enum ICImageColorConversion : int {
        
        /// <summary>
        /// A plain index: Convert_1BPP at 0 through Convert_32BPP at 5 rise with depth, so
        /// greater-than and less-than comparisons between members follow bit depth.
        /// </summary>
        Convert_1BPP = 0,
        
        Convert_4BPP = 1,
        
        Convert_8BPP = 2,
        
        Convert_16BPP = 3,
        
        Convert_24BPP = 4,
        
        Convert_32BPP = 5,
    }
    
    public enum ICImageDPISize : int {
        
        /// <summary>
        /// Each named value other than NONE equals its dots per inch, so
        /// (int)ICImageDPISize.DPI_300 is 300. NONE (-1) is not a resolution and must be tested for
        /// before the value enters size arithmetic. The value 0, which an unset field holds, has no
        /// name.
        /// </summary>
        NONE = -1,
        
        DPI_96 = 96,
        
        DPI_100 = 100,
        
        DPI_150 = 150,
        
        DPI_200 = 200,
        
        DPI_300 = 300,
        
        DPI_600 = 600,
        
        DPI_1200 = 1200,
    }
    
    public enum ICImageFilterType : int {
        
        /// <summary>
        /// Values run 0 to 34 with no gaps, one per filter.
        /// </summary>
        Invert = 0,
        
        GrayScale = 1,
        
        Brightness = 2,
        
        Contrast = 3,
        
        Gamma = 4,
        
        Color = 5,
        
        Smooth = 6,
        
        GaussianBlur = 7,
        
        MeanRemoval = 8,
        
        Sharpen = 9,
        
        EmbossLaplacian = 10,
        
        EdgeDetectQuick = 11,
        
        EdgeDetectConvolution = 12,
        
        EdgeDetectHorizontal = 13,
        
        EdgeDetectVertical = 14,
        
        EdgeDetectHomogenity = 15,
        
        EdgeDetectDifference = 16,
        
        EdgeEnhance = 17,
        
        OffsetFilterAbs = 18,
        
        OffsetFilter = 19,
        
        OffsetFilterAntiAlias = 20,
        
        Flip = 21,
        
        RandomJitter = 22,
        
        Swirl = 23,
        
        Sphere = 24,
        
        TimeWarp = 25,
        
        Moire = 26,
        
        Water = 27,
        
        Pixelate = 28,
        
        Median = 29,
        
        BlackWhite = 30,
        
        BorderRemoval = 31,
        
        AutoCrop = 32,
        
        Deskew = 33,
        
        CharImprovement = 34,
    }
    
    public enum ICImageOCRLanguages : int {
        
        English = 0,
        
        French = 1,
        
        Italian = 2,
        
        German = 3,
        
        Spanish = 4,
        
        Dutch = 5,
        
        Portuguese = 6,
    }
    
    public enum ICImageOCRPageType : int {
        
        AllPages = 0,
        
        SelectedPage = 1,
        
        PageSelection = 2,
        
        ImageZoneOCR = 3,
    }
    
    public enum ICImageOCRType : int {
        
        Alfanumeric = 0,
        
        Numeric = 1,
        
        Contrast = 2,
    }
    
    public enum ICImageOutputType : int {
        
        FileSystem = 0,
        
        ByteArray = 1,
        
        MemoryStream = 2,
    }
    
    public enum ICImagePrintOptions : int {
        
        ActualSize = 0,
        
        BestFit = 1,
        
        FitToPage = 2,
    }
    
    public enum ICImagePrintOrientation : int {
        
        Automatic = 0,
        
        Normal = 1,
    }
    
    public enum ICImageResolutionUnit : int {
        
        /// <summary>
        /// Numbering starts at 1, so NONE is 1 and default(ICImageResolutionUnit), which is 0, has
        /// no name; an unset field is therefore not NONE.
        /// </summary>
        NONE = 1,
        
        INCH = 2,
        
        CENTIMETER = 3,
    }
    
    public enum ICImageSavePageOptions : int {
        
        Page = 0,
        
        Range = 1,
        
        All = 2,
    }
    
    public enum ICImageSizeTemplate : int {
        
        /// <summary>
        /// Numbering runs 1 to 77 in steps of one and 0 has no name, so an unset field matches no
        /// template. The numbers are fixed by hand, so a new size needs 78 or above; reusing a
        /// number would change what an existing int means.
        /// </summary>
        Template_9x11 = 1,
        
        Template_10x11 = 2,
        
        Template_10x14 = 3,
        
        Template_12x11 = 4,
        
        Template_15x11 = 5,
        
        Template_A0 = 6,
        
        Template_A1 = 7,
        
        Template_A2 = 8,
        
        Template_A3 = 9,
        
        Template_A3_Extra = 10,
        
        Template_A3_Rotated = 11,
        
        Template_A4 = 12,
        
        Template_A4_Extra = 13,
        
        Template_A4_Plus = 14,
        
        Template_A4_Rotated = 15,
        
        Template_A5 = 16,
        
        Template_A5_Extra = 17,
        
        Template_A5_Rotated = 18,
        
        Template_A6 = 19,
        
        Template_A6_Rotated = 20,
        
        Template_B0_ISO_1000x1414mm = 21,
        
        Template_B0_JIS_1030x1456mm = 22,
        
        Template_B1_ISO_707x1000mm = 23,
        
        Template_B1_JIS_728x1030mm = 24,
        
        Template_B2_ISO_500x707mm = 25,
        
        Template_B2_JIS_515x728mm = 26,
        
        Template_B3_ISO_353x500mm = 27,
        
        Template_B3_JIS_364x515mm = 28,
        
        Template_B4_ISO = 29,
        
        Template_B4_JIS = 30,
        
        Template_B4_JIS_Rotated = 31,
        
        Template_B5_JIS = 32,
        
        Template_B5_JIS_Rotated = 33,
        
        Template_B6_JIS = 34,
        
        Template_B6_JIS_Rotated = 35,
        
        Template_C_size_sheet = 36,
        
        Template_D_size_sheet = 37,
        
        Template_E_size_sheet = 38,
        
        Template_Envelope = 39,
        
        Template_Envelope_9 = 40,
        
        Template_Envelope_10 = 41,
        
        Template_Envelope_11 = 42,
        
        Template_Envelope_12 = 43,
        
        Template_Envelope_14 = 44,
        
        Template_Envelope_DL = 45,
        
        Template_Envelope_C3 = 46,
        
        Template_Envelope_C4 = 47,
        
        Template_Envelope_C5 = 48,
        
        Template_Envelope_C6 = 49,
        
        Template_Envelope_C65 = 50,
        
        Template_Envelope_B4 = 51,
        
        Template_Envelope_B5 = 52,
        
        Template_Envelope_B6 = 53,
        
        Template_Envelope_Monarch = 54,
        
        Template_Envelope_Invite = 55,
        
        Template_Executive = 56,
        
        Template_Folio = 57,
        
        Template_F_size_sheet = 58,
        
        Template_Japanese_Postcard = 59,
        
        Template_Japanese_Double_Postcard = 60,
        
        Template_Ledger = 61,
        
        Template_Legal = 62,
        
        Template_Legal_Extra = 63,
        
        Template_Letter = 64,
        
        Template_Letter_Plus = 65,
        
        Template_Letter_Extra = 66,
        
        Template_Quarto = 67,
        
        Template_Square_64x64mm = 68,
        
        Template_Square_128x128mm = 69,
        
        Template_Square_256x256mm = 70,
        
        Template_Square_512x512mm = 71,
        
        Template_Statement = 72,
        
        Template_SuperA = 73,
        
        Template_SuperB = 74,
        
        Template_Tabloid = 75,
        
        Template_Tabloid_Extra = 76,
        
        Template_US_Std_Fanfold = 77,
    }
    
    public enum ICImageTransferMode : int {
        
        /// <summary>
        /// Native is 0, which is also the value of any unset field of this type.
        /// </summary>
        Native = 0,
        
        File = 1,
        
        Memory = 2,
    }
}
