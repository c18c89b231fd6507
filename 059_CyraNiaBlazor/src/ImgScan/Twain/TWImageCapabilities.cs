/*
 * Describes image settings in three classes. ImageCapabilities holds single current values such as
 * file format, pixel type, resolution and brightness. TWImageCapabilitiesValues holds lists of
 * such values, and AreaSettings holds a region given as four edges and a unit. Most properties
 * share one switch: when the class's private source is set, they read and write that object
 * through TWCapabilitiesCommon by a member name from __KeywordHolder.__StringsHolder.GetString;
 * otherwise they use a backing field. Each class has its own source field, and ImageCapabilities
 * creates its TWImageCapabilitiesValues and AreaSettings children in its constructor. The five
 * enum-list setters differ: they copy their items onto source and still keep the list locally.
 */
using System.Collections.Generic;

namespace CyraNia.Blazor.ImgScan.Twain
{
    public class ImageCapabilities
    {
        /// <summary>
        /// Runs with source still null, so these setters store into the backing fields. BMP, RGB
        /// and 100 on both axes become the starting values. The fresh child objects mean
        /// ICapabilitiesValues and AreaRegion are not null on a new instance. Fields not set here
        /// keep their defaults: null for the nullable ones and the zero value for ICAP_XFERMECH and
        /// ICAP_UNITS.
        /// </summary>
        public ImageCapabilities()
        {
            ImageFileFormatValue = ICAP_IMAGEFILEFORMAT.BMP;
            PixelTypeValue = ICAP_PIXELTYPE.RGB;
            XResolutionValue = 100;
            YResolutionValue = 100;
            ICapabilitiesValues = new TWImageCapabilitiesValues();
            AreaRegion = new AreaSettings();
        }

        /// <summary>
        /// A plain pass-through with no source forwarding. Assigning replaces the whole child
        /// object, and null is accepted.
        /// </summary>
        public TWImageCapabilitiesValues ICapabilitiesValues
        {
            get
            {
                return capabilitiesValues;
            }
            set
            {
                capabilitiesValues = value;
            }
        }

