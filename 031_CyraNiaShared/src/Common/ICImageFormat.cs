namespace CyraNia.Shared.Common
{
    /// <summary>
    /// The format of a loaded image file; the values are FreeImage's format numbers, with PDF, XPS
    /// and WMF from 40 on. LBM and IFF share 5.
    /// </summary>
    public enum ICImageFormat
    {
        UNKNOWN = -1,
        BMP = 0,
        ICO = 1,
        JPEG = 2,
        JNG = 3,
        KOALA = 4,
        LBM = 5,
        IFF = 5,
        MNG = 6,
        PBM = 7,
        PBMRAW = 8,
        PCD = 9,
        PCX = 10,
        PGM = 11,
        PGMRAW = 12,
        PNG = 13,
        PPM = 14,
        PPMRAW = 15,
        RAS = 16,
        TARGA = 17,
        TIFF = 18,
        WBMP = 19,
        PSD = 20,
        CUT = 21,
        XBM = 22,
        XPM = 23,
        DDS = 24,
        GIF = 25,
        HDR = 26,
        FAXG3 = 27,
        SGI = 28,
        EXR = 29,
        J2K = 30,
        JP2 = 31,
        PFM = 32,
        PDF = 40,
        XPS = 41,
        WMF = 42,
    }
}
