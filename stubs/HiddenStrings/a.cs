// Stand-in for the hidden-string reader `a.v(int)` that 045 (CyraNia.Win32.ImgBarDecoder) calls and
// that is not in the tree. It decodes nothing: it returns "S" + the index, as shared/BUILD.md says.
internal static class a
{
    internal static string v(int index)
    {
        return "S" + index;
    }
}
