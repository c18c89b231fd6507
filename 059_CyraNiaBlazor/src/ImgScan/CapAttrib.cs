using System;

namespace CyraNia.Blazor.ImgScan
{
    /// <summary>
    /// Describes one CAPABILITIES member: whether it is read-only, its container kind, its item type
    /// and, where given, the enum its values are read as.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CapAttrib : Attribute
    {
        bool _readOnly = false;
        TWON _containerType;
        TWTY _valueType;
        Type _enumType;

        public CapAttrib(bool readOnly, TWON containerType, TWTY valueType) : this(readOnly, containerType, valueType, null)
        {
        }

        public CapAttrib(bool readOnly, TWON containerType, TWTY valueType, Type enumType)
        {
            _readOnly = readOnly;
            _containerType = containerType;
            _valueType = valueType;
            _enumType = enumType;
        }

        public bool ReadOnly { get { return _readOnly; } set { _readOnly = value; } }
        public TWON ContainerType { get { return _containerType; } set { _containerType = value; } }
        public TWTY ValueType { get { return _valueType; } set { _valueType = value; } }
        public Type EnumType { get { return _enumType; } set { _enumType = value; } }
    }
}
