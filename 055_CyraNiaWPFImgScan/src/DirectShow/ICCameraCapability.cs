/*
 * Wraps a camera capability so callers get one typed surface whether or not a backing object
 * exists. Built with a parent, each flag is read live from the parent's property of the same name
 * through the reflection helper, and RangeValue and Value are refreshed from the parent on each
 * read. Built with the parameterless constructor, the backing fields are returned as they are. The
 * range and value wrappers take the parent's own RangeValue and Value objects as their parents, so
 * they also read through to the source.
 */
namespace CyraNia.WPF.ImgScan.DirectShow
{
    public class ICCameraCapability
    {
        object _parent;

        bool _isSupported;
        bool _isFullySupported;
        bool _isGetSupported;
        bool _isSetSupported;
        bool _isGetRangeSupported;

        /// <summary>
        /// Default instances keep RangeValue and Value non-null for a parentless capability; the
        /// parent constructor replaces both.
        /// </summary>
        ICCameraPropertyRange _rangeValue = new ICCameraPropertyRange();
        ICCameraPropertyValue _value = new ICCameraPropertyValue();

        public ICCameraCapability() { }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ICCameraCapability(object parent)
        {
            _parent = parent;
            _rangeValue = new ICCameraPropertyRange(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "RangeValue"));
            _value = new ICCameraPropertyValue(CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Value"));
        }

        public bool IsSupported
        {
            // The cast unboxes the reflected result, so a null or non-bool return from the parent
            // throws here.
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsSupported") : _isSupported; }
        }

        public bool IsFullySupported
        {
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsFullySupported") : _isFullySupported; }
        }

        public bool IsGetSupported
        {
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsGetSupported") : _isGetSupported; }
        }

        public bool IsSetSupported
        {
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsSetSupported") : _isSetSupported; }
        }

        public bool IsGetRangeSupported
        {
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsGetRangeSupported") : _isGetRangeSupported; }
        }

        public ICCameraPropertyRange RangeValue
        {
            get
            {
                if (_parent != null)
                {
                    // Refreshes the cached wrapper in place from the parent's current RangeValue;
                    // if the parent reports none, the cache becomes null and null is returned.
                    var rValue = CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "RangeValue");
                    if (rValue != null)
                        CyraNia.WPF.Utilities.Reflection.Helper.CopyObject(rValue, _rangeValue);
                    else
                        _rangeValue = null;
                }
                return _rangeValue;
            }
        }

        public ICCameraPropertyValue Value
        {
            get { 
                if (_parent != null)
                {
                    var v = CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Value");
                    if (v != null)
                        CyraNia.WPF.Utilities.Reflection.Helper.CopyObject(v, _value);
                    else
                        _value = null;
                }

                return _value;
            }
            // With a parent, the incoming value's contents are copied into the parent's existing
            // Value object rather than replacing it, and nothing happens if that object is null;
            // without a parent, the reference itself is stored.
            set { 
                if(_parent != null)
                {
                    var v = CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Value");
                    if (v != null)
                        CyraNia.WPF.Utilities.Reflection.Helper.CopyObject(value, v);
                }
                else
                    _value = value; 
            }
        }
    }
}
