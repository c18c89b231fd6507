// Stand-in for the hidden-string reader `m.ba(int)` that 034 (CyraNia.Imaging) calls and that is
// not in the tree. It decodes nothing: it returns "S" + the index, as shared/BUILD.md says.
internal static class m
{
    internal static string ba(int index)
    {
        return "S" + index;
    }
}
