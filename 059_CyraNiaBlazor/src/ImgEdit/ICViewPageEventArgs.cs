namespace CyraNia.Blazor.ImgEdit
{
    /// <summary>
    /// Contains event data for the ViewerPageInfoRefresh event.
    /// </summary>
    public class ICViewPageEventArgs : EventArgs
    {
        int totalPages;
        int pageNumber;
        int lastLoadedPage;
        int zoomFactor;
        public int TotalPages { get => totalPages; set => totalPages = value; }
        public int PageNumber { get => pageNumber; set => pageNumber = value; }
        public int LastLoadedPage { get => lastLoadedPage; set => lastLoadedPage = value; }
        public int ZoomFactor { get => zoomFactor; set => zoomFactor = value; }
    }
}
