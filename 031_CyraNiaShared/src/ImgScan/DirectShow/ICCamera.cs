/*
 * Represents a camera's settings in one of two modes. In live mode, each property reads and writes
 * the parent device object's member of the same name through reflection. In detached mode, the
 * same properties use the private fields instead. The mode is fixed at construction, because _obj
 * is set only by the parent-taking constructor and every accessor branches on whether it is null.
 * Orientation is held as a System.Drawing RotateFlipType, and the flip and rotate setters swap
 * CaptureWidth and CaptureHeight whenever a change adds or removes a quarter turn. Capability
 * properties hand out cached objects that are refreshed from the device on each live read and
 * copied into it on each live write.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;

namespace CyraNia.Shared.ImgScan.DirectShow
{
    /// <summary>
    /// Every accessor follows the same shape: test _obj, then either call InvokeMember on the
    /// parent by property name or touch the matching field. A missing member on the parent throws
    /// from InvokeMember when that accessor runs, not earlier.
    /// </summary>
    public class ICCamera
    {
        /// <summary>
        /// Parent device object; when null, the camera is detached and the fields below are the
        /// only storage. Only the parent-taking constructor assigns it, so an instance never
        /// changes mode.
        /// </summary>
        object _obj = null;

        /// <summary>
        /// Detached storage for Name; a live Name read or write goes to the parent and leaves this
        /// field alone.
        /// </summary>
        string _sName = string.Empty;
        /// <summary>
        /// The value -1 marks an unlimited frame rate. HasFrameLimit reports false exactly when the
        /// frame rate equals -1.
        /// </summary>
        int _ifps = -1;
        /// <summary>
        /// Detached defaults give a 320 by 240 frame until changed. Rotation or flip changes swap
        /// these two values, so after a quarter turn they read 240 by 320.
        /// </summary>
        int _iCaptureWidth = 320;
        int _iCaptureHeight = 240;
        /// <summary>
        /// Detached default pixel depth; in live mode the parent's value is used and this field is
        /// never read.
        /// </summary>
        int _iCaptureBitsPerPixel = 24;

        /// <summary>
        /// Defaults to RotateNoneFlipNone, value 0. In detached mode it is the stored orientation.
        /// In live mode only the RotateFlip setter uses it, to hold the parent's value read just
        /// before a change.
        /// </summary>
        RotateFlipType _rft;

        /// <summary>
        /// One cached capability object per device setting, eighteen in all. A detached camera
        /// keeps these fresh instances. In live mode the constructor replaces each one, and later
        /// reads refresh these same instances in place, so a reference a caller keeps sees later
        /// values.
        /// </summary>
        ICCameraCapability _pan = new ICCameraCapability();
        ICCameraCapability _tilt = new ICCameraCapability();
        ICCameraCapability _roll = new ICCameraCapability();
        ICCameraCapability _zoom = new ICCameraCapability();
        ICCameraCapability _exposure = new ICCameraCapability();
        ICCameraCapability _iris = new ICCameraCapability();
        ICCameraCapability _focal_length = new ICCameraCapability();
        ICCameraCapability _flash = new ICCameraCapability();
        ICCameraCapability _brightness = new ICCameraCapability();
        ICCameraCapability _contrast = new ICCameraCapability();
        ICCameraCapability _hue = new ICCameraCapability();
        ICCameraCapability _saturation = new ICCameraCapability();
        ICCameraCapability _sharpness = new ICCameraCapability();
        ICCameraCapability _gamma = new ICCameraCapability();
        ICCameraCapability _color_enable = new ICCameraCapability();
        ICCameraCapability _white_balance = new ICCameraCapability();
        ICCameraCapability _backlight_compensation = new ICCameraCapability();
        ICCameraCapability _gain = new ICCameraCapability();

        /// <summary>
        /// Cached copy of the parent's capture size list. The getter refills it in live mode, and
        /// the setter replaces it outright in either mode.
        /// </summary>
        List<ICCameraCaptureSize> _captureSizes = new List<ICCameraCaptureSize>();

        /// <summary>
        /// Creates a detached camera: _obj stays null, so every property works only on the fields
        /// and their defaults above.
        /// </summary>
        public ICCamera() 
        {
            
        }

        /// <summary>
        /// Binds the camera to a parent device object and is hidden from editors and property
        /// grids. The parent's type must expose all eighteen capability properties by these exact
        /// names, or InvokeMember throws during construction.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ICCamera(object parent) 
        {
            // A null parent throws NullReferenceException at the first GetType call below, leaving
            // no usable camera. Each following line reads one parent property by name and passes
            // the result to the ICCameraCapability constructor, so each field starts from a
            // snapshot of the device.
            this._obj = parent;

            this._pan = new ICCameraCapability(this._obj.GetType().InvokeMember("PanDegrees", BindingFlags.GetProperty, null, this._obj, null));
            this._tilt = new ICCameraCapability(this._obj.GetType().InvokeMember("TiltDegrees", BindingFlags.GetProperty, null, this._obj, null));
            this._roll = new ICCameraCapability(this._obj.GetType().InvokeMember("RollDegrees", BindingFlags.GetProperty, null, this._obj, null));
            this._zoom = new ICCameraCapability(this._obj.GetType().InvokeMember("ZoomMM", BindingFlags.GetProperty, null, this._obj, null));
            this._exposure = new ICCameraCapability(this._obj.GetType().InvokeMember("ExposureLGSEC", BindingFlags.GetProperty, null, this._obj, null));
            this._iris = new ICCameraCapability(this._obj.GetType().InvokeMember("Iris10F", BindingFlags.GetProperty, null, this._obj, null));
            this._focal_length = new ICCameraCapability(this._obj.GetType().InvokeMember("FocalLengthMM", BindingFlags.GetProperty, null, this._obj, null));
            this._flash = new ICCameraCapability(this._obj.GetType().InvokeMember("Flash", BindingFlags.GetProperty, null, this._obj, null));
            this._brightness = new ICCameraCapability(this._obj.GetType().InvokeMember("Brightness", BindingFlags.GetProperty, null, this._obj, null));
            this._contrast = new ICCameraCapability(this._obj.GetType().InvokeMember("Contrast", BindingFlags.GetProperty, null, this._obj, null));
            this._hue = new ICCameraCapability(this._obj.GetType().InvokeMember("Hue", BindingFlags.GetProperty, null, this._obj, null));
            this._saturation = new ICCameraCapability(this._obj.GetType().InvokeMember("Saturation", BindingFlags.GetProperty, null, this._obj, null));
            this._sharpness = new ICCameraCapability(this._obj.GetType().InvokeMember("Sharpness", BindingFlags.GetProperty, null, this._obj, null));
            this._gamma = new ICCameraCapability(this._obj.GetType().InvokeMember("Gamma", BindingFlags.GetProperty, null, this._obj, null));
            this._color_enable = new ICCameraCapability(this._obj.GetType().InvokeMember("ColorEnable", BindingFlags.GetProperty, null, this._obj, null));
            this._white_balance = new ICCameraCapability(this._obj.GetType().InvokeMember("WhiteBalance", BindingFlags.GetProperty, null, this._obj, null));
            this._backlight_compensation = new ICCameraCapability(this._obj.GetType().InvokeMember("BackLightCompensation", BindingFlags.GetProperty, null, this._obj, null));
            this._gain = new ICCameraCapability(this._obj.GetType().InvokeMember("Gain", BindingFlags.GetProperty, null, this._obj, null));

        }

        /// <summary>
        /// ReadOnly(true) only changes how designers and property grids present the property; code
        /// can still call the setter. In live mode the parent's Name is cast straight to string, so
        /// a non-string value there throws InvalidCastException.
        /// </summary>
        [ReadOnly(true)]
        public string Name
        {
            get
            {
                if (this._obj != null)
                    return (string)this._obj.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, this._obj, null);
                else
                    return this._sName;
            }
            set
            {
                // A live write goes only to the parent, so _sName keeps its old value and is not
                // used again while _obj is set.
                if (this._obj != null)
                    this._obj.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, this._obj, new object[] { value });
                else
                    this._sName = value;
            }
        }

        /// <summary>
        /// Frames per second, where -1 means no limit; see HasFrameLimit.
        /// </summary>
        [ReadOnly(true)]
        public int Fps
        {
            get
            {
                // Convert.ToInt32 accepts any convertible number the parent returns, so the
                // parent's Fps need not be an int.
                if (this._obj != null)
                    return Convert.ToInt32(this._obj.GetType().InvokeMember("Fps", BindingFlags.GetProperty, null, this._obj, null));
                else
                    return this._ifps;
            }
            set
            {
                if (this._obj != null)
                    this._obj.GetType().InvokeMember("Fps", BindingFlags.SetProperty, null, this._obj, new object[] { value });
                else
                    this._ifps = value;
            }
        }

        /// <summary>
        /// Frame width in pixels. The rotate and flip setters swap it with CaptureHeight through
        /// these same accessors, so in live mode each swap costs two reads and two writes on the
        /// parent.
        /// </summary>
        [ReadOnly(true)]
        public int CaptureWidth
        {
            get
            {
                if (this._obj != null)
                    return Convert.ToInt32(this._obj.GetType().InvokeMember("CaptureWidth", BindingFlags.GetProperty, null, this._obj, null));
                else
                    return this._iCaptureWidth;
            }
            set
            {
                // In live mode _iCaptureWidth is not updated, so it keeps the detached default.
                if (this._obj != null)
                    this._obj.GetType().InvokeMember("CaptureWidth", BindingFlags.SetProperty, null, this._obj, new object[] { value });
                else
                    this._iCaptureWidth = value;
            }
        }

        /// <summary>
        /// Frame height in pixels; kept paired with CaptureWidth by the orientation setters.
        /// </summary>
        [ReadOnly(true)]
        public int CaptureHeight
        {
            get
            {
                if (this._obj != null)
                    return Convert.ToInt32(this._obj.GetType().InvokeMember("CaptureHeight", BindingFlags.GetProperty, null, this._obj, null));
                else
                    return this._iCaptureHeight;
            }
            set
            {
                if (this._obj != null)
                    this._obj.GetType().InvokeMember("CaptureHeight", BindingFlags.SetProperty, null, this._obj, new object[] { value });
                else
                    this._iCaptureHeight = value;
            }
        }

        /// <summary>
        /// Pixel depth of captured frames, forwarded to the parent in live mode and defaulting to
        /// 24 otherwise.
        /// </summary>
        [ReadOnly(true)]
        public int CaptureBitsPerPixel
        {
            get
            {
                if (this._obj != null)
                    return Convert.ToInt32(this._obj.GetType().InvokeMember("CaptureBitsPerPixel", BindingFlags.GetProperty, null, this._obj, null));
                else
                    return this._iCaptureBitsPerPixel;
            }
            set
            {
                if (this._obj != null)
                    this._obj.GetType().InvokeMember("CaptureBitsPerPixel", BindingFlags.SetProperty, null, this._obj, new object[] { value });
                else
                    this._iCaptureBitsPerPixel = value;
            }
        }

        /// <summary>
        /// True unless the frame rate is -1, so any other number, 0 included, counts as a limit.
        /// For example, a frame rate of 30 gives true and -1 gives false.
        /// </summary>
        [ReadOnly(true)]
        public bool HasFrameLimit
        {
            get
            {
                // The live branch reads the parent's Fps directly instead of going through the Fps
                // property, with the same conversion.
                if (this._obj != null)
                    return Convert.ToInt32(this._obj.GetType().InvokeMember("Fps", BindingFlags.GetProperty, null, this._obj, null)) == -1 ? false : true;
                return this._ifps == -1 ? false : true;
            }
        }

        /// <summary>
        /// Horizontal mirroring is true for RotateNoneFlipX, value 4, and for Rotate180FlipNone,
        /// value 2, since a half turn mirrors both axes. Every other value reads as false,
        /// including the quarter-turn ones such as Rotate90FlipX.
        /// </summary>
        [ReadOnly(true)]
        public bool FlipHorizontal
        {
            get
            {
                if (this._obj != null)
                {
                    // Tests the raw value 4 first, then falls back to RotateFlip, which reads the
                    // parent a second time. The combined result matches the detached test on 4 and
                    // 2.
                    if (Convert.ToInt32(this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.GetProperty, null, this._obj, null)) == 4)
                        return true;
                    else
                        return this.RotateFlip == RotateFlipType.Rotate180FlipNone;
                }
                else
                {
                    return this.RotateFlip == RotateFlipType.RotateNoneFlipX || this.RotateFlip == RotateFlipType.Rotate180FlipNone;
                }
            }
            // The setter keeps the vertical flip as it is and picks the single RotateFlipType that
            // combines both flags. It writes the value directly and does not go through the
            // RotateFlip setter. All four target values are even, so the width and height are
            // swapped back first when the current value holds a quarter turn.
            set
            {
                // An odd value holds a 90 or 270 degree turn. For example, with Rotate90FlipX,
                // value 5, at 240 by 320: 5 % 2 is 1, so the frame swaps back to 320 by 240 before
                // an even value is written.
                if ((int)this.RotateFlip % 2 != 0)
                {
                    int i = this.CaptureWidth;
                    this.CaptureWidth = this.CaptureHeight;
                    this.CaptureHeight = i;
                }

                // The four branches cover every combination of the new value and the current
                // vertical flip. For example, true with FlipVertical true writes
                // Rotate180FlipNone, which both flip getters then read as true.
                if (value && this.FlipVertical)
                {
                    // In live mode only the parent's RotateFlip changes; _rft is not updated on
                    // this path.
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.Rotate180FlipNone });
                    else
                        this._rft = RotateFlipType.Rotate180FlipNone;
                }
                else if (value && !this.FlipVertical)
                {
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.RotateNoneFlipX });
                    else
                        this._rft = RotateFlipType.RotateNoneFlipX;
                }
                else if (!value && this.FlipVertical)
                {
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.Rotate180FlipX });
                    else
                        this._rft = RotateFlipType.Rotate180FlipX;
                }
                else if(!value && !this.FlipVertical)
                {
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.RotateNoneFlipNone });
                    else
                        this._rft = RotateFlipType.RotateNoneFlipNone;
                }
                
            }
        }

        /// <summary>
        /// Vertical mirroring is true for Rotate180FlipX, value 6, which equals RotateNoneFlipY,
        /// and for Rotate180FlipNone, value 2. All other values read as false.
        /// </summary>
        [ReadOnly(true)]
        public bool FlipVertical
        {
            get
            {
                if (this._obj != null)
                {
                    // Tests the raw value 6 first, then the half-turn case through RotateFlip,
                    // matching the detached test on 6 and 2.
                    if (Convert.ToInt32(this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.GetProperty, null, this._obj, null)) == 6)
                        return true;
                    else
                        return this.RotateFlip == RotateFlipType.Rotate180FlipNone;
                }
                else
                {
                    return this.RotateFlip == RotateFlipType.Rotate180FlipX || this.RotateFlip == RotateFlipType.Rotate180FlipNone;
                }
            }
            // This mirrors the FlipHorizontal setter. It keeps the horizontal flip and writes the
            // matching combined value, swapping width and height back first if a quarter turn is dropped.
            set
            {
                // For example, with Rotate270FlipNone, value 3, 3 % 2 is 1, so width and height
                // swap back before the even result below replaces the quarter turn.
                if ((int)this.RotateFlip % 2 != 0)
                {
                    int i = this.CaptureWidth;
                    this.CaptureWidth = this.CaptureHeight;
                    this.CaptureHeight = i;
                }

                // FlipHorizontal is read after any swap, and swapping leaves the orientation
                // itself unchanged, so the test sees the same value as before.
                if (value && this.FlipHorizontal)
                {
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.Rotate180FlipNone });
                    else
                        this._rft = RotateFlipType.Rotate180FlipNone;
                }
                else if (value && !this.FlipHorizontal)
                {
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.Rotate180FlipX });
                    else
                        this._rft = RotateFlipType.Rotate180FlipX;
                }
                else if (!value && this.FlipHorizontal)
                {
                    // For example, clearing vertical from Rotate180FlipNone (2) finds
                    // FlipHorizontal true and writes RotateNoneFlipX (4), dropping only the
                    // vertical part of the half turn.
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.RotateNoneFlipX });
                    else
                        this._rft = RotateFlipType.RotateNoneFlipX;
                }
                else if (!value && !this.FlipHorizontal)
                {
                    if (this._obj != null)
                        this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { RotateFlipType.RotateNoneFlipNone });
                    else
                        this._rft = RotateFlipType.RotateNoneFlipNone;
                }
            }
        }

        /// <summary>
        /// The full orientation as a RotateFlipType from 0 to 7, where odd values contain a 90 or
        /// 270 degree turn. In live mode the parent's number is cast to the enum without a range
        /// check.
        /// </summary>
        [ReadOnly(true)]
        public RotateFlipType RotateFlip
        {
            get
            {
                if (this._obj != null)
                    return (RotateFlipType)Convert.ToInt32(this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.GetProperty, null, this._obj, null));
                else
                    return this._rft;
            }
            set
            {
                // Refreshes _rft from the parent first, so the parity test below compares against
                // the device's current orientation rather than an older cached one.
                if (this._obj != null)
                    this._rft = (RotateFlipType)Convert.ToInt32(this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.GetProperty, null, this._obj, null));

                // Width and height swap only when the quarter-turn parity changes. From
                // RotateNoneFlipNone (0) to Rotate90FlipNone (1) the parities differ, so 320 by
                // 240 becomes 240 by 320. From Rotate90FlipNone (1) to Rotate270FlipX (7) both are
                // odd, so nothing swaps. The swap runs before the new value is written.
                if ((int)this._rft % 2 != (int)value % 2) // 90 degree rotation
                {
                    int i = this.CaptureWidth;
                    this.CaptureWidth = this.CaptureHeight;
                    this.CaptureHeight = i;
                }

                // In live mode _rft still holds the value read above, not the new one, and the
                // next setter call reloads it anyway.
                if (this._obj != null)
                    this._obj.GetType().InvokeMember("RotateFlip", BindingFlags.SetProperty, null, this._obj, new object[] { value });
                else
                    this._rft = value;
            }
        }

        /// <summary>
        /// A live read fetches the parent's capability object and copies its contents into _pan,
        /// then returns _pan itself, so every read hands back the same instance. If the parent
        /// returns null, the last copied contents or the constructor's snapshot come back
        /// unchanged.
        /// </summary>
        public ICCameraCapability PanDegrees
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("PanDegrees", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._pan);
                }

                return this._pan;
            }
            // In live mode this writes the assigned value's contents into the device's capability
            // object, and the value itself is not stored. Only a detached camera replaces the
            // field with value.
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("PanDegrees", BindingFlags.GetProperty, null, this._obj, null);
                    // If the parent's capability object is null, a live assignment changes nothing
                    // at all.
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._pan = value;
            }
        }

        /// <summary>
        /// Same pattern as PanDegrees, backed by _tilt: live reads refresh the cached instance in
        /// place, and live writes copy into the parent's object without storing value.
        /// </summary>
        public ICCameraCapability TiltDegrees
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("TiltDegrees", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._tilt);
                }

                return this._tilt;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("TiltDegrees", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._tilt = value;
            }
        }

        /// <summary>
        /// Same pattern as PanDegrees, backed by _roll and the parent's RollDegrees.
        /// </summary>
        public ICCameraCapability RollDegrees
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("RollDegrees", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._roll);
                }

                return this._roll;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("RollDegrees", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._roll = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _zoom. The field name differs from the property, but the parent
        /// member read is ZoomMM.
        /// </summary>
        public ICCameraCapability ZoomMM
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("ZoomMM", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._zoom);
                }

                return this._zoom;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("ZoomMM", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._zoom = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _exposure and the parent's ExposureLGSEC member.
        /// </summary>
        public ICCameraCapability ExposureLGSEC
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("ExposureLGSEC", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._exposure);
                }

                return this._exposure;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("ExposureLGSEC", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._exposure = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _iris and the parent's Iris10F member.
        /// </summary>
        public ICCameraCapability Iris10F
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Iris10F", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._iris);
                }

                return this._iris;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Iris10F", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._iris = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _focal_length. Only a live read updates the field; a live write
        /// leaves it as it was until the next read.
        /// </summary>
        public ICCameraCapability FocalLengthMM
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("FocalLengthMM", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._focal_length);
                }

                return this._focal_length;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("FocalLengthMM", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._focal_length = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _flash and the parent's Flash member.
        /// </summary>
        public ICCameraCapability Flash
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Flash", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._flash);
                }

                return this._flash;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Flash", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._flash = value;
            }
        }

        /// <summary>
        /// Same pattern as PanDegrees; this and the image settings that follow share the copy-in,
        /// copy-out handling.
        /// </summary>
        public ICCameraCapability Brightness
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Brightness", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._brightness);
                }

                return this._brightness;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Brightness", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._brightness = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _contrast.
        /// </summary>
        public ICCameraCapability Contrast
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Contrast", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._contrast);
                }

                return this._contrast;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Contrast", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._contrast = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _hue.
        /// </summary>
        public ICCameraCapability Hue
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Hue", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._hue);
                }

                return this._hue;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Hue", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._hue = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _saturation.
        /// </summary>
        public ICCameraCapability Saturation
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Saturation", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._saturation);
                }

                return this._saturation;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Saturation", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._saturation = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _sharpness.
        /// </summary>
        public ICCameraCapability Sharpness
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Sharpness", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._sharpness);
                }

                return this._sharpness;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Sharpness", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._sharpness = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _gamma.
        /// </summary>
        public ICCameraCapability Gamma
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Gamma", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._gamma);
                }

                return this._gamma;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Gamma", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._gamma = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _color_enable and the parent's ColorEnable member.
        /// </summary>
        public ICCameraCapability ColorEnable
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("ColorEnable", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._color_enable);
                }

                return this._color_enable;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("ColorEnable", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._color_enable = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _white_balance and the parent's WhiteBalance member.
        /// </summary>
        public ICCameraCapability WhiteBalance
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("WhiteBalance", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._white_balance);
                }

                return this._white_balance;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("WhiteBalance", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._white_balance = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _backlight_compensation and the parent's BackLightCompensation
        /// member.
        /// </summary>
        public ICCameraCapability BackLightCompensation
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("BackLightCompensation", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._backlight_compensation);
                }

                return this._backlight_compensation;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("BackLightCompensation", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._backlight_compensation = value;
            }
        }

        /// <summary>
        /// Same pattern, backed by _gain. A detached assignment stores the caller's own instance,
        /// so later changes to that object show through this property.
        /// </summary>
        public ICCameraCapability Gain
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Gain", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(o, this._gain);
                }

                return this._gain;
            }
            set
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("Gain", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyObject(value, o);
                }
                else
                    this._gain = value;
            }
        }

        /// <summary>
        /// A live read copies the parent's list into _captureSizes with CopyListObject and returns
        /// that cached list, so reads return the same list object until the setter replaces it.
        /// </summary>
        [ReadOnly(true)]
        public List<ICCameraCaptureSize> CaptureSizes
        {
            get
            {
                if (this._obj != null)
                {
                    object o = this._obj.GetType().InvokeMember("CaptureSizes", BindingFlags.GetProperty, null, this._obj, null);
                    if (o != null)
                        CyraNia.Utilities.Reflection.Helper.CopyListObject(o, this._captureSizes);
                }

                return this._captureSizes;
            }
            // Replaces only the local list, in both modes; nothing is written to the parent. In
            // live mode the next read copies the device's list into the newly assigned one.
            set
            {
                this._captureSizes = value;
            }
        }

        /// <summary>
        /// Returns the same text as the Name getter: the parent's Name in live mode, otherwise
        /// _sName.
        /// </summary>
        public override string ToString()
        {
            if (this._obj != null)
                return (string)this._obj.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, this._obj, null);
            return this._sName;
        }
    }
}
