/*
 * An interop record of four ushorts (info id, item type, item count, return code) followed by a
 * uint Item, which Pack = 2 places at byte 8.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Twain.Values;

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal class ValueEntry
{
    internal ushort InfoId;

    internal ushort ItemType;

    internal ushort ItemCount;

    internal ushort ReturnCode;

    internal uint Item;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ValueEntry()
    {
    }
}
