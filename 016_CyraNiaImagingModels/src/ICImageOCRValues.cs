using CyraNia.Shared.Common;
using CyraNia.Shared.ImgEdit;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// Serves as both request and progress/result contract for text recognition: the caller sets
    /// the language, mode, page and optional rectangle, and the service fills in the progress
    /// counts, the word list and the zone results. OCRFinished stays false while a page request is
    /// still running, so callers poll until it turns true before reading the results. Because every
    /// member is a DataMember, results from a previous run come back unless they are cleared, and a
    /// null SelectionRectangle or zone list is serialized as null rather than empty. The contract
    /// name and namespace must stay stable for existing clients.
    /// </summary>
    [DataContract(Name = "ICImageOCRValues", Namespace = "urn:ic.cyrania.net")]
    public class ICImageOCRValues
    {
        /// <summary>
        /// Set a path to the folder containing trained OCR languages
        /// </summary>
        [DataMember]
        public string OCRLanguagesPath { get; set; }

        /// <summary>
        /// Set OCR language to use
        /// </summary>
        [DataMember]
        public CyraNia.Shared.Common.ICImageOCRLanguages ImageOCRLanguage { get; set; }

        /// <summary>
        /// Set OCR engine mode to use
        /// </summary>
        [DataMember]
        public CyraNia.Shared.Common.ICImageOCRType ImageOCRType { get; set; }

		/// <summary>
		/// Set OCR page mode to use
		/// </summary>
		[DataMember]
		public CyraNia.Shared.ImgEdit.ICImageOCRPageType ImageOCRPageType { get; set; }

		/// <summary>
		/// Disables the text reader
		/// </summary>
		[DataMember]
        public bool DisableTextReader { get; set; }

        /// <summary>
        /// Set current Page to execute Image OCR
        /// </summary>
        [DataMember]
        public int SelectedPage { get; set; }

        /// <summary>
        /// Set image rectangle to execute Image OCR, if rectangle widht or height <= 0 ignored
        /// </summary>
        [DataMember]
        public ICRectangle SelectionRectangle { get; set; }

        /// <summary>
        /// Progress status ImageOCR progress status count item
        /// </summary>
        [DataMember]
        public int ProcessedItem { get; set; }

        /// <summary>
        /// Set max total items in progress status ImageOCR
        /// </summary>
        [DataMember]
        public int ProcessedTotal { get; set; }

        /// <summary>
        /// List of image words found
        /// </summary>
        [DataMember]
        public ICImageWordList OCRPageResult { get; set; }

        /// <summary>
        /// List of  zone values found
        /// </summary>
        [DataMember]
        public List<ICZoneOCRValue> OCRZoneResult { get; set; }

		/// <summary>
		/// Check OCR status, if it's false an OCR page request is processing
		/// </summary>
		[DataMember]
        public bool OCRFinished { get; set; }
    }

    /// <summary>
    /// One zone result, keyed by page index and zone id. OCRZoneResult carries the recognized text
    /// as a single string, while OCRZoneWordList holds the separate words for the same zone. The
    /// pair PageIndex and ZoneID is what links a result back to its zone, so duplicates of that
    /// pair within one list are ambiguous.
    /// </summary>
    [DataContract(Name = "ICZoneOCRValue", Namespace = "urn:ic.cyrania.net")]
    public class ICZoneOCRValue
    {
        /// <summary>
        /// Set page index zone to process OCR values
        /// </summary>
        [DataMember]
        public int PageIndex { get; set; }

        /// <summary>
        /// Set semantic zone id where OCR values will be stored
        /// </summary>
        [DataMember]
        public int ZoneID { get; set; }

        /// <summary>
        /// Set Image OCR zone value
        /// </summary>
        [DataMember]
        public string OCRZoneResult { get; set; }

		/// <summary>
		/// Get the list of words on that zone
		/// </summary>
		[DataMember]
        public ICImageWordList OCRZoneWordList { get; set; }
    }
}
