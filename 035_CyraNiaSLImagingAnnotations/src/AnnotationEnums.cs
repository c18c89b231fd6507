/*
 * Declares the enumerations the annotation code shares: the kinds of annotation, barcode reading
 * direction and symbology, OCR engine mode and language, and the rotation and arrow-head choices
 * for containers. These are plain value types with no behaviour of their own. The last two are
 * internal, so only code in this assembly can name them.
 */
namespace CyraNia.SL.Imaging.Annotations
{
    public enum AnnotationType
    {

        /// <summary>
        /// Values are implicit and start at 0 with None, so inserting or reordering members shifts
        /// every value after that point.
        /// </summary>
        None,
        ArrowAnnotation,
        BarcodeZoneAnnotation,
        EllipseAnnotation,
        EmbeddedImageAnnotation,
        HideAnnotation,
        HighlightAnnotation,
        LineAnnotation,
        OCRZoneAnnotation,
        StampAnnotation,
        TextAnnotation,
        ZoomToZoneAnnotation
    }
    public enum ICImageBarcodeOrientation
    {
        /// <summary>
        /// Auto uses -1 so it cannot clash with any of the four direction values.
        /// </summary>
        Auto = -1,
        LeftToRight = 0,
        TopToBottom = 270,
        RightToLeft = 180,
        BottomToTop = 90
    }; 

    public enum ICImageOCRType
    {
        OEM_TESSERACT_ONLY = 0,//	Run Tesseract only - fastest
        OEM_CUBE_ONLY = 1,//	Run Cube only - better accuracy, but slower
        OEM_TESSERACT_CUBE_COMBINED = 2,//	Run both and combine results - best quality
        OEM_DEFAULT = 3
    }

    public enum ICImageOCRLanguages
    {
        /// <summary>
        /// Values run from 0 to 48 with no gaps.
        /// </summary>
        English = 0,
        French = 1,
        Italian = 2,
        German = 3,
        Spanish = 4,
        Dutch = 5,
        Portuguese = 6,
        Ukrainian = 7,
        Turkish = 8,
        Thai = 9,
        Swedish = 10,
        Swahili = 11,
        Serbian = 12,
        Albanian = 13,
        Slovenian = 14,
        Slovakian = 15,
        Romanian = 16,
        Polish = 17,
        Norwegian = 18,
        Lithuanian = 19,
        Korean = 20,
        Kannada = 21,
        Icelandic = 22,
        Indonesian = 23,
        Hindi = 24,
        Hungarian = 25,
        Croatian = 26,
        Hebrew = 27,
        Galician = 28,
        Finnish = 29,
        Basque = 30,
        Estonian = 31,
        Esperanto = 32,
        Greek = 33,
        Danish = 34,
        Czech = 35,
        Catalan = 36,
        Bulgarian = 37,
        Belarusian = 38,
        Azerbaijani = 39,
        Arabic = 40,
        Afrikaans = 41,
        Japanese = 42,
        Chinese_Simplified = 43,
        Chinese_Traditional = 44,
        Russian = 45,
        Vietnamese = 46,
        Frankish = 47,
        Math_Equation = 48
    }

    public enum ICImageBarcodeType
    {
        AUTO = 0,
        /// <summary>
        /// Declaration order does not follow the values: CODE39EXT (13) sits before CODABAR (2).
        /// Compare members by value, not by position.
        /// </summary>
        CODE11 = 3,
        CODE39EXT= 13,
        CODABAR = 2,
        CODE39 = 4,
        CODE93 = 8,
        CODE128 = 16,
        EAN8 = 64,
        EAN13 = 128,
        ILV2OF5 = 256,
        PDF417 = 1024,
        QRCODE = 2048,
        UPCA = 16384,
        UPCE = 32768
    }

    /// <summary>
    /// The quarter turns an annotation container takes; a full turn is kept as No.
    /// </summary>
    internal enum AnnotationRotation
    {
        No,
        Right,
        Flipped,
        Left,
        /// <summary>
        /// Values are implicit, so No, Right, Flipped and Left are 0 to 3 in quarter-turn order,
        /// and Full is 4.
        /// </summary>
        Full
    }

    /// <summary>
    /// The arrow heads a line container draws.
    /// </summary>
    internal enum ArrowStyleEnum
    {
        None,
        StdArrow2D
    }
}
