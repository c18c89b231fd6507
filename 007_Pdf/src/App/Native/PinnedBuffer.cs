using System;
using System.Runtime.InteropServices;

namespace App.Native
{
    /// <summary>
    /// Maintaining a 1D memory to work with other libraries
    /// </summary>
    internal class PinnedBuffer
    {
        /// <summary>
        /// The managed array whose address mPointer holds while mHandle pins it.
        /// </summary>
        internal byte[] bytes;
        internal GCHandle mHandle;
        internal IntPtr mPointer;
        int mSize;
        /// <summary>
        /// Records whether mHandle currently pins bytes, so Free knows whether there is a handle to
        /// release.
        /// </summary>
        bool mPinned;

        /// <summary>
        /// aSize is the number of bytes that the buffer holds.
        /// </summary>
        public PinnedBuffer(int aSize)
        {
        }

        /// <summary>
        /// Allocate memory for the data buffer.
        /// </summary>
        void Allocate()
        {
        }

        /// <summary>
        /// Pin the data buffer.
        /// </summary>
        internal void Pin()
        {
        }

        /// <summary>
        /// Free the data buffer.
        /// </summary>
        internal void Free()
        {
        }
    }
}
