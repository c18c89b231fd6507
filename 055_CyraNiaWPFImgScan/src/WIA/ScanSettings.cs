using System;

namespace CyraNia.WPF.ImgScan.WIA
{
    /// <summary>
    /// Current intent of the scan: image type and size or quality.
    /// </summary>
    [Flags]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames")]
    [WiaPropertyId(6146)]
    public enum CurrentIntent
    {
        /// <summary>
        /// The image type sits in the low four bits and the size or quality goal in bits 16 to 19,
        /// so one of each can be combined.
        /// </summary>
        None = 0x00000000,
        ImageTypeColor = 0x00000001,
        ImageTypeGrayscale = 0x00000002,
        ImageTypeText = 0x00000004,
        /// <summary>
        /// Mask example: 0x20001 &amp; 0xF = 1, which is ImageTypeColor.
        /// </summary>
        ImageTypeMask = 0x0000000F,
        MinimizeSize = 0x00010000,
        MaximizeQuality = 0x00020000,
        BestPreview = 0x00040000,
        SizeMask = 0x000F0000,
    }

    /// <summary>
    /// Scan Quality Types
    /// </summary>
    public enum ScanQualityTypes { None = 0x00000000, MinimizeSize = 0x00010000, MaximizeQuality = 0x00020000, BestPreview = 0x00040000 }

    /// <summary>
    /// Scan Types
    /// </summary>
    public enum ScanTypes { None = 0x00000000, Color = 0x00000001, Grayscale = 0x00000002, Text = 0x00000004 }
}
