/*
 * Holds lists of TWAIN image capability values: transfer mechanisms, file formats, pixel types,
 * paper sizes, orientations and X/Y resolutions. The five non-resolution lists live in plain
 * fields. Their setters pass the new list, the property name and _ListLink to
 * ListLinkHelper.RaisePropertyChanged before storing it. The two resolution lists read and write
 * through _ListLink via ListLinkHelper when that object is set, and use their own fields only
 * while it is null.
 */
using System.Collections.Generic;
using ListLinkHelper = CyraNia.Utilities.ObjectExtensions;





using System.Windows;

namespace CyraNia.WPF.ImgScan.Twain
{
    public class TWImageCapabilitiesValues
    {
        /// <summary>
        /// Optional linked object. When it is non-null, XResolutions and YResolutions read and
        /// write through it instead of their own fields. It is also handed to every
        /// RaisePropertyChanged call.
        /// </summary>
        private object _ListLink;

        private List<ICAP_XFERMECH> _ImageXferMechs = new List<ICAP_XFERMECH>();

        private List<ICAP_IMAGEFILEFORMAT> _ImageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();

        private List<ICAP_PIXELTYPE> _PixelTypes = new List<ICAP_PIXELTYPE>();

        private List<ICAP_SUPPORTEDSIZES> _PaperSizes = new List<ICAP_SUPPORTEDSIZES>();

        private List<ICAP_ORIENTATION> _PaperOrientations = new List<ICAP_ORIENTATION>();

        private List<float> _XResolutions = new List<float>();

        private List<float> _YResolutions = new List<float>();

        public List<ICAP_XFERMECH> ImageXferMechs
        {
            get
            {
                return _ImageXferMechs;
            }
            set
            {
                // The helper runs before the field is replaced, so during that call the getter
                // still returns the previous list.
                ListLinkHelper.RaisePropertyChanged(value, "ImageXferMechs", _ListLink);
                _ImageXferMechs = value;
            }
        }

        public List<ICAP_IMAGEFILEFORMAT> ImageFileFormats
        {
            get
            {
                return _ImageFileFormats;
            }
            set
            {
                ListLinkHelper.RaisePropertyChanged(value, "ImageFileFormats", _ListLink);
                _ImageFileFormats = value;
            }
        }

        public List<ICAP_SUPPORTEDSIZES> PaperSizes
        {
            get
            {
                return _PaperSizes;
            }
            set
            {
                ListLinkHelper.RaisePropertyChanged(value, "PaperSizes", _ListLink);
                _PaperSizes = value;
            }
        }

        public List<ICAP_PIXELTYPE> PixelTypes
        {
            get
            {
                return _PixelTypes;
            }
            set
            {
                ListLinkHelper.RaisePropertyChanged(value, "PixelTypes", _ListLink);
                _PixelTypes = value;
            }
        }

        public List<ICAP_ORIENTATION> PaperOrientations
        {
            get
            {
                return _PaperOrientations;
            }
            set
            {
                ListLinkHelper.RaisePropertyChanged(value, "PaperOrientations", _ListLink);
                _PaperOrientations = value;
            }
        }

        public List<float> XResolutions
        {
            get
            {
                if (_ListLink != null)
                {
                    // The explicit cast throws InvalidCastException if the linked property yields
                    // anything other than a List<float>. A null result passes through as null.
                    return (List<float>)ListLinkHelper.GetPropertyValue(_ListLink, "XResolutions", null);
                }
                return _XResolutions;
            }
            set
            {
                if (_ListLink != null)
                {
                    // While a link is present the backing field is left untouched, so it keeps
                    // whatever list it held before the link was set.
                    ListLinkHelper.SetPropertyValue(_ListLink, "XResolutions", value);
                }
                else
                {
                    _XResolutions = value;
                }
            }
        }

        /// <summary>
        /// Mirrors XResolutions, using the linked object's YResolutions property and its own
        /// _YResolutions field.
        /// </summary>
        public List<float> YResolutions
        {
            get
            {
                if (_ListLink != null)
                {
                    return (List<float>)ListLinkHelper.GetPropertyValue(_ListLink, "YResolutions", null);
                }
                return _YResolutions;
            }
            set
            {
                if (_ListLink != null)
                {
                    ListLinkHelper.SetPropertyValue(_ListLink, "YResolutions", value);
                }
                else
                {
                    _YResolutions = value;
                }
            }
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so each new list replaces the
        /// field-initialized one. Each of the five notifying setters calls RaisePropertyChanged
        /// once here. Because _ListLink is still null at this point, the resolution lists land in
        /// their own fields.
        /// </summary>
        public TWImageCapabilitiesValues()
        {
            ImageXferMechs = new List<ICAP_XFERMECH>();
            ImageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();
            PaperSizes = new List<ICAP_SUPPORTEDSIZES>();
            PixelTypes = new List<ICAP_PIXELTYPE>();
            PaperOrientations = new List<ICAP_ORIENTATION>();
            XResolutions = new List<float>();
            YResolutions = new List<float>();
        }
    }

}
