namespace CyraNia.Blazor.Utilities.Enums
{
    /// <summary>
    /// Method names of the image service (appended to its url by ServiceClient).
    /// </summary>
    public static class MethodsConstants
    {
        public const string ChangeResizingStatus = "ChangeResizingStatus";
        public const string Close = "Close";
    }
}
