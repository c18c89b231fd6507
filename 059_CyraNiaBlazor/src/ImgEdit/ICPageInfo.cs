namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// The viewer's paging state: page count, displayed page and zoom (percent).
    /// </summary>
    public class ICPageInfo
    {
        int pages;
        int pageNumber;
        double imageZoom;
        public int Pages { get => pages; set => pages = value; }
        public int PageNumber { get => pageNumber; set => pageNumber = value; }
        public double ImageZoom { get => imageZoom; set => imageZoom = value; }
    }
}
