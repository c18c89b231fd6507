namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Image DPI size. 
    /// </summary>
    public enum ICImageDPISize
    {
        /// <summary>
        /// None
        /// </summary>
        NONE = -1,
        /// <summary>
        /// 72 DPI
        /// </summary>
        DPI_72 = 72,
        /// <summary>
        /// 96 DPI
        /// </summary>
        DPI_96 = 96,
        /// <summary>
        /// 100 DPI
        /// </summary>
        DPI_100 = 100,
        /// <summary>
        /// 150 DPI
        /// </summary>
        DPI_150 = 150,
        /// <summary>
        /// 200 DPI
        /// </summary>
        DPI_200 = 200,
        /// <summary>
        /// 300 DPI
        /// </summary>
        DPI_300 = 300,
        /// <summary>
        /// 600 DPI
        /// </summary>
        DPI_600 = 600,
        /// <summary>
        /// 1200 DPI
        /// </summary>
        DPI_1200 = 1200,
    }
}
