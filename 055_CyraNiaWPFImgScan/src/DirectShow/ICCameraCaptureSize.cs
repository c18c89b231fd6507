/*
 * Holds a capture width, height and colour depth, each of which either forwards to the parent's
 * property of the same name through the reflection helper or, with no parent, lives in a local
 * field.
 */
namespace CyraNia.WPF.ImgScan.DirectShow
{
    public class ICCameraCaptureSize
    {
        object _parent;
        int _width;
        int _height;
        int _colorDepth;

        public int Width
        {
            // Unboxing to int throws if the parent's property yields null or a non-int value.
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Width") : _width; }
            set { if(_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Width", value); else _width = value; }
        }

        public int Height
        {
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "Height") : _height; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "Height", value); else _height = value; }
        }

        public int ColorDepth
        {
            get { return _parent != null ? (int)CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(_parent, "ColorDepth") : _colorDepth; }
            set { if (_parent != null) CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(_parent, "ColorDepth", value); else _colorDepth = value; }
        }
    }
}
