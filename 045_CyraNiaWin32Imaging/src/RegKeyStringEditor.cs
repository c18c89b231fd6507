namespace CyraNia.Win32.Imaging
{
    /// <summary>
    /// The designer's editor of the Registration (machine key) property (missing from the first
    /// commit; 047 has its own of the same name). The key is read-only: the editor leaves the value
    /// as it is.
    /// </summary>
    internal sealed class RegKeyStringEditor : System.Drawing.Design.UITypeEditor
    {
    }
}
