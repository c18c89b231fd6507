using System.Runtime.CompilerServices;

namespace Internal.Stubs
{
    class EmptyStub
    {
        /// <summary>
        /// NoInlining keeps this empty call as a real call, so the JIT cannot fold it away at call
        /// sites.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoNothing()
        {
        }
    }
}
