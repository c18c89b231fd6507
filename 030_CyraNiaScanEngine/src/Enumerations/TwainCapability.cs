/*
 * Wraps a TWAIN capability value in a block of Windows global memory and parses that block back
 * into managed container objects. The static From and To factories accept only one-value types:
 * the constructor copies the value into a freshly allocated block, and the factory tags it as a
 * one-value container. ReadBackValue later re-reads the block, dispatching on ContainerTwainType
 * to one of four parsers. Each parser locks the block, walks it with a byte cursor through the
 * small ReadTwain helpers, and unlocks it in a finally. Dispose frees the block, so ReadBackValue
 * must not be called after Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.ScanEngine.Enumerations
{
    /// <summary>
    /// Sequential layout with 2-byte packing. The parsers below read the unmanaged block the same
    /// way, with no padding: a 2-byte item type is followed directly by 4-byte fields at offset 2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class TwainCapability : IDisposable
    {
        /// <summary>
        /// Capability id kept from the factory call and passed to the parsers on read-back.
        /// </summary>
        ushort m_capabilities;
        /// <summary>
        /// Selects which parser ReadBackValue uses; the factories here only ever set ONEVALUE.
        /// </summary>
        public TWON ContainerTwainType;
        /// <summary>
        /// Handle of the global memory block holding the marshalled value. It is IntPtr.Zero once
        /// Dispose has freed it.
        /// </summary>
        IntPtr m_valueAddr;
        /// <summary>
        /// Starts as the value given to the factory. ReadBackValue replaces it with a new container
        /// parsed from the block.
        /// </summary>
        public Object ContainerValue;

        /// <summary>
        /// The block is sized by Marshal.SizeOf of the boxed value, so value must be a non-null
        /// type with a marshallable layout. The handle is locked only long enough to copy the
        /// structure in, and unlocked in finally even if StructureToPtr throws.
        /// </summary>
        protected TwainCapability(ushort capabilities, TWON containerType, Object value)
        {
            m_capabilities = capabilities;
            ContainerTwainType = containerType;
            ContainerValue = value;
            m_valueAddr = Twain.GlobalAlloc(GlobalAllocFlags.GHND, Marshal.SizeOf(value));
            IntPtr pValue = Twain.GlobalLock(m_valueAddr);
            try { Marshal.StructureToPtr(value, pValue, false); }
            finally { Twain.GlobalUnlock(m_valueAddr); }
        }
        public void ReadBackValue()
        {
            // Container types other than these four leave ContainerValue unchanged.
            switch (ContainerTwainType)
            {
                case TWON.ENUMERATION: ContainerValue = ReadValueFromCapabilityEnumeration(m_capabilities, this); break;
                case TWON.ARRAY: ContainerValue = ReadValueFromCapabilityArray(m_capabilities, this); break;
                case TWON.ONEVALUE: ContainerValue = ReadValueFromCapabilityOneValue(m_capabilities, this); break;
                case TWON.RANGE: ContainerValue = ReadValueFromCapabilityRange(m_capabilities, this); break;
            }
        }

        public static TwainCapability From<TValue>(CAPABILITIES capabilities, TValue value)
        {
            return From<TValue>((ushort)capabilities, value);
        }
        /// <summary>
        /// The check uses typeof(TValue), the compile-time type argument, not the runtime type of
        /// value. A OneValueContainer passed as From&lt;object&gt; is rejected with
        /// NotSupportedException.
        /// </summary>
        public static TwainCapability From<TValue>(ushort capabilities, TValue value)
        {
            TWON containerType;
            Type typeOfValue = typeof(TValue);
            if (typeOfValue == typeof(OneValueContainer))
                containerType = TWON.ONEVALUE;
            else throw new NotSupportedException("TwainCapability.From support was not implemented for type: " + typeOfValue);
            return new TwainCapability(capabilities, containerType, value);
        }
        public static TwainCapability To<TValue>(CAPABILITIES capabilities, TValue value)
        {
            return To<TValue>((ushort)capabilities, value);
        }
        /// <summary>
        /// Same pattern as From, but it accepts TwainOneValue instead of OneValueContainer. Both
        /// produce a ONEVALUE container.
        /// </summary>
        public static TwainCapability To<TValue>(ushort capabilities, TValue value)
        {
            TWON containerType;
            Type typeOfValue = typeof(TValue);
            if (typeOfValue == typeof(TwainOneValue))
                containerType = TWON.ONEVALUE;
            else throw new NotSupportedException("TwainCapability.From support was not implemented for type: " + typeOfValue);
            return new TwainCapability(capabilities, containerType, value);
        }

        #region Reading Value from Container
        /// <summary>
        /// Layout read: a 2-byte item type at offset 0, then the item at offset 2.
        /// </summary>
        static OneValueContainer ReadValueFromCapabilityOneValue(ushort capabilities, TwainCapability twainValueContainer)
        {
            IntPtr pContainer = default;
            int pos = default;
            OneValueContainer container = new OneValueContainer();
            try
            {
                pos = 0;
                pContainer = Twain.GlobalLock(twainValueContainer.m_valueAddr);
                container.ItemType = (TWTY)ReadTwainInt16(pContainer, ref pos);
                switch (container.ItemType)
                {
                    case TWTY.INT16:
                        container.Item = ReadTwainInt16(pContainer, ref pos);
                        break;
                    // UINT32 is read as a signed 32-bit value, so a stored 0xFFFFFFFF comes back
                    // as -1.
                    case TWTY.INT32:
                    case TWTY.UINT32:
                        container.Item = ReadTwainInt32(pContainer, ref pos);
                        break;
                    case TWTY.UINT16:
                        container.Item = ReadTwainUInt16(pContainer, ref pos);
                        break;
                    case TWTY.BOOL:
                        container.Item = ReadTwainBool(pContainer, ref pos);
                        break;
                    case TWTY.FIX32:
                        container.Item = ReadTwainFix32(pContainer, ref pos);
                        break;
                    case TWTY.FRAME:
                        container.Item = ReadTwainFrame(pContainer, ref pos);
                        break;
                    case TWTY.STR32:
                        container.Item = ReadTwainStr32(pContainer, ref pos);
                        break;
                    case TWTY.STR128:
                        container.Item = ReadTwainStr128(pContainer, ref pos);
                        break;
                    case TWTY.STR255:
                        container.Item = ReadTwainStr255(pContainer, ref pos);
                        break;
                    // An unknown type throws, but the finally still unlocks the block before the
                    // exception leaves.
                    default:
                        throw new Exception("Unrecognized item type: " + container.ItemType.ToString());
                }
            }
            finally
            {
                Twain.GlobalUnlock(twainValueContainer.m_valueAddr);
            }
            return container;
        }
        /// <summary>
        /// Layout read: item type at offset 0, a 4-byte count at offset 2, and packed items from
        /// offset 6. For three UINT16 items, they sit at offsets 6, 8 and 10.
        /// </summary>
        static ArrayContainer ReadValueFromCapabilityArray(ushort capabilities, TwainCapability twainValueContainer)
        {
            IntPtr pContainer = default;
            int pos = default;
            ArrayContainer container = new ArrayContainer();
            try
            {
                pos = 0;
                pContainer = Twain.GlobalLock(twainValueContainer.m_valueAddr);
                container.ItemType = (TWTY)ReadTwainInt16(pContainer, ref pos);
                container.NumItems = ReadTwainInt32(pContainer, ref pos);
                // With a count of zero or less, Items is not assigned and the item type is never
                // checked, so an unsupported type does not throw.
                if (container.NumItems > 0)
                {
                    container.Items = new object[container.NumItems];
                    for (int i = 0; i <= container.NumItems - 1; i++)
                    {
                        switch (container.ItemType)
                        {
                            case TWTY.INT32:
                                container.Items[i] = ReadTwainInt32(pContainer, ref pos);
                                break;
                            case TWTY.UINT16:
                                container.Items[i] = ReadTwainUInt16(pContainer, ref pos);
                                break;
                            case TWTY.STR32:
                                container.Items[i] = ReadTwainStr32(pContainer, ref pos);
                                break;
                            case TWTY.FIX32:
                                container.Items[i] = ReadTwainFix32(pContainer, ref pos);
                                break;
                            default: throw new Exception("Unrecognized item type: " + container.ItemType.ToString());
                        }
                    }
                }
            }
            finally
            {
                Twain.GlobalUnlock(twainValueContainer.m_valueAddr);
            }
            return container;
        }
        /// <summary>
        /// Layout read: item type at offset 0, count at 2, current index at 6, default index at 10,
        /// and items from offset 14. The two indexes are stored as read, without checking them
        /// against the count.
        /// </summary>
        static EnumerationContainer ReadValueFromCapabilityEnumeration(ushort capabilities, TwainCapability twainValueContainer)
        {
            IntPtr pContainer = default;
            int pos = default;
            EnumerationContainer container = new EnumerationContainer();
            try
            {
                pos = 0;
                pContainer = Twain.GlobalLock(twainValueContainer.m_valueAddr);
                container.ItemType = (TWTY)ReadTwainInt16(pContainer, ref pos);
                container.NumItems = ReadTwainInt32(pContainer, ref pos);
                container.CurrentIndex = ReadTwainInt32(pContainer, ref pos);
                container.DefaultIndex = ReadTwainInt32(pContainer, ref pos);
                if (container.NumItems > 0)
                {
                    container.Items = new object[container.NumItems];
                    // Items are read back to back, each reader advancing pos by its own width. For
                    // example, FRAME items take 16 bytes each, so the second starts at offset 30.
                    for (int i = 0; i <= container.NumItems - 1; i++)
                    {
                        switch (container.ItemType)
                        {
                            case TWTY.UINT16:
                                container.Items[i] = ReadTwainUInt16(pContainer, ref pos);
                                break;
                            case TWTY.STR32:
                                container.Items[i] = ReadTwainStr32(pContainer, ref pos);
                                break;
                            case TWTY.FIX32:
                                container.Items[i] = ReadTwainFix32(pContainer, ref pos);
                                break;
                            case TWTY.BOOL:
                                container.Items[i] = ReadTwainBool(pContainer, ref pos);
                                break;
                            case TWTY.FRAME:
                                container.Items[i] = ReadTwainFrame(pContainer, ref pos);
                                break;
                            default:
                                throw new Exception($"Unrecognized item type: {container.ItemType.ToString()}");
                        }
                    }
                }
            }
            finally
            {
                Twain.GlobalUnlock(twainValueContainer.m_valueAddr);
            }
            return container;
        }
        /// <summary>
        /// Layout read: item type at offset 0, then five values of that type in the order min, max,
        /// step, default, current. For INT32 they sit at offsets 2, 6, 10, 14 and 18.
        /// </summary>
        static RangeContainer ReadValueFromCapabilityRange(ushort capabilities, TwainCapability twainValueContainer)
        {
            IntPtr pContainer = default;
            int pos = default;
            RangeContainer container = new RangeContainer();
            try
            {
                pos = 0;
                pContainer = Twain.GlobalLock(twainValueContainer.m_valueAddr);
                container.ItemType = (TWTY)ReadTwainInt16(pContainer, ref pos);
                switch (container.ItemType)
                {
                    // INT8 values are read as unsigned single bytes, so each of the five fields
                    // advances pos by 1.
                    case TWTY.INT8:
                        container.MinValue = ReadTwainInt8(pContainer, ref pos);
                        container.MaxValue = ReadTwainInt8(pContainer, ref pos);
                        container.StepSize = ReadTwainInt8(pContainer, ref pos);
                        container.DefaultValue = ReadTwainInt8(pContainer, ref pos);
                        container.CurrentValue = ReadTwainInt8(pContainer, ref pos);
                        break;
                    case TWTY.INT32:
                        container.MinValue = ReadTwainInt32(pContainer, ref pos);
                        container.MaxValue = ReadTwainInt32(pContainer, ref pos);
                        container.StepSize = ReadTwainInt32(pContainer, ref pos);
                        container.DefaultValue = ReadTwainInt32(pContainer, ref pos);
                        container.CurrentValue = ReadTwainInt32(pContainer, ref pos);
                        break;
                    case TWTY.INT16:
                        container.MinValue = ReadTwainInt16(pContainer, ref pos);
                        container.MaxValue = ReadTwainInt16(pContainer, ref pos);
                        container.StepSize = ReadTwainInt16(pContainer, ref pos);
                        container.DefaultValue = ReadTwainInt16(pContainer, ref pos);
                        container.CurrentValue = ReadTwainInt16(pContainer, ref pos);
                        break;
                    // Only the whole part of each FIX32 is kept. A step of 0.5 becomes 0, and a
                    // maximum of 600.75 becomes 600.
                    case TWTY.FIX32:
                        container.MinValue = ReadTwainFix32(pContainer, ref pos).Whole;
                        container.MaxValue = ReadTwainFix32(pContainer, ref pos).Whole;
                        container.StepSize = ReadTwainFix32(pContainer, ref pos).Whole;
                        container.DefaultValue = ReadTwainFix32(pContainer, ref pos).Whole;
                        container.CurrentValue = ReadTwainFix32(pContainer, ref pos).Whole;
                        break;
                    default:
                        throw new Exception("Unrecognized item type: " + container.ItemType.ToString());
                }
            }
            finally
            {
                Twain.GlobalUnlock(twainValueContainer.m_valueAddr);
            }
            return container;
        }
        #endregion
        #region Reading binary values of several TWAIN types
        /// <summary>
        /// Each reader returns its value and advances pos past it. If the read throws, the empty
        /// catch returns 0 (or false) and leaves pos where it was, so the next read starts at the
        /// same offset.
        /// </summary>
        static byte ReadTwainInt8(IntPtr pContainer, ref int pos)
        {
            byte ret = 0;
            try
            {
                byte val = Marshal.ReadByte(pContainer, pos);
                pos += 1;
                ret = val;
            }
            catch { }
            return ret;
        }
        static short ReadTwainInt16(IntPtr pContainer, ref int pos)
        {
            short ret = 0;
            try
            {
                short val = Marshal.ReadInt16(pContainer, pos);
                pos += 2;
                ret = val;
            }
            catch { }
            return ret;
        }
        static int ReadTwainInt32(IntPtr pContainer, ref int pos)
        {
            int ret = 0;
            try
            {
                int val = Marshal.ReadInt32(pContainer, pos);
                pos += 4;
                ret = val;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// The 16-bit value is read as signed and shifted into unsigned range. Raw -1 becomes -1 +
        /// 0x10000 = 65535, and raw -32768 becomes 32768.
        /// </summary>
        static ushort ReadTwainUInt16(IntPtr pContainer, ref int pos)
        {
            int ret = 0;
            try
            {
                short val = Marshal.ReadInt16(pContainer, pos);
                pos += 2;
                ret = val;
                if (ret < 0)
                    ret = ret + 0x10000;
            }
            catch { }
            return (ushort)ret;
        }
        static bool ReadTwainBool(IntPtr pContainer, ref int pos)
        {
            bool ret = false;
            try
            {
                short val = Marshal.ReadInt16(pContainer, pos);
                pos += 2;
                bool result = val != 0;
                ret = result;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Reads 4 bytes: a signed 16-bit whole part, then an unsigned 16-bit fraction, converted
        /// the same way as ReadTwainUInt16. If the second read throws, Whole is already set and pos
        /// has moved only 2 bytes.
        /// </summary>
        static Fix32 ReadTwainFix32(IntPtr pContainer, ref int pos)
        {
            int w = 0;
            Fix32 ret = new Fix32(0f);
            try
            {
                Int16 whole = Marshal.ReadInt16(pContainer, pos);
                ret.Whole = whole;
                pos += 2;
                Int16 fraction = Marshal.ReadInt16(pContainer, pos);
                w = fraction;
                if (w < 0)
                    w += 0x10000;
                pos += 2;
                ret.Fraction = (ushort)w;
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// Reads four Fix32 values in the order Left, Top, Right, Bottom: 16 bytes in total.
        /// </summary>
        internal static Frame ReadTwainFrame(IntPtr pContainer, ref int pos)
        {
            Frame f = new Frame();
            f.Left = ReadTwainFix32(pContainer, ref pos);
            f.Top = ReadTwainFix32(pContainer, ref pos);
            f.Right = ReadTwainFix32(pContainer, ref pos);
            f.Bottom = ReadTwainFix32(pContainer, ref pos);
            return f;
        }
        /// <summary>
        /// Reads a zero-terminated string from a fixed 34-byte field. Each byte becomes the char
        /// with the same code, and reading stops at the first zero byte. Whatever the string
        /// length, pos ends at startPos + 34, so the next field stays aligned. A 5-character name
        /// still consumes 34 bytes.
        /// </summary>
        static string ReadTwainStr32(IntPtr pContainer, ref int pos)
        {
            int startPos = pos;
            StringBuilder ret = new StringBuilder(34);
            try
            {
                for (int i = 0; i <= 33; i++)
                {
                    byte b = Marshal.ReadByte(pContainer, pos);
                    char c = Convert.ToChar(b);
                    if (b == 0x0)
                        break;
                    ret.Append(c);
                    pos += 1;
                }
                // The cursor is set absolutely on the next line, so only startPos matters here.
                pos += 1;
                pos = startPos + 34;
            }
            catch { }
            return ret.ToString();
        }
        /// <summary>
        /// Same scheme with a 130-byte field. Here the final pos assignment sits after the catch,
        /// so pos ends at startPos + 130 even if a read throws.
        /// </summary>
        static string ReadTwainStr128(IntPtr pContainer, ref int pos)
        {
            int startPos = pos;
            StringBuilder ret = new StringBuilder(130);
            try
            {
                for (int i = 0; i <= 129; i++)
                {
                    byte b = Marshal.ReadByte(pContainer, pos);
                    char c = Convert.ToChar(b);
                    if (b == 0x0)
                        break;
                    ret.Append(c);
                    pos += 1;
                }
                pos += 1;
            }
            catch { }
            pos = startPos + 130;
            return ret.ToString();
        }
        /// <summary>
        /// Same scheme with a 256-byte field. As in ReadTwainStr32, the final assignment is inside
        /// the try, so a thrown read leaves pos wherever the loop had reached.
        /// </summary>
        internal static string ReadTwainStr255(IntPtr pContainer, ref int pos)
        {
            int startPos = pos;
            StringBuilder ret = new StringBuilder(256);
            try
            {
                for (int i = 0; i <= 255; i++)
                {
                    byte b = Marshal.ReadByte(pContainer, pos);
                    char c = Convert.ToChar(b);
                    if (b == 0x0)
                        break;
                    ret.Append(c);
                    pos += 1;
                }
                pos += 1;
                pos = startPos + 256;
            }
            catch { }
            return ret.ToString();
        }
        #endregion


        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Frees the block at most once. Zeroing the handle makes later Dispose calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_valueAddr != IntPtr.Zero)
            {
                IntPtr ptr = Twain.GlobalFree(m_valueAddr);
                m_valueAddr = IntPtr.Zero;
            }
        }
    }
}
