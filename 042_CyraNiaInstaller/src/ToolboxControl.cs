/*
 * Pairs a control's DLL file name, which is joined with ToolboxManager.InstallPath, with the item
 * name used to add and find it in the toolbox.
 */
namespace CyraNia.Installer
{
    public class ToolboxControl
    {
        public ToolboxControl()
        {

        }

        public ToolboxControl(string dllFullName, string controlName)
        {
            this.DLLFullName = dllFullName;
            this.ControlName = controlName;
        }

        public string DLLFullName { get; set; }

        public string ControlName { get; set; }
    }
}
