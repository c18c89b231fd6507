/*
 * Defines the numeric codes the scan engine works with: argument-type and data-group selectors,
 * container kinds, capability identifiers, and the small value sets of several capabilities. Every
 * enum here has a short or ushort underlying type, so each marshals as two bytes inside a
 * structure. Each member's explicit value is the number it casts to, so reordering members changes
 * nothing, while editing a value changes every use of it. An unset enum field holds 0, which is a
 * named member only where an enum defines one, such as None or LsbFirst.
 */
namespace CyraNia.ScanEngine.Enumerations
{
    #region DAT_*

    /// <summary>
    /// Each value is a distinct single bit (1, 2, 4); default(DataGroup) is 0, which names no
    /// member.
    /// </summary>
    public enum DataGroup : short
    {
        Control = 0x0001,
        Image = 0x0002,
        Audio = 0x0004,
    }

    /// <summary>
    /// The lowest codes run from 0x0001 to 0x000f, image-named members sit in 0x01xx, audio-named
    /// members in 0x02xx, and SetupFileXfer2 at 0x301. Members are not listed in numeric order, so
    /// find a code by its value, not its position.
    /// </summary>
    public enum DataArgumentTypes : ushort
    {
        /// <summary>
        /// Null is 0 and therefore also default(DataArgumentTypes).
        /// </summary>
        Null = 0x0000,
        /// <summary>
        /// 0x8000 is the top bit of the 16-bit range; every other member stays at or below 0x301.
        /// </summary>
        CustomBase = 0x8000,

        AudioFileXfer = 0x201,
        AudioInfo = 0x202,
        AudioNativeXfer = 0x203,
        Capability = 0x0001,
        CustomDSData = 0x000c,
        DeviceEvent = 0x000d,
        Event = 0x0002,
        FileSystem = 0x000e,
        Identity = 0x0003,
        Parent = 0x0004,
        PassThru = 0x000f,
        PendingXfers = 0x0005,
        SetupFileXfer = 0x0007,
        SetupFileXfer2 = 0x301,
        SetupMemXfer = 0x0006,
        Status = 0x0008,
        UserInterface = 0x0009,
        XferGroup = 0x000a,
        TwunkIdentity = 0x000b,
        CieColor = 0x0106,
        ExtImageInfo = 0x010b,
        GrayResponse = 0x0107,
        ImageFileXfer = 0x0105,
        ImageInfo = 0x0101,
        ImageLayout = 0x0102,
        ImageMemXfer = 0x0103,
        ImageNativeXfer = 0x0104,
        JpegCompression = 0x0109,
        Palette8 = 0x010a,
        RGBResponse = 0x0108,
    };
    #endregion

    #region Containers

    /// <summary>
    /// Container kinds run from 3 to 6, plus two sentinels at the top of the byte range (255) and
    /// of the ushort range (65535).
    /// </summary>
    public enum Containers : ushort
    {
        /// <summary>
        /// TWON_ARRAY (rarely used) 
        /// </summary>
        twArray = 3,
        /// <summary>
        /// TWON_ENUMERATION 
        /// </summary>
        twEnum = 4,
        /// <summary>
        /// TWON_ONEVALUE 
        /// </summary>
        twOneValue = 5,
        /// <summary>
        /// TWON_RANGE 
        /// </summary>
        twRange = 6,
        /// <summary>
        /// TWON_DONTCARE8 
        /// </summary>
        twDontCare8 = 255,
        /// <summary>
        /// TWON_DONTCARE16 
        /// </summary>
        twDontCare16 = 65535,

    }




    #endregion

    #region Capability 

    /// <summary>
    /// Cap_XferCount is 0x0001 and four Icap_ members sit at 0x0100–0x0103; the rest are Cap_
    /// members in 0x1000–0x1033 and Icap_ members in 0x1100–0x1153. Skipped numbers have no member,
    /// so (Capability)0x1023 prints as 4131. C# accepts duplicate values, and ToString on a shared
    /// value may return either name, so a new member needs an unused code.
    /// </summary>
    public enum Capability : ushort
    {
        Cap_XferCount = 0x0001,
        Icap_Compression = 0x0100,
        Icap_PixelType = 0x0101,
        Icap_Units = 0x0102,
        Icap_XferMech = 0x0103,

