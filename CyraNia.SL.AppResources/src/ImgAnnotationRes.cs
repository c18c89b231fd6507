namespace CyraNia.SL.AppResources
{
    /// <summary>
    /// Message texts of the Silverlight annotations (ImgAnnotations).
    /// </summary>
    public static class ImgAnnotationRes
    {
        public static string _ICExceptionOutOfMinSize { get { return "The value is below the minimum size."; } }
    }
}
