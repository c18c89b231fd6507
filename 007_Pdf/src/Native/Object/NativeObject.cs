/*
 * Holds a native object pointer inside a managed wrapper. The protected constructor converts the
 * void* into handle, takes IsOwned from b and sets Kind to 1, and GetHandle returns the address. A
 * per-class static concurrent dictionary keyed by address is set up in the static constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace Native.Object
{
    internal partial class NativeObject : object
    {
        private nint handle;
        protected int Kind;
        /// <summary>
        /// All NativeObject instances share this one map. It is separate from the maps of the other
        /// wrapper classes, so equal addresses there do not collide.
        /// </summary>
        internal static readonly ConcurrentDictionary<nint, NativeObject> Instances;
        static NativeObject()
        {
            Instances = new ConcurrentDictionary<nint, NativeObject>();
        }
        protected unsafe void*[] Pointers;
        protected bool IsOwned;
        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public nint GetHandle()
        {
            return handle;
        }
        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        protected void SetHandle(nint s)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeObject FromHandle(nint i, bool b = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativeObject Create(NativeObject.NativeObjectTag a1, bool b = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private unsafe NativeObject(NativeObject.NativeObjectTag a1, bool b = false)
        {
            this.Pointers = new void*[5];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected unsafe NativeObject(void* pv, bool b = false)
        {
            // Five slots, all null at first. The lines below run only on this pointer path.
            this.Pointers = new void*[5];
            handle = new IntPtr(pv);
            IsOwned = b;
            Kind = 1;
        }
    }
}
