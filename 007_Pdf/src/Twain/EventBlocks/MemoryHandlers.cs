// The four memory callbacks of the TWAIN 2 entry point record (EventBlock), in the namespaces EventBlock
// names; their forms are those of ScannerMemory.GlobalMemory's Alloc, Free, Lock and Unlock.
using System;

namespace Twain.MemoryAllocation
{
    internal delegate IntPtr MemoryAllocateHandler(int size);
}

namespace Twain.MemoryRelease
{
    internal delegate void MemoryFreeHandler(IntPtr handle);
}

namespace Twain.MemoryLocking
{
    internal delegate IntPtr MemoryLockHandler(IntPtr handle);
}

namespace Twain.MemoryUnlocking
{
    internal delegate void MemoryUnlockHandler(IntPtr handle);
}
