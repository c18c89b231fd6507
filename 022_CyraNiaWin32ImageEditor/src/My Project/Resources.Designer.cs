// The VB "My.Resources" of the editor (the first commit holds its callers, not the resources class):
// the About dialog's two images, read from Resources.resx.
namespace CyraNia.Win32.ImageEditor.My.Resources
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("CyraNia.Win32.ImageEditor.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap ICLogo
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ICLogo")));
            }
        }

        internal static global::System.Drawing.Bitmap ICText
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ICText")));
            }
        }
    }
}
