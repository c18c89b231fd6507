namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Light source capabilities of the transparency unit.
    /// </summary>
    [WiaPropertyId(3107)]
    [WiaPropertyId(3101)]
    public enum Transparency
    {
        /// <summary>
        /// One enum serves both property ids, so both use these bit values.
        /// </summary>
        LightSourcePresentDetect = 0x00000001,          // Indicates if a light source is present in the device and if this information can be detected using software.
        LightSourcePresent = 0x00000002,                        // Indicates if a light source is present in the device.
        LightSourceDetectReady = 0x00000004,            // Indicates if the light source can provide event notification when it is ready to acquire an image.
        LightSourceReady = 0x00000008,                                  // Indicates if the light source is ready to be used.
    }

    [WiaPropertyId(3102)]
    public enum TransparencySelect
    {
        Select = 0x00000001,
        Positive = 0x00000002,
        Negative = 0x00000004
    }

    /// <summary>
    /// Transfer capabilities of the item.
    /// </summary>
    [WiaPropertyId(6169)]
    public enum TransferCapabilities
    {
        ChildrenSingleScan = 1
    }
    [WiaPropertyId(6158)]
    public enum Mirror
    {
        Mirrored = 1
    }

    /// <summary>
    /// Specifies values that correspond with the WIA_IPA_TYMED property.
    /// </summary>
    [WiaPropertyId(4108)]
    public enum MediaType
    {
        /// <summary>
        /// No member is zero, so default(MediaType) has no name.
        /// </summary>
        Callback = 0x00000080,
        MultipageFile = 0x00000100,
        MultipageCallback = 0x00000200
    }

    /// <summary>
    /// Specifies values that correspond with the WIA_IPA_DATATYPE property. The WIA_IPA_DATATYPE 
    /// property is used by a WIA application to select the data type in which an
    /// image is transferred.
    /// </summary>
    [WiaPropertyId(4103)]
    public enum DataType
    {
        /// <summary>
        /// Values count up from zero implicitly, e.g. RawRgb is 6; inserting a member shifts
        /// everything after it.
        /// </summary>
        Threshold = 0,
        Dither,
        Grayscale,
        Color,
        ColorThreshold,
        ColorDither,
        RawRgb,
        RawBgr,
        RawYuv,
        RawYuvk,
        RawCmy,
        RawCmyk
    }
    [WiaPropertyId(4111)]
    public enum Planar
    {
        PackedPixel=0,
        Planar=1
    }

    [WiaPropertyId(6153)]
    public enum PhotometricInterpretation
    {
        White1=0,
        White0=1
    }

    /// <summary>
    /// Specifies values that correspond to the WIA_IPA_COMPRESSION.
    /// </summary>
    [WiaPropertyId(4107)]
    public enum Compression
    { 
        /// <summary>
        /// Numbers are explicit, so members can be reordered without changing stored values.
        /// </summary>
        None=0,
        BiRle4=1,
        BiRle8=2,
        G3=3,
        G4=4,
        Jpeg=5,
        Jbig=6,
        Jpeg2k=7,
        Png=8
    }

    [WiaPropertyId(4101)]
    public enum WiaItemFlag
    {
        /// <summary>
        /// 0x80000000 is a uint literal above int.MaxValue, so unchecked is needed to store it as
        /// int.MinValue.
        /// </summary>
        RemovedItemFlag = unchecked((int)0x80000000), // This item was removed
        /// <summary>
        /// Zero has no bits, so HasFlag(FreeItemFlag) is true for every value.
        /// </summary>
        FreeItemFlag = 0x00000000, // This item has no special properties
        /// <summary>
        /// Bit values without [Flags]; a combination such as ImageItemFlag | FileItemFlag = 0x03
        /// has no member name.
        /// </summary>
        ImageItemFlag = 0x00000001, // This item is an image 
        FileItemFlag = 0x00000002, // This item is a file 
        FolderItemFlag = 0x00000004, // This item is a folder 
        RootItemFlag = 0x00000008, // This item is the root folder 
        AnalyzeItemFlag = 0x00000010, // Instructs the driver to analyze this item 
        AudioItemFlag = 0x00000020, // This item can produce audio data 
        DeviceItemFlag = 0x00000040, // This is the top-level item for a device 
        DeletedItemFlag = 0x00000080, // This item was deleted from the device 
        DisconnectedItemFlag = 0x00000100, // This item was disconnected
        HPanoramaItemFlag = 0x00000200, // This item is a horizontal panorama image/folder 
        VPanoramaItemFlag = 0x00000400, // This item is a vertical panorama image/folder 
        BurstItemFlag = 0x00000800, // This item is a burst image or folder 
        StorageItemFlag = 0x00001000, // This item is a raw storage item 
        TransferItemFlag = 0x00002000, // This item is currently transfering its data 
        GeneratedItemFlag = 0x00004000, // This item was created by the driver, not the device 
        HasAttachmentsItemFlag = 0x00008000, //This item has attached data 
        VideoItemFlag = 0x00010000  // This item is a video clip 
    }

    [WiaPropertyId(6156)]
    [WiaPropertyId(6157)]
    public enum OrientationAndRotation
    {
        /// <summary>
        /// Shared by both property ids; zero, Portrait, is the default.
        /// </summary>
        Portrait=0,
        Lanscape=1,
        Rot180=2,
        Rot270=3
    }

    [WiaPropertyId(6164)]
    public enum SegmentationFilter
    {
        /// <summary>
        /// Zero means use the filter, so the default turns it on.
        /// </summary>
        UseSegmentationFilter=0,
        DontUseSegmentationFilter=1
    }
}
