// Stand-in for the obfuscator runtime's entry hook l.lp.ctj() that the protected build of
// CyraNia.Blazor.UI (059) calls at the start of its WIA DeviceSettings constructors. The obfuscator's
// runtime is not in the tree (its other half, m/lq_1.cs, stays out of the build); the hook does nothing.
namespace l
{
    internal static class lp
    {
        internal static void ctj()
        {
        }
    }
}
