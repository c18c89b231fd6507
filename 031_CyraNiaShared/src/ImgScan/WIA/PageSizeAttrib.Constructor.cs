namespace CyraNia.Shared.ImgScan.WIA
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
}
