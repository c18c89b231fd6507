// Stand-in for the missing hidden-string reader StringTable.Get (called by 030 CyraNia.ScanEngine, Twain:
// error texts and the public-key marker). It decodes nothing: each call returns "S" + index, a token.
internal static class StringTable
{
    internal static string Get(int index)
    {
        return "S" + index;
    }
}