        Cap_Author = 0x1000,
        Cap_Caption = 0x1001,
        Cap_FeederEnabled = 0x1002,
        Cap_FeederLoaded = 0x1003,
        Cap_TimeDate = 0x1004,
        Cap_SupportedCaps = 0x1005,
        Cap_ExtendedCaps = 0x1006,
        Cap_AutoFeed = 0x1007,
        Cap_ClearPage = 0x1008,
        Cap_FeedPage = 0x1009,
        Cap_RewindPage = 0x100a,
        Cap_Indicators = 0x100b,
        Cap_SupportedCapsExt = 0x100c,
        Cap_PaperDetectable = 0x100d,
        Cap_UiControllable = 0x100e,
        Cap_DeviceOnline = 0x100f,
        Cap_AutoScan = 0x1010,
        Cap_ThumbnailsEnabled = 0x1011,
        Cap_Duplex = 0x1012,
        Cap_DuplexEnabled = 0x1013,
        Cap_EnableDsUiOnly = 0x1014,
        Cap_CustomData = 0x1015,
        Cap_Endorser = 0x1016,
        Cap_JobControl = 0x1017,
        Cap_Alarms = 0x1018,
        Cap_AlarmVolume = 0x1019,
        Cap_AutomaticCapture = 0x101a,
        Cap_TimeBeforeFirstCapture = 0x101b,
        Cap_TimeBetweenCaptures = 0x101c,
        Cap_ClearBuffers = 0x101d,
        Cap_MaxBatchBuffers = 0x101e,
        Cap_DeviceTimeDate = 0x101f,
        Cap_PowerSupply = 0x1020,
        Cap_CameraPreviewUi = 0x1021,
        Cap_DeviceEvent = 0x1022,
        Cap_SerialNumber = 0x1024,
        Cap_Printer = 0x1026,
        Cap_PrinterEnabled = 0x1027,
        Cap_PrinterIndex = 0x1028,
        Cap_PrinterMode = 0x1029,
        Cap_PrinterString = 0x102a,
        Cap_PrinterSuffix = 0x102b,
        Cap_Language = 0x102c,
        Cap_FeederAlignment = 0x102d,
        Cap_FeederOrder = 0x102e,
        
        /// <summary>
        /// 0x102f has no member, so Cap_FeederOrder and Cap_ReacquireAllowed are not adjacent
        /// codes.
        /// </summary>
        Cap_ReacquireAllowed = 0x1030,
        
        /// <summary>
        /// 0x1031 is likewise skipped.
        /// </summary>
        Cap_BatteryMinutes = 0x1032,
        Cap_BatteryPercentage = 0x1033,

        Icap_AutoBright = 0x1100,
		Icap_Brightness = 0x1101,
		Icap_Contrast = 0x1103,
		Icap_CustHalftone = 0x1104,
		Icap_ExposureTime = 0x1105,
		Icap_Filter = 0x1106,
		Icap_FlashUsed = 0x1107,
		Icap_Gamma = 0x1108,
		Icap_Hafttones = 0x1109,
		Icap_Highlight = 0x110a,
		Icap_ImageFileFormat = 0x110c,
		Icap_LampState = 0x110d,
		Icap_LightSource = 0x110e,
		Icap_Orientation = 0x1110,
		Icap_PhysicalWidth = 0x1111,
		Icap_PhysicalHeight = 0x1112,
		Icap_Shadow = 0x1113,
		Icap_Frames = 0x1114,
		Icap_XNativeResolution = 0x1116,
		Icap_YNativeResolution = 0x1117,
		Icap_XResolution = 0x1118,
		Icap_YResolution = 0x1119,
		Icap_MaxFrames = 0x111a,
		Icap_Tiles = 0x111b,
		Icap_BitOrder = 0x111c,
		Icap_CcittkFactor = 0x111d,
		Icap_LightPath = 0x111e,
		Icap_PixelFlavor = 0x111f,
		Icap_PlanarChunky = 0x1120,
		Icap_Rotation = 0x1121,
		Icap_SupportedSizes = 0x1122,
		Icap_ThreshHold = 0x1123,
		Icap_XScaling = 0x1124,
		Icap_YScaling = 0x1125,
		Icap_BitOrderCodes = 0x1126,
		Icap_PixelFlavorCodes = 0x1127,
		Icap_JpegPixelType = 0x1128,

