using System;

namespace CyraNia.Shared.ImgScan.WIA
{
    // The WIA property values that DeviceSettings and ImageSettings carry, in this namespace; the
    // values are those of the WIA property constants, as the other parts' copies hold them.

    public enum WiaDeviceType
    {
        UnspecifiedDeviceType = 0, ScannerDeviceType = 1, CameraDeviceType = 2, VideoDeviceType = 3
    }

    public enum HardwareConfiguration
    {
        GenericWdmDevice = 1, ScsiDevice = 2, UsbDevice = 4, SerialDevice = 8, ParallelDevice = 16
    }

    public enum ConnectionStatus
    {
        NotConnected = 0, Connected = 1
    }

    public enum WiaItemFlag
    {
        RemovedItemFlag = unchecked((int)0x80000000), FreeItemFlag = 0x00000000, ImageItemFlag = 0x00000001,
        FileItemFlag = 0x00000002, FolderItemFlag = 0x00000004, RootItemFlag = 0x00000008,
        AnalyzeItemFlag = 0x00000010, AudioItemFlag = 0x00000020, DeviceItemFlag = 0x00000040,
        DeletedItemFlag = 0x00000080, DisconnectedItemFlag = 0x00000100, HPanoramaItemFlag = 0x00000200,
        VPanoramaItemFlag = 0x00000400, BurstItemFlag = 0x00000800, StorageItemFlag = 0x00001000,
        TransferItemFlag = 0x00002000, GeneratedItemFlag = 0x00004000, HasAttachmentsItemFlag = 0x00008000,
        VideoItemFlag = 0x00010000
    }

    public enum ImageFormat
    {
        wiaFormatBMP = 0, wiaFormatGIF = 1, wiaFormatJPEG = 2, wiaFormatPNG = 3, wiaFormatTIFF = 4
    }

    public enum TransferCapabilities
    {
        ChildrenSingleScan = 0x00000001
    }

    [Flags]
    public enum DocumentHandlingSelect
    {
        Feeder = 0x00000001, Flatbed = 0x00000002, Duplex = 0x00000004, FrontFirst = 0x00000008,
        BackFirst = 0x00000010, FrontOnly = 0x00000020, BackOnly = 0x00000040, NextPage = 0x00000080,
        Prefeed = 0x00000100, AutoAdvance = 0x00000200, AdvancedDuplex = 0x00000400
    }

    public enum AutoDeskew
    {
        On = 0, Off = 1
    }

    [Flags]
    public enum SuppressPropertyPage
    {
        ScannerItemGeneral = 0x00000001, CameraItemGeneral = 0x00000002, DeviceGeneral = 0x00000004
    }

    [Flags]
    public enum AccessRights
    {
        CanBeDeleted = (int)WiaItemFlag.DeletedItemFlag, Read = (int)WiaItemFlag.ImageItemFlag,
        Write = (int)WiaItemFlag.FileItemFlag, RD = CanBeDeleted | Read, RWD = CanBeDeleted | Read | Write
    }

    public enum Lamp
    {
        On = 0, Off = 1
    }

    public enum MediaType
    {
        Callback = 0x00000080, MultipageFile = 0x00000100, MultipageCallback = 0x00000200
    }

    public enum DataType
    {
        Threshold = 0, Dither = 1, Grayscale = 2, Color = 3, ColorThreshold = 4, ColorDither = 5,
        RawRgb = 6, RawBgr = 7, RawYuv = 8, RawYuvk = 9, RawCmy = 10, RawCmyk = 11
    }

    public enum Planar
    {
        PackedPixel = 0, Planar = 1
    }

    public enum Compression
    {
        None = 0, BiRle4 = 1, BiRle8 = 2, G3 = 3, G4 = 4, Jpeg = 5, Jbig = 6, Jpeg2k = 7, Png = 8
    }

    public enum Preview
    {
        FinalScan = 0, PreviewScan = 1
    }

    public enum ShowPreviewControl
    {
        ShowPreviewControl = 0, DontShowPreviewControl = 1
    }

    public enum HorizontalRegistration
    {
        LeftJustified = 0, Centered = 1, RightJustified = 2
    }

    public enum VerticalRegistration
    {
        TopJustified = 0, Centered = 1, BottomJustified = 2
    }

    public enum OrientationAndRotation
    {
        Portrait = 0, Lanscape = 1, Rot180 = 2, Rot270 = 3
    }

    public enum Mirror
    {
        Mirrored = 0x00000001
    }

    public enum PhotometricInterpretation
    {
        White1 = 0, White0 = 1
    }

    [Flags]
    public enum CurrentIntent
    {
        None = 0x00000000, ImageTypeColor = 0x00000001, ImageTypeGrayscale = 0x00000002,
        ImageTypeText = 0x00000004, ImageTypeMask = 0x0000000F, MinimizeSize = 0x00010000,
        MaximizeQuality = 0x00020000, BestPreview = 0x00040000, SizeMask = 0x000F0000
    }

    public enum FilmScanMode
    {
        ColorSlide = 0, ColorNegative = 1, BwNegative = 2
    }

    public enum SegmentationFilter
    {
        UseSegmentationFilter = 0, DontUseSegmentationFilter = 1
    }

    public enum PreviewType
    {
        AdvancedPreview = 0, BasicPreview = 1
    }

    /// <summary>
    /// WIA_IPS_PAGE_SIZE values; PageSizeAttrib gives each fixed size in thousandths of an inch.
    /// Duplex is no WIA value: the scan engine turns it into Custom, keeping the extents it has.
    /// </summary>
    public enum PageSize
    {
        [PageSizeAttrib(8267f, 11692f)] A4 = 0,
        [PageSizeAttrib(8500f, 11000f)] Letter = 1,
        Custom = 2,
        [PageSizeAttrib(8500f, 14000f)] UsLegal = 3,
        Duplex = -1
    }
}
