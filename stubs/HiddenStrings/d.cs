// Stand-in for the missing hidden-string reader d (d.av, called by 035 CyraNia.SL.ImgAnnotations,
// ICTextAnnotation: the names of the note's values). It decodes nothing: each call returns "S" + index,
// a token, not the hidden text. Compiled into the assembly that calls it (<Compile Include> in that project).
internal static class d
{
    internal static string av(int index)
    {
        return "S" + index;
    }
}
