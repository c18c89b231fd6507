/*
 * Represents a native page pointer as a managed object. Its protected constructor keeps the
 * address as handle, the flag b as IsOwned and 1 as Kind, and GetHandle hands the address back.
 * The static constructor creates a single concurrent address-to-wrapper map for the class.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace Native.Page
{
    internal partial class NativePage : object
    {
        private nint handle;
        protected int Kind;
        /// <summary>
        /// Static readonly, so every page wrapper shares this map and its reference is fixed once
        /// type initialization finishes.
        /// </summary>
        internal static readonly ConcurrentDictionary<nint, NativePage> Instances;
        static NativePage()
        {
            Instances = new ConcurrentDictionary<nint, NativePage>();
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
        internal static NativePage FromHandle(nint i, bool b = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NativePage Create(NativePage.NativePageTag a1, bool b = false)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private unsafe NativePage(NativePage.NativePageTag a1, bool b = false)
        {
            this.Pointers = new void*[5];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected unsafe NativePage(void* pv, bool b = false)
        {
            this.Pointers = new void*[5];
            handle = new IntPtr(pv);
            IsOwned = b;
            // Kind 1 marks pointer-built objects. The tag constructor leaves Kind 0.
            Kind = 1;
        }
    }
}
