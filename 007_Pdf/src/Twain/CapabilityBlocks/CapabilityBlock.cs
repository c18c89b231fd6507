/*
 * A native capability record. With Pack = 2 the two ushorts fill bytes 0 to 3, and the Container
 * handle starts at byte 4.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.CapabilityBlocks;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class CapabilityBlock
{
    internal ushort Capability;

    internal ushort ContainerType;

    internal nint Container;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CapabilityBlock()
    {
    }
}