        public ICAP_XFERMECH ImageXferMech
        {
            get
            {
                if (source != null)
                {
                    // Passing typeof(ICAP_XFERMECH) makes GetValue convert the raw value. A number
                    // becomes the member with that value, or the first declared member when none
                    // matches.
                    return (ICAP_XFERMECH)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2226), typeof(ICAP_XFERMECH));
                }
                return imageXferMech;
            }
            set
            {
                if (source != null)
                {
                    // SetValue converts the enum to the forwarded member's own type before
                    // assigning. The early return leaves imageXferMech as it was.
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2226), value);
                    return;
                }
                imageXferMech = value;
            }
        }

        public ICAP_IMAGEFILEFORMAT ImageFileFormatValue
        {
            get
            {
                if (source != null)
                {
                    // Converted on read the same way as ImageXferMech. Without a source it starts
                    // at BMP from the constructor.
                    return (ICAP_IMAGEFILEFORMAT)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2256), typeof(ICAP_IMAGEFILEFORMAT));
                }
                return imageFileFormat;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2256), value);
                    return;
                }
                imageFileFormat = value;
            }
        }
                
        public ICAP_PIXELTYPE PixelTypeValue
        {
            get
            {
                if (source != null)
                {
                    // Converted on read to ICAP_PIXELTYPE. Without a source it starts at RGB.
                    return (ICAP_PIXELTYPE)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2300), typeof(ICAP_PIXELTYPE));
                }
                return pixelType;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2300), value);
                    return;
                }
                pixelType = value;
            }
        }

        public ICAP_ORIENTATION? PaperOrientationValue
        {
            get
            {
                if (source != null)
                {
                    // The nullable target type makes ConvertToValueType return null for a null raw
                    // value instead of converting it. Any other value is mapped to an
                    // ICAP_ORIENTATION member as for ImageXferMech.
                    return (ICAP_ORIENTATION?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2332), typeof(ICAP_ORIENTATION?));
                }
                return paperOrientation;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2332), value);
                    return;
                }
                paperOrientation = value;
            }
        }
                
        public ICAP_SUPPORTEDSIZES? PaperSizeValue
        {
            get
            {
                if (source != null)
                {
                    // Same nullable enum conversion as PaperOrientationValue. Without a source it
                    // reads null until assigned.
                    return (ICAP_SUPPORTEDSIZES?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2378), typeof(ICAP_SUPPORTEDSIZES?));
                }
                return paperSize;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2378), value);
                    return;
                }
                paperSize = value;
            }
        }

        public float? XResolutionValue
        {
            get
            {
                if (source != null)
                {
                    // The read applies no conversion, so the forwarded member must hold a boxed
                    // float or null. The write does convert to the member's type; for example,
                    // setting 300 on a double member stores 300.0.
                    return (float?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2410));
                }
                return xResolution;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2410), value);
                    return;
                }
                xResolution = value;
            }
        }
                
        public float? YResolutionValue
        {
            get
            {
                if (source != null)
                {
                    // Kept apart from XResolutionValue. Both start at 100, but nothing here ties
                    // the two axes together.
                    return (float?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2446));
                }
                return yResolution;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2446), value);
                    return;
                }
                yResolution = value;
            }
        }

        public bool? IsAutoBrightEnabled
        {
            get
            {
                if (source != null)
                {
                    // Nullable like the other flags, so without a source it reads null until
                    // assigned.
                    return (bool?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2482));
                }
                return autoBrightEnabled;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2482), value);
                    return;
                }
                autoBrightEnabled = value;
            }
        }
                
        public int? BrightnessValue
        {
            get
            {
                if (source != null)
                {
                    // The forwarded read is an unboxing cast with no conversion, so the source
                    // member must hold a boxed int or null.
                    return (int?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2524));
                }
                return brightness;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2524), value);
                    return;
                }
                brightness = value;
            }
        }
                
        public int? ContrastValue
        {
            get
            {
                if (source != null)
                {
                    // Same read and write rules as BrightnessValue, under the string at index
                    // 2558.
                    return (int?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2558));
                }
                return contrast;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2558), value);
                    return;
                }
                contrast = value;
            }
        }

        public ICAP_AUTODISCARDBLANKPAGES? IsAutoRemoveBlankPagesEnabled
        {
            get
            {
                if (source != null)
                {
                    // Holds an ICAP_AUTODISCARDBLANKPAGES value, not a bool. Reads are converted
                    // to that enum as for PaperOrientationValue, with null kept as null.
                    return (ICAP_AUTODISCARDBLANKPAGES?)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2588), typeof(ICAP_AUTODISCARDBLANKPAGES?));
                }
                return autoRemoveBlankPages;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2588), value);
                    return;
                }
                autoRemoveBlankPages = value;
            }
        }

        public ICAP_UNITS UnitsValue
        {
            get
            {
                if (source != null)
                {
                    // No conversion type is passed here, so unlike ImageXferMech no
                    // number-to-member mapping happens on read. The raw value is unboxed directly.
                    return (ICAP_UNITS)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2650));
                }
                return units;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2650), value);
                    return;
                }
                units = value;
            }
        }
                
        /// <summary>
        /// A plain field created by the constructor and not tied to this class's source.
        /// AreaSettings reads and writes through a source field of its own.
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
        
        /// <summary>
        /// When non-null, the forwarded properties above read and write this object, and their
        /// backing fields are bypassed.
        /// </summary>
        private object source;

        private TWImageCapabilitiesValues capabilitiesValues;

        private ICAP_XFERMECH imageXferMech;

        private ICAP_IMAGEFILEFORMAT imageFileFormat;

        private ICAP_PIXELTYPE pixelType;

        private ICAP_ORIENTATION? paperOrientation;

        private ICAP_SUPPORTEDSIZES? paperSize;

        private float? xResolution;

        private float? yResolution;

        private bool? autoBrightEnabled;

        private int? brightness;

        private int? contrast;

        private ICAP_AUTODISCARDBLANKPAGES? autoRemoveBlankPages;

        private ICAP_UNITS units;

        private AreaSettings areaRegion;
    }

    public class TWImageCapabilitiesValues
    {
        /// <summary>
        /// Each field first gets an empty list, then each property setter is called with another
        /// new list. With source still null, the copy step in the first five setters has no target,
        /// so each field ends up holding the second empty list.
        /// </summary>
        public TWImageCapabilitiesValues()
        {
            imageXferMechs = new List<ICAP_XFERMECH>();
            imageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();
            pixelTypes = new List<ICAP_PIXELTYPE>();
            paperSizes = new List<ICAP_SUPPORTEDSIZES>();
            paperOrientations = new List<ICAP_ORIENTATION>();
            xResolutions = new List<float>();
            yResolutions = new List<float>();
            ImageXferMechs = new List<ICAP_XFERMECH>();
            ImageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();
            PaperSizes = new List<ICAP_SUPPORTEDSIZES>();
            PixelTypes = new List<ICAP_PIXELTYPE>();
            PaperOrientations = new List<ICAP_ORIENTATION>();
            XResolutions = new List<float>();
            YResolutions = new List<float>();
        }

        /// <summary>
        /// The getter always returns the local list and never reads source.
        /// </summary>
        public List<ICAP_XFERMECH> ImageXferMechs
        {
            get
            {
                return imageXferMechs;
            }
            set
            {
                // Overload resolution picks the IList form of SetValue, with source as the target
                // object. If source has a public property of this name, its current list is
                // cleared and refilled with each item converted to that list's first generic
                // argument type. A new instance of the property's type is created when it holds
                // none, and null is stored when value is null. For example, ICAP_XFERMECH items
                // copied into a List<int> arrive as their numeric values. Errors are swallowed,
                // and the local field is assigned either way.
                TWCapabilitiesCommon.SetValue(value, __KeywordHolder.__StringsHolder.GetString(2674), source);
                imageXferMechs = value;
            }
        }

        public List<ICAP_IMAGEFILEFORMAT> ImageFileFormats
        {
            get
            {
                return imageFileFormats;
            }
            set
            {
                // Same copy-then-store sequence as ImageXferMechs, under the string at index 2706.
                TWCapabilitiesCommon.SetValue(value, __KeywordHolder.__StringsHolder.GetString(2706), source);
                imageFileFormats = value;
            }
        }
                
        public List<ICAP_SUPPORTEDSIZES> PaperSizes 
        {
            get
            {
                return paperSizes;
            }
            set
            {
                // Copies onto source's list property when present, then stores the list locally as
                // well.
                TWCapabilitiesCommon.SetValue(value, __KeywordHolder.__StringsHolder.GetString(2742), source);
                paperSizes = value;
            }
        }
                
        public List<ICAP_PIXELTYPE> PixelTypes 
        {
            get
            {
                return pixelTypes;
            }
            set
            {
                // Same copy-then-store sequence. The source list is refilled, not replaced, when
                // it already exists.
                TWCapabilitiesCommon.SetValue(value, __KeywordHolder.__StringsHolder.GetString(2766), source);
                pixelTypes = value;
            }
        }

        public List<ICAP_ORIENTATION> PaperOrientations
        {
            get
            {
                return paperOrientations;
            }
            set
            {
                // Same copy-then-store sequence as the other enum lists.
                TWCapabilitiesCommon.SetValue(value, __KeywordHolder.__StringsHolder.GetString(2790), source);
                paperOrientations = value;
            }
        }

        public List<float> XResolutions
        {
            get
            {
                if (source != null)
                {
                    // Unlike the five enum lists, this one forwards. With a source it returns the
                    // source member's own list object, cast to List<float> with no conversion.
                    return (List<float>)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2828));
                }
                return xResolutions;
            }
            set
            {
                if (source != null)
                {
                    // This write uses the object form of SetValue because source is the first
                    // argument. It skips the local field, so xResolutions keeps its earlier list.
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2828), value);
                    return;
                }
                xResolutions = value;
            }
        }
        
        public List<float> YResolutions
        {
            get
            {
                if (source != null)
                {
                    // Same forwarding as XResolutions. The returned list is the source's object,
                    // so changes to it land on source directly.
                    return (List<float>)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2856));
                }
                return yResolutions;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2856), value);
                    return;
                }
                yResolutions = value;
            }
        }

        /// <summary>
        /// Target for the list copies and for the XResolutions and YResolutions forwarding. While
        /// null, every property here works on the local fields only.
        /// </summary>
        private object source;

        private List<ICAP_XFERMECH> imageXferMechs;

        private List<ICAP_IMAGEFILEFORMAT> imageFileFormats;

        private List<ICAP_PIXELTYPE> pixelTypes;

        private List<ICAP_SUPPORTEDSIZES> paperSizes;

        private List<ICAP_ORIENTATION> paperOrientations;

        private List<float> xResolutions;

        private List<float> yResolutions;
    }

    /// <summary>
    /// Has no constructor, so a new instance has all four edges at 0 and Units at the zero value of
    /// ICAP_UNITS until assigned.
    /// </summary>
    public class AreaSettings
    {
        public ICAP_UNITS Units 
        {
            get
            {
                if (source != null)
                {
                    // Unboxed directly with no conversion type, unlike the enum reads in
                    // ImageCapabilities.
                    return (ICAP_UNITS)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2884));
                }
                return units;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2884), value);
                    return;
                }
                units = value;
            }
        }
                
        public float Top 
        {
            get
            {
                if (source != null)
                {
                    // Forwarded reads unbox straight to float, so the source member must hold a
                    // float. Writes convert to whatever type that member has.
                    return (float)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2898));
                }
                return top;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2898), value);
                    return;
                }
                top = value;
            }
        }
                
        public float Left 
        {
            get
            {
                if (source != null)
                {
                    return (float)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2908));
                }
                return left;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2908), value);
                    return;
                }
                left = value;
            }
        }

        /// <summary>
        /// Stored as given, with no check against Top. The same holds for Right against Left.
        /// </summary>
        public float Bottom
        {
            get
            {
                if (source != null)
                {
                    return (float)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2920));
                }
                return bottom;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2920), value);
                    return;
                }
                bottom = value;
            }
        }
                
        public float Right 
        {
            get
            {
                if (source != null)
                {
                    return (float)TWCapabilitiesCommon.GetValue(source, __KeywordHolder.__StringsHolder.GetString(2936));
                }
                return right;
            }
            set
            {
                if (source != null)
                {
                    TWCapabilitiesCommon.SetValue(source, __KeywordHolder.__StringsHolder.GetString(2936), value);
                    return;
                }
                right = value;
            }
        }

        /// <summary>
        /// Separate from ImageCapabilities' source. Setting one does not redirect the other.
        /// </summary>
        private object source;

        private ICAP_UNITS units;

        private float top;

        private float left;

        private float bottom;

        private float right;
    }
}
