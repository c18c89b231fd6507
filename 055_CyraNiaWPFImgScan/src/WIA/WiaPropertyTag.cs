using System;
using System.Collections;
using Helper = CyraNia.Utilities.Reflection.Helper;

namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// The item properties ImageSettings passes on by name (written from its callers); each tag is
    /// the name of its property, which ReadOnly looks the attribute up by.
    /// </summary>
    internal static class WiaPropertyTag
    {
        public const string AccessRights = "AccessRights";
        public const string AppColorMapping = "AppColorMapping";
        public const string AutoDeskew = "AutoDeskew";
        public const string AutoOff = "AutoOff";
        public const string BitsPerChannel = "BitsPerChannel";
        public const string Brightness = "Brightness";
        public const string BufferSize = "BufferSize";
        public const string BytesPerLine = "BytesPerLine";
        public const string ChannelsPerPixel = "ChannelsPerPixel";
        public const string ColorProfile = "ColorProfile";
        public const string Compression = "Compression";
        public const string Contrast = "Contrast";
        public const string CurrentIntent = "CurrentIntent";
        public const string CurrentIntents = "CurrentIntents";
        public const string DataType = "DataType";
        public const string Depth = "Depth";
        public const string DeskewX = "DeskewX";
        public const string DeskewY = "DeskewY";
        public const string DocumentHandlingSelect = "DocumentHandlingSelect";
        public const string FilenameExtension = "FilenameExtension";
        public const string FilmNodeName = "FilmNodeName";
        public const string FilmScanMode = "FilmScanMode";
        public const string Format = "Format";
        public const string FullItemName = "FullItemName";
        public const string GammaCurves = "GammaCurves";
        public const string HorizontalExtent = "HorizontalExtent";
        public const string HorizontalOpticalResolution = "HorizontalOpticalResolution";
        public const string HorizontalResolution = "HorizontalResolution";
        public const string HorizontalScaling = "HorizontalScaling";
        public const string HorizontalStartPosition = "HorizontalStartPosition";
        public const string IcmProfileName = "IcmProfileName";
        public const string Invert = "Invert";
        public const string ItemCategory = "ItemCategory";
        public const string ItemFlags = "ItemFlags";
        public const string ItemName = "ItemName";
        public const string ItemSize = "ItemSize";
        public const string ItemTime = "ItemTime";
        public const string ItemsStored = "ItemsStored";
        public const string Lamp = "Lamp";
        public const string MaxHorizontalSize = "MaxHorizontalSize";
        public const string MaxVerticalSize = "MaxVerticalSize";
        public const string MediaType = "MediaType";
        public const string MinBufferSize = "MinBufferSize";
        public const string MinHorizontalSize = "MinHorizontalSize";
        public const string MinVerticalSize = "MinVerticalSize";
        public const string Mirror = "Mirror";
        public const string NumberOfLines = "NumberOfLines";
        public const string Orientation = "Orientation";
        public const string PageHeight = "PageHeight";
        public const string PageSize = "PageSize";
        public const string PageWidth = "PageWidth";
        public const string Pages = "Pages";
        public const string PhotometricInterpretation = "PhotometricInterpretation";
        public const string PixelsPerLine = "PixelsPerLine";
        public const string Planar = "Planar";
        public const string PreferredFormat = "PreferredFormat";
        public const string Preview = "Preview";
        public const string PreviewType = "PreviewType";
        public const string RawBitsPerChannel = "RawBitsPerChannel";
        public const string RegionType = "RegionType";
        public const string Rotation = "Rotation";
        public const string Segmentation = "Segmentation";
        public const string SheetFeederRegistration = "SheetFeederRegistration";
        public const string ShowPreviewControl = "ShowPreviewControl";
        public const string StreamCompatibilityID = "StreamCompatibilityID";
        public const string SupportsChildItemCreation = "SupportsChildItemCreation";
        public const string SuppressPropertyPage = "SuppressPropertyPage";
        public const string Threshold = "Threshold";
        public const string TransferCapabilities = "TransferCapabilities";
        public const string UploadItemSize = "UploadItemSize";
        public const string VerticalExtent = "VerticalExtent";
        public const string VerticalOpticalResolution = "VerticalOpticalResolution";
        public const string VerticalResolution = "VerticalResolution";
        public const string VerticalScaling = "VerticalScaling";
        public const string VerticalStartPosition = "VerticalStartPosition";
        public const string WarmUpTime = "WarmUpTime";
    }

    /// <summary>
    /// Reads and writes a named property of the attached scanner item for ImageSettings; the type,
    /// when given, is the enum the value is read back as.
    /// </summary>
    internal static class ComPropertyExtensions
    {
        public static object ComPropertyGet(this object item, string tag, Type type)
        {
            return Helper.GetProperty(item, tag, type);
        }

        public static void ComPropertySet(this object item, string tag, object value)
        {
            Helper.SetProperty(item, tag, value);
        }

        /// <summary>
        /// Hands a list setting on to the item, when there is one.
        /// </summary>
        public static void ApplyObject(this IList value, string tag, object item)
        {
            if (item != null)
                Helper.SetProperty(item, tag, value);
        }
    }
}
