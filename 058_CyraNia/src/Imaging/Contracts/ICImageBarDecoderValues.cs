/*
 * Groups everything for one barcode pass into a single WCF data contract: lists of barcode types
 * and orientations, a page choice, a page number, a rectangle, a zone id, three option flags, the
 * result text with its type and orientation, two progress counters and a finished flag. Each
 * property reads or writes one private field with no validation. DataContractSerializer moves the
 * object across the wire through its DataMember properties.
 */
using CyraNia.Shared.ImgBarcodes;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Contracts
{
    /// <summary>
    /// The Namespace and Name strings, together with each property name, form the wire contract.
    /// Renaming a property or changing these strings breaks peers that still use the old names.
    /// </summary>
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICImageBarDecoderValues")]
    public class ICImageBarDecoderValues
    {
        #region Members

        /// <summary>
        /// These backing fields carry no DataMember attribute, so the serializer reaches them only
        /// through the marked properties below.
        /// </summary>
        int selectedPageValue;
        ICRectangle rectangleValue;
        int ZoneIDValue;
        string barcodeResultValue;
        ICImageBarcodeType barcodeResultTypeValue;
        ICImageBarcodeOrientation barcodeResultOrientationValue;
        bool stopOnFirstResultValue;
        bool enableCheckDigitValue;
        bool extensiveSearchValue;
        int processedItemValue;
        int processedTotalValue;
        bool barcodeFinishedValue;

        #endregion

        #region Public Properties

        /// <summary>
        /// The empty list exists only for objects built with new. DataContractSerializer skips
        /// field initializers, so a deserialized object stays null here unless the payload includes
        /// ImageBarcodeTypes.
        /// </summary>
        List<ICImageBarcodeType> m_ImageBarcodeTypes = new List<ICImageBarcodeType>();
        [DataMember]
        public List<ICImageBarcodeType> ImageBarcodeTypes
        {
            get { return m_ImageBarcodeTypes; }
            // The setter keeps the caller's list reference without copying, so later changes to
            // that list show through this property, and null is accepted.
            set { m_ImageBarcodeTypes = value; }
        }

        List<ICImageBarcodeOrientation> m_ImageBarcodeOrientations = new List<ICImageBarcodeOrientation>();
        [DataMember]
        public List<ICImageBarcodeOrientation> ImageBarcodeOrientations
        {
            get { return m_ImageBarcodeOrientations; }
            set { m_ImageBarcodeOrientations = value; }
        }

        /// <summary>
        /// CurrentPage is the default only for objects built with new. A deserialized instance that
        /// lacks this member holds the enum's zero value instead.
        /// </summary>
        ICImageBarcodePageType m_ImageBarcodePageType = ICImageBarcodePageType.CurrentPage;
        [DataMember]
        public ICImageBarcodePageType ImageBarcodePageType
        {
            get { return m_ImageBarcodePageType; }
            set { m_ImageBarcodePageType = value; }
        }

        [DataMember]
        public int SelectedPage
        {
            get { return selectedPageValue; }
            set { selectedPageValue = value; }
        }

        [DataMember]
        public ICRectangle SelectionRectangle
        {
            get { return rectangleValue; }
            set { rectangleValue = value; }
        }

        [DataMember]
        public int ZoneID
        {
            get { return ZoneIDValue; }
            set { ZoneIDValue = value; }
        }

        [DataMember]
        public string BarcodeResult
        {
            get { return barcodeResultValue; }
            set { barcodeResultValue = value; }
        }

        [DataMember]
        public ICImageBarcodeType BarcodeResultType
        {
            get { return barcodeResultTypeValue; }
            set { barcodeResultTypeValue = value; }
        }

        [DataMember]
        public ICImageBarcodeOrientation BarcodeResultOrientation
        {
            get { return barcodeResultOrientationValue; }
            set { barcodeResultOrientationValue = value; }
        }

        [DataMember]
        public bool StopOnFirstResult
        {
            get { return stopOnFirstResultValue; }
            set { stopOnFirstResultValue = value; }
        }

        [DataMember]
        public bool EnableCheckDigit
        {
            get { return enableCheckDigitValue; }
            set { enableCheckDigitValue = value; }
        }

        [DataMember]
        public bool ExtensiveSearch
        {
            get { return extensiveSearchValue; }
            set { extensiveSearchValue = value; }
        }

        /// <summary>
        /// ProcessedItem and ProcessedTotal are unchecked ints, so nothing here keeps ProcessedItem
        /// at or below ProcessedTotal or rejects negatives.
        /// </summary>
        [DataMember]
        public int ProcessedItem
        {
            get { return processedItemValue; }
            set { processedItemValue = value; }
        }

        [DataMember]
        public int ProcessedTotal
        {
            get { return processedTotalValue; }
            set { processedTotalValue = value; }
        }

        [DataMember]
        public bool BarcodeFinished
        {
            get { return barcodeFinishedValue; }
            set { barcodeFinishedValue = value; }
        }

        #endregion
    }
}
