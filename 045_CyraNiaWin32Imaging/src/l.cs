/// <summary>
/// The designer's editor of the Registration (machine key) property, under the name its attribute
/// gives it (missing from the first commit; 047 names its own RegKeyStringEditor). The key is
/// read-only: the editor leaves the value as it is.
/// </summary>
internal sealed class l : System.Drawing.Design.UITypeEditor
{
}
