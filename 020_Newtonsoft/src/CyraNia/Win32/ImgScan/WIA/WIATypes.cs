/*
 * Integer-backed enumerations for scanner and camera image acquisition: device kinds, document
 * sources, scan intents, item flags, access rights, and feeder, transparency and registration
 * settings. Some are bit sets whose members are distinct powers of two, meant to be OR-combined.
 * Others are plain choices numbered from zero in declaration order. ScanTypes and ScanQualityTypes
 * use the same low and high bit ranges as CurrentIntent, so their values can be combined into one
 * intent value.
 */
using System;
using Annotations;

namespace CyraNia.Win32.ImgScan.WIA
{
    /// <summary>
    /// Wia Device Type
    /// </summary>
    [Priority(5)]
    public enum WiaDeviceType : int
    {
        /// <summary>
        /// Zero is UnspecifiedDeviceType, so an unset field of this type reads as unspecified.
        /// </summary>
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3,
    }
    /// <summary>
    /// Same names and numbers as WiaDeviceType, so casting through int keeps the meaning, e.g.
    /// CameraDeviceType 2 maps to CameraDeviceType 2.
    /// </summary>
    public enum DeviceTypes : int
    {
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3,
    }
    /// <summary>
    /// documents handling capabilities(feeder, flatbed)
    /// </summary>
    public enum DocumentSources : int
    {
        /// <summary>
        /// Powers of two without a Flags attribute, so sources still OR together, e.g. SingleSided
        /// | DoubleSided gives 5, and 0 has no name.
        /// </summary>
        SingleSided = 1,
        Flatbed = 2,
        DoubleSided = 4,
    }
    /// <summary>
    /// selecting color scale
    /// </summary>
    public enum ScanTypes : int
    {
        /// <summary>
        /// These bits equal CurrentIntent's ImageType members, e.g. Grayscale 2 matches
        /// ImageTypeGrayscale 2.
        /// </summary>
        None = 0,
        Color = 1,
        Grayscale = 2,
        Text = 4,
    }
    /// <summary>
    /// selecting scan quality (size, quality, preview)
    /// </summary>
    public enum ScanQualityTypes : int
    {
        None = 0,
        /// <summary>
        /// 1 &lt;&lt; 16 is 0x10000, matching CurrentIntent.MinimizeSize, and the next two follow
        /// at 0x20000 and 0x40000; combined with ScanTypes, Color | MaximizeQuality gives 0x20001
        /// with no overlap.
        /// </summary>
        MinimizeSize = (1 << 16),
        MaximizeQuality = (1 << 17),
        BestPreview = (1 << 18),
    }
    /// <summary>
    /// device hardware connection type
    /// </summary>
    [Priority(11)]
    public enum HardwareConfiguration : int
    {
        /// <summary>
        /// One bit per connection kind, from 1 up to 16; there is no zero member.
        /// </summary>
        GenericWdmDevice = (1 << 0),
        ScsiDevice = (1 << 1),
        UsbDevice = (1 << 2),
        SerialDevice = (1 << 3),
        ParallelDevice = (1 << 4),
    }
    /// <summary>
    /// device connection state
    /// </summary>
    [Priority(1027)]
    public enum ConnectionStatus : int
    {
        NotConnected = 0,
    Connected = 1,
    }
    [Priority(4101)]
    public enum WiaItemFlag : int
    {
        /// <summary>
        /// 0x80000000 exceeds int.MaxValue, so unchecked stores it as the sign bit, int.MinValue,
        /// and any flag set holding it is negative; FreeItemFlag 0 means no bits set.
        /// </summary>
        RemovedItemFlag = unchecked((int)0x80000000),
        FreeItemFlag = 0,
        ImageItemFlag = 0x00000001,
        FileItemFlag = 0x00000002,
        FolderItemFlag = 0x00000004,
        RootItemFlag = 0x00000008,
        AnalyzeItemFlag = 0x00000010,
        AudioItemFlag = 0x00000020,
        DeviceItemFlag = 0x00000040,
        DeletedItemFlag = 0x00000080,
        DisconnectedItemFlag = 0x00000100,
        HPanoramaItemFlag = 0x00000200,
        VPanoramaItemFlag = 0x00000400,
        BurstItemFlag = 0x00000800,
        StorageItemFlag = 0x00001000,
        TransferItemFlag = 0x00002000,
        GeneratedItemFlag = 0x00004000,
        HasAttachmentsItemFlag = 0x00008000,
        VideoItemFlag = 0x00010000,
    }
    /// <summary>
    /// image format selecting
    /// </summary>
    public enum ImageFormat : int
    {
        /// <summary>
        /// Values come from position, 0 through 4, so inserting a member renumbers the ones after
        /// it.
        /// </summary>
        wiaFormatBMP,
        wiaFormatGIF,
        wiaFormatJPEG,
        wiaFormatPNG,
        wiaFormatTIFF
    }
    [Priority(6169)]
    public enum TransferCapabilities
    {
        ChildrenSingleScan = 1,
    }
    [Flags]
    [Priority(3086)]
    public enum DocumentHandlingCapabilities
    {
        /// <summary>
        /// This device has an automatic document feeder
        /// </summary>
        Feed = 0x00000001,

