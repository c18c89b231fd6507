// Stand-in for the obfuscator runtime's start-up hook Bootstrap2.Bootstrapper.Initialize() that 007's
// Pdf.Handles.NativeHandle calls from its static constructor (CyraNia.Imaging.Internals). The runtime is not
// in the tree; the hook does nothing.
namespace Bootstrap2
{
    internal static class Bootstrapper
    {
        internal static void Initialize()
        {
        }
    }
}
