/*
 * Holds the settings and last text result of an OCR zone on an image as data-contract members, so
 * they travel with the saved annotation. The engine type, language, WhiteList, BlackList and
 * keyword values are stored as given, with no checks between them. The constructor tags the object
 * as an OCR zone.
 */
using System.Windows;

using CyraNia.Shared.ImgAnnotations;
using CyraNia.Shared.Common;

namespace CyraNia.Imaging.Annotations.Objects
{
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICOCRZoneAnnotation : ICZoneAnnotation
    {
        private string m_OCRResult = string.Empty;
        /// <summary>
        /// Defaults to OEM_DEFAULT. The language field below has no initializer and starts at the
        /// enum's zero value.
        /// </summary>
        private CyraNia.Shared.Common.ICImageOCRType m_OCRType = CyraNia.Shared.Common.ICImageOCRType.OEM_DEFAULT;
        private CyraNia.Shared.Common.ICImageOCRLanguages m_OCRLanguage;
        /// <summary>
        /// Like the other initial values here, this comes from a field initializer, which
        /// DataContractSerializer skips when it rebuilds an object, so reloaded values come only
        /// from the stored members.
        /// </summary>
        private bool m_ApplyAnnotationOCRSettings = true;
        private bool m_AppendData = false;
        /// <summary>
        /// Both lists start as empty strings, not null.
        /// </summary>
        private string m_WhiteList = string.Empty;
        private string m_BlackList = string.Empty;

        public ICOCRZoneAnnotation()
            : base()
        {
            // Set after base() returns, so this is the tag the new object carries.
            this.AnnotationObjectType = AnnotationType.OCRZoneAnnotation;
        }

        [System.Runtime.Serialization.DataMember()]
        public string OCRResult
        {
            get
            {
                return this.m_OCRResult;
            }
            set
            {
                this.m_OCRResult = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public bool ApplyAnnotationOCRSettings
        {
            get
            {
                return this.m_ApplyAnnotationOCRSettings;
            }
            set
            {
                this.m_ApplyAnnotationOCRSettings = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public CyraNia.Shared.Common.ICImageOCRLanguages OCRLanguage
        {
            get
            {
                return this.m_OCRLanguage;
            }
            set
            {
                this.m_OCRLanguage = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public CyraNia.Shared.Common.ICImageOCRType OCRType
        {
            get
            {
                return this.m_OCRType;
            }
            set
            {
                this.m_OCRType = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public bool AppendData
        {
            get
            {
                return this.m_AppendData;
            }
            set
            {
                this.m_AppendData = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public string WhiteList
        {
            get
            {
                return this.m_WhiteList;
            }
            set
            {
                this.m_WhiteList = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public string BlackList
        {
            get
            {
                return this.m_BlackList;
            }
            set
            {
                this.m_BlackList = value;
            }
        }
        // The keyword search settings the WPF annotations keep and save (050's ImgAnnotations).
        [System.Runtime.Serialization.DataMember()]
        public bool UseKeyWordSearch { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public bool EnableKeyWordZone { get; set; }
        /// <summary>
        /// Auto-properties start at their type defaults: KeyWord is null, unlike WhiteList and
        /// BlackList, and MaxResultValues and EqualityValue are 0.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public string KeyWord { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int MaxResultValues { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public bool IsResultAfter { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int EqualityValue { get; set; }
        /// <summary>
        /// Starts at the enum's zero value.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public ICKeywordResultType ResultValueType { get; set; }
    }
}