        /// <summary>
        /// This device has a flatbed scanner
        /// </summary>
        Flat = 0x00000002,

        Dup = 0x00000004,

        /// <summary>
        /// Detect the contents of the flatbed scanner
        /// </summary>
        DetectFlat = 0x00000008,

        /// <summary>
        /// Detect the contents of the automatic document feed
        /// </summary>
        DetectScan = 0x00000010,

        /// <summary>
        /// Detect if there's paper in the automatic document feed
        /// </summary>
        DetectFeed = 0x00000020,

        DetectDup = 0x00000040,

        DetectFeedAvail = 0x00000080,

        DetectDupAvail = 0x00000100,
        /// <summary>
        /// Bits keep doubling up to AdvancedDup 0x2000, giving fourteen distinct bits from 0x1, so
        /// tests with &amp; on one capability never pick up another.
        /// </summary>
        FilmTpa = 0x00000200,
        DetectFilmTpa = 0x00000400,
        Stor = 0x00000800,
        DetectStor = 0x00001000,
        AdvancedDup = 0x00002000
    }
    [Flags]
    [Priority(3088)]
    public enum DocumentHandlingSelect
    {
        /// <summary>
        /// Eleven single bits from 0x1 to 0x400, e.g. Feeder | Duplex gives 5.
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
        AdvancedDuplex = 0x00000400,
    }
    [Priority(3107)]
    public enum AutoDeskew
    {
        /// <summary>
        /// On is 0, so the default value of this type is On, not Off.
        /// </summary>
        On,
        Off
    }
    [Flags]
    [Priority(4124)]
    public enum SuppressPropertyPage
    {
        ScannerItemGeneral = 1,
        CameraItemGeneral = 2,
        DeviceGeneral = 4,
    }
    [Flags]
    [Priority(4102)]
    public enum AccessRights
    {
        Read = 1,
        Write = 2,
        CanBeDeleted = 0x00000080,
        /// <summary>
        /// The leading 0 adds nothing: RD is 1 | 0x80 = 0x81 and RWD is 1 | 2 | 0x80 = 0x83.
        /// </summary>
        RD = 0 | Read | CanBeDeleted,
        RWD = 0 | Read | Write | CanBeDeleted,
    }

