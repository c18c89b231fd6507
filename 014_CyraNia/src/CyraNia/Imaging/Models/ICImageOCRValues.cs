using System.Collections.Generic;

using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// This class describes an ICImageOCRValues object returned by the ICImaging service containing the values requested by 
    /// an OCR operation.
    /// </summary>
    [DataContract(Name = "ICImageOCRValues", Namespace = "urn:ic.cyrania.example")]
    public class ICImageOCRValues
    {
        /// <summary>
        /// Field initializers run only for instances made with new. DataContractSerializer skips
        /// them, so an omitted member arrives as the enum's zero value rather than these defaults.
        /// </summary>
        private Shared.Common.ICImageOCRLanguages imageOCRLanguage = Shared.Common.ICImageOCRLanguages.ICOCRLanguageEnglish;
        private Shared.Common.ICImageOCRType imageOCRType = Shared.Common.ICImageOCRType.ICOCRTypeICROpenPaged;
        private Shared.ImgEdit.ICImageOCRPageType imageOCRPageType = Shared.ImgEdit.ICImageOCRPageType.ICOCRPageTypeICROpenPagedRecognition;
        private string ocrLanguagesPath = null;
        /// <summary>
        /// True only after new. A message that omits DisableTextReader deserializes it as false,
        /// leaving the TextReader feature not disabled.
        /// </summary>
        private bool disableTextReader = true;
        private int selectedPage = 0;
        /// <summary>
        /// Null unless a zone is assigned. If it is omitted from a message, it also deserializes as
        /// null.
        /// </summary>
        private ICRectangle selectionRectangle = null;
        /// <summary>
        /// The counters are independent, and nothing keeps ProcessedItem at or below
        /// ProcessedTotal. Guard a total of zero before computing progress; for example, 3 of 12 is
        /// 25%.
        /// </summary>
        private int processedItem = 0;
        private int processedTotal = 0;

        /// <summary>
        /// Both result holders start null and a reply may fill either one, so check each for null
        /// before use.
        /// </summary>
        private ICImageWordList ocrPageResult = null;

        private List<ICZoneOCRValue> ocrZoneResult = null;

        /// <summary>
        /// This flag is set on its own and is not derived from ProcessedItem reaching
        /// ProcessedTotal.
        /// </summary>
        private bool ocrFinished = false;

        #region Public properties
        /// <summary>
        /// Path defining where language files are located. 
        /// </summary>
        [DataMember]
        public string OCRLanguagesPath
        {
            get { return ocrLanguagesPath; }
            set { ocrLanguagesPath = value; }
        }

        /// <summary>
        /// Language(s) of the text. Languages are defined in CyraNia.Shared.Common.ICImageOCRLanguages.
        /// </summary>
        [DataMember]
        public ICImageOCRLanguages ImageOCRLanguage
        {
            get { return imageOCRLanguage; }
            set { imageOCRLanguage = value; }
        }

        /// <summary>
        /// Define a zone for the OCR frm the page. ICImageOCRType defines different types of OCR - the entire page, a defined 
        /// zone, etc.
        /// </summary>
        [DataMember]
        public ICImageOCRType ImageOCRType
        {
            get { return imageOCRType; }
            set { imageOCRType = value; }
        }

        /// <summary>
        /// Returns whether the page is a transparent page with OCR content, paged recognition or zoned recognition.
        /// </summary>
        [DataMember]
        public ICImageOCRPageType ImageOCRPageType
        {
            get { return imageOCRPageType; }
            set { imageOCRPageType = value; }
        }

        /// <summary>
        /// Returns whether the TextReader feature should be disabled (default).
        /// </summary>
        [DataMember]
        public bool DisableTextReader
        {
            get { return disableTextReader; }
            set { disableTextReader = value; }
        }

        /// <summary>
        /// Page number for the OCR operation.
        /// </summary>
        [DataMember]
        public int SelectedPage
        {
            get { return selectedPage; }
            set { selectedPage = value; }
        }

        /// <summary>
        /// Selected zone rectangle.
        /// </summary>
        [DataMember]
        public ICRectangle SelectionRectangle
        {
            get { return selectionRectangle; }
            set { selectionRectangle = value; }
        }

        /// <summary>
        /// Current page number being processed.
        /// </summary>
        [DataMember]
        public int ProcessedItem
        {
            get { return processedItem; }
            set { processedItem = value; }
        }

        /// <summary>
        /// Total number of pages to be processed.
        /// </summary>
        [DataMember]
        public int ProcessedTotal
        {
            get { return processedTotal; }
            set { processedTotal = value; }
        }

        /// <summary>
        /// Results of the OCR on the page returned when ImageOCRType is ICImageOCRType.ICOCRTypePage.
        /// </summary>
        [DataMember]
        public ICImageWordList OCRPageResult
        {
            get { return ocrPageResult; }
            set { ocrPageResult = value; }
        }

        /// <summary>
        /// Results of the OCR on the page returned when ImageOCRType is ICImageOCRType.ICOCRTypeZones.
        /// </summary>
        [DataMember]
        public List<ICZoneOCRValue> OCRZoneResult
        {
            get { return ocrZoneResult; }
            // Stores the caller's list by reference, so later changes to that list show through
            // this property.
            set { ocrZoneResult = value; }
        }

        /// <summary>
        /// Returns true or false to indicate whether the OCR operation is finished.
        /// </summary>
        [DataMember]
        public bool OCRFinished
        {
            get { return ocrFinished; }
            set { ocrFinished = value; }
        }
        #endregion
    }
}
