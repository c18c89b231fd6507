// Stand-in for the missing hidden-string reader `g.bu(int)` that 050 CyraNia.WPF.ImgAnnotations calls
// (property keys of its zone, text and embedded-image annotations). It decodes nothing: it returns
// "S" + index, a token that is no text (shared/BUILD.md).
internal static class g
{
    internal static string bu(int index)
    {
        return "S" + index;
    }
}