    [Priority(3105)]
    public enum Lamp
    {
        On,
        Off
    }
    [Priority(4108)]
    public enum MediaType
    {
        Callback = 0x00000080,
        MultipageFile = 0x00000100,
        MultipageCallback = 0x00000200,
    }
    [Priority(4111)]
    public enum Planar
    {
        /// <summary>
        /// PackedPixel is 0; the member Planar shares the type's name and is written Planar.Planar.
        /// </summary>
        PackedPixel,
        Planar,
    }
    [Priority(3100)]
    public enum Preview
    {
        FinalScan,
        PreviewScan,
    }
    [Priority(3103)]
    public enum ShowPreviewControl
    {
        /// <summary>
        /// The first member shares the type's name and is 0, the default.
        /// </summary>
        ShowPreviewControl,
        DontShowPreviewControl,
    }
    [Priority(3107)]
    [Priority(3101)]
    public enum Transparency
    {
        /// <summary>
        /// Single bits from 0x1 to 0x8 without a Flags attribute, so ToString prints a combined
        /// value as a number.
        /// </summary>
        LightSourcePresentDetect = 0x00000001,
        LightSourcePresent = 0x00000002,
        LightSourceDetectReady = 0x00000004,
        LightSourceReady = 0x00000008,
    }
    [Priority(3106)]
    public enum TransparencyCapabilities
    {
        DynamicFrameSupport = 1,
        StaticFrameSupport = 2,
    }
    [Flags]
    [Priority(3102)]
    public enum TransparencySelect
    {
        Select = 1,
        Positive = 2,
        Negative = 4,
    }
    [Priority(3087)]
    public enum DocumentHandlingStatus
    {
        /// <summary>
        /// Twelve status bits, 0x1 to 0x800, e.g. FeedReady | PaperJam reads 0x21.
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
        LampErr = 0x00000800,
    }
    [Priority(3079)]
    [Priority(3078)]
    public enum HorizontalRegistration
    {
        /// <summary>
        /// Centered is 1 here and in VerticalRegistration, but the two are distinct types and need
        /// a cast to compare.
        /// </summary>
        LeftJustified,
        Centered,
        RightJustified,
    }
    [Priority(3080)]
    public enum VerticalRegistration
    {
        TopJustified,
        Centered,
        BottomJustified,
    }
    [Priority(6157)]
    [Priority(6156)]
    public enum OrientationAndRotation
    {
        Portrait = 0,
        Lanscape = 1,
        Rot180 = 2,
        Rot270 = 3,
    }
    [Priority(6158)]
    public enum Mirror
    {
        Mirrored = 1,
    }
    [Priority(6153)]
    public enum PhotometricInterpretation
    {
        White1=0,
        White0,
    }
    [Flags]
    [Priority(6146)]
    public enum CurrentIntent
    {
        None = 0,
        ImageTypeColor = 0x00000001,
        ImageTypeGrayscale = 0x00000002,
        ImageTypeText = 0x00000004,
        /// <summary>
        /// Bits 0..3 will be used as a mask for intent types since
        /// they are orthogonal.
        /// </summary>
        ImageTypeMask = 0x0000000F,

        /// <summary>
        /// This bit requests the driver minimize scan time and data size
        /// </summary>
        MinimizeSize = 0x00010000,

        /// <summary>
        /// This bit requests the driver deliver a higher quality scan (slower)
        /// </summary>
        MaximizeQuality = 0x00020000,

        /// <summary>
        /// This bit requests the driver for a quicker preview (faster)
        /// </summary>
        BestPreview = 0x00040000,
        /// <summary>
        /// SizeMask covers bits 16 to 19 as ImageTypeMask covers 0 to 3; for 0x20002, &amp;
        /// ImageTypeMask gives 2, ImageTypeGrayscale, and &amp; SizeMask gives 0x20000,
        /// MaximizeQuality.
        /// </summary>
        SizeMask = 0x000F0000,
    }
    [Priority(3104)]
    public enum FilmScanMode
    {
        ColorSlide,
        ColorNegative,
        BwNegative,
    }
    [Priority(6164)]
    public enum SegmentationFilter
    {
        UseSegmentationFilter,
        DontUseSegmentationFilter,
    }
    [Priority(3111)]
    public enum PreviewType
    {
        AdvancedPreview,
        BasicPreview,
    }
}
