/*
 * Holds scanner settings in plain objects: ImageCapabilities carries image options such as
 * transfer mechanism, file format, pixel type, resolution, brightness and scan area, and
 * TWCapabilities carries device options such as feeder, duplex, deskew and transfer count.
 * TwainValues pairs one of each, and Settings exposes static TwainValues slots plus one shared
 * list of extra capability values. In both capability classes each setting property follows the
 * same two-way path. When the private m_ValueObject is non-null, reads and writes go by property
 * name through ReflectionHelper to that object; otherwise they use the class's own backing field.
 */
namespace CyraNia.WPF.ImgScan.Twain {
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// Image-side settings; ICapabilitiesValues and AreaRegion are the only properties that skip
    /// the forwarding check and always use their own fields.
    /// </summary>
    public class ImageCapabilities {
        /// <summary>
        /// When non-null, this object takes precedence for the setting properties: reads come from
        /// it, writes go only to it, and the backing fields below are neither read nor updated
        /// while it is set.
        /// </summary>
        private object m_ValueObject;
        private TWImageCapabilitiesValues m_TWICapabilitiesValues;
        private ICAP_XFERMECH m_xferMech;
        /// <summary>
        /// Non-nullable defaults mean a fresh instance reports BMP and RGB rather than "unset".
        /// </summary>
        private ICAP_IMAGEFILEFORMAT m_fileFormat = ICAP_IMAGEFILEFORMAT.BMP;
        private ICAP_PIXELTYPE m_pixelType = ICAP_PIXELTYPE.RGB;
        /// <summary>
        /// Nullable fields start null, so a caller can tell a setting never assigned apart from one
        /// explicitly assigned a value.
        /// </summary>
        private ICAP_ORIENTATION? m_orientation = null;
        private ICAP_SUPPORTEDSIZES? m_paperSize = null;
        /// <summary>
        /// Both axes start at 100, so resolution is the one nullable pair that begins with a value
        /// instead of null.
        /// </summary>
        private float? m_resX = (float)100;
        private float? m_resY = (float)100;
        private bool? m_useAutoBright = null;
        private int? m_brightness = null;
        private int? m_contrast = null;
        private ICAP_AUTODISCARDBLANKPAGES? m_useAutoRemoveBlankPages = null;
		/// <summary>
		/// Not initialised, so it holds default(ICAP_UNITS), the enum's zero value, until a caller
		/// sets UnitsValue.
		/// </summary>
		private ICAP_UNITS m_unit;
		/// <summary>
		/// No access modifier, so the field is private by default; it is reached only through
		/// AreaRegion.
		/// </summary>
		AreaSettings m_areaSettings;

        /// <summary>
        /// Creating both objects here means ICapabilitiesValues and AreaRegion are non-null right
        /// after construction; their setters still accept null, so callers cannot rely on that
        /// later.
        /// </summary>
        public ImageCapabilities() {
            m_TWICapabilitiesValues = new TWImageCapabilitiesValues();
			m_areaSettings = new AreaSettings();
        }

        /// <summary>
        /// Plain field access with no m_ValueObject check, unlike the setting properties.
        /// </summary>
        public TWImageCapabilitiesValues ICapabilitiesValues {
            get { return m_TWICapabilitiesValues; }
            set { m_TWICapabilitiesValues = value; }
        }

        public ICAP_XFERMECH ImageXferMech {
            get {
                if (m_ValueObject != null) {
                    // The string passed is this property's own name, so it must be kept equal to
                    // it if the property is renamed. Because the result is unboxed to a
                    // non-nullable enum, a null from GetValue would throw a NullReferenceException
                    // here instead of yielding a default.
                    return (ICAP_XFERMECH)ReflectionHelper.GetValue(m_ValueObject, "ImageXferMech", typeof(ICAP_XFERMECH));
                }
                return m_xferMech;
            }
            set {
                if (m_ValueObject != null) {
                    // Only the value object is written; m_xferMech keeps its older value, which
                    // becomes visible again if m_ValueObject is later cleared.
                    ReflectionHelper.SetValue(m_ValueObject, "ImageXferMech", value);
                }
                else {
                    m_xferMech = value;
                }
            }
        }

