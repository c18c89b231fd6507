namespace CyraNia.Blazor.ImgScan
{
    /// <summary>
    /// Contains event data for the scan events: the page details and the scanned image bytes.
    /// </summary>
    public class ScanEventArgs : EventArgs
    {
        byte[] scannedImage;
        int pageCount;
        int pagePosition;
        bool scanEnded;
        string imageGuid;
        public byte[] ScannedImage { get => scannedImage; set => scannedImage = value; }
        public int PageCount { get => pageCount; set => pageCount = value; }
        public int PagePosition { get => pagePosition; set => pagePosition = value; }
        public bool ScanEnded { get => scanEnded; set => scanEnded = value; }
        public string ImageGuid { get => imageGuid; set => imageGuid = value; }
    }
}
