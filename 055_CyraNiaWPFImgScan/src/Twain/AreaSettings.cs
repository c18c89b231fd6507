/*
 * Describes a scan area as top, left, bottom and right edges measured in a TWAIN unit. Every
 * property follows the same rule: when a parent object is set, reads and writes go to the parent's
 * property of the same name through the reflection helper, and otherwise to a private field. The
 * edges are stored as given, with no check that top lies above bottom or left before right, and a
 * change of Units does not rescale them.
 */
using CyraNia.WPF.Utilities.Reflection;

namespace CyraNia.WPF.ImgScan.Twain
{
    public class AreaSettings
    {
        object _parent;

        ICAP_UNITS _units;
        float _top;
        float _left;
        float _bottom;
        float _right;

        public ICAP_UNITS Units
        {
            // A null Units result from the parent makes the unboxing cast throw.
            get { return _parent != null ? (ICAP_UNITS)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Units") : _units; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Units", value); else _units = value; }
        }

        public float Top
        {
            get { return _parent != null ? (float)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Top") : _top; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Top", value); else _top = value; }
        }

        public float Left
        {
            get { return _parent != null ? (float)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Left") : _left; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Left", value); else _left = value; }
        }

        public float Bottom
        {
            get { return _parent != null ? (float)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Bottom") : _bottom; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Bottom", value); else _bottom = value; }
        }

        public float Right
        {
            get { return _parent != null ? (float)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Right") : _right; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Right", value); else _right = value; }
        }
    }
}
