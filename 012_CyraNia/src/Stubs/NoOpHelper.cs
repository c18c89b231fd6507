using System.Resources;
using System.Runtime.CompilerServices;

namespace Stubs
{
    /// <summary>
    /// Empty body; NoInlining keeps each call a real call site rather than letting it vanish when
    /// inlined.
    /// </summary>
    class NoOpHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoNothing()
        {
        }
    }
}
