namespace CyraNia.WPF.ImgScan.WIA
{
    public partial class PageSizeAttrib
    {
        /// <summary>
        /// Width and height in thousandths of an inch (GetPageInchesSizeValue divides them by 1000).
        /// </summary>
        public PageSizeAttrib(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// WIA_IPS_PAGE_SIZE values, as 031's PageSize, in this namespace so that they carry this
    /// assembly's PageSizeAttrib (fixed sizes in thousandths of an inch).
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
