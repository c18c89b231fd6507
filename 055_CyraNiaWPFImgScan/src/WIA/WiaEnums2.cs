using System;

namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Property pages that can be suppressed in the device dialogs.
    /// </summary>
    [WiaPropertyId(4124)]
    [Flags]
    public enum SuppressPropertyPage
    {
        /// <summary>
        /// Bits may be combined to suppress several pages at once, e.g. 0x05.
        /// </summary>
        ScannerItemGeneral = 0x00000001,
        CameraItemGeneral = 0x00000002,
        DeviceGeneral = 0x00000004
    }


    /// <summary>
    /// Supported document source types.
    /// </summary>
    public enum DocumentSources
    {
        SingleSided = 0x00000001,
        Flatbed = 0x00000002,
        DoubleSided = 0x00000004
    }

    /// <summary>
    /// Values count up from zero implicitly, so inserting a member renumbers the ones after it.
    /// </summary>
    public enum ImageFormat : int
    {
        wiaFormatBMP = 0,
        wiaFormatGIF,
        wiaFormatJPEG,
        wiaFormatPNG,
        wiaFormatTIFF
    };

    /// <summary>
    /// Specified the source selection of a scanner.
    /// </summary>
    [Flags]
    [WiaPropertyId(3088)]
    public enum DocumentHandlingSelect
    {
        /// <summary>
        /// Bits combine, e.g. Feeder | Duplex = 0x05.
        /// </summary>
        Feeder = 0x00000001,
        Flatbed = 0x00000002,
        Duplex = 0x00000004,
        FrontFirst = 0x00000008,
        BackFirst = 0x00000010,
        FrontOnly = 0x00000020,
        BackOnly = 0x00000040,
        NextPage = 0x00000080,
        Prefeed = 0x00000100,
        AutoAdvance = 0x00000200,
        AdvancedDuplex = 0x00000400
    }

    /// <summary>
    /// Document handling status
    /// </summary>
    [WiaPropertyId(3087)]
    public enum DocumentHandlingStatus
    {
        /// <summary>
        /// Not marked [Flags] though each member is a separate bit; a combined status such as 0x21
        /// prints as a number from ToString.
        /// </summary>
        FeedReady = 0x00000001,
        FlatReady = 0x00000002,
        DupReady = 0x00000004,
        FlatCoverUp = 0x00000008,
        PathCoverUp = 0x00000010,
        PaperJam = 0x00000020,
        FilmTpaReady = 0x00000040,
        StorageReady = 0x00000080,
        StorageFull = 0x00000100,
        MultipleFeed = 0x00000200,
        DeviceAttention = 0x00000400,
        LampErr = 0x00000800
    }

    /// <summary>
    /// Represents the detectable document handling capblities of a WIA device.
    /// </summary>
    [WiaPropertyId(3086)]
    public enum DocumentHandlingCapabilities
    {
        /// <summary>
        /// Like the status enum, these are bit values without [Flags], so test members with a
        /// bitwise AND.
        /// </summary>
        Feed = 0x00000001,
        Flat = 0x00000002,
        Dup = 0x00000004,
        DetectFlat = 0x00000008,
        DetectScan = 0x00000010,
        DetectFeed = 0x00000020,
        DetectDup = 0x00000040,
        DetectFeedAvail = 0x00000080,
        DetectDupAvail = 0x00000100,
        FilmTpa = 0x00000200,
        DetectFilmTpa = 0x00000400,
        Stor = 0x00000800,
        DetectStor = 0x00001000,
        AdvancedDup = 0x00002000
    }

    /// <summary>
    /// Turns the lamp of the device on or off.
    /// </summary>
    [WiaPropertyId(3105)]
    public enum Lamp
    {
        /// <summary>
        /// On is zero, so an unset Lamp value reads as On.
        /// </summary>
        On = 0,
        Off
    }

    /// <summary>
    /// Frame support of the transparency unit.
    /// </summary>
    [WiaPropertyId(3106)]
    public enum TransparencyCapabilities
    {
        DynamicFrameSupport = 0x00000001,
        StaticFrameSupport = 0x00000002
    }

    /// <summary>
    /// Specifies the preview scanning of a WIA device.
    /// </summary>
    [WiaPropertyId(3100)]
    public enum Preview
    {
        /// <summary>
        /// FinalScan is zero and therefore the default.
        /// </summary>
        FinalScan = 0,
        PreviewScan = 1
    }

    /// <summary>
    /// Kind of preview offered by the device.
    /// </summary>
    [WiaPropertyId(3111)]
    public enum PreviewType
    {
        AdvancedPreview = 0,
        BasicPreview = 1
    }

    /// <summary>
    /// Whether the preview control is shown.
    /// </summary>
    [WiaPropertyId(3103)]
    public enum ShowPreviewControl
    {
        /// <summary>
        /// Zero means show, so default(ShowPreviewControl) shows the control.
        /// </summary>
        ShowPreviewControl = 0,
        DontShowPreviewControl = 1
    }

    /// <summary>
    /// Film scan mode.
    /// </summary>
    [WiaPropertyId(3104)]
    public enum FilmScanMode
    {
        ColorSlide = 0,
        ColorNegative = 1,
        BwNegative = 2
    }
}
