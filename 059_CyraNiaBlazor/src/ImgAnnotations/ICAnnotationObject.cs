using System.ComponentModel;

using CyraNia.Blazor.Models;

namespace CyraNia.Blazor.ImgAnnotations
{
    /// <summary>
    /// Represents the annotation object.
    /// </summary>
    public class ICAnnotationObject
    {
      /// <summary>
      /// Field initial values are the defaults every new annotation starts with; the property
      /// getters return them unchanged until set.
      /// </summary>
      double lineWidth = 1;
      /// <summary>
      /// Each annotation gets its own ICColor instances, so changing A, R, G or B on one
      /// annotation's color does not touch another's.
      /// </summary>
      CyraNia.Blazor.Models.ICColor lineColor = new CyraNia.Blazor.Models.ICColor();
      bool fill = true;
      CyraNia.Blazor.Models.ICColor fillColor = new CyraNia.Blazor.Models.ICColor();
      /// <summary>
      /// 255 is the highest byte value, so a new annotation starts with its fill transparency at
      /// the top of the range.
      /// </summary>
      byte fillTransparency = 255;
      /// <summary>
      /// Text fields start as empty strings rather than null, so callers can read Length or compare
      /// without a null check until something assigns null.
      /// </summary>
      string data = string.Empty;
      CyraNia.Blazor.Models.ICFont textFont = new CyraNia.Blazor.Models.ICFont();
      string text = string.Empty;
      CyraNia.Blazor.Models.ICColor textColor = new CyraNia.Blazor.Models.ICColor();
      double textAngle;
      string embeddedImageBase64 = string.Empty;
      bool isTransparent = true;
      bool showBothPointers;
      int zoneID;
      string ocrResult = string.Empty;
      bool applyAnnotationOCRSettings  ;
      bool appendData ;
      CyraNia.Blazor.Common.ICImageOCRLanguages ocrLanguage;
      /// <summary>
      /// OCR type is the only OCR setting given an explicit non-zero default here; language stays
      /// at its enum's zero value.
      /// </summary>
      CyraNia.Blazor.Common.ICImageOCRType ocrType = CyraNia.Blazor.Common.ICImageOCRType.OEM_DEFAULT;
      string barcodeResult = string.Empty ;  
      bool applyAnnotationBarcodeSettings  ;
      CyraNia.Blazor.ImgBarcodes.ICImageBarcodeType barcodeType;
      /// <summary>
      /// Barcode orientation starts at Auto, while barcode type and search mode stay at their
      /// enums' zero values.
      /// </summary>
      CyraNia.Blazor.ImgBarcodes.ICImageBarcodeOrientation barcodeOrientation = CyraNia.Blazor.ImgBarcodes.ICImageBarcodeOrientation.Auto;
      bool stopOnFirstResult   ;
      bool enableCheckDigit ;
      CyraNia.Blazor.ImgBarcodes.ICImageBarcodeSearchMode imageBarcodeSearchMode;
      AnnotationType annotationObjectType;
      string whiteList = string.Empty;
      string blackList = string.Empty;
      ICKeywordResultType resultValType ;
      bool keyWordSearch ;
      bool isZoneKeyWord  ;
      string keyWord = string.Empty;
      int maxResultValues;
      bool isResultAfter   ;
      /// <summary>
      /// Equality starts at 100, which as a percentage means a keyword must match fully unless a
      /// caller lowers it.
      /// </summary>
      int equalityValue  = 100;
      bool isDirty;
      bool isLoaded;
      int pageIndex;
      bool autoSize;
      double x;
      double y;
      double height ;
      double width ;
      int id;
      /// <summary>
      /// UID, ToolTip and Tag have no initializer, so they are null on a new instance, unlike the
      /// other string fields.
      /// </summary>
      string uid;
      /// <summary>
      /// IsVisible and IsResizable default to true, so a new annotation shows and can be resized
      /// without further setup.
      /// </summary>
      bool isVisible  = true;
      bool isProtected;
      bool isResizable  = true;
      double rotation;
      string toolTip;
      bool isSelected;
      string tag;
      bool isTextEditEnabled;
      /// <summary>
      /// Gets or sets the annotation object type.
      /// </summary>
      public AnnotationType AnnotationObjectType { get => annotationObjectType; set => annotationObjectType = value; }
      /// <summary>
      /// Gets or sets the is dirty.
      /// </summary>
      public bool IsDirty { get => isDirty; set => isDirty = value; }
      /// <summary>
      /// Gets or sets the is loaded.
      /// </summary>
      public bool IsLoaded { get => isLoaded; set => isLoaded = value; }
      /// <summary>
      /// Gets or sets the page index.
      /// </summary>
      public int PageIndex { get => pageIndex; set => pageIndex = value; }
      /// <summary>
      /// Gets or sets the automatic size.
      /// </summary>
      public bool AutoSize { get => autoSize; set => autoSize = value; }
      /// <summary>
      /// Gets or sets the x.
      /// </summary>
      public double X { get => x; set => x = value; }
      /// <summary>
      /// Gets or sets the y.
      /// </summary>
      public double Y { get => y; set => y = value; }
      /// <summary>
      /// Gets or sets the height.
      /// </summary>
      public double Height { get => height; set => height = value; }
      /// <summary>
      /// Gets or sets the width.
      /// </summary>
      public double Width { get => width; set => width = value; }
      /// <summary>
      /// Gets or sets the identifier.
      /// </summary>
      public int ID { get => id; set => id = value; }
      /// <summary>
      /// Gets or sets the uid.
      /// </summary>
      public string UID { get => uid; set => uid = value; }
      /// <summary>
      /// Gets or sets the is visible.
      /// </summary>
      public bool IsVisible { get => isVisible; set => isVisible = value; }
      /// <summary>
      /// Gets or sets the is protected.
      /// </summary>
      public bool IsProtected { get => isProtected; set => isProtected = value; }
      /// <summary>
      /// Gets or sets the is resizable.
      /// </summary>
      public bool IsResizable { get => isResizable; set => isResizable = value; }
      /// <summary>
      /// Gets or sets the rotation.
      /// </summary>
      public double Rotation { get => rotation; set => rotation = value; }
      /// <summary>
      /// Gets or sets the annotation tool tip.
      /// </summary>
      public virtual string ToolTip { get => toolTip; set => toolTip = value; }
      /// <summary>
      /// Gets or sets the is selected.
      /// </summary>
      public bool IsSelected { get => isSelected; set => isSelected = value; }
      /// <summary>
      /// Gets or sets the tag.
      /// </summary>
      public string Tag { get => tag; set => tag = value; }

