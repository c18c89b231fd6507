/*
 * An interop record carrying a size, an entry-point handle, and four memory callbacks (allocate,
 * free, lock, unlock) that are passed to native code as function pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Twain.MemoryAllocation;
using Twain.MemoryRelease;
using Twain.MemoryLocking;
using Twain.MemoryUnlocking;

namespace Twain.EventBlocks;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class EventBlock
{
    public int Size;

    public nint DsmEntry;

    /// <summary>
    /// A delegate marshalled as a function pointer must stay referenced on the managed side for as
    /// long as native code may call it.
    /// </summary>
    [MarshalAs(UnmanagedType.FunctionPtr)]
    public MemoryAllocateHandler? MemoryAllocate;

    [MarshalAs(UnmanagedType.FunctionPtr)]
    public MemoryFreeHandler? MemoryFree;

    [MarshalAs(UnmanagedType.FunctionPtr)]
    public MemoryLockHandler? MemoryLock;

    [MarshalAs(UnmanagedType.FunctionPtr)]
    public MemoryUnlockHandler? MemoryUnlock;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public EventBlock()
    {
    }
}
