namespace CyraNia.SL.Imaging
{
    /// <summary>
    /// SOAP actions of the image service's management requests, in the form of the actions
    /// ImgEdit names in full (http://service.example/IMGWCFService/...).
    /// </summary>
    internal static class ManagementOperations
    {
        internal const string GetTextSearchResult = "http://service.example/IMGWCFService/GetTextSearchResult";
    }
}
