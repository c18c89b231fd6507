// Stand-in for the missing hidden-string reader StringResolver (called by 038 CyraNia.SL.ImgEdit:
// SOAP action names, error titles, settings keys). It decodes nothing: each call returns "S" + index,
// a token, not the hidden text. Compiled into the assembly that calls it (<Compile Include> in that project).
internal static class StringResolver
{
    internal static string ResolveString(int index)
    {
        return "S" + index;
    }
}