		/// <summary>
		/// 0x1129 has no member between Icap_JpegPixelType and Icap_TimeFill.
		/// </summary>
		Icap_TimeFill = 0x112a,
		Icap_BitDepth = 0x112b,
		Icap_BitDepthReduction = 0x112c,
		Icap_UndefinedImageSize = 0x112d,
		Icap_ImageDataset = 0x112e,
		Icap_ExtImageInfo = 0x112f ,
		Icap_MinimumHeight = 0x1130,
		Icap_MinimumWidth = 0x1131,

        /// <summary>
        /// 0x1132–0x1135 have no members before Icap_FlipRotation.
        /// </summary>
        Icap_FlipRotation=0x1136,
        Icap_BarCodeDetectionEnabled=0x1137,
        Icap_SupportedBarCodeTypes=0x1138,
        Icap_BarCodeMaxSearchPriorities=0x1139,
        Icap_BarCodeSearchPriorities=0x113a,
        Icap_BarCodeSearchMode=0x113b,
        Icap_BarCodeMaxRetries=0x113c,
        Icap_BarCodeTimeout=0x113d,
        Icap_ZoomFactor=0x113e,
        Icap_PatchCodeDetectionEnabled=0x113f,
        Icap_SupportedPatchCodeTypes=0x1140,
        Icap_PatchCodeMaxSearchPriorities=0x1141,
        Icap_PatchCodeSearchPriorities=0x1142,
        Icap_PatchCodeSearchMode=0x1143,
        Icap_PatchCodeMaxRetries=0x1144,
        Icap_PatchCodeTimeout=0x1145,
        Icap_FlashUsed2=0x1146,
        Icap_ImageFilter=0x1147,
        Icap_NoiseFilter=0x1148,
        Icap_Overscan=0x1149,

        /// <summary>
        /// 0x114a–0x114f are unassigned after Icap_Overscan.
        /// </summary>
        Icap_AutomaticBorderDetection=0x1150,
        Icap_AutomaticDeskew=0x1151,
        Icap_AutomaticRotate=0x1152,
        Icap_JpegQuality=0x1153,

    }

    /// <summary>
    /// Values run 0–3 in order; Threshold, being 0, is what an unset field holds.
    /// </summary>
    public enum BitDepthReduction : short 
    {
        Threshold = 0,
        Halftones = 1,
        CustHalftone = 2,
        Diffusion = 3,
    }

    /// <summary>
    /// An unset BitOrder reads as LsbFirst (0).
    /// </summary>
    public enum BitOrder : short
    {
        LsbFirst = 0,
        MsbFirst = 1,
    }

    /// <summary>
    /// Auto is 0, so a zero-initialized field holds Auto.
    /// </summary>
    public enum ClearBuffers : short
    {
        Auto = 0,
        Clear = 1,
        NoClear = 2,
    }

    /// <summary>
    /// Codes run consecutively from 0 through 19 with no gaps; any value above 19 has no named
    /// member.
    /// </summary>
    public enum BarCodeSearchPriorites : short
    {
        _3OF9 = 0,
        _2OF5INTERLEAVED = 1,
        _2OF5NONINTERLEAVED = 2,
        CODE93 = 3,
        CODE128 = 4,
        TWBT_UCC128 = 5,
        TWBT_CODABAR = 6,
        TWBT_UPCA = 7,
        TWBT_UPCE = 8,
        TWBT_EAN8 = 9,
        TWBT_EAN13 = 10,
        TWBT_POSTNET = 11,
        TWBT_PDF417 = 12,
        _2OF5INDUSTRIAL = 13,
        _2OF5MATRIX = 14,
        _2OF5DATALOGIC = 15,
        _2OF5IATA = 16,       
        _3OF9FULLASCII = 17,
        _CODABARWITHSTARTSTOP = 18,
        _MAXICODE = 19,
    }

    /// <summary>
    /// Four modes, 0–3; Horz is the zero default.
    /// </summary>
    public enum BarCodeSearchMode : short
    {
        Horz = 0,
        Vert = 1,
        HorzVert = 2,
        VERTHORZ = 3
    }

    /// <summary>
    /// Codes run from 0 through 12 without gaps; None (0) is the default.
    /// </summary>
    public enum Compression : ushort
    {
        None = 0,
	    PackBits = 1,
	    Group31D = 2,
	    Group31DEOL = 3,
	    Group32D = 4,
	    Group34 = 5,
	    JPEG = 6,
	    LZW = 7,
	    JBIG = 8,
	    PNG = 9,
	    RLE4 = 10,
	    RLE8 = 11,
    	BitFields = 12,

    }

    #endregion

}