        /// <summary>
        /// Get or sets the annotation border line width.
        /// </summary>
        [Description("Get or sets the annotation border line width.")]
        public double LineWidth
        {
            get { return lineWidth; }
            set
            {
                // Setters in this block compare before assigning; no event or dirty flag is
                // raised, so the check only skips a same-value write.
                if (value != lineWidth)
                {
                    lineWidth = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation border line color.
        /// </summary>
        [Description("Get or sets the annotation border line color.")]
        public CyraNia.Blazor.Models.ICColor LineColor
        {
            get { return lineColor; }
            set
            {
                // ICColor does not override equality, so this compares references: assigning a
                // different object with identical channels still replaces the stored instance.
                if (value != lineColor)
                {
                    lineColor = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation has back color.
        /// </summary>
        [Description("Get or sets the annotation has back color.")]
        public bool Fill
        {
            get { return fill; }
            set
            {
                if (value != fill)
                {
                    fill = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation fill color.
        /// </summary>
        [Description("Get or sets the annotation fill color.")]
        public CyraNia.Blazor.Models.ICColor FillColor
        {
            get { return fillColor; }
            set
            {
                if (value != fillColor)
                {
                    fillColor = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation fill transparency.
        /// </summary>
        [Description("Get or sets the annotation fill transparency.")]
        public byte FillTransparency
        {
            get { return fillTransparency; }
            set
            {
                if (value != fillTransparency)
                {
                    fillTransparency = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation data.
        /// </summary>
        [Description("Get or sets the annotation data.")]
        public string Data
        {
            get { return data; }
            set
            {
                if (value != data)
                {
                    data = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation text font.
        /// </summary>
        [Description("Get or sets the annotation text font.")]
        public CyraNia.Blazor.Models.ICFont TextFont
        {
            get { return textFont; }
            set
            {
                // ICFont is compared by reference, as with the color properties.
                if (value != textFont)
                {
                    textFont = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation text.
        /// </summary>
        [Description("Get or sets the annotation text.")]
        public string Text
        {
            get { return text; }
            set
            {
                if (value != text)
                {
                    text = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation text color.
        /// </summary>
        [Description("Get or sets the annotation text color.")]
        public CyraNia.Blazor.Models.ICColor TextColor
        {
            get { return textColor; }
            set
            {
                if (value != textColor)
                {
                    textColor = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation text angle.
        /// </summary>
        [Description("Get or sets the annotation text angle.")]
        public double TextAngle
        {
            get { return textAngle; }
            set
            {
                if (value != textAngle)
                {
                    textAngle = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation text edit is enabled.
        /// </summary>
        [Description("Get or sets the annotation text edit is enabled.")]
        public bool IsTextEditEnabled
        {
            get { return isTextEditEnabled; }
            // Unlike the neighbouring properties, this setter assigns without comparing first; the
            // effect is the same.
            set { isTextEditEnabled = value; }
        }
        /// <summary>
        /// Gets or sets the annotation embedded image base 64.
        /// </summary>
        [Description("Gets or sets the annotation embedded image base 64.")]
        public string EmbeddedImageBase64
        {
            get { return embeddedImageBase64; }
            set
            {
                if (value != embeddedImageBase64)
                {
                    embeddedImageBase64 = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the image annotation is transparent.
        /// </summary>
        [Description("Get or sets the image annotation is transparent.")]
        public bool IsTransparent
        {
            get { return isTransparent; }
            set
            {
                if (value != isTransparent)
                {
                    isTransparent = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the show both pointers or not.
        /// </summary>
        [Description("Get or sets the show both pointers or not.")]
        public bool ShowBothPointers
        {
            get { return showBothPointers; }
            set
            {
                if (value != showBothPointers)
                {
                    showBothPointers = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation zone ID.
        /// </summary>
        [Description("Get or sets the annotation zone ID.")]
        public int ZoneID
        {
            get { return zoneID; }
            set
            {
                if (value != zoneID)
                {
                    zoneID = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation OCR result.
        /// </summary>
        [Description("Get or sets the annotation OCR result.")]
        public string OCRResult
        {
            get { return ocrResult; }
            set
            {
                if (value != ocrResult)
                {
                    ocrResult = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the application of the configured annotation OCR settings.
        /// </summary>
        [Description("Get or sets the application of the configured annotation OCR settings.")]
        public bool ApplyAnnotationOCRSettings
        {
            get { return applyAnnotationOCRSettings; }
            set
            {
                if (value != applyAnnotationOCRSettings)
                {
                    applyAnnotationOCRSettings = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the append annotation OCR result.
        /// </summary>
        [Description("Get or sets the append annotation OCR result.")]
        public bool AppendData
        {
            get { return appendData; }
            set
            {
                if (value != appendData)
                {
                    appendData = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation OCR language.
        /// </summary>
        [Description("Get or sets the annotation OCR language.")]
        public CyraNia.Blazor.Common.ICImageOCRLanguages OCRLanguage
        {
            get { return ocrLanguage; }
            set
            {
                if (value != ocrLanguage)
                {
                    ocrLanguage = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation OCR type.
        /// </summary>
        [Description("Get or sets the annotation OCR type.")]
        public CyraNia.Blazor.Common.ICImageOCRType OCRType
        {
            get { return ocrType; }
            set
            {
                if (value != ocrType)
                {
                    ocrType = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the OCR result white characters list.
        /// </summary>
        [Description("Get or sets the OCR result white characters list.")]
        public string WhiteList
        {
            get { return whiteList; }
            set
            {
                if (value != whiteList)
                {
                    whiteList = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the OCR result black characters list.
        /// </summary>
        [Description("Get or sets the OCR result black characters list.")]
        public string BlackList
        {
            get { return blackList; }
            set
            {
                if (value != blackList)
                {
                    blackList = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the use of key word search method.
        /// </summary>
        [Description("Get or sets the use of key word search method.")]
        public bool UseKeyWordSearch
        {
            // The public name differs from the backing field; UseKeyWordSearch reads and writes
            // keyWordSearch.
            get { return keyWordSearch; }
            set
            {
                if (value != keyWordSearch)
                {
                    keyWordSearch = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the enable key word zone.
        /// </summary>
        [Description("Get or sets the enable key word zone.")]
        public bool EnableKeyWordZone
        {
            // EnableKeyWordZone is stored in isZoneKeyWord.
            get { return isZoneKeyWord; }
            set
            {
                if (value != isZoneKeyWord)
                {
                    isZoneKeyWord = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the OCR search key word.
        /// </summary>
        [Description("Get or sets the OCR search key word.")]
        public string KeyWord
        {
            get { return keyWord; }
            set
            {
                if (value != keyWord)
                {
                    keyWord = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the maximum values to read after finding the key word.
        /// </summary>
        [Description("Get or sets the maximum values to read after finding the key word.")]
        public int MaxResultValues
        {
            get { return maxResultValues; }
            set
            {
                if (value != maxResultValues)
                {
                    maxResultValues = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the result value type to read after finding the key word.
        /// </summary>
        [Description("Get or sets the result value type to read after finding the key word.")]
        public ICKeywordResultType ResultValueType
        {
            // ResultValueType is stored in resultValType.
            get { return resultValType; }
            set
            {
                if (value != resultValType)
                {
                    resultValType = value;
                }
            }
        }
        /// <summary>
        /// Get or sets reads the values after or before the key word.
        /// </summary>
        [Description("Get or sets reads the values after or before the key word.")]
        public bool IsResultAfter
        {
            get { return isResultAfter; }
            set
            {
                if (value != isResultAfter)
                {
                    isResultAfter = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the equality percentage to consider a valid found key word.
        /// </summary>
        [Description("Get or sets the equality percentage to consider a valid found key word.")]
        public int EqualityValue
        {
            get { return equalityValue; }
            set
            {
                if (value != equalityValue)
                {
                    equalityValue = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation Barcode result.
        /// </summary>
        [Description("Get or sets the annotation Barcode result.")]
        public string BarcodeResult
        {
            get { return barcodeResult; }
            set
            {
                if (value != barcodeResult)
                {
                    barcodeResult = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the application of the configured annotation Barcode settings.
        /// </summary>
        [Description("Get or sets the application of the configured annotation Barcode settings.")]
        public bool ApplyAnnotationBarcodeSettings
        {
            get { return applyAnnotationBarcodeSettings; }
            set
            {
                if (value != applyAnnotationBarcodeSettings)
                {
                    applyAnnotationBarcodeSettings = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation Barcode type.
        /// </summary>
        [Description("Get or sets the annotation Barcode type.")]
        public CyraNia.Blazor.ImgBarcodes.ICImageBarcodeType BarcodeType
        {
            get { return barcodeType; }
            set
            {
                if (value != barcodeType)
                {
                    barcodeType = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the annotation Barcode orientation.
        /// </summary>
        [Description("Get or sets the annotation Barcode orientation.")]
        public CyraNia.Blazor.ImgBarcodes.ICImageBarcodeOrientation BarcodeOrientation
        {
            get { return barcodeOrientation; }
            set
            {
                if (value != barcodeOrientation)
                {
                    barcodeOrientation = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the stop on first result.
        /// </summary>
        [Description("Get or sets the stop on first result.")]
        public bool StopOnFirstResult
        {
            get { return stopOnFirstResult; }
            set
            {
                if (value != stopOnFirstResult)
                {
                    stopOnFirstResult = value;
                }
            }
        }
        /// <summary>
        /// Get or sets the value of the barcode check digit.
        /// </summary>
        [Description("Get or sets the value of the barcode check digit.")]
        public bool EnableCheckDigit
        {
            get { return enableCheckDigit; }
            set
            {
                if (value != enableCheckDigit)
                {
                    enableCheckDigit = value;
                }
            }
        }
        /// <summary>
        ///  Gets or sets the barcode search mode.
        /// </summary>
        [Description(" Gets or sets the barcode search mode.")]
        [DefaultValue(0)]
        public CyraNia.Blazor.ImgBarcodes.ICImageBarcodeSearchMode ImageBarcodeSearchMode { get => imageBarcodeSearchMode; set => imageBarcodeSearchMode = value; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ICAnnotationObject"/> class.
        /// </summary>
        public ICAnnotationObject()
        {
        }
    }
}
