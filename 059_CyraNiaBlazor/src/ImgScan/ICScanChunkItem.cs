using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.ImgScan
{
    /// <summary>
    /// A scanned page as the script hands it over: the chunk of its base64 image (ICChunkItem) with
    /// the page details.
    /// </summary>
    public class ICScanChunkItem : ICChunkItem
    {
        int pageCount;
        int pagePosition;
        bool scanEnded;
        string imageGuid;
        public int PageCount { get => pageCount; set => pageCount = value; }
        public int PagePosition { get => pagePosition; set => pagePosition = value; }
        public bool ScanEnded { get => scanEnded; set => scanEnded = value; }
        public string ImageGuid { get => imageGuid; set => imageGuid = value; }
    }
}
