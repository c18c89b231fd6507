// Stand-in for the missing hidden-string reader StringTable in the form 056 CyraNia.WPF.ImgThumbnails
// calls it (StringTable.Get). It decodes nothing: each call returns "S" + index, a token, not the
// hidden text. Compiled into the assembly that calls it (<Compile Include> in that project); an
// assembly that needs StringTable.Lookup takes StringTable.cs instead.
internal static class StringTable
{
    internal static string Get(int index)
    {
        return "S" + index;
    }
}
