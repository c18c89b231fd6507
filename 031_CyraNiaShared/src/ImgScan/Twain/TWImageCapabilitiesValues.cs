/*
 * Holds the option lists a TWAIN scanner offers: transfer mechanisms, file formats, paper sizes,
 * pixel types, orientations and X/Y resolutions. Each of the five enum-list setters passes the new
 * list to RaisePropertyChanged, with its property name and the optional parent object, before
 * storing it in a private field. The two resolution lists work differently: with a parent, they
 * are read and written by name through GetPropertyValue/SetPropertyValue on that parent, and their
 * private fields are used only when there is no parent.
 */
using System.Collections.Generic;
using CyraNia.Utilities;

namespace CyraNia.Shared.ImgScan.Twain
{
   //Contains all options for a given scanner
   public class TWImageCapabilitiesValues
   {
      /// <summary>
      /// Optional owner, null after the parameterless constructor; it is handed to
      /// RaisePropertyChanged and is the target of the resolution properties.
      /// </summary>
      private object _parent;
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

      public TWImageCapabilitiesValues(object parent)
      {
         // Set before the property assignments below, so each RaisePropertyChanged call sees it,
         // and the X/Y resolution setters push new empty lists into the parent instead of the
         // local fields.
         _parent = parent;
         ImageXferMechs = new List<ICAP_XFERMECH>();
         ImageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();
         PaperSizes = new List<ICAP_SUPPORTEDSIZES>();
         PixelTypes = new List<ICAP_PIXELTYPE>();
         PaperOrientations = new List<ICAP_ORIENTATION>();
         XResolutions = new List<float>();
         YResolutions = new List<float>();
      }

      private List<ICAP_XFERMECH> _imageXferMechs = new List<ICAP_XFERMECH>();
      //Get/Set the list of file data transfer types
      public List<ICAP_XFERMECH> ImageXferMechs
      {
         get { return _imageXferMechs; }
         set
         {
            // Runs on the incoming list before the field is replaced, so the getter still returns
            // the old list at that point.
            value.RaisePropertyChanged("ImageXferMechs", _parent);
            _imageXferMechs = value;
         }
      }

      private List<ICAP_IMAGEFILEFORMAT> _imageFileFormats = new List<ICAP_IMAGEFILEFORMAT>();
      //Get/Set the list of file formats
      public List<ICAP_IMAGEFILEFORMAT> ImageFileFormats
      {
         get { return _imageFileFormats; }
         set
         {
            value.RaisePropertyChanged("ImageFileFormats", _parent);
            _imageFileFormats = value;
         }
      }

      private List<ICAP_SUPPORTEDSIZES> _paperSizes = new List<ICAP_SUPPORTEDSIZES>();
      //Get/Set the list of paper sizes
      public List<ICAP_SUPPORTEDSIZES> PaperSizes
      {
         get { return _paperSizes; }
         set
         {
            value.RaisePropertyChanged("PaperSizes", _parent);
            _paperSizes = value;
         }
      }

      private List<ICAP_PIXELTYPE> _pixelTypes = new List<ICAP_PIXELTYPE>();
      //Get/Set the list of pixel types
      public List<ICAP_PIXELTYPE> PixelTypes
      {
         get { return _pixelTypes; }
         set
         {
            value.RaisePropertyChanged("PixelTypes", _parent);
            _pixelTypes = value;
         }
      }

      private List<ICAP_ORIENTATION> _paperOrientations = new List<ICAP_ORIENTATION>();
      //Get/Set the list of paper orientations
      public List<ICAP_ORIENTATION> PaperOrientations
      {
         get { return _paperOrientations; }
         set
         {
            value.RaisePropertyChanged("PaperOrientations", _parent);
            _paperOrientations = value;
         }
      }

      private List<float> _xResolutions = new List<float>();
      //Get/Set the list of X resolutions
      public List<float> XResolutions
      {
         // With a parent, the field is bypassed; the cast throws InvalidCastException if the
         // parent returns a non-List<float>, while null passes through.
         get { return (_parent != null) ? (List<float>)_parent.GetPropertyValue("XResolutions", null) : _xResolutions; }
         set {
            if (_parent != null) _parent.SetPropertyValue("XResolutions", value);
            else _xResolutions = value;
         }
      }

      private List<float> _yResolutions = new List<float>();
      //Get/Set the list of Y resolutions
      public List<float> YResolutions
      {
         // Same rule as XResolutions, under the "YResolutions" name.
         get { return (_parent != null) ? (List<float>)_parent.GetPropertyValue("YResolutions", null) : _yResolutions; }
         set
         {
            if (_parent != null) _parent.SetPropertyValue("YResolutions", value);
            else _yResolutions = value;
         }
      }
   }
}
