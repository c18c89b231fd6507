/*
 * Defines two WCF data contracts for text work on images. ICImageOCRValues bundles a language, a
 * recognition type, a page choice, character filters, page and zone selection, progress counters
 * and output fields: a word list for a page, plus plain and formatted text for a zone.
 * ICImageTextSearchValues holds a search string, matching flags, two page numbers and a finished
 * flag. Both classes only store values: every property reads or writes one private field with no
 * checks, and both share the urn:ic.cyrania.net namespace.
 */
using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Contracts
{
    /// <summary>
    /// Keeping Name fixed lets the class be renamed without changing what goes on the wire.
    /// Renaming a property, however, does change it.
    /// </summary>
    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICImageOCRValues")]
    public class ICImageOCRValues
    {
        #region Members

        /// <summary>
        /// With no initializer, the language starts at its enum's zero value whether the object is
        /// built with new or deserialized.
        /// </summary>
        ICImageOCRLanguages m_ImageOCRLanguage;
        /// <summary>
        /// DictionaryText and CurrentPage apply only to instances made with new.
        /// DataContractSerializer skips initializers, so a payload that omits these members leaves
        /// each at its enum's zero value.
        /// </summary>
        ICImageOCRType m_ImageOCRType = ICImageOCRType.DictionaryText;
        ICImageOCRPageType m_ImageOCRPageType = ICImageOCRPageType.CurrentPage;
        bool ocrNumericOnly;
        /// <summary>
        /// The white and black lists are free strings with no format checked here, and null and
        /// empty both pass through unchanged.
        /// </summary>
        string ocrWhiteList;
        string ocrBlackList;
        bool ocrAutoOrientation;
        int selectedPageValue;
        ICRectangle rectangleValue;
        int ZoneIDValue;
        /// <summary>
        /// The progress counts are unchecked ints, and nothing ties ProcessedItem to ProcessedTotal
        /// or rejects negatives.
        /// </summary>
        int processedItemValue;
        int processedTotalValue;
        /// <summary>
        /// Output takes two shapes: an ICImageWordList in OCRPageResult, and two strings, plain and
        /// formatted, for a zone. All three start null and are set independently of each other.
        /// </summary>
        ICImageWordList ocrPageResult;
        string ocrZoneResult;
        string ocrZoneFormatedResult;
        bool ocrFinishedValue;
        

        #endregion

        #region Public Properties

        [DataMember]
        public ICImageOCRLanguages ImageOCRLanguage
        {
            get { return m_ImageOCRLanguage; }
            set { m_ImageOCRLanguage = value; }
        }

        [DataMember]
        public ICImageOCRType ImageOCRType
        {
            get { return m_ImageOCRType; }
            set { m_ImageOCRType = value; }
        }

        [DataMember]
        public ICImageOCRPageType ImageOCRPageType
        {
            get { return m_ImageOCRPageType; }
            set { m_ImageOCRPageType = value; }
        }

        [DataMember]
        public bool OCRNumericOnly
        {
            get { return ocrNumericOnly; }
            set { ocrNumericOnly = value; }
        }

        [DataMember]
        public string OCRWhiteList
        {
            get { return ocrWhiteList; }
            set { ocrWhiteList = value; }
        }

        [DataMember]
        public string OCRBlackList
        {
            get { return ocrBlackList; }
            set { ocrBlackList = value; }
        }

        [DataMember]
        public bool OCRAutoOrientation
        {
            get { return ocrAutoOrientation; }
            set { ocrAutoOrientation = value; }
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
        public ICImageWordList OCRPageResult
        {
            get { return ocrPageResult; }
            set { ocrPageResult = value; }
        }

        [DataMember]
        public string OCRZoneResult
        {
            get { return ocrZoneResult; }
            set { ocrZoneResult = value; }
        }

        [DataMember]
        public string OCRZoneFormatedResult
        {
            get { return ocrZoneFormatedResult; }
            set { ocrZoneFormatedResult = value; }
        }

        [DataMember]
        public bool OCRFinished
        {
            get { return ocrFinishedValue; }
            set { ocrFinishedValue = value; }
        }

        #endregion
    }

    [DataContract(Namespace = "urn:ic.cyrania.net", Name = "ICImageTextSearchValues")]
    public class ICImageTextSearchValues
    {
        #region Members

        /// <summary>
        /// SearchValue starts null, and nothing here rejects a null or empty search string.
        /// </summary>
        string searchValue;
        bool matchAllWord;
        bool matchCase;
        bool searchUp;
        /// <summary>
        /// StartPage and NextPage are set to 0 explicitly, the same value an int field gets by
        /// default. New and deserialized instances therefore agree here, unlike the -1 pages of
        /// ICImageManagement.
        /// </summary>
        int startPage = 0;
        int nextPage = 0;
        bool searchAllDocument;
        bool workFinishedValue;

        #endregion

        #region Public Properties

        [DataMember]
        public string SearchValue
        {
            get { return searchValue; }
            set { searchValue = value; }
        }

        [DataMember]
        public bool MatchAllWord
        {
            get { return matchAllWord; }
            set { matchAllWord = value; }
        }

        [DataMember]
        public bool MatchCase
        {
            get { return matchCase; }
            set { matchCase = value; }
        }

        [DataMember]
        public bool SearchUp
        {
            get { return searchUp; }
            set { searchUp = value; }
        }

        [DataMember]
        public int StartPage
        {
            get { return startPage; }
            set { startPage = value; }
        }

        [DataMember]
        public int NextPage
        {
            get { return nextPage; }
            set { nextPage = value; }
        }

        [DataMember]
        public bool SearchAllDocument
        {
            get { return searchAllDocument; }
            set { searchAllDocument = value; }
        }

        [DataMember]
        public bool WorkFinished
        {
            get { return workFinishedValue; }
            set { workFinishedValue = value; }
        }

        #endregion
    }
}
