/*
 * Handles, pointers and integers in sequential order; Pack = 4 caps alignment at four bytes, so on
 * 64-bit the IntPtr fields are not padded to eight.
 */
using System;
using System.Runtime.InteropServices;

namespace Native.Buffers
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct NativeBufferInfo
  {
    internal IntPtr Handle;
    internal int Flags;
    internal IntPtr Data;
    internal IntPtr Next;
    internal int Width;
    internal int Height;
    internal int Stride;
  }
}
