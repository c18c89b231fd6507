/*
 * Describes the numeric range of a camera property: minimum, maximum, step, default and whether it
 * is automatic. With a parent, each base value is read live from the parent by name; without one,
 * the fields are returned, and the parameterless constructor leaves them all at zero and false.
 */
using System;

namespace CyraNia.WPF.ImgScan.DirectShow
{
    public class ICCameraPropertyRange
    {
        object _parent;
        int _minValue;
        int _maxValue;
        int _step;
        int _defaultValue;
        bool _isAuto;

        public ICCameraPropertyRange() { }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ICCameraPropertyRange(object parent) { _parent = parent; }

        public int Minimum
        {
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Minimum") : _minValue; }
        }

        public int Maximum
        {
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Maximum") : _maxValue; }
        }

        public int Range
        {
            // Computed from two separate reads of the parent; for Minimum -10 and Maximum 10 this
            // gives 20.
            get { return Maximum - Minimum; }
        }

        public int DomainSize
        {
            // Counts the inclusive values in the range, ignoring Step: -10 to 10 gives 21.
            get { return Range + 1; }
        }

        public int Step
        {
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Step") : _step; }
        }

        public int Defaults
        {
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Defaults") : _defaultValue; }
        }

        public bool IsAuto
        {
            get { return _parent != null ? (bool)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "IsAuto") : _isAuto; }
        }

        public bool IsManual { get { return !IsAuto; } }
    }
}
