using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.Serialization;
using CyraNia.Shared.Common;
using CyraNia.Shared.ImgAnnotations;
using CyraNia.Imaging.Annotations.Objects;
using CyraNia.Shared.ImgBarcodes;

namespace CyraNia.Imaging.Annotations
{
    /// <summary>
    ///  A class that provides easy serializing and deserializing
    ///  of the annotation object to and from Json (JavaScript Object Notation) 
    /// </summary>
    [DataContract]
    public class ICJsonAnnotationObject
	{
		/// <summary>
		/// DataContractSerializer does not run constructors or field initializers when it reads
		/// JSON. These defaults (empty strings, Fill and IsTransparent true, OEM_DEFAULT, Auto)
		/// therefore hold only for instances built in code. On a deserialized instance, any member
		/// missing from the JSON stays at its type default: null for strings and objects, false, or
		/// zero.
		/// </summary>
		private ICColor m_LineColor = new ICColor();
		private bool m_Fill = true;
		private ICColor m_FillColor = new ICColor();
		private string m_Data = string.Empty;
		private ICFont m_TextFont = new ICFont();
		private string m_Text = string.Empty;		
		private ICColor m_TextColor = new ICColor();		
        private string m_EmbeddedImageBase64 = string.Empty;
		private bool m_IsTransparent = true;
		private string m_OCRResult = string.Empty;		
		private CyraNia.Shared.Common.ICImageOCRType m_OCRType = CyraNia.Shared.Common.ICImageOCRType.OEM_DEFAULT;
        private string m_BarcodeResult = string.Empty;        
        private ICImageBarcodeOrientation m_BarcodeOrientation = ICImageBarcodeOrientation.Auto;
        private string m_WhiteList = string.Empty;
        private string m_BlackList = string.Empty;

        /// <summary>
        /// Fields without an initializer start at the type default in every case: zero for numbers
        /// and enums, false for flags. This includes FillTransparency, TextAngle, ZoneID and the
        /// OCR and barcode switches.
        /// </summary>
        private AnnotationType m_AnnotationObjectType;
        private double m_LineWidth;        
        private byte m_FillTransparency;
        private double m_TextAngle;
        private int m_ZoneID;
        private bool m_ApplyAnnotationOCRSettings;
        private bool m_AppendData;
        private CyraNia.Shared.Common.ICImageOCRLanguages m_OCRLanguage;        
        private bool m_ApplyAnnotationBarcodeSettings;
        private ICImageBarcodeType m_BarcodeType;
        private bool m_StopOnFirstResult;
        private bool m_ExtensiveSearch;
        private bool m_EnableCheckDigit;

        /// <summary>
        /// These back the plain get/set properties below. The setters do no checks, so any value,
        /// including null, negative sizes or an out-of-range page index, is stored as given.
        /// </summary>
        bool isDirty;        
        bool isLoaded;
        int pageIndex;
        bool autoSize;
        double x;
        double y;
        double height;
        double width;
        int iD;
        string uid;
        bool isVisible;
        bool isProtected;
        double rotation;
        string toolTip;
        bool isSelected;
        string tag;

		/// <summary>
		///  A class that provides easy serializing and deserializing
		///  of the annotation object to and from Json (JavaScript Object Notation) 
		/// </summary>
		public ICJsonAnnotationObject()
		{}
        
        /// <summary>
        /// Gets or sets the annotation object type.
        /// </summary>
        [DataMember]
        public AnnotationType AnnotationObjectType { get { return m_AnnotationObjectType; } set { m_AnnotationObjectType = value; } }

        /// <summary>
        /// Gets or sets a True if the annotation is dirty (needed to be saved).
        /// </summary>
        [DataMember]
        public bool IsDirty { get { return isDirty; } set { isDirty = value; } }

        /// <summary>
        /// Gets or sets a True if the annotation is loaded.
        /// </summary>
        [DataMember]
        public bool IsLoaded { get { return isLoaded; } set { isLoaded = value; } }

