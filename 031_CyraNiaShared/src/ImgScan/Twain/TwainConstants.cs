namespace CyraNia.Shared.ImgScan.Twain
{
    // TWAIN constants of the "Twain32.dll" wrapper that the capability classes here and the scan
    // engine use; the values are those of the TWAIN specification. Where the callers name one
    // value two ways, both names stand.

    public enum TWSTATE
    {
        STATE_1 = 1, PreSession = 1,
        STATE_2 = 2, SourceManagerLoaded = 2, Loaded = 2,
        STATE_3 = 3, SourceManagerOpen = 3,
        STATE_4 = 4, SourceOpen = 4, Open = 4,
        STATE_5 = 5, SourceEnabled = 5,
        STATE_6 = 6, TransferReady = 6,
        STATE_7 = 7, Transferring = 7
    }

    public enum TWRC : ushort
    {
        SUCCESS = 0, Success = 0, FAILURE = 1, CHECKSTATUS = 2, CANCEL = 3, DSEVENT = 4,
        NOTDSEVENT = 5, XFERDONE = 6, ENDOFLIST = 7, EndOfList = 7, INFONOTSUPPORTED = 8, DATANOTAVAILABLE = 9
    }

    public enum TWCC : ushort
    {
        SUCCESS = 0, Success = 0, BUMMER = 1, LOWMEMORY = 2, NODS = 3, MAXCONNECTIONS = 4,
        OPERATIONERROR = 5, OperationError = 5, BADCAP = 6, BADPROTOCOL = 9, BADVALUE = 10,
        SEQERROR = 11, BADDEST = 12, CAPUNSUPPORTED = 13, CAPBADOPERATION = 14, CAPSEQERROR = 15,
        DENIED = 16, FILEEXISTS = 17, FILENOTFOUND = 18, NOTEMPTY = 19, PAPERJAM = 20,
        PAPERDOUBLEFEED = 21, FILEWRITEERROR = 22, CHECKDEVICEONLINE = 23
    }

    public enum DG : uint
    {
        CONTROL = 0x0001, IMAGE = 0x0002, AUDIO = 0x0004
    }

    public enum DAT : ushort
    {
        NULL = 0x0000, CAPABILITY = 0x0001, EVENT = 0x0002, IDENTITY = 0x0003, PARENT = 0x0004,
        PENDINGXFERS = 0x0005, SETUPMEMXFER = 0x0006, SETUPFILEXFER = 0x0007, STATUS = 0x0008,
        USERINTERFACE = 0x0009, XFERGROUP = 0x000a, IMAGEINFO = 0x0101, IMAGELAYOUT = 0x0102,
        IMAGEMEMXFER = 0x0103, IMAGENATIVEXFER = 0x0104, IMAGEFILEXFER = 0x0105, ENTRYPOINT = 0x0403
    }

    public enum MSG : ushort
    {
        NULL = 0x0000, GET = 0x0001, GETCURRENT = 0x0002, GETDEFAULT = 0x0003, GETFIRST = 0x0004,
        GETNEXT = 0x0005, SET = 0x0006, RESET = 0x0007, QUERYSUPPORT = 0x0008,
        XFERREADY = 0x0101, CLOSEDSREQ = 0x0102, CLOSEDSOK = 0x0103, DEVICEEVENT = 0x0104,
        OPENDSM = 0x0301, CLOSEDSM = 0x0302, OPENDS = 0x0401, CLOSEDS = 0x0402, USERSELECT = 0x0403,
        DISABLEDS = 0x0501, ENABLEDS = 0x0502, ENABLEDSUIONLY = 0x0503, PROCESSEVENT = 0x0601,
        ENDXFER = 0x0701, STOPFEEDER = 0x0702
    }

    /// <summary>
    /// The operations of a DAT_CAPABILITY triplet.
    /// </summary>
    public enum CAPMSG : ushort
    {
        GET = 0x0001, GETCURRENT = 0x0002, GETDEFAULT = 0x0003, GETFIRST = 0x0004, GETNEXT = 0x0005,
        SET = 0x0006, RESET = 0x0007, QUERYSUPPORT = 0x0008
    }

    /// <summary>
    /// Container types.
    /// </summary>
    public enum TWON : ushort
    {
        TWON_ARRAY = 3, TWON_ENUMERATION = 4, TWON_ONEVALUE = 5, TWON_RANGE = 6
    }

    /// <summary>
    /// Item types.
    /// </summary>
    public enum TWTY : ushort
    {
        TWTY_INT8 = 0, TWTY_INT16 = 1, TWTY_INT32 = 2, TWTY_UINT8 = 3, TWTY_UINT16 = 4, TWTY_UINT32 = 5,
        TWTY_BOOL = 6, TWTY_FIX32 = 7, TWTY_FRAME = 8, TWTY_STR32 = 9, TWTY_STR64 = 10, TWTY_STR128 = 11,
        TWTY_STR255 = 12
    }

    /// <summary>
    /// The capabilities the product negotiates; CapAttrib gives each one's access, container and
    /// item type. CAP_Unknown (no TWAIN id) marks a custom capability given by number.
    /// </summary>
    public enum CAPABILITIES : ushort
    {
        CAP_Unknown = 0,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_INT16, null)] CAP_XFERCOUNT = 0x0001,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_UINT16, typeof(ICAP_PIXELTYPE))] CAP_ICAP_PIXELTYPE = 0x0101,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_UINT16, typeof(ICAP_UNITS))] CAP_UNITS = 0x0102,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_UINT16, typeof(ICAP_XFERMECH))] CAP_XFERMECH = 0x0103,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_FEEDERENABLED = 0x1002,
        [CapAttrib(true, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_FEEDERLOADED = 0x1003,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_AUTOFEED = 0x1007,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_INDICATORS = 0x100b,
        [CapAttrib(true, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_PAPERDETECTABLE = 0x100d,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_AUTOSCAN = 0x1010,
        [CapAttrib(true, TWON.TWON_ONEVALUE, TWTY.TWTY_UINT16, typeof(CAP_DUPLEX))] CAP_DUPLEX = 0x1012,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_DUPLEXENABLED = 0x1013,
        [CapAttrib(true, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_CUSTOMDSDATA = 0x1015,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_AUTOMATICSENSEMEDIUM = 0x103b,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_AUTOBRIGHT = 0x1100,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_FIX32, null)] CAP_BRIGHTNESS = 0x1101,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_FIX32, null)] CAP_CONTRAST = 0x1103,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_UINT16, typeof(ICAP_IMAGEFILEFORMAT))] CAP_IMAGEFILEFORMAT = 0x110c,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_UINT16, typeof(ICAP_ORIENTATION))] CAP_ORIENTATION = 0x1110,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_FIX32, null)] CAP_ICAP_XRESOLUTION = 0x1118,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_FIX32, null)] CAP_ICAP_YRESOLUTION = 0x1119,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_UINT16, typeof(ICAP_SUPPORTEDSIZES))] CAP_SUPPORTEDSIZES = 0x1122,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_INT32, typeof(ICAP_AUTODISCARDBLANKPAGES))] CAP_AUTODISCARDBLANKPAGES = 0x1134,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_AUTOMATICBORDERDETECTION = 0x1150,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_AUTOMATICDESKEW = 0x1151,
        [CapAttrib(false, TWON.TWON_ONEVALUE, TWTY.TWTY_BOOL, null)] CAP_AUTOMATICROTATE = 0x1152
    }

    public enum CAP_DUPLEX
    {
        TWDX_NONE = 0, TWDX_1PASSDUPLEX = 1, TWDX_2PASSDUPLEX = 2
    }

    public enum ICAP_UNITS
    {
        TWUN_INCHES = 0, TWUN_CENTIMETERS = 1, TWUN_PICAS = 2, TWUN_POINTS = 3, TWUN_TWIPS = 4,
        TWUN_PIXELS = 5, TWUN_MILLIMETERS = 6
    }

    public enum ICAP_PIXELTYPE
    {
        TWPT_BW = 0, TWPT_GRAY = 1, TWPT_RGB = 2, RGB = 2, TWPT_PALETTE = 3, TWPT_CMY = 4, TWPT_CMYK = 5,
        TWPT_YUV = 6, TWPT_YUVK = 7, TWPT_CIEXYZ = 8
    }

    public enum ICAP_XFERMECH
    {
        TWSX_NATIVE = 0, NativeTransfer = 0, TWSX_FILE = 1, TWSX_MEMORY = 2, TWSX_FILE2 = 3, TWSX_MEMFILE = 4
    }

    public enum ICAP_IMAGEFILEFORMAT
    {
        TIFF = 0, PICT = 1, BMP = 2, XBM = 3, JFIF = 4, FPX = 5, TIFFMULTI = 6, PNG = 7, SPIFF = 8,
        EXIF = 9, PDF = 10, JP2 = 11, JPX = 13, DEJAVU = 14, PDFA = 15, PDFA2 = 16
    }

    public enum ICAP_ORIENTATION
    {
        TWOR_ROT0 = 0, TWOR_ROT90 = 1, TWOR_ROT180 = 2, TWOR_ROT270 = 3, TWOR_AUTO = 4,
        TWOR_AUTOTEXT = 5, TWOR_AUTOPICTURE = 6
    }

    public enum ICAP_SUPPORTEDSIZES
    {
        TWSS_NONE = 0, TWSS_A4 = 1, TWSS_JISB5 = 2, TWSS_USLETTER = 3, TWSS_USLEGAL = 4, TWSS_A5 = 5,
        TWSS_ISOB4 = 6, TWSS_ISOB6 = 7, TWSS_USLEDGER = 9, TWSS_USEXECUTIVE = 10, TWSS_A3 = 11,
        TWSS_ISOB3 = 12, TWSS_A6 = 13, TWSS_MAXSIZE = 54
    }

    public enum ICAP_AUTODISCARDBLANKPAGES
    {
        TWBP_DISABLE = -2, TWBP_AUTO = -1
    }

    public enum LANGUAGE : ushort
    {
        NONE = 0, USA = 13
    }

    public enum COUNTRY : ushort
    {
        NONE = 0, USA = 1
    }

    /// <summary>TWMF: who owns a memory transfer buffer and how it is referenced.</summary>
    [System.Flags]
    public enum TWMF : uint
    {
        APPOWNS = 0x0001, DSMOWNS = 0x0002, DSOWNS = 0x0004, POINTER = 0x0008, HANDLE = 0x0010
    }

    public enum ICAP_COMPRESSION
    {
        NONE = 0, PACKBITS = 1, GROUP31D = 2, GROUP31DEOL = 3, GROUP32D = 4, GROUP4 = 5, JPEG = 6, LZW = 7,
        JBIG = 8, PNG = 9, RLE4 = 10, RLE8 = 11, BITFIELDS = 12, ZIP = 13, JPEG2000 = 14
    }

    public enum CAP_DEVICEEVENT
    {
        CHECKAUTOMATICCAPTURE = 0, CHECKBATTERY = 1, CHECKDEVICEONLINE = 2, CHECKFLASH = 3, CHECKPOWERSUPPLY = 4,
        CHECKRESOLUTION = 5, DEVICEADDED = 6, DEVICEOFFLINE = 7, DEVICEREADY = 8, DEVICEREMOVED = 9,
        IMAGECAPTURED = 10, IMAGEDELETED = 11, PAPERDOUBLEFEED = 12, PAPERJAM = 13, LAMPFAILURE = 14,
        POWERSAVE = 15, POWERSAVENOTIFY = 16, CUSTOMEVENTS = 0x8000
    }

    public enum TW_PALETTE8
    {
        TWPA_RGB = 0, TWPA_GRAY = 1, TWPA_CMY = 2
    }
}
