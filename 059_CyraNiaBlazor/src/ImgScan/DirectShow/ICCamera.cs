/*
 * Describes a camera that either keeps its own settings in private fields or, when built with a
 * parent object, reads and writes the scalar settings by member name on that parent through
 * reflection. The parent constructor also wraps each of the parent's same-named capability
 * members, so the nested capability, range and value objects read through to the parent as well.
 * UIElementHelper does every reflective access: it looks up a public property first and then a
 * public field, converts values to the member's declared type, and discards any exception. The
 * rotation and flip setters swap capture width and height whenever a change moves between
 * quarter-turn and non-quarter-turn orientations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;


namespace CyraNia.Blazor.ImgScan.DirectShow
{
	public class ICCamera
	{
        /// <summary>
        /// Parent object from the second constructor. While it is non-null, every scalar property
        /// goes to the parent's member of the same name and the private fields are bypassed. The
        /// parameterless constructor leaves it null.
        /// </summary>
        private Object UIElementSource;

        #region --Fields--
        private string _Name;
		/// <summary>
		/// The value -1 means no frame limit, and HasFrameLimit tests for exactly that value.
		/// </summary>
		private Int32 _Fps;
		/// <summary>
		/// The defaults give a 320x240 capture. The rotate and flip setters exchange these two
		/// values for quarter turns.
		/// </summary>
		private Int32 _CaptureHeight;
		private Int32 _CaptureWidth;
		private Int32 _CaptureBitsPerPixel;
		/// <summary>
		/// Neither constructor assigns this field, so it starts at 0, which is RotateNoneFlipNone
		/// in System.Drawing.
		/// </summary>
		private RotateFlipType _RotateFlip;
        /// <summary>
        /// The parent constructor replaces each of these capability fields with a wrapper around
        /// the parent's member of the same name.
        /// </summary>
        private ICCameraCapability _PanDegrees;
        private ICCameraCapability _TiltDegrees;
        private ICCameraCapability _RollDegrees;
        private ICCameraCapability _ZoomMM;
        private ICCameraCapability _ExposureLGSEC ;
        private ICCameraCapability _Iris10F;
        private ICCameraCapability _FocalLengthMM;
        private ICCameraCapability _Flash;
        private ICCameraCapability _Brightness;
        private ICCameraCapability _Contrast;
        private ICCameraCapability _Hue;
        private ICCameraCapability _Saturation;
        private ICCameraCapability _Sharpness;
        private ICCameraCapability _Gamma;
        private ICCameraCapability _ColorEnable;
        private ICCameraCapability _WhiteBalance;
        private ICCameraCapability _BackLightCompensation;
        private ICCameraCapability _Gain;
		/// <summary>
		/// This list is never forwarded to the parent. It starts empty in both constructors.
		/// </summary>
		private List<ICCameraCaptureSize> _CaptureSizes;
		#endregion

		#region --Constructors--
		/// <summary>
		/// Builds a standalone camera at 320x240, 24 bits per pixel and no frame limit. It gets a
		/// fresh, unbound capability object for each setting, whose values all live in local
		/// fields.
		/// </summary>
		public ICCamera()
		{
			this._Name = String.Empty;
			this._Fps = -1;
			this._CaptureHeight = 240;
			this._CaptureWidth = 320;
			this._CaptureBitsPerPixel = 24;
			
			this._PanDegrees = new ICCameraCapability();
			this._TiltDegrees = new ICCameraCapability();
			this._RollDegrees = new ICCameraCapability();
			this._ZoomMM = new ICCameraCapability();
			this._ExposureLGSEC = new ICCameraCapability();
			this._Iris10F = new ICCameraCapability();
			this._FocalLengthMM = new ICCameraCapability();
			this._Flash = new ICCameraCapability();
			this._Brightness = new ICCameraCapability();
			this._Contrast = new ICCameraCapability();
			this._Hue = new ICCameraCapability();
			this._Saturation = new ICCameraCapability();
			this._Sharpness = new ICCameraCapability();
			this._Gamma = new ICCameraCapability();
			this._ColorEnable = new ICCameraCapability();
			this._WhiteBalance = new ICCameraCapability();
			this._BackLightCompensation = new ICCameraCapability();
			this._Gain = new ICCameraCapability();
			this._CaptureSizes = new List<ICCameraCaptureSize>();
        }

        /// <summary>
        /// The first block sets the same defaults as the parameterless constructor. Once the source
        /// below is non-null, the getters report the parent's values, and those defaults only
        /// matter when the source is null.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ICCamera(object parent)
        {
            this._Name = String.Empty;
            this._Fps = -1;
            this._CaptureHeight = 240;
            this._CaptureWidth = 320;
            this._CaptureBitsPerPixel = 24;

            this._PanDegrees = new ICCameraCapability();
            this._TiltDegrees = new ICCameraCapability();
            this._RollDegrees = new ICCameraCapability();
            this._ZoomMM = new ICCameraCapability();
            this._ExposureLGSEC = new ICCameraCapability();
            this._Iris10F = new ICCameraCapability();
            this._FocalLengthMM = new ICCameraCapability();
            this._Flash = new ICCameraCapability();
            this._Brightness = new ICCameraCapability();
            this._Contrast = new ICCameraCapability();
            this._Hue = new ICCameraCapability();
            this._Saturation = new ICCameraCapability();
            this._Sharpness = new ICCameraCapability();
            this._Gamma = new ICCameraCapability();
            this._ColorEnable = new ICCameraCapability();
            this._WhiteBalance = new ICCameraCapability();
            this._BackLightCompensation = new ICCameraCapability();
            this._Gain = new ICCameraCapability();
            this._CaptureSizes = new List<ICCameraCaptureSize>();
            // The source must be stored before the wrappers are built, because the reads below
            // pass UIElementSource. Before this line they would pass null and produce unbound
            // capabilities.
            this.UIElementSource = parent;
            // If parent is null or lacks the member, GetObjectProperty returns null. The wrapper
            // then falls back to its local fields, which makes it equivalent to the default
            // capability created above.
            this._PanDegrees = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "PanDegrees"));
            this._TiltDegrees = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "TiltDegrees"));

            this._RollDegrees = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "RollDegrees"));
            this._ZoomMM = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "ZoomMM"));
            this._ExposureLGSEC = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "ExposureLGSEC"));
            this._Iris10F = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Iris10F"));
            this._FocalLengthMM = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "FocalLengthMM"));
            this._Flash = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Flash"));
            this._Brightness = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Brightness"));
            this._Contrast = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Contrast"));
            this._Hue = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Hue"));
            this._Saturation = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Saturation"));
            this._Sharpness = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Sharpness"));
            this._Gamma = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Gamma"));
            this._ColorEnable = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "ColorEnable"));
            this._WhiteBalance = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "WhiteBalance"));
            this._BackLightCompensation = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "BackLightCompensation"));
            this._Gain = new ICCameraCapability(UIElementHelper.GetObjectProperty(UIElementSource, "Gain"));
        }
        #endregion

        #region --Properties--
        /// <summary>
        /// ReadOnly(true) is a ComponentModel hint for property grids and does not block the
        /// setter. When bound, the cast yields null if the parent has no Name member, because the
        /// helper returns null.
        /// </summary>
        [ReadOnly(true)]
		public string Name
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (String)UIElementHelper.GetObjectProperty(this.UIElementSource, "Name");
                }
                else
                {
                    return this._Name;
                }
            }
            set
            {
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "Name", value);
                }
                else
                {
                    this._Name = value;
                }

            }
        }

        /// <summary>
        /// Convert.ToInt32 turns a null result into 0. A bound parent without an Fps member
        /// therefore reads as 0, not as the -1 sentinel.
        /// </summary>
        [ReadOnly(true)]
		public Int32 Fps
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "Fps"));
                }
                else
                {
                    return this._Fps;
                }
            }
            set
            {

                if (this.UIElementSource != null)
                {
                    // The helper converts value to the parent member's type before assigning it. A
                    // missing member or a failed conversion is swallowed, so the write is simply
                    // lost.
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "Fps", value);
                }
                else
                {
                    this._Fps = value;
                }

            }
        }

        /// <summary>
        /// Width in pixels. The rotation setters swap it through these accessors rather than the
        /// fields, so a bound parent receives the swapped sizes too.
        /// </summary>
        [ReadOnly(true)]
		public Int32 CaptureWidth
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "CaptureWidth"));
                }
                else
                {
                    return this._CaptureWidth;
                }

            }
            set
            {
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "CaptureWidth", value);
                }
                else
                {
                    this._CaptureWidth = value;
                }

            }
        }

        [ReadOnly(true)]
		public Int32 CaptureHeight
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "CaptureHeight"));
                }
                else
                {
                    return this._CaptureHeight;
                }

            }
            set
            {
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "CaptureHeight", value);
                }
                else
                {
                    this._CaptureHeight = value;
                }

            }
        }

        /// <summary>
        /// Defaults to 24 and is stored as given, with no check on the value.
        /// </summary>
        [ReadOnly(true)]
		public Int32 CaptureBitsPerPixel
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "CaptureBitsPerPixel"));
                }
                else
                {
                    return this._CaptureBitsPerPixel;
                }

            }
            set
            {
                if (this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "CaptureBitsPerPixel", value);
                }
                else
                {
                    this._CaptureBitsPerPixel = value;
                }

            }
        }

        /// <summary>
        /// True whenever Fps is not -1. A bound parent lacking Fps converts to 0, so this reports
        /// true for it.
        /// </summary>
        [ReadOnly(true)]
		public bool HasFrameLimit
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "Fps")) != -1);
                }
                else
                {
                    return (this._Fps != -1);
                }

            }

        }

        /// <summary>
        /// In System.Drawing, RotateNoneFlipX and Rotate180FlipY share the value 4, and
        /// Rotate180FlipNone (2) equals a flip on both axes. Both branches accept a horizontal-only
        /// flip or a both-axes flip.
        /// </summary>
        [ReadOnly(true)]
		public bool FlipHorizontal
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "RotateFlip")) == (int)RotateFlipType.RotateNoneFlipX || this.RotateFlip == RotateFlipType.Rotate180FlipNone);
                }
                else
                {
                    return (this._RotateFlip == RotateFlipType.Rotate180FlipY || this._RotateFlip == RotateFlipType.Rotate180FlipNone);
                }

            }
            set
            {
                // Every value written below has an even parity, so a current 90 or 270 degree
                // rotation needs the capture width and height swapped back.
                if ((int)this.RotateFlip % 2 != 0)
                {
                    // Example: from Rotate90FlipNone (1) with 240x320 stored, the size becomes
                    // 320x240 before one of the even values below is written.
                    int Width = this.CaptureWidth;
                    this.CaptureWidth = this.CaptureHeight;
                    this.CaptureHeight = Width;
                }

                // FlipVertical is read after the swap, but the swap only touches width and height,
                // so it still sees the orientation from before this write. For example, from
                // RotateNoneFlipY (6), setting true gives Rotate180FlipNone (2).
                if (value == true && this.FlipVertical == true)
                {
                    if (this.UIElementSource != null)
                    {
                        // The four branches write 2 (both flips), 4 (horizontal only), 6 (vertical
                        // only) or 0 (none). Any quarter turn present before the write is dropped.
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipNone);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipNone;
                    }
                }
                else if (value == true && this.FlipVertical == false)
                {
                    if (this.UIElementSource != null)
                    {
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipY);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipY;
                    }
                }
                else if (value == false && this.FlipVertical == true)
                {
                    if (this.UIElementSource != null)
                    {
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipX);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipX;
                    }
                }
                else if (value == false && this.FlipVertical == false)
                {
                    // Rotate180FlipXY has value 0, the same as RotateNoneFlipNone, so clearing
                    // both flips restores the plain orientation.
                    if (this.UIElementSource != null)
                    {
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipXY);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipXY;
                    }
                }
            }
        }

        /// <summary>
        /// RotateNoneFlipY and Rotate180FlipX share the value 6. Together with the both-axes value
        /// 2, these are the states counted as a vertical flip.
        /// </summary>
        [ReadOnly(true)]
		public bool FlipVertical
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "RotateFlip")) == (int)RotateFlipType.RotateNoneFlipY || this.RotateFlip == RotateFlipType.Rotate180FlipNone);
                }
                else
                {
                    return (this._RotateFlip == RotateFlipType.Rotate180FlipX || this._RotateFlip == RotateFlipType.Rotate180FlipNone);
                }

            }
            set
            {
                // This is the same parity rule as in the FlipHorizontal setter, because every
                // value this setter writes is also even.
                if ((int)this.RotateFlip % 2 != 0)
                {
                    int Width = this.CaptureWidth;
                    this.CaptureWidth = this.CaptureHeight;
                    this.CaptureHeight = Width;
                }

                // This mirrors FlipHorizontal with the axes exchanged. For example, with the
                // horizontal-only flip (4) current, setting true writes Rotate180FlipNone (2), and
                // setting false writes Rotate180FlipY (4).
                if (value == true && this.FlipHorizontal == true)
                {
                    if (this.UIElementSource != null)
                    {
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipNone);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipNone;
                    }
                }
                else if (value == true && this.FlipHorizontal == false)
                {
                    if (this.UIElementSource != null)
                    {
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipX);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipX;
                    }
                }
                else if (value == false && this.FlipHorizontal == true)
                {
                    if (this.UIElementSource != null)
                    {
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipY);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipY;
                    }
                }
                else if (value == false && this.FlipHorizontal == false)
                {
                    if (this.UIElementSource != null)
                    {
                        UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", RotateFlipType.Rotate180FlipXY);
                    }
                    else
                    {
                        this._RotateFlip = RotateFlipType.Rotate180FlipXY;
                    }
                }
            }
        }

        /// <summary>
        /// Raw System.Drawing orientation value. Odd values are 90 or 270 degree turns, which
        /// exchange width and height; even values keep them.
        /// </summary>
        [ReadOnly(true)]
		public RotateFlipType RotateFlip
        {
            get
            {
                if (this.UIElementSource != null)
                {
                    return (RotateFlipType)Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "RotateFlip"));
                }
                else
                {
                    return this._RotateFlip;
                }

            }
            set
            {
                if (this.UIElementSource != null)
                {
                    // When bound, the parent's current value is copied into the field first, so
                    // the parity test below compares against the live orientation. In bound mode
                    // this is the only write to the field.
                    this._RotateFlip = (RotateFlipType)Convert.ToInt32(UIElementHelper.GetObjectProperty(this.UIElementSource, "RotateFlip"));
                }


                // A swap happens only when the quarter-turn state changes. From RotateNoneFlipNone
                // (0) at 320x240 to Rotate90FlipNone (1), parities 0 and 1 differ and the size
                // becomes 240x320. From 1 to Rotate270FlipNone (3) it stays as it is.
                if ((int)this._RotateFlip % 2 != (int)value % 2)
                {
                    int Width = this.CaptureWidth;
                    this.CaptureWidth = this.CaptureHeight;
                    this.CaptureHeight = Width;
                }
                
                if ( this.UIElementSource != null)
                {
                    UIElementHelper.SetObjectProperty(this.UIElementSource, "RotateFlip", value);
                }
                else
                {
                    this._RotateFlip = value;
                }

            }
        }

        /// <summary>
        /// These capability properties only hold references. Assigning one replaces the wrapper
        /// object and writes nothing to the parent.
        /// </summary>
        public ICCameraCapability PanDegrees
        {
            get
            {
                return this._PanDegrees;
            }
            set
            {
                this._PanDegrees = value;
            }
        }

        public ICCameraCapability TiltDegrees
        {
            get
            {
                return this._TiltDegrees;
            }
            set
            {
                this._TiltDegrees = value;
            }
        }

        public ICCameraCapability RollDegrees
        {
            get
            {
                return this._RollDegrees;
            }
            set
            {
                this._RollDegrees = value;
            }
        }

        public ICCameraCapability ZoomMM
        {
            get
            {
                return this._ZoomMM;
            }
            set
            {
                this._ZoomMM = value;
            }
        }

        public ICCameraCapability ExposureLGSEC
        {
            get
            {
                return this._ExposureLGSEC;
            }
            set
            {
                this._ExposureLGSEC = value;
            }
        }

        public ICCameraCapability Iris10F
        {
            get
            {
                return this._Iris10F;
            }
            set
            {
                this._Iris10F = value;
            }
        }

        public ICCameraCapability FocalLengthMM
        {
            get
            {
                return this._FocalLengthMM;
            }
            set
            {
                this._FocalLengthMM = value;
            }
        }

        public ICCameraCapability Flash
        {
            get
            {
                return this._Flash;
            }
            set
            {
                this._Flash = value;
            }
        }

        public ICCameraCapability Brightness
        {
            get
            {
                return this._Brightness;
            }
            set
            {
                this._Brightness = value;
            }
        }

        public ICCameraCapability Contrast
        {
            get
            {
                return this._Contrast;
            }
            set
            {
                this._Contrast = value;
            }
        }

        public ICCameraCapability Hue
        {
            get
            {
                return this._Hue;
            }
            set
            {
                this._Hue = value;
            }
        }

        public ICCameraCapability Saturation
        {
            get
            {
                return this._Saturation;
            }
            set
            {
                this._Saturation = value;
            }
        }

        public ICCameraCapability Sharpness
        {
            get
            {
                return this._Sharpness;
            }
            set
            {
                this._Sharpness = value;
            }
        }

        public ICCameraCapability Gamma
        {
            get
            {
                return this._Gamma;
            }
            set
            {
                this._Gamma = value;
            }
        }

        public ICCameraCapability ColorEnable
        {
            get
            {
                return this._ColorEnable;
            }
            set
            {
                this._ColorEnable = value;
            }
        }

        public ICCameraCapability WhiteBalance
        {
            get
            {
                return this._WhiteBalance;
            }
            set
            {
                this._WhiteBalance = value;
            }
        }

        public ICCameraCapability BackLightCompensation
        {
            get
            {
                return this._BackLightCompensation;
            }
            set
            {
                this._BackLightCompensation = value;
            }
        }

        public ICCameraCapability Gain
        {
            get
            {
                return this._Gain;
            }
            set
            {
                this._Gain = value;
            }
        }

        /// <summary>
        /// The list is returned by reference, so callers that add items change this camera's list
        /// directly.
        /// </summary>
        [ReadOnly(true)]
        public List<ICCameraCaptureSize> CaptureSizes
        {
            get
            {
                return this._CaptureSizes;
            }
            set
            {
                this._CaptureSizes = value;
            }
        }
        #endregion

        #region --Methods--
        /// <summary>
        /// Gives the same result as the Name getter, so lists and property grids show the camera
        /// name. It returns null when bound to a parent that lacks Name.
        /// </summary>
        public override string ToString()
        {
            if (this.UIElementSource != null)
            {
                return (String)UIElementHelper.GetObjectProperty(this.UIElementSource, "Name");
            }
            else
            {
                return this._Name;
            }
        }
        #endregion
	}
    /// <summary>
    /// Reflection helpers that every wrapper class uses to reach a parent object's public instance
    /// members by name. Each method catches and discards any exception, so failures appear as null
    /// results or as writes that have no effect.
    /// </summary>
    class UIElementHelper
    {
        #region --Methods--
        /// <summary>
        /// Returns the value of the public property named propName, or else of the public field,
        /// converted to propType when one is given. It returns null for a null sender, an unknown
        /// name, or any exception, including a failed conversion.
        /// </summary>
        internal static object GetObjectProperty(object sender, string propName, Type propType = null)
        {
            object retval = null;
            try
            {
                if (sender != null)
                {
                    // GetProperty with only a name throws AmbiguousMatchException when several
                    // properties share that name. The catch turns that case into null as well.
                    var prop = sender.GetType().GetProperty(propName);
                    if (prop != null)
                    {
                        if (propType == null)
                        {
                            retval = prop.GetValue(sender, null);
                        }
                        else
                        {
                            retval = ConvertObject(prop.GetValue(sender, null), propType);
                        }
                    }
                    else
                    {
                        var field = sender.GetType().GetField(propName);
                        if (field != null)
                        {
                            if (propType == null)
                            {
                                retval = field.GetValue(sender);
                            }
                            else
                            {
                                retval = ConvertObject(field.GetValue(sender), propType);
                            }
                        }
                    }
                }
            }
            catch { }

            return retval;
        }

        /// <summary>
        /// Empties the sender's list property and refills it with newList's items, each converted
        /// to the property's first generic argument, then assigns the list back. An existing list
        /// is reused. A null property value is replaced by a new instance of the property type.
        /// </summary>
        internal static void SetNewSourceForProperty(IList newList, string propName, object sender)
        {
            try
            {
                if (sender != null)
                {
                    var prop = sender.GetType().GetProperty(propName);
                    if (prop != null)
                    {               
                        IList list = prop.GetValue(sender, null) as IList;
                        if (list == null)
                        {
                            // For an interface or abstract property type, CreateInstance throws,
                            // and the whole call ends in the catch with nothing changed.
                            list = Activator.CreateInstance(prop.PropertyType) as IList;
                        }
                        // Clearing comes before the null check on newList. An existing list is
                        // therefore emptied in place even when the property is then set to null.
                        list.Clear();
                        // For a non-generic property type, GetGenericArguments returns an empty
                        // array and the index throws. The catch swallows this, but the list has
                        // already been cleared.
                        Type genericType = prop.PropertyType.GetGenericArguments()[0];
                        if (newList != null)
                        {
                            foreach (object o in newList)
                            {
                                list.Add(ConvertObject(o, genericType));
                            }
                        }
                        else
                        {
                            list = null;
                        }
                        // Assigning back matters when the list was newly created or newList was
                        // null. For a reused list it stores the same reference again.
                        prop.SetValue(sender, list, null);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses the same lookup order as GetObjectProperty but returns the member's declared type.
        /// It returns null for a null sender or an unknown name.
        /// </summary>
        internal static Type GetObjectPropertyType(object sender, string propName)
        {
            Type retval = null;
            try
            {
                if (sender != null)
                {
                    var type = sender.GetType();
                    var prop = type.GetProperty(propName);
                    if (prop != null)
                    {
                        retval = prop.PropertyType;
                    }
                    else
                    {
                        var field = type.GetField(propName);
                        if (field != null)
                        {
                            retval = field.FieldType;
                        }
                    }
                }
            }
            catch
            {
            }

            return retval;
        }

        /// <summary>
        /// Converts value to the member's declared type and assigns it, trying a property first and
        /// then a field. A null sender throws on GetType and is swallowed, as are unknown names,
        /// read-only properties and failed conversions, so the write silently does nothing.
        /// </summary>
        internal static void SetObjectProperty(object sender, string propName, object value)
        {
            try
            {
                var type = sender.GetType();
                var prop = type.GetProperty(propName);
                if (prop != null)
                {
                    value = ConvertObject(value, prop.PropertyType);
                    prop.SetValue(sender, value, null);
                }
                else
                {
                    var field = type.GetField(propName);
                    if (field != null)
                    {
                        value = ConvertObject(value, field.FieldType);
                        field.SetValue(sender, value);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// A Nullable&lt;T&gt; target is unwrapped first, and null into a nullable type stays null.
        /// Enum targets are resolved by integer value. An undefined number maps to the name
        /// GetNames lists first, which is ordered by value: 99 into RotateFlipType gives a name
        /// with value 0.
        /// </summary>
        private static object ConvertObject(object value, Type valueType)
        {
            Type targetType = valueType;
            if (targetType.IsGenericType && targetType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    targetType = Nullable.GetUnderlyingType(targetType);
                }
            }

            if (targetType.IsEnum)
            {
                // Convert.ToInt32 accepts boxed enums, numbers and numeric strings, and turns null
                // into 0.
                string name = Enum.GetName(targetType, Convert.ToInt32(value));
                if (name == null)
                {
                    var names = Enum.GetNames(targetType);
                    if (names.Length != 0)
                    {
                        name = names[0];
                    }
                }
                // If the enum declares no names, name stays null and Enum.Parse throws. The
                // callers' catch blocks absorb that exception.
                value = Enum.Parse(targetType, name);
            }

            // For enum targets, value already has the target type here, which ChangeType accepts.
            // A null value for a non-nullable value type, or a non-convertible value, makes it
            // throw.
            return Convert.ChangeType(value, targetType);
        }
        #endregion
    }
}
