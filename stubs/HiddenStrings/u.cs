// Stand-in for the hidden-string reader `u.dx(int)` that 006's dialogs call and `u.fc(int)` that 053's
// ImgEdit calls (the reader is not in the first commit). It decodes nothing: it returns "S" + index, a
// token that is no text (shared/BUILD.md).
internal static class u
{
    internal static string dx(int index)
    {
        return "S" + index;
    }

    internal static string fc(int index)
    {
        return "S" + index;
    }
}
