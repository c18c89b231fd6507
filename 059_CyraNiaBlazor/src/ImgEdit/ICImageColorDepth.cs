namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image color depth
    /// </summary>
    public enum ICImageColorDepth
    {
        /// <summary>
        /// 1-bit per pixel.
        /// </summary>
        ColorDepth_1BPP,
        /// <summary>
        ///  4-bits per pixel.
        /// </summary>
        ColorDepth_4BPP,
        /// <summary>
        /// 8-bits per pixel.
        /// </summary>
        ColorDepth_8BPP,
        /// <summary>
        /// 16-bits per pixel.
        /// </summary>
        ColorDepth_16BPP,
        /// <summary>
        /// 24-bits per pixel.
        /// </summary>
        ColorDepth_24BPP,
        /// <summary>
        ///  32-bits per pixel.
        /// </summary>
        ColorDepth_32BPP,
    }
}
