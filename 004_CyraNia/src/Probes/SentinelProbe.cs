using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace Probes
{
    internal class SentinelProbe
    {
        /// <summary>
        /// NoInlining keeps this empty method a real call site for callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        internal static void Touch()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SentinelProbe()
        {
        }

        static bool touched;
    }
}
