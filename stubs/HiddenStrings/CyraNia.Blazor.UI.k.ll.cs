// Stand-in for the hidden-string reader k.ll.csm(int) of CyraNia.Blazor.UI (059), whose class is not in
// the tree (shared/BUILD.md, "Hidden strings"). It decodes nothing: it returns "S" + index as a token.
namespace k
{
    internal static class ll
    {
        internal static string csm(int index)
        {
            return "S" + index;
        }
    }
}
