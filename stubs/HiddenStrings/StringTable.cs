// Stand-in for the missing hidden-string reader StringTable (called by 029 CyraNia.Imaging.Plugins,
// ICFImage and ICFICamera). It decodes nothing: each call returns "S" + index, a token, not the
// hidden text. Compiled into each assembly that calls it (<Compile Include> in that project).
internal static class StringTable
{
    internal static string Lookup(int index)
    {
        return "S" + index;
    }
}
