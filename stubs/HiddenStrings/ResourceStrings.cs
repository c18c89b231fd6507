// Stand-in for the hidden-string reader ResourceStrings of 023 CyraNia.WPF.ImageEditor (its own copy
// stands in CyraNia.WPF.ImageEditor.dll.cs, which stays out of the build with the licence activator
// beside it). It decodes nothing: each call returns "S" + index, a token, not the hidden text.
// Compiled into the assembly that calls it (<Compile Include> in that project). The resize and page
// manager dialogs read it as indexed tables (strMessages, strMessFiles, strFilter), each giving the same token.
internal static class ResourceStrings
{
    internal static string DecodeString(int id)
    {
        return "S" + id;
    }

    internal static readonly Table strMessages = new Table(), strMessFiles = new Table(), strFilter = new Table();

    internal sealed class Table
    {
        internal string this[int id] { get { return DecodeString(id); } }
    }
}
