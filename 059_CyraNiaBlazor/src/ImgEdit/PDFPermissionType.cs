using System;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// PDF Permission type
    /// </summary>
    [Flags]
    public enum PDFPermissionType
    {
        /// <summary>
        /// Default
        /// </summary>
        Default = 0,
        /// <summary>
        /// AllowModifyContents
        /// </summary>
        AllowModifyContents = 8,
        /// <summary>
        /// AllowCopy
        /// </summary>
        AllowCopy = 16,
        /// <summary>
        /// AllowPrinting
        /// </summary>
        AllowPrinting = 2052,
        /// <summary>
        /// AllowModalLowCopy
        /// </summary>
        AllowModalLowCopy = 16,
        /// <summary>
        /// AllowModifyAnnotations
        /// </summary>
        AllowModifyAnnotations = 32,
        /// <summary>
        /// AllowFillIn
        /// </summary>
        AllowFillIn = 256,
        /// <summary>
        /// AllowScreenReaders
        /// </summary>
        AllowScreenReaders = 512,
        /// <summary>
        /// AllowAssembly
        /// </summary>
        AllowAssembly = 1024,
        /// <summary>
        /// AllowDegradedPrinting
        /// </summary>
        AllowDegradedPrinting = 4,
    }
}
