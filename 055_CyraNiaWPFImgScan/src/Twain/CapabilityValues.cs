/*
 * Result of a capability operation: which capability, or a custom numeric id, the message used,
 * the returned value as an untyped object, and its TWAIN container and item types for interpreting
 * it.
 */
using System;

namespace CyraNia.WPF.ImgScan.Twain
{
    public class CapabilityValues : CapabilityResult
    {
        CAPABILITIES _capability;
        ushort _customCapability;
        object _value;
        TWON _rawType;
        TWTY _type;
        CAPMSG _message;

        public CAPABILITIES Capability { get { return _capability; } set { _capability = value; } }
        public ushort CustomCapability { get { return _customCapability; } set { _customCapability = value; } }
        public object Value { get { return _value; } set { _value = value; } }
        public TWON RawType { get { return _rawType; } set { _rawType = value; } }
        public TWTY Type { get { return _type; } set { _type = value; } }
        public CAPMSG Message { get { return _message; } set { _message = value; } }
    }
}
