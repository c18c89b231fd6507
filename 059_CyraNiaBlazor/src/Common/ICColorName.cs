namespace CyraNia.Blazor.Common
{
    /// <summary>
    /// Named colors the viewer takes in place of a hex color (#AARRGGBB); Auto lets it detect the color.
    /// </summary>
    public static class ICColorName
    {
        public const string Auto = "auto";
        public const string White = "#FFFFFFFF";
    }
}
