using System;

namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image color conversion
    /// </summary>
    public enum ICImageColorConversion
    {
        /// <summary>
        /// Convert 1 bit per pixel
        /// </summary>
        Convert_1BPP,
        /// <summary>
        /// Convert 4 bits per pixel
        /// </summary>
        Convert_4BPP,
        /// <summary>
        /// Convert 8 bits per pixel
        /// </summary>
        Convert_8BPP,
        /// <summary>
        /// Convert 16 bits per pixel
        /// </summary>
        Convert_16BPP,
        /// <summary>
        /// Convert 24 bits per pixel
        /// </summary>
        Convert_24BPP,
        /// <summary>
        /// Convert 32 bits per pixel
        /// </summary>
        Convert_32BPP,
    }
}
