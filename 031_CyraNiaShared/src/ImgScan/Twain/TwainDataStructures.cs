/*
 * Describes TWAIN scan-area settings, capability query results and per-capability metadata.
 * AreaSettings either stores its rectangle and units locally or, when built with a parent object,
 * forwards each property get and set to that parent by the same property name. CapabilityValues
 * extends the shared result codes with a capability's identity, value, container kind, item type
 * and message. CapAttrib is placed on CAPABILITIES enum fields, and GetCapabilityValue reads it
 * back for a given member.
 */
using System;
using CyraNia.Utilities.Reflection;

namespace CyraNia.Shared.ImgScan.Twain
{
    /// <summary>
    /// A clone of TW_IMAGELAYOUT in the "Twain32.dll" wrapper. This class has been 
    /// introduced to support proxyfication property calls
    /// </summary>
    public class AreaSettings
    {
        /// <summary>
        /// When non-null, every property reads and writes through this object, and the local fields
        /// below are left untouched.
        /// </summary>
        object parent;
        ICAP_UNITS units;
        float top;
        float left;
        float bottom;
        float right;

        public AreaSettings()
        {
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="parent">Proxy object</param>
        public AreaSettings(object parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Units of measurements of the TWIANDS Rect
        /// </summary>
        public ICAP_UNITS Units
        {
            get
            {
                // The parent must return a boxed ICAP_UNITS here. Any other boxed type makes the
                // unboxing cast throw InvalidCastException, and a null result throws
                // NullReferenceException.
                if (parent != null)
                    return (ICAP_UNITS)parent.GetProperty("Units", null);

                return units;
            }
            set
            {
                // With a parent, the value is handed on and nothing is cached locally, so a later
                // get asks the parent again.
                if (parent != null)
                     parent.SetProperty("Units",value);
                else
                    units = value;
            }
        }

        /// <summary>
        /// Top of the TWAINDS Rect
        /// </summary>
        public float Top
        {
            get
            {
                // Unboxing needs an exact float. A boxed double or int from the parent throws
                // InvalidCastException instead of converting.
                if (parent != null)
                    return (float)parent.GetProperty("Top", null);

                return top;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("Top",value);
                else
                    top = value;
            }
        }

        /// <summary>
        /// Left of the TWAINDS Rect
        /// </summary>
        public float Left
        {
            get
            {
                if (parent != null)
                    return (float)parent.GetProperty("Left", null);


                return left;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("Left",value);
                else
                    left = value;
            }
        }

        /// <summary>
        /// Bottom of the TWAINDS Rect
        /// </summary>
        public float Bottom
        {
            get
            {
                if (parent != null)
                    return (float)parent.GetProperty("Bottom", null);


                return bottom;
            }
            set
            {
                if (parent != null)
                    parent.SetProperty("Bottom", value);
                else
                    bottom = value;
            }
        }

        /// <summary>
        /// Right of the TWAINDS Rect
        /// </summary>
        public float Right
        {
            get
            {
                if (parent != null)
                    return (float)parent.GetProperty("Right", null);


                return right;
            }
            set
            {
                if(parent != null)
                    parent.SetProperty("Right",value);
                else
                    right = value;
            }
        }
    }

    /// <summary>
    /// Base for capability operation outcomes, carrying the TWAIN return code in ErrorCode and the
    /// condition code in ConditionCode.
    /// </summary>
    public abstract class CapabilityResult
    {
        private TWCC _conditionCode;
        private TWRC _errorCode;

        public TWCC ConditionCode
        {
            get { return _conditionCode; }
            set { _conditionCode = value; }
        }
        public TWRC ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
    }

    /// <summary>
    /// Result of one capability operation. RawType holds the container kind, Type holds the item
    /// type, and Value holds the payload as an untyped object.
    /// </summary>
    public class CapabilityValues : CapabilityResult
    {
        private CAPABILITIES _capability;
        private ushort _customCapability;
        private object _oValue;
        private TWON _twonType;
        private TWTY _twty_Type;
        private CAPMSG _msg;

        public CAPABILITIES Capability
        {
            get { return _capability; }
            set { _capability = value; }
        }
        public ushort CustomCapability
        {
            get { return _customCapability; }
            set { _customCapability = value; }
        }
        public object Value
        {
            get { return _oValue; }
            set { _oValue = value; }
        }
        public TWON RawType
        {
            get { return _twonType; }
            set { _twonType = value; }
        }

        public TWTY Type
        {
            get { return _twty_Type; }
            set { _twty_Type = value; }
        }
        public CAPMSG Message
        {
            get { return _msg; }
            set { _msg = value; }
        }

    }

    /// <summary>
    /// Attached to enum fields to record whether a capability is read-only, its container kind, its
    /// item type and an optional enum type for its values.
    /// </summary>
    public class CapAttrib : System.Attribute
    {
        private bool _bReadOnly;
        private TWON _container;
        private TWTY _value;
        private System.Type _enumType;

        public CapAttrib(bool bReadOnly, TWON container, TWTY value, System.Type enumType)
        {
            _bReadOnly = bReadOnly;
            _container = container;
            _value = value;
            _enumType = enumType;
        }

        public bool ReadOnly
        {
            get { return _bReadOnly; }
            set { _bReadOnly = value; }
        }
        public TWON ContainerType
        {
            get { return _container; }
            set { _container = value; }
        }
        public TWTY ValueType
        {
            get { return _value; }
            set { _value = value; }
        }
        public System.Type EnumType
        {
            get { return _enumType; }
            set { _enumType = value; }
        }

        /// <summary>
        /// Finds the enum field whose name matches value.ToString() and returns the first CapAttrib
        /// on it, or null if the field has none. For a value with no named member, ToString yields
        /// digits, GetField returns null and the next call throws NullReferenceException.
        /// </summary>
        static public CapAttrib GetCapabilityValue(CAPABILITIES value)
        {
            // On a field, GetCustomAttributes with a type argument returns an array of that
            // attribute type, so the as-cast yields CapAttrib[] rather than null.
            CapAttrib[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(CapAttrib), false) as CapAttrib[];

            if ((attributes == null) || (attributes.Length == 0))
                return null;
            return attributes[0];
        }
    }
}
