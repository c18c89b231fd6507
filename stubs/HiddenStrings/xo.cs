// Stand-in for the missing hidden-string reader xo (called by 029 CyraNia.Imaging.Plugins,
// ICFIEngine). It decodes nothing: each call returns "S" + index, a token, not the hidden text.
// Compiled into each assembly that calls it (<Compile Include> in that project).
internal static class xo
{
    internal static string iqn(int index)
    {
        return "S" + index;
    }
}