        /// <summary>
        /// Gets or sets a the annotation page index.
        /// </summary>
        [DataMember]
        public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }

        /// <summary>
        /// Gets or sets a True if the annotation is auto sized.
        /// </summary>
        [DataMember]
        public bool AutoSize { get { return autoSize; } set { autoSize = value; } }

        /// <summary>
        /// Gets or sets the annotation X-cordinate.
        /// </summary>
        [DataMember]
        public double X { get { return x; } set { x = value; } }

        /// <summary>
        /// Gets or sets the annotation Y-cordinate.
        /// </summary>
        [DataMember]
        public double Y { get { return y; } set { y = value; } }

        /// <summary>
        /// Gets or sets the annotation height.
        /// </summary>
        [DataMember]
        public double Height { get { return height; } set { height = value; } }

        /// <summary>
        /// Gets or sets the annotation width.
        /// </summary>
        [DataMember]
        public double Width { get { return width; } set { width = value; } }

        /// <summary>
        /// Gets or sets the annotation ID.
        /// </summary>
        [DataMember]
        public int ID { get { return iD; } set { iD = value; } }

        /// <summary>
        /// Gets or sets the annotation UID.
        /// </summary>
        [DataMember]
        public string UID { get { return uid; } set { uid = value; } }

        /// <summary>
        /// Gets or sets a True if the annotation is visible.
        /// </summary>
        [DataMember]
        public bool IsVisible { get { return isVisible; } set { isVisible = value; } }

        /// <summary>
        /// Gets or sets a True if the annotation is protected.
        /// </summary>
        [DataMember]
        public bool IsProtected { get { return isProtected; } set { isProtected = value; } }

        /// <summary>
        /// Gets or sets the annotation rotation angle.
        /// </summary>
        [DataMember]
        public double Rotation { get { return rotation; } set { rotation = value; } }

        /// <summary>
        /// Gets or sets the annotation ToolTip.
        /// </summary>
        [DataMember]
        public virtual string ToolTip { get { return toolTip; } set { toolTip = value; } }

        /// <summary>
        /// Gets or sets a True if the annotation is selected.
        /// </summary>
        [DataMember]
        public bool IsSelected { get { return isSelected; } set { isSelected = value; } }

        /// <summary>
        /// Gets or sets the annotation Tag object.
        /// </summary>
        [DataMember]
        public string Tag { get { return tag; } set { tag = value; } }

        /// <summary>
        /// Get or sets the annotation border line width.
        /// </summary>
        [Description("Get or sets the annotation border line width.")]
        [DataMember]
        public double LineWidth
		{ 
			get{ return m_LineWidth; }
			set
			{                
                // Comparing before assigning has no visible effect, because no change notification
                // or dirty flag follows. Assigning directly would behave the same. The same
                // pattern repeats in the setters below.
                if (value != m_LineWidth)
                {
                    m_LineWidth = value;                    
                }
			}
		}

		/// <summary>
		/// Get or sets the annotation border line color.
		/// </summary>
		[Description("Get or sets the annotation border line color.")]
		[DataMember]
		public ICColor LineColor
		{ 
			get{ return m_LineColor; }
			set
			{
				// This compares with the ICColor != operator. That is reference inequality unless
				// ICColor overloads it. Either way, the new value is kept whenever the two differ,
				// and no copy is made.
				if(value != m_LineColor)
				{
					m_LineColor = value;                    
				}	
			}
		}

        /// <summary>
        /// Get or sets the annotation has back color.
        /// </summary>
        [Description("Get or sets the annotation has back color.")]
        [DataMember]        
        public bool Fill
		{ 
			get{ return m_Fill; }
			set
			{                
                if (value != m_Fill)
                {
                    m_Fill = value;
                }
			}
		}

