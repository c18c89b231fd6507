/*
 * Holds the settings and last result of a barcode zone on an image as data-contract members, so
 * they are saved and reloaded with the annotation. Each property reads and writes its own backing
 * field with no checks. The constructor tags the object as a barcode zone.
 */
using System.Windows;

using CyraNia.Shared.ImgAnnotations;
using CyraNia.Shared.ImgBarcodes;

namespace CyraNia.Imaging.Annotations.Objects
{
    /// <summary>
    /// IsReference keeps object identity when the same annotation appears more than once in a
    /// serialized graph: the serializer writes it once and refers to it afterwards.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class ICBarcodeZoneAnnotation : ICZoneAnnotation
    {
        /// <summary>
        /// Starts as an empty string rather than null, though the setter accepts null.
        /// </summary>
        private string m_BarcodeResult = string.Empty;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value.
        /// </summary>
        private ICImageBarcodeType m_BarcodeType;
        /// <summary>
        /// These initial values come from field initializers, which DataContractSerializer does not
        /// run when it rebuilds an object, so a reloaded zone gets its values only from the stored
        /// members.
        /// </summary>
        private ICImageBarcodeOrientation m_BarcodeOrientation = ICImageBarcodeOrientation.Auto;
        private bool m_ApplyAnnotationBarcodeSettings = true;
        private bool m_AppendData = false;
        private bool m_StopOnFirstResult = false;
        private bool m_EnableCheckDigit = false;

        public ICBarcodeZoneAnnotation()
            : base()
        {
            // Set after base() returns, so this is the tag the new object carries.
            this.AnnotationObjectType = AnnotationType.BarcodeZoneAnnotation;
        }

        [System.Runtime.Serialization.DataMember()]
        public string BarcodeResult
        {
            get
            {
                return this.m_BarcodeResult;
            }
            set
            {
                this.m_BarcodeResult = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public bool ApplyAnnotationBarcodeSettings
        {
            get
            {
                return this.m_ApplyAnnotationBarcodeSettings;
            }
            set
            {
                this.m_ApplyAnnotationBarcodeSettings = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public ICImageBarcodeType BarcodeType
        {
            get
            {
                return this.m_BarcodeType;
            }
            set
            {
                this.m_BarcodeType = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public ICImageBarcodeOrientation BarcodeOrientation
        {
            get
            {
                return this.m_BarcodeOrientation;
            }
            set
            {
                this.m_BarcodeOrientation = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public bool StopOnFirstResult
        {
            get
            {
                return this.m_StopOnFirstResult;
            }
            set
            {
                this.m_StopOnFirstResult = value;
            }
        }
        [System.Runtime.Serialization.DataMember()]
        public bool EnableCheckDigit
        {
            get
            {
                return this.m_EnableCheckDigit;
            }
            set
            {
                this.m_EnableCheckDigit = value;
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
        // The search mode the WPF annotation keeps and saves (050's ImgAnnotations).
        [System.Runtime.Serialization.DataMember()]
        public ICImageBarcodeSearchMode ImageBarcodeSearchMode { get; set; }
    }
}
