using System;
using System.Runtime.InteropServices;
using CyraNia.Shared.ImgScan.Twain;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// One DAT_CAPABILITY negotiation with a source: Get, GetCurrent, GetDefault or any other
    /// CAPMSG through Send; Set sends a one-value container and reads the value back.
    /// </summary>
    public class CapabilityRequest
    {
        private readonly ushort m_Capability;
        private readonly TWTY m_ItemType;
        private readonly Identity m_AppId;
        private readonly Identity m_SourceId;

        public CapabilityRequest(CAPABILITIES capability, TWTY itemType, Identity appId, Identity sourceId)
            : this((ushort)capability, itemType, appId, sourceId)
        {
        }

        public CapabilityRequest(ushort capability, TWTY itemType, Identity appId, Identity sourceId)
        {
            m_Capability = capability;
            m_ItemType = itemType;
            m_AppId = appId;
            m_SourceId = sourceId;
        }

        public CapabilityResponse Get()
        {
            return Send(CAPMSG.GET);
        }

        public CapabilityResponse GetCurrent()
        {
            return Send(CAPMSG.GETCURRENT);
        }

        public CapabilityResponse GetDefault()
        {
            return Send(CAPMSG.GETDEFAULT);
        }

        /// <summary>
        /// Sends message with an empty container; the source's container, if any, is read and freed.
        /// </summary>
        public CapabilityResponse Send(CAPMSG message)
        {
            TwainCapability capability = new TwainCapability { Capability = m_Capability, ContainerType = TWON.TWON_ONEVALUE };
            TWRC rc = TwainNative.DSM_Entry(Twain.UseTwain32Manager, m_AppId, m_SourceId, DG.CONTROL, DAT.CAPABILITY, (MSG)message, capability);
            CapabilityResponse response = new CapabilityResponse(rc, rc == TWRC.SUCCESS ? TWCC.SUCCESS : TwainManager.FillErrorInfo(m_AppId, m_SourceId));
            if (capability.Handle != IntPtr.Zero)
            {
                if (rc == TWRC.SUCCESS)
                    response.Read(capability.ContainerType, capability.Handle);
                DsmMemory.Free(capability.Handle);
            }
            return response;
        }

        public static CapabilityResponse Set(CAPABILITIES capability, bool value, Identity appId, Identity sourceId)
        {
            return SetValue<object>((ushort)capability, value ? 1 : 0, TWTY.TWTY_BOOL, appId, sourceId);
        }

        public static CapabilityResponse Set(CAPABILITIES capability, short value, Identity appId, Identity sourceId)
        {
            return SetValue<object>((ushort)capability, value, TWTY.TWTY_INT16, appId, sourceId);
        }

        public static CapabilityResponse Set(CAPABILITIES capability, int value, TWTY itemType, Identity appId, Identity sourceId)
        {
            return SetValue<object>((ushort)capability, value, itemType, appId, sourceId);
        }

        /// <summary>
        /// MSG_SET with a one-value container of itemType; on success the current value is read
        /// back, so the response holds what the source kept.
        /// </summary>
        public static CapabilityResponse SetValue<T>(ushort capability, T value, TWTY itemType, Identity appId, Identity sourceId)
        {
            IntPtr handle = DsmMemory.Allocate(6);
            if (handle == IntPtr.Zero)
                return new CapabilityResponse(TWRC.FAILURE, TWCC.LOWMEMORY);
            try
            {
                IntPtr container = DsmMemory.Lock(handle);
                Marshal.WriteInt16(container, (short)itemType);
                Marshal.WriteInt32(container, 2, ToItem(itemType, value));
                DsmMemory.Unlock(handle);

                TwainCapability cap = new TwainCapability { Capability = capability, ContainerType = TWON.TWON_ONEVALUE, Handle = handle };
                TWRC rc = TwainNative.DSM_Entry(Twain.UseTwain32Manager, appId, sourceId, DG.CONTROL, DAT.CAPABILITY, MSG.SET, cap);
                if (rc != TWRC.SUCCESS)
                    return new CapabilityResponse(rc, TwainManager.FillErrorInfo(appId, sourceId));
            }
            finally
            {
                DsmMemory.Free(handle);
            }
            return new CapabilityRequest(capability, itemType, appId, sourceId).GetCurrent();
        }

        private static int ToItem(TWTY itemType, object value)
        {
            if (itemType == TWTY.TWTY_FIX32)
            {
                TW_FIX32 fix = value is TW_FIX32 ? (TW_FIX32)value : new TW_FIX32(Convert.ToSingle(value));
                return (fix.FractionNumber << 16) | (ushort)fix.WholeNumber;
            }
            if (value is bool)
                return (bool)value ? 1 : 0;
            return (int)Convert.ToInt64(value);
        }
    }

    /// <summary>
    /// The source's answer: the request's codes and the container it returned, read into values.
    /// </summary>
    public class CapabilityResponse : CapabilityValues
    {
        private object m_Current;

        public CapabilityResponse(TWRC returnCode, TWCC conditionCode)
        {
            ErrorCode = returnCode;
            ConditionCode = conditionCode;
        }

        public TWON ContainerType { get; private set; }

        public TWTY ItemType { get; private set; }

        /// <summary>The items of an enumeration or array; null for other containers.</summary>
        public object[] EnumeratedArray { get; private set; }

        /// <summary>The first value of a range (its minimum), or the one value.</summary>
        public TW_FIX32 ItemOne { get; private set; }

        public double NumericValue
        {
            get { return m_Current is TW_FIX32 ? ((TW_FIX32)m_Current).Floating : m_Current == null ? 0 : Convert.ToDouble(m_Current); }
        }

        public int IntegerValue
        {
            get { return (int)NumericValue; }
        }

        public float FloatValue
        {
            get { return (float)NumericValue; }
        }

        public bool BooleanValue
        {
            get { return NumericValue != 0; }
        }

        /// <summary>The current value (one value, the enumeration's current item, the range's current value).</summary>
        internal object CurrentValue
        {
            get { return m_Current; }
        }

        internal void Read(TWON containerType, IntPtr handle)
        {
            IntPtr p = DsmMemory.Lock(handle);
            try
            {
                ContainerType = containerType;
                ItemType = (TWTY)Marshal.ReadInt16(p);
                RawType = ContainerType;
                Type = ItemType;
                switch (containerType)
                {
                    case TWON.TWON_ONEVALUE:
                        m_Current = ReadItem(p, 2);
                        break;
                    case TWON.TWON_ENUMERATION:
                    case TWON.TWON_ARRAY:
                        int count = Marshal.ReadInt32(p, 2);
                        int first = containerType == TWON.TWON_ENUMERATION ? 14 : 6;
                        object[] items = new object[count];
                        for (int i = 0; i < count; i++)
                            items[i] = ReadItem(p, first + i * ItemSize(ItemType));
                        EnumeratedArray = items;
                        int index = containerType == TWON.TWON_ENUMERATION ? Marshal.ReadInt32(p, 6) : 0;
                        m_Current = index < count ? items[index] : null;
                        break;
                    case TWON.TWON_RANGE:
                        // Range values are 32-bit slots: min, max, step, default, current.
                        m_Current = ReadItem(p, 18);
                        object min = ReadItem(p, 2);
                        if (min is TW_FIX32)
                            ItemOne = (TW_FIX32)min;
                        else
                            ItemOne = new TW_FIX32(Convert.ToSingle(min));
                        break;
                }
                if (m_Current is TW_FIX32 && containerType != TWON.TWON_RANGE)
                    ItemOne = (TW_FIX32)m_Current;
                Value = m_Current;
            }
            finally
            {
                DsmMemory.Unlock(handle);
            }
        }

        private object ReadItem(IntPtr p, int offset)
        {
            switch (ItemType)
            {
                case TWTY.TWTY_INT8: return (sbyte)Marshal.ReadByte(p, offset);
                case TWTY.TWTY_UINT8: return Marshal.ReadByte(p, offset);
                case TWTY.TWTY_INT16: return Marshal.ReadInt16(p, offset);
                case TWTY.TWTY_UINT16:
                case TWTY.TWTY_BOOL: return (ushort)Marshal.ReadInt16(p, offset);
                case TWTY.TWTY_INT32: return Marshal.ReadInt32(p, offset);
                case TWTY.TWTY_UINT32: return (uint)Marshal.ReadInt32(p, offset);
                case TWTY.TWTY_FIX32:
                    return new TW_FIX32 { WholeNumber = Marshal.ReadInt16(p, offset), FractionNumber = (ushort)Marshal.ReadInt16(p, offset + 2) };
                default:
                    return Marshal.PtrToStringAnsi(IntPtr.Add(p, offset));
            }
        }

        private static int ItemSize(TWTY itemType)
        {
            switch (itemType)
            {
                case TWTY.TWTY_INT8:
                case TWTY.TWTY_UINT8: return 1;
                case TWTY.TWTY_INT16:
                case TWTY.TWTY_UINT16:
                case TWTY.TWTY_BOOL: return 2;
                case TWTY.TWTY_FRAME: return 16;
                case TWTY.TWTY_STR32: return 34;
                case TWTY.TWTY_STR64: return 66;
                case TWTY.TWTY_STR128: return 130;
                case TWTY.TWTY_STR255: return 256;
                default: return 4;
            }
        }
    }

    /// <summary>
    /// The value of a response as a CapabilityValues carries it: the one or current value, or the
    /// items of a list.
    /// </summary>
    internal static class CapabilityValueReader
    {
        internal static object GetValue(CapabilityResponse response)
        {
            if (response == null)
                return null;
            if (response.EnumeratedArray != null && response.ContainerType == TWON.TWON_ARRAY)
                return response.EnumeratedArray;
            return response.CurrentValue;
        }
    }
}
