/*
 * Marks capability enum members with TWAIN metadata: the container type, the item type, an
 * optional enum type for the values, and whether the capability is read-only.
 */
using System;

namespace CyraNia.WPF.ImgScan.Twain
{
    public class CapAttrib : Attribute
    {
        bool _readOnly = false;
        TWON _containerType; 
        TWTY _valueType;
        Type _enumType;

        public bool ReadOnly { get { return _readOnly; } set { _readOnly = value; } }
        public TWON ContainerType { get { return _containerType; } set { _containerType = value; } }
        public TWTY ValueType { get { return _valueType; } set { _valueType = value; } }
        public Type EnumType { get { return _enumType; } set { _enumType = value; } }

        public static CapAttrib GetCapabilityValue(CAPABILITIES value)
        {
            // Looks up the enum field named by value.ToString(), so the value must be a defined
            // member; a member without the attribute yields null.
            CapAttrib[] attribs = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(CapAttrib), false) as CapAttrib[];
            if (attribs.Length > 0)
                return attribs[0];
            else
                return null;
        }
    }
}
