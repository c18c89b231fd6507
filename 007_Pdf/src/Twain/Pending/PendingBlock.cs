/*
 * An interop record of a condition code followed by a reserved short, sequential with 2-byte
 * packing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CyraNia.Shared.ImgScan.Twain;

namespace Twain.Pending;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class PendingBlock
{
    internal TWCC ConditionCode;

    internal short Reserved;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PendingBlock()
    {
    }
}
