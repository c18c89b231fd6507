namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// The values are fixed codes, not a running count. The positive ones follow the TIFF
    /// Compression tag codes, which is why DEFLATE (32946) and PACKBITS (32773) sit far past
    /// ADOBE_DEFLATE (8). UNKNOWN is -1 and DEFAULT is 0.
    /// </summary>
    public enum ICPritaRiaression
    {
        /// <summary>
        /// Unknown compression. // = -1,
        /// </summary>
        UNKNOWN = -1,

        /// <summary>
        /// default compression. // = 0,
        /// </summary>
        DEFAULT = 0,

        /// <summary>
        /// No compression. // = 1,
        /// </summary>
        NONE = 1,

        /// <summary>
        /// RLE compression. // = 2,
        /// </summary>
        RLE = 2,

        /// <summary>
        /// CCITT Group 3 Fax data encoding. // = 3,
        /// </summary>
        CCITT3 = 3,

        /// <summary>
        /// CCITT Group 4 Fax data encoding. // = 4,
        /// </summary>
        CCITT4 = 4,

        /// <summary>
        /// LZW compression. // = 5,
        /// </summary>
        LZW = 5,

        /// <summary>
        /// OJPEG compression. // = 6,
        /// </summary>
        OJPEG = 6,

        /// <summary>
        /// JPEG compression. // = 7,
        /// </summary>
        JPEG = 7,

        /// <summary>
        /// Adobe deflate compression. // = 8,
        /// </summary>
        ADOBE_DEFLATE = 8,

        /// <summary>
        /// Deflate compression. // = 32946,
        /// </summary>
        DEFLATE = 32946,

        /// <summary>
        /// RLE compression. // = 32773,
        /// </summary>
        PACKBITS = 32773,
    }
}
