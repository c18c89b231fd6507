namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image Bit Format
    /// </summary>
    public enum ICImageBitFormat
    {
        /// <summary>
        /// Pixel Format 1 bit per pixel; indexed. 
        /// </summary>
        PixelFormat_1Bit = 0x30101,
        /// <summary>
        /// Pixel Format 4 bits per pixel; indexed.
        /// </summary>
        PixelFormat_4Bit = 0x30402,
        /// <summary>
        /// Pixel Format 8 bits per pixel; indexed.
        /// </summary>
        PixelFormat_8Bit = 0x30803,
        /// <summary>
        /// Pixel Format 16 bits per pixel; 5 bits for each color component.
        /// </summary>
        PixelFormat_16Bit = 0x21005,
        /// <summary>
        /// Pixel Format 24 bits per pixel; 8 bits for each color component.
        /// </summary>
        PixelFormat_24Bit = 0x21808,
        /// <summary>
        /// Pixel Format 32 bits per pixel; 8 bits for each color component.
        /// </summary>
        PixelFormat_32Bit = 0x22009,
    }
}
