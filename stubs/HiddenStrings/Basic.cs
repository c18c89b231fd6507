// Stand-in for the hidden-string reader `Basic.GetString(string)` that 019's RunTimeRegistrationDialog
// calls (the reader is not in the first commit). It decodes nothing: it returns "S" + index, a token that
// is no text (shared/BUILD.md).
internal static class Basic
{
    internal static string GetString(string index)
    {
        return "S" + index;
    }
}