        /// <summary>
        /// Get or sets the annotation fill color.
        /// </summary>
        [Description("Get or sets the annotation fill color.")]
        [DataMember]
		public ICColor FillColor
		{ 
			get{ return m_FillColor; }
			set
			{
				if(value != m_FillColor)
				{
					m_FillColor = value;                    
				}
			}
		}

        /// <summary>
        /// Get or sets the annotation fill transparency.
        /// </summary>
        [Description("Get or sets the annotation fill transparency.")]
        [DataMember]
		public byte FillTransparency
		{ 
			// A byte, so values are limited to 0..255. Anything outside that range cannot be
			// stored and must be clamped or rejected before it reaches this property.
			get{ return m_FillTransparency; }
			set
			{
				if(value != m_FillTransparency)
				{
					m_FillTransparency = value;                    
				}
			}
		}

        /// <summary>
        /// Get or sets the annotation data.
        /// </summary>
        [Description("Get or sets the annotation data.")]
        [DataMember]
        public string Data
		{ 
			get{ return m_Data; }
			set
			{
				// String != compares by value. Assigning null replaces the empty-string default,
				// so readers must handle a null Data as well as an empty one.
				if(value != m_Data)
				{
					m_Data = value;					 
				}	
			}
		}

		/// <summary>
		/// Get or sets the annotation text font.
		/// </summary>
		[Description("Get or sets the annotation text font.")]
		[DataMember]
		public ICFont TextFont
		{ 
			get{ return m_TextFont; }
			set
			{
				// The font object is held by reference. Changing it after assignment also changes
				// what this holder serializes.
				if(value != m_TextFont)
				{
					m_TextFont = value;					 
				}
			}
		}

        /// <summary>
        /// Get or sets the annotation text.
        /// </summary>
        [Description("Get or sets the annotation text.")]
        [DataMember]
        public string Text
		{ 
			get{ return m_Text; }
			set
			{
				if(value != m_Text)
				{
					m_Text = value;                    
				}	
			}
		}

        /// <summary>
        /// Get or sets the annotation text color.
        /// </summary>
        [Description("Get or sets the annotation text color.")]
        [DataMember]
        public ICColor TextColor
		{ 
			get{ return m_TextColor; }
			set
			{
				if(value != m_TextColor)
				{
					m_TextColor = value;					 
				}
			}
		}

        /// <summary>
        /// Get or sets the annotation text angle.
        /// </summary>
        [Description("Get or sets the annotation text angle.")]
        [DataMember]
		public double TextAngle
		{ 
			get{ return m_TextAngle; }
			set
			{                
                if (value != m_TextAngle)
                {
                    m_TextAngle = value;
                }
			}
		}

        /// <summary>
        /// Declared next to its property rather than with the other fields. There is no
        /// initializer, so text editing starts disabled.
        /// </summary>
        private bool m_AllowTextEdit;
        /// <summary>
        /// Get or sets the annotation text edit is enabled.
        /// </summary>
        [Description("Get or sets the annotation text edit is enabled.")]
        [DataMember]
        public bool IsTextEditEnabled
        {
            get { return m_AllowTextEdit; }
            set
            {
                // Assigns without the compare step used by the neighbouring setters. The result is
                // the same.
                m_AllowTextEdit = value;                
            }
        }

        /// <summary>
        /// Gets or sets the annotation embedded image base 64.
        /// </summary>
        [Description("Gets or sets the annotation embedded image base 64.")]
        [DataMember]
        public string EmbeddedImageBase64
        {
            // Holds the image as a Base64 string. The string is stored as given and is not checked
            // or decoded here, so an invalid string only fails where it is later decoded.
            get { return m_EmbeddedImageBase64; }
            set
            {
                if (value != m_EmbeddedImageBase64)
                {
                    m_EmbeddedImageBase64 = value;                    
                }
            }
        }

