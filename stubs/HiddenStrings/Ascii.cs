// Stand-in for the hidden-string reader `Ascii.ReadValue(string)` that 006's Win32 LicenseExceptionDialog
// calls (the reader is not in the first commit). It decodes nothing: it returns "S" + index, a token that
// is no text (shared/BUILD.md).
internal static class Ascii
{
    internal static string ReadValue(string index)
    {
        return "S" + index;
    }
}
