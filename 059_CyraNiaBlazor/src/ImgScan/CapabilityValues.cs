namespace CyraNia.Blazor.ImgScan
{
    #region enumeration for cap values (TWAIN 2 specification)
    /// <summary>
    /// The value lists that CAPABILITIES names through CapAttrib, and the TWAIN return and condition
    /// codes. Each member is the TWAIN constant without its prefix (TWPT_RGB is RGB); a constant that
    /// begins with a digit keeps the prefix. Numbers follow twain.h and must never be renumbered.
    /// </summary>
    public enum CAP_DEVICEEVENT
    {
        CHECKAUTOMATICCAPTURE = 0,
        CHECKBATTERY = 1,
        CHECKDEVICEONLINE = 2,
        CHECKFLASH = 3,
        CHECKPOWERSUPPLY = 4,
        CHECKRESOLUTION = 5,
        DEVICEADDED = 6,
        DEVICEOFFLINE = 7,
        DEVICEREADY = 8,
        DEVICEREMOVED = 9,
        IMAGECAPTURED = 10,
        IMAGEDELETED = 11,
        PAPERDOUBLEFEED = 12,
        PAPERJAM = 13,
        LAMPFAILURE = 14,
        POWERSAVE = 15,
        POWERSAVENOTIFY = 16,
        CUSTOMEVENTS = 0x8000
    }
    public enum CAP_DOUBLEFEEDDETECTION
    {
        ULTRASONIC = 0,
        BYLENGTH = 1,
        INFRARED = 2
    }
    public enum CAP_DOUBLEFEEDDETECTIONRESPONSE
    {
        STOP = 0,
        STOPANDWAIT = 1,
        SOUND = 2,
        DONOTIMPRINT = 3
    }
    public enum CAP_DOUBLEFEEDDETECTIONSENSITIVITY
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2
    }
    public enum CAP_DUPLEX
    {
        NONE = 0,
        ONEPASSDUPLEX = 1,
        TWOPASSDUPLEX = 2
    }
    public enum CAP_FEEDERALIGNMENT
    {
        NONE = 0,
        LEFT = 1,
        CENTER = 2,
        RIGHT = 3
    }
    public enum CAP_FEEDERORDER
    {
        FIRSTPAGEFIRST = 0,
        LASTPAGEFIRST = 1
    }
    public enum CAP_FEEDERPOCKET
    {
        POCKETERROR = 0,
        POCKET1 = 1,
        POCKET2 = 2,
        POCKET3 = 3,
        POCKET4 = 4,
        POCKET5 = 5,
        POCKET6 = 6,
        POCKET7 = 7,
        POCKET8 = 8,
        POCKET9 = 9,
        POCKET10 = 10,
        POCKET11 = 11,
        POCKET12 = 12,
        POCKET13 = 13,
        POCKET14 = 14,
        POCKET15 = 15,
        POCKET16 = 16
    }
    public enum CAP_INDICATORSMODE
    {
        INFO = 0,
        WARNING = 1,
        ERROR = 2,
        WARMUP = 3
    }
    public enum CAP_JOBCONTROL
    {
        NONE = 0,
        JSIC = 1,
        JSIS = 2,
        JSXC = 3,
        JSXS = 4
    }
    public enum CAP_PAPERHANDLING
    {
        NORMAL = 0,
        FRAGILE = 1,
        THICK = 2,
        TRIFOLD = 3,
        PHOTOGRAPH = 4
    }
    public enum CAP_POWERSUPPLY
    {
        EXTERNAL = 0,
        BATTERY = 1
    }
    public enum CAP_PRINTER
    {
        IMPRINTERTOPBEFORE = 0,
        IMPRINTERTOPAFTER = 1,
        IMPRINTERBOTTOMBEFORE = 2,
        IMPRINTERBOTTOMAFTER = 3,
        ENDORSERTOPBEFORE = 4,
        ENDORSERTOPAFTER = 5,
        ENDORSERBOTTOMBEFORE = 6,
        ENDORSERBOTTOMAFTER = 7
    }
    public enum CAP_PRINTERMODE
    {
        SINGLESTRING = 0,
        MULTISTRING = 1,
        COMPOUNDSTRING = 2
    }
    public enum CAP_SEGMENTED
    {
        NONE = 0,
        AUTO = 1,
        MANUAL = 2
    }
    public enum ICAP_AUTODISCARDBLANKPAGES
    {
        DISABLE = -2,
        AUTO = -1
    }
    public enum ICAP_AUTOSIZE
    {
        NONE = 0,
        AUTO = 1,
        CURRENT = 2
    }
    public enum ICAP_BARCODESEARCHMODE
    {
        HORZ = 0,
        VERT = 1,
        HORZVERT = 2,
        VERTHORZ = 3
    }
    public enum ICAP_BITDEPTHREDUCTION
    {
        THRESHOLD = 0,
        HALFTONE = 1,
        CUSTHALFTONE = 2,
        DIFFUSION = 3,
        DYNAMICTHRESHOLD = 4
    }
    public enum ICAP_BITORDER
    {
        LSBFIRST = 0,
        MSBFIRST = 1
    }
    public enum ICAP_COMPRESSION
    {
        NONE = 0,
        PACKBITS = 1,
        GROUP31D = 2,
        GROUP31DEOL = 3,
        GROUP32D = 4,
        GROUP4 = 5,
        JPEG = 6,
        LZW = 7,
        JBIG = 8,
        PNG = 9,
        RLE4 = 10,
        RLE8 = 11,
        BITFIELDS = 12,
        ZIP = 13,
        JPEG2000 = 14
    }
    public enum ICAP_FEEDERTYPE
    {
        GENERAL = 0,
        PHOTO = 1
    }
    public enum ICAP_FILMTYPE
    {
        POSITIVE = 0,
        NEGATIVE = 1
    }
    public enum ICAP_FILTER
    {
        RED = 0,
        GREEN = 1,
        BLUE = 2,
        NONE = 3,
        WHITE = 4,
        CYAN = 5,
        MAGENTA = 6,
        YELLOW = 7,
        BLACK = 8
    }
    public enum ICAP_FLASHUSED2
    {
        NONE = 0,
        OFF = 1,
        ON = 2,
        AUTO = 3,
        REDEYE = 4
    }
    public enum ICAP_FLIPROTATION
    {
        BOOK = 0,
        FANFOLD = 1
    }
    public enum ICAP_ICCPROFILE
    {
        NONE = 0,
        LINK = 1,
        EMBED = 2
    }
    public enum ICAP_IMAGEFILEFORMAT
    {
        TIFF = 0,
        PICT = 1,
        BMP = 2,
        XBM = 3,
        JFIF = 4,
        FPX = 5,
        TIFFMULTI = 6,
        PNG = 7,
        SPIFF = 8,
        EXIF = 9,
        PDF = 10,
        JP2 = 11,
        JPX = 13,
        DEJAVU = 14,
        PDFA = 15,
        PDFA2 = 16,
        PDFRASTER = 17
    }
    public enum ICAP_IMAGEFILTER
    {
        NONE = 0,
        AUTO = 1,
        LOWPASS = 2,
        BANDPASS = 3,
        HIGHPASS = 4,
        TEXT = 3,
        FINELINE = 4
    }
    public enum ICAP_IMAGEMERGE
    {
        NONE = 0,
        FRONTONTOP = 1,
        FRONTONBOTTOM = 2,
        FRONTONLEFT = 3,
        FRONTONRIGHT = 4
    }
    public enum ICAP_JPEGPIXELTYPE
    {
        BW = 0,
        GRAY = 1,
        RGB = 2,
        PALETTE = 3,
        CMY = 4,
        CMYK = 5,
        YUV = 6,
        YUVK = 7,
        CIEXYZ = 8,
        LAB = 9,
        SRGB = 10,
        SCRGB = 11,
        INFRARED = 16
    }
    public enum ICAP_JPEGQUALITY
    {
        UNKNOWN = -4,
        LOW = -3,
        MEDIUM = -2,
        HIGH = -1
    }
    public enum ICAP_JPEGSUBSAMPLING
    {
        TWJS_444YCBCR = 0,
        TWJS_444RGB = 1,
        TWJS_422 = 2,
        TWJS_421 = 3,
        TWJS_411 = 4,
        TWJS_420 = 5,
        TWJS_410 = 6,
        TWJS_311 = 7
    }
    public enum ICAP_LIGHTPATH
    {
        REFLECTIVE = 0,
        TRANSMISSIVE = 1
    }
    public enum ICAP_LIGHTSOURCE
    {
        RED = 0,
        GREEN = 1,
        BLUE = 2,
        NONE = 3,
        WHITE = 4,
        UV = 5,
        IR = 6
    }
    public enum ICAP_MIRROR
    {
        NONE = 0,
        VERTICAL = 1,
        HORIZONTAL = 2
    }
    public enum ICAP_NOISEFILTER
    {
        NONE = 0,
        AUTO = 1,
        LONEPIXEL = 2,
        MAJORITYRULE = 3
    }
    public enum ICAP_ORIENTATION
    {
        ROT0 = 0,
        ROT90 = 1,
        ROT180 = 2,
        ROT270 = 3,
        AUTO = 4,
        AUTOTEXT = 5,
        AUTOPICTURE = 6,
        PORTRAIT = 0,
        LANDSCAPE = 3
    }
    public enum ICAP_OVERSCAN
    {
        NONE = 0,
        AUTO = 1,
        TOPBOTTOM = 2,
        LEFTRIGHT = 3,
        ALL = 4
    }
    public enum ICAP_PATCHCODESEARCHMODE
    {
        HORZ = 0,
        VERT = 1,
        HORZVERT = 2,
        VERTHORZ = 3
    }
    public enum ICAP_PIXELFLAVOR
    {
        CHOCOLATE = 0,
        VANILLA = 1
    }
    public enum ICAP_PIXELTYPE
    {
        BW = 0,
        GRAY = 1,
        RGB = 2,
        PALETTE = 3,
        CMY = 4,
        CMYK = 5,
        YUV = 6,
        YUVK = 7,
        CIEXYZ = 8,
        LAB = 9,
        SRGB = 10,
        SCRGB = 11,
        INFRARED = 16
    }
    public enum ICAP_PLANARCHUNKY
    {
        CHUNKY = 0,
        PLANAR = 1
    }
    public enum ICAP_SUPPORTEDBARCODETYPES
    {
        TWBT_3OF9 = 0,
        TWBT_2OF5INTERLEAVED = 1,
        TWBT_2OF5NONINTERLEAVED = 2,
        CODE93 = 3,
        CODE128 = 4,
        UCC128 = 5,
        CODABAR = 6,
        UPCA = 7,
        UPCE = 8,
        EAN8 = 9,
        EAN13 = 10,
        POSTNET = 11,
        PDF417 = 12,
        TWBT_2OF5INDUSTRIAL = 13,
        TWBT_2OF5MATRIX = 14,
        TWBT_2OF5DATALOGIC = 15,
        TWBT_2OF5IATA = 16,
        TWBT_3OF9FULLASCII = 17,
        CODABARWITHSTARTSTOP = 18,
        MAXICODE = 19,
        QRCODE = 20
    }
    public enum ICAP_SUPPORTEDSIZES
    {
        NONE = 0,
        A4 = 1,
        JISB5 = 2,
        USLETTER = 3,
        USLEGAL = 4,
        A5 = 5,
        ISOB4 = 6,
        ISOB6 = 7,
        USLEDGER = 9,
        USEXECUTIVE = 10,
        A3 = 11,
        ISOB3 = 12,
        A6 = 13,
        C4 = 14,
        C5 = 15,
        C6 = 16,
        TWSS_4A0 = 17,
        TWSS_2A0 = 18,
        A0 = 19,
        A1 = 20,
        A2 = 21,
        A7 = 22,
        A8 = 23,
        A9 = 24,
        A10 = 25,
        ISOB0 = 26,
        ISOB1 = 27,
        ISOB2 = 28,
        ISOB5 = 29,
        ISOB7 = 30,
        ISOB8 = 31,
        ISOB9 = 32,
        ISOB10 = 33,
        JISB0 = 34,
        JISB1 = 35,
        JISB2 = 36,
        JISB3 = 37,
        JISB4 = 38,
        JISB6 = 39,
        JISB7 = 40,
        JISB8 = 41,
        JISB9 = 42,
        JISB10 = 43,
        C0 = 44,
        C1 = 45,
        C2 = 46,
        C3 = 47,
        C7 = 48,
        C8 = 49,
        C9 = 50,
        C10 = 51,
        USSTATEMENT = 52,
        BUSINESSCARD = 53,
        MAXSIZE = 54
    }
    public enum ICAP_UNITS
    {
        INCHES = 0,
        CENTIMETERS = 1,
        PICAS = 2,
        POINTS = 3,
        TWIPS = 4,
        PIXELS = 5,
        MILLIMETERS = 6
    }
    public enum ICAP_XFERMECH
    {
        NATIVE = 0,
        FILE = 1,
        MEMORY = 2,
        MEMFILE = 4
    }
    public enum LANGUAGE
    {
        USERLOCALE = -1,
        DANISH = 0,
        DUTCH = 1,
        ENGLISH = 2,
        FRENCH_CANADIAN = 3,
        FINNISH = 4,
        FRENCH = 5,
        GERMAN = 6,
        ICELANDIC = 7,
        ITALIAN = 8,
        NORWEGIAN = 9,
        PORTUGUESE = 10,
        SPANISH = 11,
        SWEDISH = 12,
        ENGLISH_USA = 13
    }
    public enum TWRC
    {
        SUCCESS = 0,
        FAILURE = 1,
        CHECKSTATUS = 2,
        CANCEL = 3,
        DSEVENT = 4,
        NOTDSEVENT = 5,
        XFERDONE = 6,
        ENDOFLIST = 7,
        INFONOTSUPPORTED = 8,
        DATANOTAVAILABLE = 9,
        BUSY = 10,
        SCANNERLOCKED = 11
    }
    public enum TWCC
    {
        SUCCESS = 0,
        BUMMER = 1,
        LOWMEMORY = 2,
        NODS = 3,
        MAXCONNECTIONS = 4,
        OPERATIONERROR = 5,
        BADCAP = 6,
        BADPROTOCOL = 9,
        BADVALUE = 10,
        SEQERROR = 11,
        BADDEST = 12,
        CAPUNSUPPORTED = 13,
        CAPBADOPERATION = 14,
        CAPSEQERROR = 15,
        DENIED = 16,
        FILEEXISTS = 17,
        FILENOTFOUND = 18,
        NOTEMPTY = 19,
        PAPERJAM = 20,
        PAPERDOUBLEFEED = 21,
        FILEWRITEERROR = 22,
        CHECKDEVICEONLINE = 23,
        INTERLOCK = 24,
        DAMAGEDCORNER = 25,
        FOCUSERROR = 26,
        DOCTOOLIGHT = 27,
        DOCTOODARK = 28,
        NOMEDIA = 29
    }
    #endregion
}
