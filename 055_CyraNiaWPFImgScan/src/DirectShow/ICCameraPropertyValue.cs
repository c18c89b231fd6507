/*
 * Carries one camera property setting: the integer value, whether it is automatic and whether the
 * number is a percentage. Each stored property reads and writes through to a parent object by name
 * when one was given, and otherwise to a local field.
 */
namespace CyraNia.WPF.ImgScan.DirectShow
{
    public class ICCameraPropertyValue
    {
        object _parent;
        int _value;
        bool _isAuto;
        bool _isPercentageValue;

        public ICCameraPropertyValue() { }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public ICCameraPropertyValue(object parent) { _parent = parent; }

        public int Value
        {
            // Unboxing throws if the parent returns null or a non-int value.
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Value") : _value; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Value", value); else _value = value; }
        }

        public bool IsAuto
        {
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsAuto") : _isAuto; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "IsAuto", value); else _isAuto = value; }
        }

        /// <summary>
        /// IsManual and IsActualValue hold no state of their own; setting IsManual to true writes
        /// IsAuto false, which reaches the parent when there is one.
        /// </summary>
        public bool IsManual { get { return !IsAuto; } set { IsAuto = !value; } }

        public bool IsActualValue { get { return !IsPercentageValue; } set { IsPercentageValue = !value; } }

        public bool IsPercentageValue
        {
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsPercentageValue") : _isPercentageValue; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "IsPercentageValue", value); else _isPercentageValue = value; }
        }
    }
}
