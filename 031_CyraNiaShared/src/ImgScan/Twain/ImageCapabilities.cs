/*
 * Holds scanner capability settings in wrapper objects that work in one of two modes. Built
 * without a parent, each property reads and writes its own backing field. Built with a parent
 * object, each forwarded property instead goes by name through Helper.GetProperty and
 * Helper.SetProperty to a member of that parent, and the local field is ignored. TwainValues
 * builds a TWCapabilities and an ImageCapabilities, handing each the object found in a named
 * property of its own parent. ImageCapabilities wraps its capability values and area region the
 * same way. Settings keeps process-wide static TwainValues and a parent list whose items are
 * copied to and from CapabilityValues.
 */
using System;
using System.Collections.Generic;

using CyraNia.Utilities.Reflection;

#pragma warning disable 1591
namespace CyraNia.Shared.ImgScan.Twain
{
    /// <summary>
    /// Image settings such as file format, pixel type, resolution, brightness, contrast and paper
    /// size. Every property except ICapabilitiesValues and AreaRegion follows one pattern: if
    /// parentObject is set, the value is read from or written to a parent member named by a string
    /// literal. Otherwise the value lives in this object's field.
    /// </summary>
    public class ImageCapabilities
    {
        /// <summary>
        /// Set only by the parent constructor and never changed afterwards, so the mode chosen at
        /// construction holds for the object's whole life.
        /// </summary>
        object parentObject;

        /// <summary>
        /// Also wraps a parent member in parent mode, but it is reached through ICapabilitiesValues
        /// without any forwarding.
        /// </summary>
        TWImageCapabilitiesValues capabilitiesValues;



        /// <summary>
        /// These defaults, like the 100 given to both resolutions, are seen only in standalone
        /// mode. In parent mode the getters never read these fields.
        /// </summary>
        ICAP_IMAGEFILEFORMAT imageFileFormat = ICAP_IMAGEFILEFORMAT.BMP;

        ICAP_PIXELTYPE pixelType = ImgScan.Twain.ICAP_PIXELTYPE.RGB;

        ICAP_XFERMECH imageXferMech;

        #region New Properties

        ICAP_ORIENTATION? paperOrientation;

        ICAP_SUPPORTEDSIZES? paperSize;

        float? xResolution = 100;

        float? yResolution = 100;

        bool? autoBrightEnabled;

        int? brightness;

        int? contrast;

        ICAP_AUTODISCARDBLANKPAGES? autoRemoveBlankPages;

        /// <summary>
        /// No initializer, so in standalone mode UnitsValue starts as the enum's zero value.
        /// </summary>
        ICAP_UNITS units;

        /// <summary>
        /// Returned as it is by AreaRegion in both modes. In parent mode it wraps the parent's
        /// IcapAreaRegion object.
        /// </summary>
        AreaSettings areaRegion;

        #endregion

        /// <summary>
        /// Standalone mode. Both wrappers are made with their own constructors and no parent
        /// object.
        /// </summary>
        public ImageCapabilities()
        {
            capabilitiesValues = new TWImageCapabilitiesValues();

            areaRegion = new AreaSettings();
        }

        /// <summary>
        /// Parent mode. The two child wrappers are built from parent members named IcapCapabilities
        /// and IcapAreaRegion.
        /// </summary>
        public ImageCapabilities(object parent)
        {
            parentObject = parent;

            object capabilitiesObject = null;

            object areaObject = null;

            // With a null parent, both child objects stay null and are passed as null to the
            // wrapper constructors. This object's own properties then use their fields, because
            // parentObject is null.
            if (parentObject != null)
            {
                capabilitiesObject = Helper.GetProperty(parentObject, "IcapCapabilities");

                // If the parent's member is null, a fresh instance of the type that Helper.GetType
                // reports for that name is made with Activator. That needs a public parameterless
                // constructor. The instance is not assigned back to the parent here.
                if (capabilitiesObject == null)
                {
                    capabilitiesObject = Activator.CreateInstance(Helper.GetType(parentObject, "IcapCapabilities"));
                }


                areaObject = Helper.GetProperty(parentObject, "IcapAreaRegion");

                if (areaObject == null)
                {
                    areaObject = Activator.CreateInstance(Helper.GetType(parentObject, "IcapAreaRegion"));
                }
            }

            capabilitiesValues = new TWImageCapabilitiesValues(capabilitiesObject);

            areaRegion = new AreaSettings(areaObject);
        }

