// Stand-in for the hidden-string reader `ResourceStringDecoder.DecodeString(int)` that 044
// (CyraNia.Win32.ImgAnnotations) calls and that is not in the tree. It decodes nothing: it returns
// "S" + the index, as shared/BUILD.md says.
internal static class ResourceStringDecoder
{
    internal static string DecodeString(int index)
    {
        return "S" + index;
    }
}
