/*
 * Wraps a capability id and a handle to a block of global memory holding one packed container: a
 * 16-bit item type first, then container fields and items. Constructors that take a value or
 * container work the same way. They size the block from baseSize plus per-item widths from
 * dwMemSize, then allocate and lock it. They write each field in order through dwmemPut, which
 * sends the value to a per-type writer and moves a shared byte cursor, then unlock it. The static
 * tables CapType, CapSetContainer and CapValue give each capability its item type, its container
 * kind per SetType, and display text. GetOneBoolean reads a Bool back, and Dispose frees the
 * block.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;

namespace CyraNia.ScanEngine.DataStructures
{
    /// <summary>
    /// Sequential layout with 2-byte packing fixes how the three instance fields are laid out
    /// whenever an instance is marshaled. The capability id, the container kind and the handle
    /// appear in declaration order, aligned to at most 2-byte boundaries. Reordering, adding or
    /// retyping these fields changes that marshaled layout. The nested enum, the properties and the
    /// methods take no space in it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class twCapability
    {
        /// <summary>
        /// Chooses between the two container kinds that CapSetContainer knows for some
        /// capabilities. Capabilities with a single entry there ignore it. The members are fixed at
        /// 0 and 1, so an integer cast to SetType with any other value matches neither test in
        /// CapSetContainer.
        /// </summary>
        public enum SetType
        {
            /// <summary>
            /// Under this value, CapSetContainer returns twRange or twEnum for capabilities with
            /// two entries.
            /// </summary>
            SetCurrentValue = 0,
            /// <summary>
            /// Under this value, CapSetContainer returns twOneValue for capabilities with two
            /// entries.
            /// </summary>
            LimitAvailableValues = 1,
        }

        /// <summary>
        /// Capability id, stored as the enum type. The ushort constructors cast any number into it
        /// without checking for a defined member, so the stored value may have no name.
        /// </summary>
        private CyraNia.ScanEngine.Enumerations.Capability CapField;
        /// <summary>
        /// Container kind recorded for this instance. GetOneBoolean refuses to read unless it
        /// equals twOneValue, so this field gates reading the block back. Changing it does not
        /// rewrite any bytes in the block.
        /// </summary>
        private CyraNia.ScanEngine.Enumerations.Containers ConTypeField;
        /// <summary>
        /// Handle returned by GlobalAlloc for the packed container, or IntPtr.Zero when no block
        /// exists. The instance owns the memory: Dispose frees it, and GetOneBoolean locks and
        /// unlocks it around each read.
        /// </summary>
        private IntPtr hContainerField;

        /// <summary>
        /// Creates a capability with no memory block. With a zero handle, GetOneBoolean returns
        /// false and Dispose frees nothing.
        /// </summary>
        public twCapability(CyraNia.ScanEngine.Enumerations.Capability Cap)
        {
            CapField = Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            // A zero handle marks that there is no block. Both GetOneBoolean and Dispose test for
            // it before touching memory.
            hContainerField = IntPtr.Zero;
        }

        /// <summary>
        /// Same as the enum overload, except the raw id is cast straight into the enum. Numbers
        /// outside the defined members are kept as plain values.
        /// </summary>
        public twCapability(ushort CapId)
        {
            CapField = (CyraNia.ScanEngine.Enumerations.Capability)CapId;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            hContainerField = IntPtr.Zero;
        }

        /// <summary>
        /// Builds a fixed 6-byte one-value block. The capability's item type, taken from CapType,
        /// goes at offset 0 as a 16-bit word. Value goes at offset 2 as a 32-bit integer. The value
        /// slot is 4 bytes whatever the item type is. CapType throws for a capability it doesn't
        /// list. The container kind comes from Con rather than being fixed.
        /// </summary>
        public twCapability(CyraNia.ScanEngine.Enumerations.Capability Cap, int Value, CyraNia.ScanEngine.Enumerations.Containers Con)
        {
            CapField = Cap;
            ConTypeField = (CyraNia.ScanEngine.Enumerations.Containers)(ushort)Con;
            // The allocation size of 6 equals the two writes below: 2 bytes of item type plus 4
            // bytes of value. Every allocation in this class passes the same flags value.
            hContainerField = DllImports.kernel32.GlobalAlloc(66, 6);
            // GlobalLock turns the handle into a pointer usable with the Marshal writes. It is
            // paired with the GlobalUnlock below, and the pointer must not be used after that
            // unlock.
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            // Casting through ushort and then short keeps the 16-bit pattern of the item type
            // code. The word written is the code's low 16 bits, with no sign change.
            Marshal.WriteInt16(pContainer, 0, (short)(ushort)CapType(Cap));
            // The value fills bytes 2-5, the last four bytes of the 6-byte block.
            Marshal.WriteInt32(pContainer, 2, Value);
            // Unlocking after both writes balances the lock above. The handle stays allocated and
            // owned by this instance until Dispose.
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Builds a one-value block sized as baseSize plus the width of one item. For a Bool item
        /// the cursor moves like this. The item type written at offsets 0-1 moves buffPos to 2. The
        /// value written at 2-3 moves it to 4, so the data ends at byte 4. The header part of the
        /// size comes from OneValue.baseSize, so that value has to cover the 2-byte item type.
        /// </summary>
        public twCapability(ushort Cap, twOneValue OneValue)
        {
            CapField = (CyraNia.ScanEngine.Enumerations.Capability)Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            // dwMemSize returns 0 for an item type it doesn't list, and dwmemPut writes nothing
            // for such a type. The size and the writes therefore stay consistent even then.
            i = OneValue.baseSize() + dwMemSize(OneValue.ItemType);

            // buffPos is the shared write cursor. Each dwmemPut call writes at the current offset
            // and leaves the cursor just past the bytes it wrote.
            int buffPos = 0;
            // The writes below must stay within the i bytes allocated here.
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            // The item type itself goes through the UInt16 writer, so it takes exactly 2 bytes at
            // the start of the block. The value, whose width depends on it, follows.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, OneValue.ItemType);
            // How far the cursor moves depends on the item type. A Fix32 value moves it from 2 to
            // 6, and a Str32 value moves it from 2 to 36.
            dwmemPut(pContainer, ref buffPos, OneValue.ItemType, OneValue.Item);
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Same layout, size rule and write order as the ushort overload, keyed by the enum id
        /// instead.
        /// </summary>
        public twCapability(CyraNia.ScanEngine.Enumerations.Capability Cap, twOneValue OneValue)
        {
            CapField = Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            // A Frame item makes the block 16 bytes larger than baseSize, and a Str1024 item 1026
            // bytes larger.
            i = OneValue.baseSize() + dwMemSize(OneValue.ItemType);

            int buffPos = 0;
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, OneValue.ItemType);
            dwmemPut(pContainer, ref buffPos, OneValue.ItemType, OneValue.Item);
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Builds an enumeration block. The item type takes 2 bytes, then NumItems, CurrentIndex
        /// and DefaultIndex take 4 bytes each, then NumItems items follow back to back. The header
        /// is 14 bytes. For three UInt16 items, the items sit at offsets 14, 16 and 18, the cursor
        /// ends at 20, and the allocation is baseSize plus 3 × 2 bytes.
        /// </summary>
        public twCapability(ushort Cap, twEnumeration Enumeration)
        {
            CapField = (CyraNia.ScanEngine.Enumerations.Capability)Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            // Size grows linearly with NumItems. A Str255 enumeration of 10 items adds 10 × 256 =
            // 2560 bytes to the base.
            i = Enumeration.baseSize() + Enumeration.NumItems * dwMemSize(Enumeration.ItemType);

            int buffPos = 0;
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, Enumeration.ItemType);
            // Count and indexes go through the UInt32 writer, which converts with
            // Conversions.ToInteger and stores a 4-byte integer.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Enumeration.NumItems);
            // CurrentIndex and DefaultIndex sit at offsets 6 and 10, right after NumItems. They
            // are written as given, without being compared with NumItems.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Enumeration.CurrentIndex);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Enumeration.DefaultIndex);
            {
                // The loop runs from 0 to NumItems − 1 inclusive. A NumItems of 0 gives n = −1, so
                // no items are written and only the 14-byte header exists.
                var with_1 = Enumeration;
                int n = with_1.NumItems - 1;
                for (int i_2 = 0; i_2 <= n; i_2++)
                {
                    // Items are read by index from ItemList, which must hold at least NumItems
                    // entries. Each item moves the cursor by the width of the enumeration's item
                    // type.
                    dwmemPut(pContainer, ref buffPos, with_1.ItemType, with_1.ItemList[i_2]);
                }
            }
            // Unlock happens only after every write, because pContainer is not valid afterwards.
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Enum-keyed twin of the ushort enumeration constructor.
        /// </summary>
        public twCapability(CyraNia.ScanEngine.Enumerations.Capability Cap, twEnumeration Enumeration)
        {
            CapField = Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            // An enumeration of five Int32 items gives baseSize plus 20 bytes.
            i = Enumeration.baseSize() + Enumeration.NumItems * dwMemSize(Enumeration.ItemType);

            int buffPos = 0;
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            // The header order must match the ushort overload: item type, count, current index,
            // default index. Code reading the block then sees the same 14-byte header whichever
            // overload built it.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, Enumeration.ItemType);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Enumeration.NumItems);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Enumeration.CurrentIndex);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Enumeration.DefaultIndex);
            {
                var with_1 = Enumeration;
                int n = with_1.NumItems - 1;
                for (int i_2 = 0; i_2 <= n; i_2++)
                {
                    // Items follow the 14-byte header in list order. Item k starts at 14 plus k
                    // times the item width.
                    dwmemPut(pContainer, ref buffPos, with_1.ItemType, with_1.ItemList[i_2]);
                }
            }
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Builds a range block of fixed fields with no item list. The item type takes 2 bytes.
        /// MinValue, MaxValue, StepSize, a constant −1 and CurrentValue follow at 4 bytes each, for
        /// 22 bytes of data. The allocation comes only from Range.baseSize, so that value must
        /// cover those 22 bytes.
        /// </summary>
        public twCapability(ushort Cap, twRange Range)
        {
            CapField = (CyraNia.ScanEngine.Enumerations.Capability)Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            i = (Range.baseSize());

            int buffPos = 0;
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, Range.ItemType);
            // Each bound and the step go through the UInt32 writer, so each becomes a 4-byte
            // integer. With MinValue 0, MaxValue 255 and StepSize 1, they land at offsets 2, 6 and
            // 10.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.MinValue);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.MaxValue);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.StepSize);
            // The fixed −1 occupies offsets 14-17, between StepSize and CurrentValue.
            // Conversions.ToInteger keeps it as −1, so all four bytes are 0xFF.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, -1);
            // CurrentValue is the last field, at offsets 18-21, and leaves buffPos at 22.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.CurrentValue);
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Enum-keyed twin of the ushort range constructor, writing the same 22-byte sequence.
        /// </summary>
        public twCapability(CyraNia.ScanEngine.Enumerations.Capability Cap, twRange Range)
        {
            CapField = Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            // No per-item term is added, because a range holds no list of items.
            i = (Range.baseSize());

            int buffPos = 0;
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, Range.ItemType);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.MinValue);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.MaxValue);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.StepSize);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, -1);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, Range.CurrentValue);
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Builds an array block. The item type (2 bytes) and NumItems (4 bytes) come first, so the
        /// first item starts at offset 6. Two UInt16 items occupy offsets 6-7 and 8-9, and the
        /// allocation is baseSize plus 2 × 2 bytes.
        /// </summary>
        public twCapability(ushort Cap, twArray arr)
        {
            CapField = (CyraNia.ScanEngine.Enumerations.Capability)Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            i = arr.baseSize() + arr.NumItems * dwMemSize(arr.ItemType);

            int buffPos = 0;
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, arr.ItemType);	// ItemType
            // NumItems is a 4-byte count at offsets 2-5. Unlike the enumeration layout, there are
            // no index fields.
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, arr.NumItems);	// NumItems
            {
                var with_1 = arr;
                int n = with_1.NumItems - 1;
                // Same loop as in the enumeration constructor. NumItems of 0 writes no items, and
                // ItemList must hold at least NumItems entries.
                for (int i_2 = 0; i_2 <= n; i_2++)
                {
                    dwmemPut(pContainer, ref buffPos, with_1.ItemType, with_1.ItemList[i_2]);
                }
            }
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// Enum-keyed twin of the ushort array constructor, with the same header and item order.
        /// </summary>
        public twCapability(CyraNia.ScanEngine.Enumerations.Capability Cap, twArray arr)
        {
            CapField = Cap;
            ConTypeField = CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            int i = 0;
            // Ten UInt8 items add 10 bytes to baseSize, and ten Frame items add 160 bytes.
            i = (arr.baseSize() + arr.NumItems * dwMemSize(arr.ItemType));

            int buffPos = 0;
            hContainerField = DllImports.kernel32.GlobalAlloc(66, i);
            var pContainer = DllImports.kernel32.GlobalLock(hContainer);
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt16, arr.ItemType);	// ItemType
            dwmemPut(pContainer, ref buffPos, CyraNia.ScanEngine.Enumerations.ItemType.UInt32, arr.NumItems);	// NumItems
            {
                var with_1 = arr;
                int n = with_1.NumItems - 1;
                for (int i_2 = 0; i_2 <= n; i_2++)
                {
                    dwmemPut(pContainer, ref buffPos, with_1.ItemType, with_1.ItemList[i_2]);
                }
            }
            DllImports.kernel32.GlobalUnlock(hContainer);
        }

        /// <summary>
        /// The setter replaces the id only. The block already written is not touched, and the item
        /// type inside it was fixed at construction.
        /// </summary>
        public CyraNia.ScanEngine.Enumerations.Capability Cap
        {
            get { return CapField; }
            set { CapField = value; }
        }

        /// <summary>
        /// Setting this changes what GetOneBoolean accepts but leaves the bytes in the block
        /// unchanged.
        /// </summary>
        public CyraNia.ScanEngine.Enumerations.Containers ConType
        {
            get { return ConTypeField; }
            set { ConTypeField = value; }
        }

        /// <summary>
        /// Assigning a new handle does not free the previous one. Dispose frees only whichever
        /// handle is current, so a replaced handle has to be freed by whoever took it.
        /// </summary>
        public IntPtr hContainer
        {
            get { return hContainerField; }
            set { hContainerField = value; }
        }

        /// <summary>
        /// Returns the byte width that one item of the given type takes in a block, used to size
        /// allocations. The widths must match how far the matching dwmemPut writer moves the
        /// cursor. Frame is 16 because dwmemPutFrame writes four 4-byte Fix32 values. Str32 is 34
        /// because dwmemPutStr32 moves the cursor 34 bytes on for any string. If a width here and
        /// its writer disagree, writes can run past the allocation.
        /// </summary>
        private int dwMemSize(CyraNia.ScanEngine.Enumerations.ItemType Type)
        {
            // Size starts at 0, so a type that matches no branch returns 0.
            int size = 0;

            var selectExpr = Type;
            if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Int8)
            {
                // Int8 and UInt8 are single bytes.
                size += 1;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Int16)
            {
                size += 2;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Int32)
            {
                size += 4;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.UInt8)
            {
                size += 1;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.UInt16)
            {
                size += 2;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.UInt32)
            {
                size += 4;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Bool)
            {
                // Bool takes 2 bytes, the same as Int16, because dwmemPutBool writes a 16-bit
                // word.
                size += 2;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Fix32)
            {
                // Fix32 is a 16-bit whole part followed by a 16-bit fraction, as dwmemPutFix32
                // writes it.
                size += 4;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Frame)
            {
                // A Frame is four Fix32 values of 4 bytes each.
                size += 16;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str32)
            {
                // Each string width here equals the fixed cursor advance in its dwmemPutStr
                // writer: 34, 66, 130, 256, 1024 and 1026 bytes.
                size += 34;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str64)
            {
                size += 66;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str128)
            {
                size += 130;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str255)
            {
                size += 256;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str512)
            {
                // Str512 reserves 1024 bytes, the same advance dwmemPutStr512 uses.
                size += 1024;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str1024)
            {
            // Str1024 reserves 1026 bytes, matching dwmemPutStr1024.
            size += 1026;
		}
		// The list constructors multiply this by NumItems. The one-value constructors add it once
		// to baseSize.
		return size;
	}

        /// <summary>
        /// Writes one value of the given item type at buffPos and moves buffPos past it, by handing
        /// the value to the per-type writer. The cursor is passed by ref through every writer, so
        /// successive calls in a constructor lay fields end to end. A type with no branch writes
        /// nothing and leaves buffPos where it was, mirroring the 0 that dwMemSize returns.
        /// </summary>
        private void dwmemPut(IntPtr pContainer, ref int buffPos, CyraNia.ScanEngine.Enumerations.ItemType pItemType_1, object pvalue_2)
        {
            var selectExpr = pItemType_1;
            if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Int8)
            {
                // Int8 goes through the byte writer, so it is converted with Conversions.ToByte
                // just like UInt8.
                dwmemPutByte(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Int16)
            {
                dwmemPutInt16(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Int32)
            {
                dwmemPutInt32(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.UInt8)
            {
                // UInt8 shares the one-byte write with Int8.
                dwmemPutUInt8(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.UInt16)
            {
                // UInt16 uses the same signed 16-bit conversion as Int16. For values the
                // conversion accepts, both produce the same two bytes.
                dwmemPutUInt16(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.UInt32)
            {
                dwmemPutUInt32(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Bool)
            {
                // Bool has its own writer because converting a boxed bool gives −1 for true; see
                // dwmemPutBool.
                dwmemPutBool(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Fix32)
            {
                // Fix32 and Frame values are built from a double or a twFrame object rather than
                // written as raw integers.
                dwmemPutFix32(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Frame)
            {
                dwmemPutFrame(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str32)
            {
                // All string types share one scheme and differ only in field width and character
                // limit.
                dwmemPutStr32(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str64)
            {
                dwmemPutStr64(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str128)
            {
                dwmemPutStr128(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str255)
            {
                dwmemPutStr255(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str512)
            {
                dwmemPutStr512(pContainer, ref buffPos, pvalue_2);
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.ItemType.Str1024)
            {
            dwmemPutStr1024(pContainer, ref buffPos, pvalue_2);
		}
	}

        /// <summary>
        /// Stores one byte at buffPos and moves the cursor by 1. Conversions.ToByte accepts
        /// anything VB conversion rules can turn into a byte, such as a boxed int or a numeric
        /// string.
        /// </summary>
        private void dwmemPutByte(IntPtr pContainer, ref int buffPos, object val)
        {
            Marshal.WriteByte(pContainer, buffPos, Conversions.ToByte(val));
            buffPos += 1;
        }

        /// <summary>
        /// Stores a 16-bit word at buffPos and moves the cursor by 2.
        /// </summary>
        private void dwmemPutInt16(IntPtr pContainer, ref int buffPos, object val)
        {
            Marshal.WriteInt16(pContainer, buffPos, Conversions.ToShort(val));
            buffPos += 2;
        }

        /// <summary>
        /// Stores a 32-bit integer and moves the cursor by 4. Conversions.ToInteger rounds a
        /// fractional double to the nearest even integer under VB rules, so 2.5 becomes 2 and 3.5
        /// becomes 4.
        /// </summary>
        private void dwmemPutInt32(IntPtr pContainer, ref int buffPos, object val)
        {
            Marshal.WriteInt32(pContainer, buffPos, Conversions.ToInteger(val));
            buffPos += 4;
        }

        /// <summary>
        /// Same one-byte write as dwmemPutByte.
        /// </summary>
        private void dwmemPutUInt8(IntPtr pContainer, ref int buffPos, object val)
        {
            Marshal.WriteByte(pContainer, buffPos, Conversions.ToByte(val));
            buffPos += 1;
        }

        /// <summary>
        /// Same 16-bit write as dwmemPutInt16.
        /// </summary>
        private void dwmemPutUInt16(IntPtr pContainer, ref int buffPos, object val)
        {
            Marshal.WriteInt16(pContainer, buffPos, Conversions.ToShort(val));
            buffPos += 2;
        }

        /// <summary>
        /// Used for UInt32 items and also for the 4-byte header fields of enumerations, ranges and
        /// arrays. Every such field is a 4-byte integer conversion.
        /// </summary>
        private void dwmemPutUInt32(IntPtr pContainer, ref int buffPos, object val)
        {
            Marshal.WriteInt32(pContainer, buffPos, Conversions.ToInteger(val));
            buffPos += 4;
        }

        /// <summary>
        /// Under VB rules, Conversions.ToShort turns a boxed true into −1, so true is stored as
        /// 0xFFFF and false as 0. GetOneBoolean treats any non-zero word as true, so a stored −1
        /// reads back as true.
        /// </summary>
        private void dwmemPutBool(IntPtr pContainer, ref int buffPos, object val)
        {
            Marshal.WriteInt16(pContainer, buffPos, Conversions.ToShort(val));
            buffPos += 2;
        }

        /// <summary>
        /// Converts the value to a double, lets twFix32 split it into Whole and Frac, and writes
        /// them as two 16-bit words, whole part first. That is 4 bytes in total, matching dwMemSize
        /// for Fix32.
        /// </summary>
        private void dwmemPutFix32(IntPtr pContainer, ref int buffPos, object val)
        {
            twFix32 Fix = new twFix32(Conversions.ToDouble(val));
            // The whole part goes first, at buffPos, as a signed 16-bit word.
            Marshal.WriteInt16(pContainer, buffPos, Fix.Whole);
            buffPos += 2;
            // The fraction must fit a signed 16-bit write. Values above 32767 have 65536
            // subtracted, so a Frac of 40000 is stored as -25536 with the same bit pattern.
            if ((Fix.Frac > 32767))
            {
                Marshal.WriteInt16(pContainer, buffPos, (short)(Fix.Frac - 65536));
            }
            else
            {
                Marshal.WriteInt16(pContainer, buffPos, (short)Fix.Frac);
            }
            // The cursor ends 4 bytes past where this call began.
            buffPos += 2;
        }

        /// <summary>
        /// Casts val to twFrame, so a value of any other type fails here. It then writes Left, Top,
        /// Right and Bottom in that order as four Fix32 values, 16 bytes in all. Starting at offset
        /// 14 of an enumeration, a frame occupies 14-29, with Left at 14-17 and Bottom at 26-29.
        /// </summary>
        private void dwmemPutFrame(IntPtr pContainer, ref int buffPos, object val)
        {
            var Frame = (twFrame)val;
            dwmemPutFix32(pContainer, ref buffPos, Frame.Left);
            dwmemPutFix32(pContainer, ref buffPos, Frame.Top);
            dwmemPutFix32(pContainer, ref buffPos, Frame.Right);
            dwmemPutFix32(pContainer, ref buffPos, Frame.Bottom);
        }

        /// <summary>
        /// Writes the string one byte per character into a fixed 34-byte field, copying at most 34
        /// characters. Copying stops at the end of the string, and the field's remaining bytes keep
        /// whatever the block already held. Whatever the length, the cursor then moves to the field
        /// start plus 34, so the next field begins at a fixed offset. For example, "abc" written at
        /// 0 fills 0-2 and leaves buffPos at 34.
        /// </summary>
        private void dwmemPutStr32(IntPtr pContainer, ref int buffPos, object val)
        {
            byte c;
            var iStartPosition = buffPos;
            string Str = Conversions.ToString(val);
            for (short i = 0; i <= 33; i++)
            {
                if (i >= Str.Length)
                {
                    break;
                }
                // The checked cast accepts characters up to 255; 'é' (233) is stored as one byte.
                // A character above 255 throws OverflowException here, after earlier characters of
                // the string have already been written.
                c = checked((byte)Str[i]);
                Marshal.WriteByte(pContainer, buffPos, c);
                buffPos += 1;
            }
            buffPos += 1;
            // The final cursor is set from the start position, so the field width never depends on
            // how many characters were copied.
            buffPos = iStartPosition + 34;
        }

        /// <summary>
        /// Same scheme as dwmemPutStr32, with a 66-byte field and at most 66 characters. An empty
        /// string writes nothing but still moves the cursor 66 bytes.
        /// </summary>
        private void dwmemPutStr64(IntPtr pContainer, ref int buffPos, object val)
        {
            byte c;
            var iStartPosition = buffPos;
            string Str = Conversions.ToString(val);
            for (short i = 0; i <= 65; i++)
            {
                if (i >= Str.Length)
                {
                    break;
                }
                c = checked((byte)Str[i]);
                Marshal.WriteByte(pContainer, buffPos, c);
                buffPos += 1;
            }
            buffPos += 1;
            buffPos = iStartPosition + 66;
        }

        /// <summary>
        /// 130-byte field with up to 130 characters copied; characters above 255 throw the same
        /// way.
        /// </summary>
        private void dwmemPutStr128(IntPtr pContainer, ref int buffPos, object val)
        {
            byte c;
            var iStartPosition = buffPos;
            string Str = Conversions.ToString(val);
            for (short i = 0; i <= 129; i++)
            {
                if (i >= Str.Length)
                {
                    break;
                }
                c = checked((byte)Str[i]);
                Marshal.WriteByte(pContainer, buffPos, c);
                buffPos += 1;
            }
            buffPos += 1;
            buffPos = iStartPosition + 130;
        }

        /// <summary>
        /// 256-byte field with up to 256 characters. A 300-character string is cut after its 256th
        /// character, and the cursor still moves exactly 256 bytes.
        /// </summary>
        private void dwmemPutStr255(IntPtr pContainer, ref int buffPos, object val)
        {
            byte c;
            var iStartPosition = buffPos;
            string Str = Conversions.ToString(val);
            for (short i = 0; i <= 255; i++)
            {
                if (i >= Str.Length)
                {
                    break;
                }
                c = checked((byte)Str[i]);
                Marshal.WriteByte(pContainer, buffPos, c);
                buffPos += 1;
            }
            buffPos += 1;
            buffPos = iStartPosition + 256;
        }

        /// <summary>
        /// Copies at most 512 characters but moves the cursor across a 1024-byte field, matching
        /// dwMemSize for Str512. The bytes after the copied characters are not written.
        /// </summary>
        private void dwmemPutStr512(IntPtr pContainer, ref int buffPos, object val)
        {
            byte c;
            var iStartPosition = buffPos;
            string Str = Conversions.ToString(val);
            for (short i = 0; i <= 511; i++)
            {
                if (i >= Str.Length)
                {
                    break;
                }
                c = checked((byte)Str[i]);
                Marshal.WriteByte(pContainer, buffPos, c);
                buffPos += 1;
            }
            buffPos += 1;
            buffPos = iStartPosition + 1024;
        }

        /// <summary>
        /// Copies at most 1024 characters into a 1026-byte field. The short loop counter reaches
        /// 1023 without overflowing.
        /// </summary>
        private void dwmemPutStr1024(IntPtr pContainer, ref int buffPos, object val)
        {
            byte c;
            var iStartPosition = buffPos;
            string Str = Conversions.ToString(val);
            for (short i = 0; i <= 1023; i++)
            {
                if (i >= Str.Length)
                {
                    break;
                }
                c = checked((byte)Str[i]);
                Marshal.WriteByte(pContainer, buffPos, c);
                buffPos += 1;
            }
            buffPos += 1;
            buffPos = iStartPosition + 1026;
        }

        /// <summary>
        /// Writes one trace line for each member of the Capability enum: the member name, a comma,
        /// then CapValue for that capability with the value 0. A Bool-style capability shows
        /// "False", and Cap_BatteryMinutes shows "0 Minutes". For enum-name capabilities, CapValue
        /// returns the name of the member equal to 0, or null when that enumeration has none.
        /// </summary>
        public static void GetCapValues()
        {
            var CapValues = (short[])Enum.GetValues(typeof(CyraNia.ScanEngine.Enumerations.Capability));
            foreach (short Value in CapValues)
            {
                // Write and then WriteLine put the name and the formatted value on one trace line,
                // both at Information level.
                MyTrace.Write(Enum.GetName(typeof(Enumerations.Capability), Value) + ", ", TraceLevelEnum.Information);
                MyTrace.WriteLine(CapValue((CyraNia.ScanEngine.Enumerations.Capability)(ushort)Value, 0), TraceLevelEnum.Information);
            }
        }

        /// <summary>
        /// Returns the container kind to use for a capability. Capabilities with one entry return
        /// it whatever SetType is. Capabilities with two entries return twOneValue for
        /// LimitAvailableValues, and twRange or twEnum for SetCurrentValue. An unlisted capability
        /// throws an Exception naming its number and enum name. For example, Icap_Brightness gives
        /// twRange with SetCurrentValue and twOneValue with LimitAvailableValues.
        /// </summary>
        public static CyraNia.ScanEngine.Enumerations.Containers CapSetContainer(CyraNia.ScanEngine.Enumerations.Capability Cap, SetType Container)
        {
            var selectExpr = Cap;
            // Branches are tested in order and the first match returns. A new capability needs a
            // branch here and in CapType, or both methods throw for it.
            if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Alarms)
            return CyraNia.ScanEngine.Enumerations.Containers.twArray;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AlarmVolume)
            {
                // For a capability with two entries, a SetType outside its two defined values
                // matches neither inner test. It skips the rest of the chain and reaches the
                // default return at the end.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Author)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutoFeed)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutomaticCapture)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutoScan)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_BatteryMinutes)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_BatteryPercentage)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_CameraPreviewUi)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Caption)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ClearBuffers)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ClearPage)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_CustomData)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceEvent)
            return CyraNia.ScanEngine.Enumerations.Containers.twArray;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceOnline)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceTimeDate)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Duplex)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DuplexEnabled)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_EnableDsUiOnly)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Endorser)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ExtendedCaps)
            return CyraNia.ScanEngine.Enumerations.Containers.twArray;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederAlignment)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederEnabled)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederLoaded)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederOrder)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeedPage)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutoBright)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticBorderDetection)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticDeskew)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticRotate)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeDetectionEnabled)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeMaxRetries)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeMaxSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeSearchMode)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.Containers.twArray;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeTimeout)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitDepth)
            {
                // Bit depth returns twEnum for SetCurrentValue, and CapType gives it UInt16 items.
                // An enumeration for it therefore carries 2-byte items after the 14-byte header.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitDepthReduction)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitOrder)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitOrderCodes)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Brightness)
            {
                // Eleven capabilities return twRange for SetCurrentValue. They are AlarmVolume,
                // AutomaticCapture, AutoScan, Brightness, Contrast, ExposureTime, Highlight,
                // Shadow, ThreshHold and the two capture-timing capabilities. Every other
                // capability with two entries returns twEnum.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_CcittkFactor)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Compression)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Contrast)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_CustHalftone)
            return CyraNia.ScanEngine.Enumerations.Containers.twArray;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ExposureTime)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ExtImageInfo)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Filter)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlashUsed)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlashUsed2)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlipRotation)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Frames)
            {
                // Frames uses twEnum with Frame items of 16 bytes each. An enumeration of two
                // frames needs baseSize plus 32 bytes, with its items at offsets 14-29 and 30-45.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Gamma)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Hafttones)
            {
                // CapType gives Hafttones Str32 items, so each enumeration entry reserves 34 bytes
                // whatever the string length.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Highlight)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageDataset)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageFileFormat)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageFilter)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_JpegPixelType)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_JpegQuality)
            {
                // JpegQuality items are Int16. CapValue maps −4 through −1 to quality names and
                // prints any other number as it is.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LampState)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LightPath)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LightSource)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MaxFrames)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MinimumHeight)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MinimumWidth)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Indicators)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_NoiseFilter)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Orientation)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Overscan)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeDetectionEnabled)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeMaxRetries)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeMaxSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeSearchMode)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.Containers.twArray;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeTimeout)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PhysicalHeight)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PhysicalWidth)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelFlavor)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelFlavorCodes)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelType)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PlanarChunky)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Rotation)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Shadow)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedBarCodeTypes)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedPatchCodeTypes)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedSizes)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ThreshHold)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Tiles)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_TimeFill)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_UndefinedImageSize)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Units)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XferMech)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XNativeResolution)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XResolution)
            {
                // X and Y resolution and scaling use twEnum with Fix32 items of 4 bytes each. An
                // enumeration of 100, 200 and 300 has its items at offsets 14, 18 and 22.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XScaling)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YNativeResolution)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YResolution)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YScaling)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ZoomFactor)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_JobControl)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Language)
            {
                // Language returns twEnum with UInt16 items, and CapValue shows each item through
                // the Languages enum.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_MaxBatchBuffers)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PaperDetectable)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PowerSupply)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Printer)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterEnabled)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterIndex)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterMode)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterString)
            {
                // PrinterString returns twEnum with Str255 items, so each entry reserves 256
                // bytes. Three strings add 768 bytes to baseSize.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twEnum;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterSuffix)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ReacquireAllowed)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_RewindPage)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SerialNumber)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SupportedCaps)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SupportedCapsExt)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ThumbnailsEnabled)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeBeforeFirstCapture)
            {
                // The two capture-timing capabilities return twRange. CapType gives UInt32 for
                // this one and Int32 for the next, and the range constructor writes both as 4-byte
                // fields.
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeBetweenCaptures)
            {
                if (Container == SetType.LimitAvailableValues)
                    return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
                else if (Container == SetType.SetCurrentValue)
                    return CyraNia.ScanEngine.Enumerations.Containers.twRange;
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeDate)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_UiControllable)
            return CyraNia.ScanEngine.Enumerations.Containers.twDontCare8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_XferCount)
            return CyraNia.ScanEngine.Enumerations.Containers.twOneValue;
            else
                throw (new Exception("Unknown capability: " + Conversions.ToString((ushort)Cap) + " - " + Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Capability), Cap)));
            // Reached only when a capability with two entries got a SetType that matches neither
            // branch. Every other path returns or throws earlier. The result is the Containers
            // value whose number is 0.
            return default(CyraNia.ScanEngine.Enumerations.Containers);
        }

        /// <summary>
        /// Returns the item type of a capability's values. The 6-byte value constructor writes it
        /// as the block's first word, and it sets item widths through dwMemSize. Unlisted
        /// capabilities throw an Exception whose message gives the numeric id and the enum name.
        /// Enum.GetName yields null for an id with no member name, and null concatenates as
        /// nothing, so such a message ends in " - ".
        /// </summary>
        public static CyraNia.ScanEngine.Enumerations.ItemType CapType(CyraNia.ScanEngine.Enumerations.Capability Cap)
        {
            // By dwMemSize, the types below make Bool, Int16 and UInt16 capabilities 2 bytes and
            // Int32, UInt32 and Fix32 ones 4 bytes. CustHalftone is 1 byte and Frames 16. The
            // string capabilities are 34, 130 or 256 bytes.
            var selectExpr = Cap;
            if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Alarms)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AlarmVolume)
            return CyraNia.ScanEngine.Enumerations.ItemType.Int32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Author)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str128;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutoFeed)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutomaticCapture)
            return CyraNia.ScanEngine.Enumerations.ItemType.Int32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutoScan)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_BatteryMinutes)
            return CyraNia.ScanEngine.Enumerations.ItemType.Int32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_BatteryPercentage)
            return CyraNia.ScanEngine.Enumerations.ItemType.Int16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_CameraPreviewUi)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Caption)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str255;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ClearBuffers)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ClearPage)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_CustomData)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceEvent)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceOnline)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceTimeDate)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Duplex)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DuplexEnabled)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_EnableDsUiOnly)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Endorser)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ExtendedCaps)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederAlignment)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederEnabled)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederLoaded)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederOrder)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeedPage)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutoBright)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticBorderDetection)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticDeskew)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticRotate)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeDetectionEnabled)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeMaxRetries)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeMaxSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeSearchMode)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeTimeout)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitDepth)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitDepthReduction)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitOrder)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitOrderCodes)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Brightness)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_CcittkFactor)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Compression)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Contrast)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_CustHalftone)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt8;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ExposureTime)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ExtImageInfo)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Filter)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlashUsed)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlashUsed2)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlipRotation)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Frames)
            return CyraNia.ScanEngine.Enumerations.ItemType.Frame;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Gamma)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Hafttones)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Highlight)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageDataset)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageFileFormat)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageFilter)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_JpegPixelType)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_JpegQuality)
            return CyraNia.ScanEngine.Enumerations.ItemType.Int16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LampState)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LightPath)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LightSource)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MaxFrames)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MinimumHeight)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MinimumWidth)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Indicators)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_NoiseFilter)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Orientation)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Overscan)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeDetectionEnabled)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeMaxRetries)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeMaxSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeSearchMode)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeSearchPriorities)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeTimeout)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PhysicalHeight)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PhysicalWidth)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelFlavor)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelFlavorCodes)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelType)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PlanarChunky)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Rotation)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Shadow)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedBarCodeTypes)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedPatchCodeTypes)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedSizes)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ThreshHold)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Tiles)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_TimeFill)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_UndefinedImageSize)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Units)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XferMech)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XNativeResolution)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XResolution)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XScaling)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YNativeResolution)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YResolution)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YScaling)
            return CyraNia.ScanEngine.Enumerations.ItemType.Fix32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ZoomFactor)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_JobControl)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Language)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_MaxBatchBuffers)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PaperDetectable)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PowerSupply)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Printer)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterEnabled)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterIndex)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterMode)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterString)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str255;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterSuffix)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str255;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ReacquireAllowed)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_RewindPage)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SerialNumber)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str255;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SupportedCaps)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SupportedCapsExt)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt16;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ThumbnailsEnabled)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeBeforeFirstCapture)
            return CyraNia.ScanEngine.Enumerations.ItemType.UInt32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeBetweenCaptures)
            return CyraNia.ScanEngine.Enumerations.ItemType.Int32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeDate)
            return CyraNia.ScanEngine.Enumerations.ItemType.Str32;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_UiControllable)
            return CyraNia.ScanEngine.Enumerations.ItemType.Bool;
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_XferCount)
            return CyraNia.ScanEngine.Enumerations.ItemType.Int16;
            else
                throw (new Exception("Unknown capability: " + Conversions.ToString((ushort)Cap) + " - " + Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Capability), Cap)));
        }

        /// <summary>
        /// Turns a raw capability value into display text. Numeric codes for enumerated settings
        /// become the matching member name. Bool-like capabilities go through
        /// Conversions.ToBoolean, so any non-zero number shows "True". Some numeric capabilities
        /// get a unit suffix such as " sec", " Inches", " Degrees" or " mSec". Unlike CapType and
        /// CapSetContainer, an unlisted capability doesn't throw; it falls back to Val.ToString().
        /// A null Val makes the ToString branches throw NullReferenceException.
        /// </summary>
        public static string CapValue(CyraNia.ScanEngine.Enumerations.Capability Cap, object Val)
        {
            // For Cap_SupportedCaps, values below 0x8000 are looked up as Capability names. Values
            // of 0x8000 and above are shown as "0x" plus Conversion.Hex, which gives upper-case
            // hex digits, so 32769 becomes "0x8001".
            var selectExpr = Cap;
            // Enum.GetName returns null when a number has no member in the named enumeration. An
            // unrecognised code therefore comes back as null rather than as text.
            if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Alarms)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Alarms), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AlarmVolume)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Author)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutoFeed)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutomaticCapture)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_AutoScan)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_BatteryMinutes)
            switch (Conversions.ToInteger(Val))
            {
                // Cap_BatteryMinutes reserves −2 and −1 as status codes. Any other number is
                // printed with a unit, so 45 becomes "45 Minutes".
                case -2:
                    return "Not available";
                case -1:
                    return "Unknown";
                default:
                    return Val.ToString() + " Minutes";
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_BatteryPercentage)
            switch (Conversions.ToInteger(Val))
            {
                // Battery percentage uses the same two status codes, and 80 becomes "80%".
                case -2:
                    return "Not available";
                case -1:
                    return "Unknown";
                default:
                    return Val.ToString() + "%";
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_CameraPreviewUi)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Caption)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ClearBuffers)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.ClearBuffers), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ClearPage)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_CustomData)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceEvent)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.DeviceEvent), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceOnline)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DeviceTimeDate)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Duplex)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Dupplex), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_DuplexEnabled)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_EnableDsUiOnly)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Endorser)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ExtendedCaps)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Capability), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederAlignment)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.FeederAlignment), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederEnabled)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederLoaded)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeederOrder)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.FeederOrder), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_FeedPage)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutoBright)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticBorderDetection)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticDeskew)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_AutomaticRotate)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeDetectionEnabled)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeMaxRetries)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeMaxSearchPriorities)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeSearchMode)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.BarCodeSearchMode), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeSearchPriorities)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.BarCodeSearchPriorites), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BarCodeTimeout)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitDepth)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitDepthReduction)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.BitDepthReduction), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitOrder)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.BitOrder), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_BitOrderCodes)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.BitOrder), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Brightness)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_CcittkFactor)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Compression)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Compression), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Contrast)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_CustHalftone)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ExposureTime)
            return Val.ToString() + " sec";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ExtImageInfo)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Filter)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Filter), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlashUsed)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlashUsed2)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.FlashUsed2), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_FlipRotation)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.FlipRotation), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Frames)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Gamma)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Hafttones)
            return Conversions.ToString(Val);
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Highlight)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageDataset)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageFileFormat)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.ImageFileFormat), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ImageFilter)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.ImageFilter), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_JpegPixelType)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PixelType), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_JpegQuality)
            switch (Conversions.ToInteger(Val))
            {
                // JPEG quality uses −4 through −1 as named levels, from −4 "Low" up to −1
                // "Maximum". Any other value, such as 75, is printed as the bare number.
                case -4:
                    return "Low";
                case -3:
                    return "Medium";
                case -2:
                    return "High";
                case -1:
                    return "Maximum";
                default:
                    return Val.ToString();
            }
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LampState)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LightPath)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.LightPath), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_LightSource)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.LightSource), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MaxFrames)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MinimumHeight)
            return Val.ToString() + " Inches";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_MinimumWidth)
            return Val.ToString() + " Inches";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Indicators)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_NoiseFilter)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.NoiseFilter), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Orientation)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Orientation), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Overscan)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.OverScan), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeDetectionEnabled)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeMaxRetries)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeMaxSearchPriorities)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeSearchMode)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.BarCodeSearchMode), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeSearchPriorities)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PatchCodeSearchPriorities), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PatchCodeTimeout)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PhysicalHeight)
            return Val.ToString() + " Inches";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PhysicalWidth)
            return Val.ToString() + " Inches";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelFlavor)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PixelFlavor), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelFlavorCodes)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PixelFlavor), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PixelType)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PixelType), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_PlanarChunky)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PlanarChunky), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Rotation)
            return Val.ToString() + " Degrees";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Shadow)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedBarCodeTypes)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.BarCodeSearchPriorites), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedPatchCodeTypes)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PatchCodeSearchPriorities), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_SupportedSizes)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.SupportedSizes), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ThreshHold)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Tiles)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_TimeFill)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_UndefinedImageSize)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_Units)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Units), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XferMech)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.XferMech), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XNativeResolution)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XResolution)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_XScaling)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YNativeResolution)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YResolution)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_YScaling)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Icap_ZoomFactor)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_JobControl)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.JobControl), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Language)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Languages), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_MaxBatchBuffers)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PaperDetectable)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PowerSupply)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PowerSupply), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_Printer)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Printer), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterEnabled)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterIndex)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterMode)
            return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.PrinterMode), Conversions.ToShort(Val));
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterString)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_PrinterSuffix)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ReacquireAllowed)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_RewindPage)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SerialNumber)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SupportedCaps)
            if (Conversions.ToInteger(Val) < 0x8000)
                return Enum.GetName(typeof(CyraNia.ScanEngine.Enumerations.Capability), Conversions.ToShort(Val));
            else
                return "0x" + Conversion.Hex(Val);
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_SupportedCapsExt)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_ThumbnailsEnabled)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeBeforeFirstCapture)
            return Val.ToString() + " mSec";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeBetweenCaptures)
            return Val.ToString() + " mSec";
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_TimeDate)
            return Val.ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_UiControllable)
            return Conversions.ToBoolean(Val).ToString();
            else if (selectExpr == CyraNia.ScanEngine.Enumerations.Capability.Cap_XferCount)
            return Val.ToString();
            else
                return Val.ToString();
        }

        /// <summary>
        /// Reads the block back as a single Bool. It returns false, with val false, when there is
        /// no handle, when the container kind isn't twOneValue, or when the stored item type isn't
        /// Bool. Otherwise val is true for any non-zero 16-bit word at offset 2. A value written by
        /// dwmemPutBool as −1 therefore reads as true.
        /// </summary>
        public bool GetOneBoolean(ref bool val)
        {
            // val is cleared first, so every false return leaves it false.
            val = false;
            if (hContainer == IntPtr.Zero || ConType != CyraNia.ScanEngine.Enumerations.Containers.twOneValue)
            {
                return false;
            }

            // Both words are read while the block is locked, and it is unlocked before the
            // item-type check. Every path that reaches the lock therefore returns with the lock
            // released.
            IntPtr pContainer = DllImports.kernel32.GlobalLock(hContainer);
            // Offset 0 holds the item type, which every constructor that allocates a block writes
            // first.
            var ItemType = Marshal.ReadInt16(pContainer);
            // Offset 2 is where the one-value constructors and the 6-byte value constructor put
            // the value. Only one 16-bit word is read from it.
            short dw = Marshal.ReadInt16(pContainer, 2);
            DllImports.kernel32.GlobalUnlock(hContainer);
            // A block holding any other item type, such as a UInt16 capability, is refused even
            // when its word at offset 2 is 0 or 1.
            if (ItemType != (short)CyraNia.ScanEngine.Enumerations.ItemType.Bool)
            {
                return false;
            }

            // Any non-zero word counts as true, so both 1 and −1 give true.
            val = dw != 0;
            return true;
        }

        /// <summary>
        /// Frees the block when a handle is present and does nothing for a zero handle.
        /// </summary>
        public void Dispose()
        {
            // Compares against IntPtr.Zero with Equals, the same test GetOneBoolean makes with ==.
            if (!hContainer.Equals(IntPtr.Zero))
            {
                // GlobalFree releases the memory allocated by the constructor that created this
                // handle.
                DllImports.kernel32.GlobalFree(hContainer);
            }
        }
    }
}
