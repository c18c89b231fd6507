// Stand-in for the hidden-string reader `StreamTools.ac(int)` that 058 (CyraNia.WS.Imaging) calls and that
// is not in the tree. It decodes nothing: it returns "S" + the index, as shared/BUILD.md says.
internal static class StreamTools
{
    internal static string ac(int index)
    {
        return "S" + index;
    }
}
