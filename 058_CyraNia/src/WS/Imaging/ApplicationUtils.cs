namespace CyraNia.WS.Imaging
{
    /// <summary>
    /// Values of the service application.
    /// </summary>
    public static class ApplicationUtils
    {
        /// <summary>
        /// The file patterns (separated by ';') of the image files the image manager loads, listed
        /// from the server's image files folder.
        /// </summary>
        public const string SupportedImageTypesFilter = "*.tif;*.tiff;*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.pdf";
    }
}