        public ICAP_IMAGEFILEFORMAT ImageFileFormatValue {
            get {
                if (m_ValueObject != null) {
                    return (ICAP_IMAGEFILEFORMAT)ReflectionHelper.GetValue(m_ValueObject, "ImageFileFormatValue", typeof(ICAP_IMAGEFILEFORMAT));
                }
                return m_fileFormat;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "ImageFileFormatValue", value);
                }
                else {
                    m_fileFormat = value;
                }
            }
        }

        public ICAP_PIXELTYPE PixelTypeValue {
            get {
                if (m_ValueObject != null) {
                    return (ICAP_PIXELTYPE)ReflectionHelper.GetValue(m_ValueObject, "PixelTypeValue", typeof(ICAP_PIXELTYPE));
                }
                return m_pixelType;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "PixelTypeValue", value);
                }
                else {
                    m_pixelType = value;
                }
            }
        }

        public ICAP_ORIENTATION? PaperOrientationValue {
            get {
                if (m_ValueObject != null) {
                    // Casting to the nullable type lets a null result pass through as "not set"
                    // instead of throwing.
                    return (Nullable<ICAP_ORIENTATION>)ReflectionHelper.GetValue(m_ValueObject, "PaperOrientationValue", typeof(Nullable<ICAP_ORIENTATION>));
                }
                return m_orientation;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "PaperOrientationValue", value);
                }
                else {
                    m_orientation = value;
                }
            }
        }

        public ICAP_SUPPORTEDSIZES? PaperSizeValue {
            get {
                if (m_ValueObject != null) {
                    return (Nullable<ICAP_SUPPORTEDSIZES>)ReflectionHelper.GetValue(m_ValueObject, "PaperSizeValue", typeof(Nullable<ICAP_SUPPORTEDSIZES>));
                }
                return m_paperSize;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "PaperSizeValue", value);
                }
                else {
                    m_paperSize = value;
                }
            }
        }

        public float? XResolutionValue {
            get {
                if (m_ValueObject != null) {
                    // Unlike the enum properties, no target type is passed here. The unboxing cast
                    // to float? accepts only a boxed float or null, so a boxed double or int would
                    // raise InvalidCastException.
                    return (Nullable<float>)ReflectionHelper.GetValue(m_ValueObject, "XResolutionValue", null);
                }
                return m_resX;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "XResolutionValue", value);
                }
                else {
                    m_resX = value;
                }
            }
        }

        public float? YResolutionValue {
            get {
                if (m_ValueObject != null) {
                    // Same rule as XResolutionValue: the forwarded value must be a boxed float or
                    // null for the cast to succeed.
                    return (Nullable<float>)ReflectionHelper.GetValue(m_ValueObject, "YResolutionValue", null);
                }
                return m_resY;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "YResolutionValue", value);
                }
                else {
                    m_resY = value;
                }
            }
        }

        public bool? IsAutoBrightEnabled {
            get {
                if (m_ValueObject != null) {
                    // The unboxing cast accepts a boxed bool or null; null keeps its meaning of no
                    // value chosen.
                    return (Nullable<bool>)ReflectionHelper.GetValue(m_ValueObject, "IsAutoBrightEnabled", null);
                }
                return m_useAutoBright;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsAutoBrightEnabled", value);
                }
                else {
                    m_useAutoBright = value;
                }
            }
        }

        public int? BrightnessValue {
            get {
                if (m_ValueObject != null) {
                    // A boxed int or null is required; any other numeric type, such as a boxed
                    // long, fails the cast.
                    return (Nullable<int>)ReflectionHelper.GetValue(m_ValueObject, "BrightnessValue", null);
                }
                return m_brightness;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "BrightnessValue", value);
                }
                else {
                    m_brightness = value;
                }
            }
        }

        public int? ContrastValue {
            get {
                if (m_ValueObject != null) {
                    return (Nullable<int>)ReflectionHelper.GetValue(m_ValueObject, "ContrastValue", null);
                }
                return m_contrast;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "ContrastValue", value);
                }
                else {
                    m_contrast = value;
                }
            }
        }

        public ICAP_AUTODISCARDBLANKPAGES? IsAutoRemoveBlankPagesEnabled {
            get {
                if (m_ValueObject != null) {
                    // Nullable enum target, so a missing value comes back as null rather than
                    // throwing.
                    return (Nullable<ICAP_AUTODISCARDBLANKPAGES>)ReflectionHelper.GetValue(m_ValueObject, "IsAutoRemoveBlankPagesEnabled", typeof(Nullable<ICAP_AUTODISCARDBLANKPAGES>));
                }
                return m_useAutoRemoveBlankPages;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsAutoRemoveBlankPagesEnabled", value);
                }
                else {
                    m_useAutoRemoveBlankPages = value;
                }
            }
        }

        public ICAP_UNITS UnitsValue {
            get {
				if (m_ValueObject != null) {
					// Although this is an enum property, null is passed as the type argument, and
					// the result is unboxed to a non-nullable enum, so a null result throws.
					return (ICAP_UNITS)ReflectionHelper.GetValue(m_ValueObject, "UnitsValue", null);
                }
				return m_unit;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "UnitsValue", value);
                }
                else {
					m_unit = value;
                }
            }
        }

		/// <summary>
		/// Always reads and writes m_areaSettings directly, even while m_ValueObject is set, so
		/// area values are never forwarded.
		/// </summary>
		public AreaSettings AreaRegion {
			get { return m_areaSettings; }
			set { m_areaSettings = value; }
		}
    }

    /// <summary>
    /// Static holder; Browsable(false) and EditorBrowsable(Never) hide it from property grids and
    /// editor completion without restricting use from code.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class Settings {
        /// <summary>
        /// Created once when the type initialises and shared by every caller; CustomCapabilities
        /// returns this same instance and has no setter, so items added anywhere are seen
        /// everywhere and the list itself is never replaced.
        /// </summary>
        private static List<CapabilityValues> values = new List<CapabilityValues>();

        /// <summary>
        /// ReadOnly(true) only affects designers; the public setter still works from code. Like
        /// Values, it is null until some caller assigns it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static TwainValues CurrentValues { get; set; }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static TwainValues Values { get; set; }

        public static List<CapabilityValues> CustomCapabilities { get { return Settings.values; } }
    }

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class TwainValues {

        /// <summary>
        /// Builds fresh, independent capability objects, so two TwainValues instances never share
        /// settings unless a caller assigns the same object to both.
        /// </summary>
        public TwainValues() {
            this.TwainCapabilities = new TWCapabilities();
            this.TwainICapabilities = new ImageCapabilities();
        }

        public TWCapabilities TwainCapabilities { get; set; }

        public ImageCapabilities TwainICapabilities { get; set; }
    }

    /// <summary>
    /// Device-side counterpart of ImageCapabilities, using the same forwarding rule through
    /// m_ValueObject.
    /// </summary>
    public class TWCapabilities {
        private object m_ValueObject;
        private bool? m_IsAutoDeskewEnabled;
        private bool? m_IsAutoBorderDetectionEnabled;
        private bool? m_IsAutoRotationEnabled;
        private bool? m_IsAutoFeedEnabled;
        private bool? m_IsAutoScanEnabled;
        /// <summary>
        /// Feeder starts as explicit false rather than null, unlike the other nullable flags.
        /// </summary>
        private bool? m_IsFeederEnabled = (bool?)false;
        /// <summary>
        /// Non-nullable and true by default, so a fresh instance reports that scanning should stop
        /// when no paper is detected.
        /// </summary>
        private bool m_abortWhenNoMediaPresent = true;
        private bool? m_IsDuplexEnabled;
        private CAP_DUPLEX? m_DuplexType;
        private bool? m_ShowProgressIndicator;
        /// <summary>
        /// Starts at -1 rather than 0, so a fresh instance never reports zero as its transfer
        /// count.
        /// </summary>
        private int m_ImageXferCount = -1;
        /// <summary>
        /// Starts false because a bool field defaults to false and is not otherwise initialised.
        /// </summary>
        private bool m_customDSData;

        public TWCapabilities() {
        }
        public bool? IsAutoDeskewEnabled {
            get {
                if (m_ValueObject != null) {
                    // The string passed must match this property's own name; a boxed bool or null
                    // is required for the cast.
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "IsAutoDeskewEnabled", null);
                }
                return m_IsAutoDeskewEnabled;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsAutoDeskewEnabled", value);
                }
                else {
                    m_IsAutoDeskewEnabled = value;
                }
            }
        }
        public bool? IsAutoBorderDetectionEnabled {
            get {
                if (m_ValueObject != null) {
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "IsAutoBorderDetectionEnabled", null);
                }
                return m_IsAutoBorderDetectionEnabled;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsAutoBorderDetectionEnabled", value);
                }
                else {
                    m_IsAutoBorderDetectionEnabled = value;
                }
            }
        }
        public bool? IsAutoRotationEnabled {
            get {
                if (m_ValueObject != null) {
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "IsAutoRotationEnabled", null);
                }
                return m_IsAutoRotationEnabled;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsAutoRotationEnabled", value);
                }
                else {
                    m_IsAutoRotationEnabled = value;
                }
            }
        }
        public bool? IsDuplexEnabled {
            get {
                if (m_ValueObject != null) {
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "IsDuplexEnabled", null);
                }
                return m_IsDuplexEnabled;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsDuplexEnabled", value);
                }
                else {
                    m_IsDuplexEnabled = value;
                }
            }
        }
        /// <summary>
        /// ReadOnly(true) hides editing in property grids only; the setter below still changes the
        /// value when called from code.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public CAP_DUPLEX? DuplexTypeValue {
            get {
                if (m_ValueObject != null) {
                    // Passes the nullable enum type, matching the pattern of the enum properties
                    // in ImageCapabilities.
                    return (CAP_DUPLEX?)ReflectionHelper.GetValue(m_ValueObject, "DuplexTypeValue", typeof(CAP_DUPLEX?));
                }
                return m_DuplexType;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "DuplexTypeValue", value);
                }
                else {
                    m_DuplexType = value;
                }
            }
        }
        public bool? IsFeederEnabled {
            get {
                if (m_ValueObject != null) {
                    // When forwarded, the false default in m_IsFeederEnabled no longer applies;
                    // the value object's own value is returned.
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "IsFeederEnabled", null);
                }
                return m_IsFeederEnabled;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsFeederEnabled", value);
                }
                else {
                    m_IsFeederEnabled = value;
                }
            }
        }
        public bool? IsAutoFeedEnabled {
            get {
                if (m_ValueObject != null) {
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "IsAutoFeedEnabled", null);
                }
                return m_IsAutoFeedEnabled;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsAutoFeedEnabled", value);
                }
                else {
                    m_IsAutoFeedEnabled = value;
                }
            }
        }
        public bool? IsAutoScanEnabled {
            get {
                if (m_ValueObject != null) {
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "IsAutoScanEnabled", null);
                }
                return m_IsAutoScanEnabled;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "IsAutoScanEnabled", value);
                }
                else {
                    m_IsAutoScanEnabled = value;
                }
            }
        }
        public bool AbortWhenNoPaperDetected {
            get {
                if (m_ValueObject != null) {
                    // Non-nullable bool cast: a null from GetValue throws here instead of falling
                    // back to the true default held in the field.
                    return (bool)ReflectionHelper.GetValue(m_ValueObject, "AbortWhenNoPaperDetected", null);
                }
                return m_abortWhenNoMediaPresent;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "AbortWhenNoPaperDetected", value);
                }
                else {
                    m_abortWhenNoMediaPresent = value;
                }
            }
        }
        public bool? ShowProgressIndicator {
            get {
                if (m_ValueObject != null) {
                    return (bool?)ReflectionHelper.GetValue(m_ValueObject, "ShowProgressIndicator", null);
                }
                return m_ShowProgressIndicator;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "ShowProgressIndicator", value);
                }
                else {
                    m_ShowProgressIndicator = value;
                }
            }
        }
        public int ImageXferCount {
            get {
                if (m_ValueObject != null) {
                    // Unboxed to a plain int, so the forwarded value must be a boxed int; null or
                    // another numeric type throws rather than giving -1.
                    return (int)ReflectionHelper.GetValue(m_ValueObject, "ImageXferCount", null);
                }
                return m_ImageXferCount;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "ImageXferCount", value);
                }
                else {
                    m_ImageXferCount = value;
                }
            }
        }
        public bool CustomDSData {
            get {
                if (m_ValueObject != null) {
                    // Same non-nullable rule as AbortWhenNoPaperDetected: the forwarded value must
                    // be a boxed bool.
                    return (bool)ReflectionHelper.GetValue(m_ValueObject, "CustomDSData", null);
                }
                return m_customDSData;
            }
            set {
                if (m_ValueObject != null) {
                    ReflectionHelper.SetValue(m_ValueObject, "CustomDSData", value);
                }
                else {
                    m_customDSData = value;
                }
            }
        }
    }
}
