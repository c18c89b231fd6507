namespace CyraNia.WPF.ImgBarCoder
{
    // The option enums ImgBarCoder names under its own namespace (written from its callers; the
    // members are those of the WPF ImgScan copies, 055).

    public enum ICImageBarcodeType
    {
        AUTO = 0,
        CODE11 = 3,
        CODE39EXT = 0xD,
        CODABAR = 2,
        CODE39 = 4,
        CODE93 = 8,
        CODE128 = 0x10,
        EAN8 = 0x40,
        EAN13 = 0x80,
        ILV2OF5 = 0x100,
        PDF417 = 0x400,
        QRCODE = 0x800,
        UPCA = 0x4000,
        UPCE = 0x8000
    }

    public enum ICImageOutputFormat
    {
        DEFAULT = -2,
        BMP = 0,
        ICO = 1,
        JPEG = 2,
        JNG = 3,
        PBM = 7,
        PGM = 11,
        PNG = 13,
        PPM = 14,
        TARGA = 17,
        TIFF = 18,
        WBMP = 19,
        XPM = 23,
        GIF = 25,
        J2K = 30,
        PFM = 32,
        WEBP = 35,
        JXR = 36,
        PDF = 40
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

    public enum ICPritaRiaression
    {
        UNKNOWN = -1,
        DEFAULT,
        NONE,
        RLE,
        CCITT3,
        CCITT4,
        LZW,
        OJPEG,
        JPEG
    }

    public enum ICTraceOutputType
    {
        None,
        DebugWindow,
        File,
        EventViewerLog
    }
}
