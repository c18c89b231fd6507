// Stand-in for the missing hidden-string reader StringDecoder (called by 031 CyraNia.Shared,
// WIAValues). It decodes nothing: each call returns "S" + index, a token, not the hidden text.
// Compiled into each assembly that calls it (<Compile Include> in that project).
internal static class StringDecoder
{
    internal static string Decode(int index)
    {
        return "S" + index;
    }
}
