/*
 * An interop record of a count and an end-of-job value; Pack = 2 places EndOfJob at byte 2.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.MemoryBlocks;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class MemoryBlock
{
    internal short Count;

    internal int EndOfJob;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MemoryBlock()
    {
    }
}
