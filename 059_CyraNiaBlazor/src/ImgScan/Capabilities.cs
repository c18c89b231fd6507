/*
 * Defines scanner capability codes as a short-backed enum, using the TWAIN container (TWON) and
 * item type (TWTY) names, and tags each code with a CapAttrib. Each tag gives a boolean flag, a
 * container kind (ONEVALUE on every entry here), the item type of the value and, on many entries,
 * the enum type that lists the value's named settings, such as CAP_ALARMS, CAP_CAMERASIDE and
 * CAP_CLEARBUFFERS declared at the end. CAPMSG holds the numeric operation codes for getting,
 * setting, resetting or querying a capability. Taken together, one capability code leads through
 * its attribute to its value type and, where given, to the names its value may take.
 */
namespace CyraNia.Blazor.ImgScan
{
    #region CAPABILITIES
    /// <summary>
    /// List of all the capabilities supported right now.
    /// </summary>
    public enum CAPABILITIES : short
    {
        /// <summary>
        /// NONE is 0, which is also what an unset CAPABILITIES field holds; it is tagged like a
        /// real capability, with an INT16 one-value item.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16)]
        NONE = 0x0,
        /// <summary>
        /// Codes fall into ranges by high byte: 0x0001 stands alone, 0x0100 to 0x0103 form a small
        /// block, the 0x10xx members run up to 0x1046, the 0x11xx members up to 0x1161, and the
        /// 0x12xx range holds the last two. All of them fit the signed 16-bit backing type.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16)]
        CAP_XFERCOUNT = 0x0001,
        /// <summary>
        /// Where a fourth CapAttrib argument appears, it names the enum whose members are the legal
        /// values; entries without it, like CAP_XFERCOUNT above, give only the item type.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_COMPRESSION))]
        ICAP_COMPRESSION = 0x0100,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_PIXELTYPE))]
        ICAP_PIXELTYPE = 0x0101,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_UNITS))]
        ICAP_UNITS = 0x0102,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_XFERMECH))]
        ICAP_XFERMECH = 0x0103,
        /// <summary>
        /// String items use fixed-size TWTY kinds, so CAP_AUTHOR (STR128) and CAP_CAPTION (STR255)
        /// are declared with different string lengths.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.STR128)]
        CAP_AUTHOR = 0x1000,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.STR255)]
        CAP_CAPTION = 0x1001,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_FEEDERENABLED = 0x1002,
        /// <summary>
        /// The first CapAttrib argument is true here for the first time; it is set only on a
        /// minority of entries, such as CAP_FEEDERLOADED, CAP_SUPPORTEDCAPS and the physical,
        /// native-resolution and minimum-size image entries, and false on all others.
        /// </summary>
        [CapAttrib(true, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_FEEDERLOADED = 0x1003,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.STR32)]
        CAP_TIMEDATE = 0x1004,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.UINT16)]
        CAP_SUPPORTEDCAPS = 0x1005,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16)]
        CAP_EXTENDEDCAPS = 0x1006,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_AUTOFEED = 0x1007,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_CLEARPAGE = 0x1008,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_FEEDPAGE = 0x1009,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_REWINDPAGE = 0x100a,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_INDICATORS = 0x100b,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_SUPPORTEDCAPSEXT = 0x100c,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_PAPERDETECTABLE = 0x100d,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_UICONTROLLABLE = 0x100e,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_DEVICEONLINE = 0x100f,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_AUTOSCAN = 0x1010,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_THUMBNAILSENABLED = 0x1011,
        /// <summary>
        /// typeof(CAP_DUPLEX) resolves to the enum type CAP_DUPLEX, not to this member of the same
        /// name, because typeof accepts only a type; the same holds for every entry whose value
        /// enum shares its name.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_DUPLEX))]
        CAP_DUPLEX = 0x1012,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_DUPLEXENABLED = 0x1013,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_ENABLEDSUIONLY = 0x1014,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_CUSTOMDSDATA = 0x1015,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        CAP_ENDORSER = 0x1016,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_JOBCONTROL))]
        CAP_JOBCONTROL = 0x1017,
        /// <summary>
        /// Its value enum CAP_ALARMS numbers its members 0 to 8, which fits the INT16 item type
        /// declared here.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(CAP_ALARMS))]
        CAP_ALARMS = 0x1018,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32)]
        CAP_ALARMVOLUME = 0x1019,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32)]
        CAP_AUTOMATICCAPTURE = 0x101a,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32)]
        CAP_TIMEBEFOREFIRSTCAPTURE = 0x101b,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32)]
        CAP_TIMEBETWEENCAPTURES = 0x101c,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(CAP_CLEARBUFFERS))]
        CAP_CLEARBUFFERS = 0x101d,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        CAP_MAXBATCHBUFFERS = 0x101e,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.STR32)]
        CAP_DEVICETIMEDATE = 0x101f,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_POWERSUPPLY))]
        CAP_POWERSUPPLY = 0x1020,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_CAMERAPREVIEWUI = 0x1021,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(CAP_DEVICEEVENT))]
        CAP_DEVICEEVENT = 0x1022,
        /// <summary>
        /// Values skip 0x1023 and 0x1025 here, and later 0x102f, 0x1031 and others, so codes cannot
        /// be walked by incrementing; Enum.IsDefined or Enum.GetValues tells a listed code from an
        /// unlisted one.
        /// </summary>
        [CapAttrib(true, TWON.ONEVALUE, TWTY.STR255)]
        CAP_SERIALNUMBER = 0x1024,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_PRINTER))]
        CAP_PRINTER = 0x1026,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_PRINTERENABLED = 0x1027,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        CAP_PRINTERINDEX = 0x1028,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_PRINTERMODE))]
        CAP_PRINTERMODE = 0x1029,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.STR255)]
        CAP_PRINTERSTRING = 0x102a,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.STR255)]
        CAP_PRINTERSUFFIX = 0x102b,
        /// <summary>
        /// The value enum here is LANGUAGE, not a type named after the member.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(LANGUAGE))]
        CAP_LANGUAGE = 0x102c,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_FEEDERALIGNMENT))]
        CAP_FEEDERALIGNMENT = 0x102d,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_FEEDERORDER))]
        CAP_FEEDERORDER = 0x102e,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_REACQUIREALLOWED = 0x1030,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32)]
        CAP_BATTERYMINUTES = 0x1032,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16)]
        CAP_BATTERYPERCENTAGE = 0x1033,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(CAP_CAMERASIDE))]
        CAP_CAMERASIDE = 0x1034,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_SEGMENTED))]
        CAP_SEGMENTED = 0x1035,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_CAMERAENABLED = 0x1036,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16)]
        CAP_CAMERAORDER = 0x1037,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_MICRENABLED = 0x1038,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_FEEDERPREP = 0x1039,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_FEEDERPOCKET))]
        CAP_FEEDERPOCKET = 0x103a,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        CAP_AUTOMATICSENSEMEDIUM = 0x103b,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.STR255)]
        CAP_CUSTOMINTERFACEGUID = 0x103c,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.UINT16)]
        CAP_SUPPORTEDCAPSSEGMENTUNIQUE = 0x103d,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.UINT32)]
        CAP_SUPPORTEDDATS = 0x103e,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_DOUBLEFEEDDETECTION))]
        CAP_DOUBLEFEEDDETECTION = 0x103f,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        CAP_DOUBLEFEEDDETECTIONLENGTH = 0x1040,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(CAP_DOUBLEFEEDDETECTIONSENSITIVITY))]
        CAP_DOUBLEFEEDDETECTIONSENSITIVITY = 0x1041,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(CAP_DOUBLEFEEDDETECTIONRESPONSE))]
        CAP_DOUBLEFEEDDETECTIONRESPONSE = 0x1042,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_PAPERHANDLING))]
        CAP_PAPERHANDLING = 0x1043,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(CAP_INDICATORSMODE))]
        CAP_INDICATORSMODE = 0x1044,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        CAP_PRINTERVERTICALOFFSET = 0x1045,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32)]
        CAP_POWERSAVETIME = 0x1046,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_AUTOBRIGHT = 0x1100,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_BRIGHTNESS = 0x1101,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_CONTRAST = 0x1103,
        /// <summary>
        /// ICAP_CUSTHALFTONE is the only entry with a UINT8 item type.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT8)]
        ICAP_CUSTHALFTONE = 0x1104,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_EXPOSURETIME = 0x1105,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_FILTER))]
        ICAP_FILTER = 0x1106,
        /// <summary>
        /// This entry and ICAP_FLASHUSED2 at 0x1146 both take their values from the ICAP_FLASHUSED2
        /// enum, so the two codes share one value set.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_FLASHUSED2))]
        ICAP_FLASHUSED = 0x1107, //deprecated, kept for backwards compatibility
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_GAMMA = 0x1108,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.STR32)]
        ICAP_HAFTTONES = 0x1109,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_HIGHLIGHT = 0x110a,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_IMAGEFILEFORMAT))]
        ICAP_IMAGEFILEFORMAT = 0x110C,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_LAMPSTATE = 0x110D,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_LIGHTSOURCE))]
        ICAP_LIGHTSOURCE = 0x110e,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_ORIENTATION))]
        ICAP_ORIENTATION = 0x1110,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_PHYSICALWIDTH = 0x1111,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_PHYSICALHEIGHT = 0x1112,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_SHADOW = 0x1113,
        /// <summary>
        /// ICAP_FRAMES is the only entry whose item type is FRAME rather than a number, boolean or
        /// string.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FRAME)]
        ICAP_FRAMES = 0x1114,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_XNATIVERESOLUTION = 0x1116,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_YNATIVERESOLUTION = 0x1117,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_XRESOLUTION = 0x1118,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_YRESOLUTION = 0x1119,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16)]
        ICAP_MAXFRAMES = 0x111a,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_TILES = 0x111b,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_BITORDER))]
        ICAP_BITORDER = 0x111c,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16)]
        ICAP_CCITTKFACTOR = 0x111d,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_LIGHTPATH))]
        ICAP_LIGHTPATH = 0x111e,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_PIXELFLAVOR))]
        ICAP_PIXELFLAVOR = 0x111f,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_PLANARCHUNKY))]
        ICAP_PLANARCHUNKY = 0x1120,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_ROTATION = 0x1121,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_SUPPORTEDSIZES))]
        ICAP_SUPPORTEDSIZES = 0x1122,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_THRESHOLD = 0x1123,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_XSCALING = 0x1124,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_YSCALING = 0x1125,
        /// <summary>
        /// ICAP_BITORDERCODES reuses the ICAP_BITORDER value enum, just as ICAP_PIXELFLAVORCODES
        /// below reuses ICAP_PIXELFLAVOR; each pair differs only in its code.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_BITORDER))]
        ICAP_BITORDERCODES = 0x1126,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_PIXELFLAVOR))]
        ICAP_PIXELFLAVORCODES = 0x1127,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_JPEGPIXELTYPE))]
        ICAP_JPEGPIXELTYPE = 0x1128,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16)]
        ICAP_TIMEFILL = 0x112A,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16)]
        ICAP_BITDEPTH = 0x112B,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_BITDEPTHREDUCTION))]
        ICAP_BITDEPTHREDUCTION = 0x112C,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_UNDEFINEDIMAGESIZE = 0x112D,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        ICAP_IMAGEDATASET = 0x112E,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_EXTIMAGEINFO = 0x112F,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_MINIMUMHEIGHT = 0x1130,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_MINIMUMWIDTH = 0x1131,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32, typeof(ICAP_AUTODISCARDBLANKPAGES))]
        ICAP_AUTODISCARDBLANKPAGES = 0x1134,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT32, typeof(ICAP_FLIPROTATION))]
        ICAP_FLIPROTATION = 0x1136,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_BARCODEDETECTIONENABLED = 0x1137,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_SUPPORTEDBARCODETYPES))]
        ICAP_SUPPORTEDBARCODETYPES = 0x1138,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        ICAP_BARCODEMAXSEARCHPRIORITIES = 0x1139,
        /// <summary>
        /// Search priorities draw their values from the ICAP_SUPPORTEDBARCODETYPES enum, the same
        /// set as the supported barcode types entry.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_SUPPORTEDBARCODETYPES))]
        ICAP_BARCODESEARCHPRIORITIES = 0x113A,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_BARCODESEARCHMODE))]
        ICAP_BARCODESEARCHMODE = 0x113B,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        ICAP_BARCODEMAXRETRIES = 0x113C,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        ICAP_BARCODETIMEOUT = 0x113D,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16)]
        ICAP_ZOOMFACTOR = 0x113E,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_PATCHCODEDETECTIONENABLED = 0x113F,
        /// <summary>
        /// This entry and ICAP_PATCHCODESEARCHPRIORITIES both use the TWEI_PATCHCODE enum for their
        /// values.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(TWEI_PATCHCODE))]
        ICAP_SUPPORTEDPATCHCODETYPES = 0x1140,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        ICAP_PATCHCODEMAXSEARCHPRIORITIES = 0x1141,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(TWEI_PATCHCODE))]
        ICAP_PATCHCODESEARCHPRIORITIES = 0x1142,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_PATCHCODESEARCHMODE))]
        ICAP_PATCHCODESEARCHMODE = 0x1143,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        ICAP_PATCHCODEMAXRETRIES = 0x1144,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT32)]
        ICAP_PATCHCODETIMEOUT = 0x1145,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_FLASHUSED2))]
        ICAP_FLASHUSED2 = 0x1146,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_IMAGEFILTER))]
        ICAP_IMAGEFILTER = 0x1147,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_NOISEFILTER))]
        ICAP_NOISEFILTER = 0x1148,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_OVERSCAN))]
        ICAP_OVERSCAN = 0x1149,
        [CapAttrib(true, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_AUTOMATICBORDERDETECTION = 0x1150,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_AUTOMATICDESKEW = 0x1151,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_AUTOMATICROTATE = 0x1152,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(ICAP_JPEGQUALITY))]
        ICAP_JPEGQUALITY = 0x1153,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_FEEDERTYPE))]
        ICAP_FEEDERTYPE = 0x1154,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_ICCPROFILE))]
        ICAP_ICCPROFILE = 0x1155,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_AUTOSIZE))]
        ICAP_AUTOSIZE = 0x1156,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_AUTOMATICCROPUSESFRAME = 0x1157,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_AUTOMATICLENGTHDETECTION = 0x1158,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_AUTOMATICCOLORENABLED = 0x1159,
        /// <summary>
        /// This entry reuses the ICAP_PIXELTYPE value enum, the same one ICAP_PIXELTYPE at 0x0101
        /// uses.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_PIXELTYPE))]
        ICAP_AUTOMATICCOLORNONCOLORPIXELTYPE = 0x115A,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.BOOL)]
        ICAP_COLORMANAGEMENTENABLED = 0x115B,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_IMAGEMERGE))]
        ICAP_IMAGEMERGE = 0x115C,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.FIX32)]
        ICAP_IMAGEMERGEHEIGHTTHRESHOLD = 0x115D,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16)]
        ICAP_SUPPORTEDEXTIMAGEINFO = 0x115E,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_FILMTYPE))]
        ICAP_FILMTYPE = 0x115F,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_MIRROR))]
        ICAP_MIRROR = 0x1160,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.UINT16, typeof(ICAP_JPEGSUBSAMPLING))]
        ICAP_JPEGSUBSAMPLING = 0x1161,
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16)]
        ACAP_AUDIOFILEFORMAT = 0x1201,
        /// <summary>
        /// ACAP_XFERMECH shares the ICAP_XFERMECH value enum but is declared with an INT16 item,
        /// while ICAP_XFERMECH is declared UINT16.
        /// </summary>
        [CapAttrib(false, TWON.ONEVALUE, TWTY.INT16, typeof(ICAP_XFERMECH))]
        ACAP_XFERMECH = 0x1202,
    }
    #endregion
    #region Enumeration for CAPMSG
    /// <summary>
    /// These are the various MSGs(Operation Triplets)for the message
    /// type DAT_CAPABILITY(see Page 234 of the DataSource Manager Guide).
    /// </summary>
    public enum CAPMSG : short
    {
        /// <summary>
        /// Each operation code is set explicitly from 1 to 8, so reordering members leaves the
        /// numbers unchanged, while editing a value changes which operation that name stands for.
        /// </summary>
        GET = 0x1,
        GETCURRENT = 0x2,
        GETDEFAULT = 0x3,
        GETFIRST = 0x4,
        GETNEXT = 0x5,
        SET = 0x6,
        RESET = 0x7,
        /// <summary>
        /// QUERYSUPPORT, 8, is the highest code; no member has the value 0, so default(CAPMSG)
        /// matches none of the named operations.
        /// </summary>
        QUERYSUPPORT = 0x8
    }
    #endregion
    #region enumeration for cap values
    /// <summary>
    /// CAP_ALARMS, CAP_CAMERASIDE and CAP_CLEARBUFFERS give no explicit values and keep the default
    /// int backing, so members count up from 0 in declaration order and reordering them changes
    /// their numbers.
    /// </summary>
    public enum CAP_ALARMS
    {
        TWAL_ALARM,//A general alarm condition number is issued.
        TWAL_FEEDERERROR,//The ADF has encountered an error condition.
        TWAL_FEEDERWARNING,//The ADF indicates a warning
        TWAL_BARCODE,//Decoded bar code value in FIX32 format
        TWAL_DOUBLEFEED,//The ADF has detected multiple sheets fed from the hopper.
        TWAL_JAM,//A condition has occurred that has caused the feeder to be out of paper (pick failure).
        TWAL_PATCHCODE,//When using automatic capture, we need a way to communicate that a specific patch code has been decoded so application software can further operate on the image.
        TWAL_POWER,//The power supply cable is disconnected or otherwise removed from the system.
        /// <summary>
        /// TWAL_SKEW, the ninth member, has value 8: TWAL_ALARM is 0 and each following member adds
        /// 1.
        /// </summary>
        TWAL_SKEW//The ADF has detected a skewed sheet fed from the hopper.
    }
    /// <summary>
    /// TWCS_BOTH is 0, TWCS_TOP 1 and TWCS_BOTTOM 2; CAPABILITIES.CAP_CAMERASIDE declares these as
    /// an INT16 item.
    /// </summary>
    public enum CAP_CAMERASIDE
    {
        TWCS_BOTH,
        TWCS_TOP,
        TWCS_BOTTOM
    }
    /// <summary>
    /// TWCB_AUTO is 0, TWCB_CLEAR 1 and TWCB_NOCLEAR 2, so an unset CAP_CLEARBUFFERS field equals
    /// TWCB_AUTO.
    /// </summary>
    public enum CAP_CLEARBUFFERS
    {
        TWCB_AUTO,
        TWCB_CLEAR,
        TWCB_NOCLEAR
    }
}
#endregion