        public TWImageCapabilitiesValues ICapabilitiesValues
        {
            get { return capabilitiesValues; }
            set { capabilitiesValues = value; }
        }

        /// <summary>
        /// Forwarding pattern used by the properties below. The getter casts whatever
        /// Helper.GetProperty returns to the property type. The setter writes to the parent and
        /// returns early, so the local field keeps its old value and is never used while a parent
        /// exists.
        /// </summary>
        public ICAP_XFERMECH ImageXferMech
        {
            get
            {
                if (parentObject != null)
                {
                    // The enum type is passed as a third argument here. XResolutionValue and
                    // several others use the two-argument call and depend on the boxed value
                    // already matching the cast.
                    return (ICAP_XFERMECH)Helper.GetProperty(parentObject, "IcapImageXferMech", typeof(ICAP_XFERMECH));
                }

                return imageXferMech;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapImageXferMech", value);

                    return;
                }

                imageXferMech = value;
            }
        }

        public ICAP_IMAGEFILEFORMAT ImageFileFormatValue
        {
            get
            {
                if (parentObject != null)
                {
                    return (ICAP_IMAGEFILEFORMAT)Helper.GetProperty(parentObject, "IcapImageFileFormatValue", typeof(ICAP_IMAGEFILEFORMAT));
                }

                return imageFileFormat;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapImageFileFormatValue", value);

                    return;
                }

                imageFileFormat = value;
            }
        }

        public ICAP_PIXELTYPE PixelTypeValue
        {
            get
            {
                if (parentObject != null)
                {
                    return (ICAP_PIXELTYPE)Helper.GetProperty(parentObject, "IcapPixelTypeValue", typeof(ICAP_PIXELTYPE));
                }

                return pixelType;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapPixelTypeValue", value);

                    return;
                }

                pixelType = value;
            }
        }

        #region New Properties


        /// <summary>
        /// The member name string, with its doubled prefix, must match the parent's member exactly
        /// as written. Otherwise the lookup fails at run time, not at compile time.
        /// </summary>
        public ICAP_ORIENTATION? PaperOrientationValue
        {
            get
            {
                if (parentObject != null)
                {
                    return (ICAP_ORIENTATION?)Helper.GetProperty(parentObject, "IcapIcapOrientationValue", typeof(ICAP_ORIENTATION?));
                }

                return paperOrientation;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapIcapOrientationValue", value);

                    return;
                }

                paperOrientation = value;
            }
        }

        public ICAP_SUPPORTEDSIZES? PaperSizeValue
        {
            get
            {
                if (parentObject != null)
                {
                    // Note the different prefix spelling ("ICap" rather than "Icap"). It has to
                    // match the parent's member name as written.
                    return (ICAP_SUPPORTEDSIZES?)Helper.GetProperty(parentObject, "ICapIcapSupportedSizesValue", typeof(ICAP_SUPPORTEDSIZES?));
                }

                return paperSize;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "ICapIcapSupportedSizesValue", value);

                    return;
                }

                paperSize = value;
            }
        }

        public float? XResolutionValue
        {
            get
            {
                if (parentObject != null)
                {
                    // An unboxing cast: the parent's value must be a boxed float or null. A boxed
                    // double, for example, throws InvalidCastException.
                    return (float?)Helper.GetProperty(parentObject, "IcapIcapXResolutionValue");
                }

                return xResolution;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapIcapXResolutionValue", value);

                    return;
                }

                xResolution = value;
            }
        }

        public float? YResolutionValue
        {
            get
            {
                if (parentObject != null)
                {
                    return (float?)Helper.GetProperty(parentObject, "IcapIcapYResolutionValue");
                }

                return yResolution;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapIcapYResolutionValue", value);

                    return;
                }

                yResolution = value;
            }
        }

        /// <summary>
        /// A null value means no choice has been made, both standalone and when the parent's value
        /// is null.
        /// </summary>
        public bool? IsAutoBrightEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "IcapIsAutoBrightEnabled");
                }

                return autoBrightEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapIsAutoBrightEnabled", value);

                    return;
                }

                autoBrightEnabled = value;
            }
        }

        /// <summary>
        /// The int? cast accepts only a boxed int or null from the parent.
        /// </summary>
        public int? BrightnessValue
        {
            get
            {
                if (parentObject != null)
                {
                    return (int?)Helper.GetProperty(parentObject, "IcapIcapBrightnessValue");
                }

                return brightness;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapIcapBrightnessValue", value);

                    return;
                }

                brightness = value;
            }
        }

        public int? ContrastValue
        {
            get
            {
                if (parentObject != null)
                {
                    return (int?)Helper.GetProperty(parentObject, "IcapIcapContrastValue");
                }

                return contrast;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapIcapContrastValue", value);

                    return;
                }

                contrast = value;
            }
        }

        /// <summary>
        /// Despite the "Is" name this is a nullable enum, not a bool. The enum type is passed to
        /// the getter call.
        /// </summary>
        public ICAP_AUTODISCARDBLANKPAGES? IsAutoRemoveBlankPagesEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (ICAP_AUTODISCARDBLANKPAGES?)Helper.GetProperty(parentObject, "IcapIsAutoRemoveBlankPagesEnabled", typeof(ICAP_AUTODISCARDBLANKPAGES?));
                }

                return autoRemoveBlankPages;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapIsAutoRemoveBlankPagesEnabled", value);

                    return;
                }

                autoRemoveBlankPages = value;
            }
        }

        public ICAP_UNITS UnitsValue
        {
            get
            {
                if (parentObject != null)
                {
                    // Non-nullable cast. If the parent returns null, unboxing to ICAP_UNITS throws
                    // NullReferenceException.
                    return (ICAP_UNITS)Helper.GetProperty(parentObject, "IcapUnitsValue");
                }

                return units;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IcapUnitsValue", value);

                    return;
                }

                units = value;
            }
        }

        /// <summary>
        /// Not forwarded. In parent mode, replacing this object through the setter does not change
        /// the parent's IcapAreaRegion.
        /// </summary>
        public AreaSettings AreaRegion
        {
            get
            {
                return areaRegion;
            }
            set
            {
                areaRegion = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Static, process-wide storage for the current and general TwainValues and for a parent list
    /// of custom capabilities. The attributes hide it from designers and IntelliSense only. Code
    /// can still use it.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class Settings
    {
        /// <summary>
        /// Static fields, so every caller in the process shares these two TwainValues instances.
        /// Nothing here builds them, so both are null until assigned.
        /// </summary>
        static TwainValues currentValues;

        static TwainValues values;

        /// <summary>
        /// Expected to be a generic IList whose items can be copied to and from CapabilityValues.
        /// CustomCapabilities and UpdateCustomCaps both depend on that.
        /// </summary>
        static object parentObject;

        /// <summary>
        /// Initialized here but not read anywhere in this code. CustomCapabilities builds its list
        /// from ParentObject instead.
        /// </summary>
        static List<CapabilityValues> customCapabilities = new List<CapabilityValues>();

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static TwainValues CurrentValues
        {
            get
            {
                return Settings.currentValues;
            }
            set
            {
                Settings.currentValues = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static TwainValues Values
        {
            get
            {
                return Settings.values;
            }
            set
            {
                Settings.values = value;
            }
        }

        public static object ParentObject
        {
            get
            {
                return Settings.parentObject;
            }
            set
            {
                Settings.parentObject = value;
            }
        }

        /// <summary>
        /// Builds a new list on each get by copying every item of ParentObject into a fresh
        /// CapabilityValues. Adding to or removing from the returned list does not touch the
        /// parent. UpdateCustomCaps writes changes back. With no parent set, the result is an empty
        /// list.
        /// </summary>
        public static List<CapabilityValues> CustomCapabilities
        {
            get
            {
                CapabilityValues capability = default(CapabilityValues);

                List<CapabilityValues> result = new List<CapabilityValues>();

                if (Settings.ParentObject != null)
                {
                    // ParentObject must be an IList. For any other type the "as" cast gives null,
                    // and the foreach throws NullReferenceException.
                    foreach (object item in (Settings.ParentObject as System.Collections.IList))
                    {
                        capability = new CapabilityValues();

                        Helper.CopyObject(item, capability);

                        result.Add(capability);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Replaces the parent list's whole contents with copies of Caps. Each new item is created
        /// as the list's own item type and filled by Helper.CopyObject. Nothing happens when
        /// ParentObject is null.
        /// </summary>
        public static void UpdateCustomCaps(System.Collections.IList Caps)
        {
            System.Collections.IList list = null;

            if (Settings.ParentObject != null)
            {
                list = Settings.ParentObject as System.Collections.IList;

                // Clearing first makes the result match Caps exactly, with no duplicates of old
                // entries. If a later copy fails, the parent list is left partly filled.
                list.Clear();

                // The parent must be a closed generic type, for example List<T>. A non-generic
                // IList makes GetGenericArguments return an empty array, and indexing it throws.
                Type itemType = list.GetType().GetGenericArguments()[0];

                foreach (object cap in Caps)
                {
                    var item = Activator.CreateInstance(itemType);

                    Helper.CopyObject(cap, item);

                    list.Add(item);
                }
            }
        }

    }

    /// <summary>
    /// Pairs general TWAIN capabilities with image capabilities. In parent mode both are built from
    /// the parent's TcapTwainCapabilities and TcapTwainICapabilities members.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class TwainValues
    {
        object parentObject;

        TWCapabilities twainCapabilities;

        ImageCapabilities imageCapabilities;

        /// <summary>
        /// Standalone mode. Both parts are built with their parameterless constructors, so the
        /// field defaults in each class apply.
        /// </summary>
        public TwainValues()
        {
            twainCapabilities = new TWCapabilities();

            imageCapabilities = new ImageCapabilities();
        }

        /// <summary>
        /// Same pattern as the parent constructor of ImageCapabilities. A null parent passes null
        /// down to both parts, and a null member is replaced by a new instance that is not stored
        /// back on the parent.
        /// </summary>
        public TwainValues(object parent)
        {
            parentObject = parent;

            object capabilitiesObject = null;

            object imageCapabilitiesObject = null;

            if (parentObject != null)
            {
                capabilitiesObject = Helper.GetProperty(parentObject, "TcapTwainCapabilities");

                if (capabilitiesObject == null)
                {
                    capabilitiesObject = Activator.CreateInstance(Helper.GetType(parentObject, "TcapTwainCapabilities"));
                }

                imageCapabilitiesObject = Helper.GetProperty(parentObject, "TcapTwainICapabilities");

                if (imageCapabilitiesObject == null)
                {
                    imageCapabilitiesObject = Activator.CreateInstance(Helper.GetType(parentObject, "TcapTwainICapabilities"));
                }
            }

            twainCapabilities = new TWCapabilities(capabilitiesObject);

            imageCapabilities = new ImageCapabilities(imageCapabilitiesObject);
        }

        /// <summary>
        /// A plain field property with no forwarding. Assigning a new value replaces the wrapper
        /// but leaves the parent's member unchanged.
        /// </summary>
        public TWCapabilities TwainCapabilities
        {
            get
            {
                return twainCapabilities;
            }
            set
            {
                twainCapabilities = value;
            }
        }

        public ImageCapabilities TwainICapabilities
        {
            get
            {
                return imageCapabilities;
            }
            set
            {
                imageCapabilities = value;
            }
        }
    }

    /// <summary>
    /// General device settings such as deskew, border detection, rotation, duplex, feeder and
    /// transfer count, using the same field-or-parent forwarding as ImageCapabilities. Some names
    /// start with "Tcap" and others have no prefix.
    /// </summary>
    public class TWCapabilities
    {
        object parentObject;

        #region New properties

        bool? autoDeskewEnabled;

        bool? autoBorderDetectionEnabled;

        bool? autoRotationEnabled;

        bool? duplexEnabled;

        bool? autoFeedEnabled;

        /// <summary>
        /// Standalone defaults: the feeder is off, abort-on-no-paper is on, and the transfer count
        /// is -1. All other nullable settings start as null.
        /// </summary>
        bool? feederEnabled = false;

        CAP_DUPLEX? duplexType;

        bool? autoScanEnabled;

        bool abortWhenNoPaperDetected = true;

        bool? showProgressIndicator;

        /// <summary>
        /// Returned as -1 by ImageXferCount until something sets it, but only without a parent.
        /// </summary>
        int imageXferCount = -1;

        bool customDSData;

        #endregion

        /// <summary>
        /// Standalone mode, where every property uses the fields above.
        /// </summary>
        public TWCapabilities()
        {

        }

        /// <summary>
        /// Unlike TwainValues and ImageCapabilities, this does no lookup or Activator call. The
        /// parent is only stored, and each property reads or writes it by name on demand. A null
        /// parent gives standalone mode.
        /// </summary>
        public TWCapabilities(object parent)
        {
            parentObject = parent;
        }

        #region New Properties

        public bool? IsAutoDeskewEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "TcapIsAutoDeskewEnabled");
                }

                return autoDeskewEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "TcapIsAutoDeskewEnabled", value);

                    return;
                }

                autoDeskewEnabled = value;
            }
        }

        public bool? IsAutoBorderDetectionEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "TcapIsAutoBorderDetectionEnabled");
                }

                return autoBorderDetectionEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "TcapIsAutoBorderDetectionEnabled", value);

                    return;
                }

                autoBorderDetectionEnabled = value;
            }
        }

        /// <summary>
        /// From here on, the member names have no "Tcap" prefix. The parent must have members named
        /// exactly like these properties.
        /// </summary>
        public bool? IsAutoRotationEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "IsAutoRotationEnabled");
                }

                return autoRotationEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IsAutoRotationEnabled", value);

                    return;
                }

                autoRotationEnabled = value;
            }
        }

        public bool? IsDuplexEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "IsDuplexEnabled");
                }

                return duplexEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IsDuplexEnabled", value);

                    return;
                }

                duplexEnabled = value;
            }
        }

        /// <summary>
        /// ReadOnlyAttribute affects only designers and property grids. The setter below still
        /// writes from code, either to the parent or to the field.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public CAP_DUPLEX? DuplexTypeValue
        {
            get
            {
                if (parentObject != null)
                {
                    return (CAP_DUPLEX?)Helper.GetProperty(parentObject, "DuplexTypeValue", typeof(CAP_DUPLEX?));
                }

                return duplexType;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "DuplexTypeValue", value);

                    return;
                }

                duplexType = value;
            }
        }

        public bool? IsFeederEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "IsFeederEnabled");
                }

                return feederEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IsFeederEnabled", value);

                    return;
                }

                feederEnabled = value;
            }
        }

        public bool? IsAutoFeedEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "IsAutoFeedEnabled");
                }

                return autoFeedEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IsAutoFeedEnabled", value);

                    return;
                }

                autoFeedEnabled = value;
            }
        }

        public bool? IsAutoScanEnabled
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "IsAutoScanEnabled");
                }

                return autoScanEnabled;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "IsAutoScanEnabled", value);

                    return;
                }

                autoScanEnabled = value;
            }
        }

        /// <summary>
        /// Non-nullable. A null from the parent's AbortWhenNoPaperDetected throws
        /// NullReferenceException when it is unboxed to bool.
        /// </summary>
        public bool AbortWhenNoPaperDetected
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool)Helper.GetProperty(parentObject, "AbortWhenNoPaperDetected");
                }

                return abortWhenNoPaperDetected;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "AbortWhenNoPaperDetected", value);

                    return;
                }

                abortWhenNoPaperDetected = value;
            }
        }

        public bool? ShowProgressIndicator
        {
            get
            {
                if (parentObject != null)
                {
                    return (bool?)Helper.GetProperty(parentObject, "ShowProgressIndicator");
                }

                return showProgressIndicator;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "ShowProgressIndicator", value);

                    return;
                }

                showProgressIndicator = value;
            }
        }

        /// <summary>
        /// Plain int in both modes, so the parent's value must be a non-null boxed int.
        /// </summary>
        public int ImageXferCount
        {
            get
            {
                if (parentObject != null)
                {
                    return (int)Helper.GetProperty(parentObject, "ImageXferCount");
                }

                return imageXferCount;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "ImageXferCount", value);

                    return;
                }

                imageXferCount = value;
            }
        }

        /// <summary>
        /// Custom DS Data
        /// </summary>
        public bool CustomDSData
        {
            // Same non-nullable rule as AbortWhenNoPaperDetected: the parent's CustomDSData must
            // hold a boxed bool.
            get
            {
                if (parentObject != null)
                {
                    return (bool)Helper.GetProperty(parentObject, "CustomDSData");
                }

                return customDSData;
            }
            set
            {
                if (parentObject != null)
                {
                    Helper.SetProperty(parentObject, "CustomDSData", value);

                    return;
                }

                customDSData = value;
            }
        }

        #endregion
    }
}
#pragma warning restore 1591
