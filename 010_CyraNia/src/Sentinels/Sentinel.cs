namespace Sentinels {
    using System.Runtime.CompilerServices;
    class Sentinel {
        /// <summary>
        /// NoInlining keeps this empty call as a distinct method call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal void Touch () {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sentinel () {
        }
    }
}
