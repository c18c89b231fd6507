// Stand-in for the hidden-string reader __KeywordHolder.__StringsHolder.GetString(int) of
// CyraNia.Blazor.UI (059, ImgScan/Twain), whose class is not in the tree (shared/BUILD.md, "Hidden strings").
// It decodes nothing: it returns "S" + index as a token.
internal static class __KeywordHolder
{
    internal static class __StringsHolder
    {
        internal static string GetString(int index)
        {
            return "S" + index;
        }
    }
}
