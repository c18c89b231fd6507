/*
 * Three plain data carriers that DataContractSerializer exchanges under the XML namespace
 * urn:ic.cyrania.net. ICOutputValues holds save and output settings, progress counters, metadata
 * and annotations. ICClipboardManagement holds a paste image and an X/Y position. ICZoneOCRValue
 * holds one zone's OCR text and word list. Each property only reads or writes its private field.
 * Nothing validates a value or ties one member to another, so a caller must keep related values
 * consistent itself, such as SavedPage against SavedTotalPages.
 */
using System.Collections.Generic;
using CyraNia.Utilities.General;
using System.Runtime.Serialization;
using CyraNia.Shared.Common;
using CyraNia.Shared.Environment;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// Name and Namespace fix the XML contract that other endpoints expect, so changing either
    /// breaks exchange with them. No DataMember sets Order, so members are written in alphabetical
    /// order of their names.
    /// </summary>
    [DataContract(Name = "ICOutputValues", Namespace = "urn:ic.cyrania.net")]
    public class ICOutputValues
    {
        #region Fields

        /// <summary>
        /// The fields carry no DataMember attribute, so data travels only through the properties
        /// below. DataContractSerializer does not run constructors, so any member missing from the
        /// input stays at its default: null for strings and lists, 0 for numbers, false for flags.
        /// </summary>
        private string _imageFilename;
        private int _imageFormat;
        private int _pritaRiaression;
        private int _pageOptions;
        /// <summary>
        /// Stores the caller's list reference without copying it, so later changes to that list
        /// show through PageRange.
        /// </summary>
        private List<int> _pageRange;
        /// <summary>
        /// Kept as a long with no range check, so any value, including a negative one, is stored as
        /// given.
        /// </summary>
        private long _jpgQuality;
        /// <summary>
        /// By default DataContractSerializer writes enum values by their member names, so renaming
        /// a member of these enums changes the wire format.
        /// </summary>
        private ICJPEGImageFlags _jpgFlags;
        private ICPNGImageFlags _pngFlags;
        private bool _saveCompressedStream;
        private ICImageOutputType _saveOutputType;
        private string _imageOutput;
        private List<ICImageMetadata> _imageMetadata;
        private int _pdfViewDpiSize;
        private int _savedPage;
        private int _totalSavedPages;
        private bool _saveFinished;
        private bool _isRemoteFile;
        /// <summary>
        /// A list of lists. Either level can be null, and no count is checked against PageRange,
        /// SavedTotalPages or any other member.
        /// </summary>
        private List<List<Imaging.Annotations.ICJsonAnnotationObject>> _annotationObjects;
        private string _savedImageAnnotations;
        private bool _savePDFAsSearchable;
        private ICPDFConformanceType _savePDFConformance;
        private bool _saveBurnAnnotations;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Without a Name argument, each DataMember takes the property name as its element name, so
        /// renaming a property, odd spellings such as PritaRiaression included, changes the
        /// contract.
        /// </summary>
        [DataMember]
        public string ImageFilename
        {
            get
            {
                return _imageFilename;
            }
            set
            {
                _imageFilename = value;
            }
        }

        [DataMember]
        public int ImageFormat
        {
            get
            {
                return _imageFormat;
            }
            set
            {
                _imageFormat = value;
            }
        }

        [DataMember]
        public int PritaRiaression
        {
            get
            {
                return _pritaRiaression;
            }
            set
            {
                _pritaRiaression = value;
            }
        }

        [DataMember]
        public int PageOptions
        {
            get
            {
                return _pageOptions;
            }
            set
            {
                _pageOptions = value;
            }
        }

        /// <summary>
        /// Returns the stored instance itself, so callers that add or remove items change this
        /// object's state.
        /// </summary>
        [DataMember]
        public List<int> PageRange
        {
            get
            {
                return _pageRange;
            }
            set
            {
                _pageRange = value;
            }
        }

        [DataMember]
        public long ImageJPGQuality
        {
            get
            {
                return _jpgQuality;
            }
            set
            {
                _jpgQuality = value;
            }
        }

        [DataMember]
        public ICJPEGImageFlags ImageJPGFlags
        {
            get
            {
                return _jpgFlags;
            }
            set
            {
                _jpgFlags = value;
            }
        }

        [DataMember]
        public ICPNGImageFlags ImagePNGFlags
        {
            get
            {
                return _pngFlags;
            }
            set
            {
                _pngFlags = value;
            }
        }

        [DataMember]
        public bool SaveCompressedStream
        {
            get
            {
                return _saveCompressedStream;
            }
            set
            {
                _saveCompressedStream = value;
            }
        }

        [DataMember]
        public ICImageOutputType SaveOutputType
        {
            get
            {
                return _saveOutputType;
            }
            set
            {
                _saveOutputType = value;
            }
        }

        [DataMember]
        public string ImageOutput
        {
            get
            {
                return _imageOutput;
            }
            set
            {
                _imageOutput = value;
            }
        }

        /// <summary>
        /// Every type used as a member, including ICImageMetadata here, must itself be serializable
        /// by DataContractSerializer, or serialization of the whole object fails.
        /// </summary>
        [DataMember]
        public List<ICImageMetadata> ImageMetadata
        {
            get { return _imageMetadata; }
            set { _imageMetadata = value; }
        }

        [DataMember]
        public int PDFViewDPISize
        {
            get
            {
                return _pdfViewDpiSize;
            }
            set
            {
                _pdfViewDpiSize = value;
            }
        }

        [DataMember]
        public int SavedPage
        {
            get
            {
                return _savedPage;
            }
            set
            {
                _savedPage = value;
            }
        }

        /// <summary>
        /// The element name comes from the property, SavedTotalPages, not from the backing field
        /// _totalSavedPages.
        /// </summary>
        [DataMember]
        public int SavedTotalPages
        {
            get
            {
                return _totalSavedPages;
            }
            set
            {
                _totalSavedPages = value;
            }
        }

        [DataMember]
        public bool SaveFinished
        {
            get
            {
                return _saveFinished;
            }
            set
            {
                _saveFinished = value;
            }
        }

        [DataMember]
        public bool IsRemoteFile
        {
            get
            {
                return _isRemoteFile;
            }
            set
            {
                _isRemoteFile = value;
            }
        }

        /// <summary>
        /// Holds the annotations as objects. SavedImageAnnotations holds a separate string, and no
        /// code here keeps the two in step.
        /// </summary>
        [DataMember]
        public List<List<Imaging.Annotations.ICJsonAnnotationObject>> ImageAnnotationObjects
        {
            get { return _annotationObjects; }
            set { _annotationObjects = value; }
        }

        [DataMember]
        public string SavedImageAnnotations
        {
            get { return _savedImageAnnotations; }
            set { _savedImageAnnotations = value; }
        }

        [DataMember]
        public bool SavePDFAsSearchable
        {
            get
            {
                return _savePDFAsSearchable;
            }
            set
            {
                _savePDFAsSearchable = value;
            }
        }

        [DataMember]
        public ICPDFConformanceType SavePDFConformance
        {
            get { return _savePDFConformance; }
            set { _savePDFConformance = value; }
        }

        [DataMember]
        public bool SaveBurnAnnotations
        {
            get { return _saveBurnAnnotations; }
            set { _saveBurnAnnotations = value; }
        }

        #endregion Properties
    }

    /// <summary>
    /// Uses the same XML namespace as ICOutputValues, so both contracts share one namespace on the
    /// wire.
    /// </summary>
    [DataContract(Name = "ICClipboardManagement", Namespace = "urn:ic.cyrania.net")]
    public class ICClipboardManagement
    {
        #region Fields

        private string _pasteImage;
        private int _pasteImageX;
        private int _pasteImageY;

        #endregion Fields

        #region Properties

        [DataMember]
        public string PasteImage
        {
            get
            {
                return _pasteImage;
            }
            set
            {
                _pasteImage = value;
            }
        }

        /// <summary>
        /// Serialized under the short element names X and Y, though the fields are named
        /// _pasteImageX and _pasteImageY. Both default to 0 when absent, which cannot be told apart
        /// from an explicit 0.
        /// </summary>
        [DataMember]
        public int X
        {
            get
            {
                return _pasteImageX;
            }
            set
            {
                _pasteImageX = value;
            }
        }

        [DataMember]
        public int Y
        {
            get
            {
                return _pasteImageY;
            }
            set
            {
                _pasteImageY = value;
            }
        }

        #endregion Properties
    }

    /// <summary>
    /// Pairs a plain text result with a structured word list for one page and zone. No check ties
    /// PageIndex or ZoneID to any range.
    /// </summary>
    [DataContract(Name = "ICZoneOCRValue", Namespace = "urn:ic.cyrania.net")]
    public class ICZoneOCRValue
    {
        #region Fields

        private int _pageIndex;
        private int _zoneId;
        private string _ocrResult;
        private ICImageWordList _ocrZoneWordList;

        #endregion Fields

        #region Properties

        [DataMember]
        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        [DataMember]
        public int ZoneID
        {
            get { return _zoneId; }
            set { _zoneId = value; }
        }

        [DataMember]
        public string OCRZoneResult
        {
            get { return _ocrResult; }
            set { _ocrResult = value; }
        }

        /// <summary>
        /// ICImageWordList must itself be serializable by DataContractSerializer. A null here is
        /// written as a nil element and read back as null.
        /// </summary>
        [DataMember]
        public ICImageWordList OCRZoneWordList
        {
            get { return _ocrZoneWordList; }
            set { _ocrZoneWordList = value; }
        }

        #endregion Properties
    }
}