        /// <summary>
        /// Gets or sets the image annotation is transparent.
        /// </summary>
        [Description("Get or sets the image annotation is transparent.")]
        [DataMember]
        public bool IsTransparent
        {
            get { return m_IsTransparent; }
            set
            {
                if (value != m_IsTransparent)
                {
                    m_IsTransparent = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the annotation zone ID.
        /// </summary>
        [Description("Get or sets the annotation zone ID.")]
        [DataMember]
        public int ZoneID
        {
            // A plain int. Zero is both the default and a valid stored value, so zero alone does
            // not show whether a zone was set.
            get { return m_ZoneID; }
            set
            {
                if (value != m_ZoneID)
                {
                    m_ZoneID = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the annotation OCR result.
        /// </summary>
        [Description("Get or sets the annotation OCR result.")]
        [DataMember]
        public string OCRResult
        {
            get { return m_OCRResult; }
            set
            {
                if (value != m_OCRResult)
                {
                    m_OCRResult = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the application of the configured annotation OCR settings.
        /// </summary>
        [Description("Get or sets the application of the configured annotation OCR settings.")]
        [DataMember]
        public bool ApplyAnnotationOCRSettings
        {
            get { return m_ApplyAnnotationOCRSettings; }
            set
            {
                if (value != m_ApplyAnnotationOCRSettings)
                {
                    m_ApplyAnnotationOCRSettings = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the append annotation OCR result.
        /// </summary>
        [Description("Get or sets the append annotation OCR result.")]
        [DataMember]
        public bool AppendData
        {
            get { return m_AppendData; }
            set
            {
                // As its description states, this controls appending OCR results. This holder only
                // stores the flag and does not combine any text itself.
                if (value != m_AppendData)
                {
                    m_AppendData = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the annotation OCR language.
        /// </summary>
        [Description("Get or sets the annotation OCR language.")]
        [DataMember]
        public CyraNia.Shared.Common.ICImageOCRLanguages OCRLanguage
        {
            get { return m_OCRLanguage; }
            set
            {
                if (value != m_OCRLanguage)
                {
                    m_OCRLanguage = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the annotation OCR type.
        /// </summary>
        [Description("Get or sets the annotation OCR type.")]
        [DataMember]
        public CyraNia.Shared.Common.ICImageOCRType OCRType
        {
            get { return m_OCRType; }
            set
            {
                if (value != m_OCRType)
                {
                    m_OCRType = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the OCR result white characters list.
        /// </summary>
        [Description("Get or sets the OCR result white characters list.")]
        [DataMember]
        public string WhiteList
        {
            // Stored exactly as given, including null. It takes part in JSON because it carries
            // [DataMember].
            get { return m_WhiteList; }
            set { m_WhiteList = value; }
        }

        /// <summary>
        /// Get or sets the OCR result black characters list.
        /// </summary>
        [Description("Get or sets the OCR result black characters list.")]
        [DataMember]
        public string BlackList
        {
            get { return m_BlackList; }
            set { m_BlackList = value; }
        }

        /// <summary>
        /// Get or sets the annotation Barcode result.
        /// </summary>
        [Description("Get or sets the annotation Barcode result.")]
        [DataMember]
        public string BarcodeResult
        {
            get { return m_BarcodeResult; }
            set
            {
                if (value != m_BarcodeResult)
                {
                    m_BarcodeResult = value;                    
                }
            }
        }

        /// <summary>
        /// Get or sets the application of the configured annotation Barcode settings.
        /// </summary>
        [Description("Get or sets the application of the configured annotation Barcode settings.")]
        [DataMember]
        public bool ApplyAnnotationBarcodeSettings
        {
            get { return m_ApplyAnnotationBarcodeSettings; }
            set
            {
                if (value != m_ApplyAnnotationBarcodeSettings)
                {
                    m_ApplyAnnotationBarcodeSettings = value;
                }
            }
        }

        /// <summary>
        /// Get or sets the annotation Barcode type.
        /// </summary>
        [Description("Get or sets the annotation Barcode type.")]
        [DataMember]
        public ICImageBarcodeType BarcodeType
        {
            get { return m_BarcodeType; }
            set
            {
                if (value != m_BarcodeType)
                {
                    m_BarcodeType = value;
                }
            }
        }        

        /// <summary>
        /// Get or sets the annotation Barcode orientation.
        /// </summary>
        [Description("Get or sets the annotation Barcode orientation.")]
        [DataMember]
        public ICImageBarcodeOrientation BarcodeOrientation
        {
            get { return m_BarcodeOrientation; }
            set
            {
                if (value != m_BarcodeOrientation)
                {
                    m_BarcodeOrientation = value;
                }
            }
        }

        /// <summary>
        /// Get or sets the stop on first result.
        /// </summary>
        [Description("Get or sets the stop on first result.")]
        [DataMember]
        public bool StopOnFirstResult
        {
            get { return m_StopOnFirstResult;}
            set
            {
                if (value != m_StopOnFirstResult)
                {
                    m_StopOnFirstResult = value;
                }
            }
        }

        /// <summary>
        /// Get or sets the value of the barcode check digit.
        /// </summary>
        [Description("Get or sets the value of the barcode check digit.")]
        [DataMember]
        public bool EnableCheckDigit
        {
            get { return m_EnableCheckDigit; }
            set
            {
                if (value != m_EnableCheckDigit)
                {
                    m_EnableCheckDigit = value;
                }
            }
        }
        
        /// <summary>
        /// Get or sets the value of the barcode extensive search.
        /// </summary>
        [Description("Get or sets the value of the barcode extensive search.")]
        [DataMember]
        public bool ExtensiveSearch
        {
            get { return m_ExtensiveSearch; }
            set
            {
                if (value != m_ExtensiveSearch)
                {
                    m_ExtensiveSearch = value;
                }
            }
        }

        /// <summary>
        /// Creates an empty instance of the live annotation class that matches
        /// AnnotationObjectType. None of this holder's position, colour, text, OCR or barcode
        /// values are copied onto the new object here. Any AnnotationType value not listed below
        /// returns null, so callers must check the result.
        /// </summary>
        internal ICAnnotationObject ToAnnotationObject()
        {
            // Stays null when no case matches, because the switch has no default branch.
            ICAnnotationObject newAnnotation = null;
            switch (AnnotationObjectType)
            {
                // Each case constructs a new instance with its parameterless constructor. Repeated
                // calls therefore never share an object.
                case AnnotationType.ArrowAnnotation:
                    newAnnotation = new ICArrowAnnotation();
                    break;
                case AnnotationType.LineAnnotation:
                    newAnnotation = new ICLineAnnotation();
                    break;
                case AnnotationType.BarcodeZoneAnnotation:
                    newAnnotation = new ICBarcodeZoneAnnotation();
                    break;
                case AnnotationType.EllipseAnnotation:
                    newAnnotation = new ICEllipseAnnotation();
                    break;
                case AnnotationType.EmbeddedImageAnnotation:
                    newAnnotation = new ICEmbeddedImageAnnotation();
                    break;
                case AnnotationType.HideAnnotation:
                    newAnnotation = new ICHideAnnotation();
                    break;
                case AnnotationType.HighlightAnnotation:
                    newAnnotation = new ICHighlightAnnotation();
                    break;
                case AnnotationType.OCRZoneAnnotation:
                    newAnnotation = new ICOCRZoneAnnotation();
                    break;
                case AnnotationType.StampAnnotation:
                    newAnnotation = new ICStampAnnotation();
                    break;
                case AnnotationType.TextAnnotation:
                    newAnnotation = new ICTextAnnotation();
                    break;
                case AnnotationType.ZoomToZoneAnnotation:
                    newAnnotation = new ICZoomToZoneAnnotation();
                    break;                
            }

            // This is null for an unmapped type.
            return newAnnotation;
        }
	}
}
