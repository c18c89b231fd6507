namespace CyraNia.Blazor.Utilities.Enums
{
    /// <summary>
    /// Keys of the JSON object the image service answers with.
    /// </summary>
    public static class ICResponseConstants
    {
        public const string ChangesApplied = "ChangesApplied";
    }
}
