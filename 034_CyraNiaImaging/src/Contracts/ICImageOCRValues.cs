using System.Runtime.Serialization;
using CyraNia.Shared.Common;

using CyraNia.Shared.ImgEdit;

namespace CyraNia.Imaging.Contracts
{
	/// <summary>
	/// Class: ICImageOCRValues
	/// </summary>
	[DataContract(Name = "ICImageOCRValues", Namespace = "urn:ic.cyrania.net")]
	public class ICImageOCRValues
	{
		/// <summary>
		/// m_ImageOCRLanguage field
		/// </summary>
		private CyraNia.Shared.Common.ICImageOCRLanguages m_ImageOCRLanguage;

		/// <summary>
		/// m_ImageOCRType field
		/// </summary>
		private CyraNia.Shared.Common.ICImageOCRType m_ImageOCRType = CyraNia.Shared.Common.ICImageOCRType.OEM_DEFAULT;

		/// <summary>
		/// m_ImageOCRPageType field
		/// </summary>
		private CyraNia.Shared.ImgEdit.ICImageOCRPageType m_ImageOCRPageType = CyraNia.Shared.ImgEdit.ICImageOCRPageType.SelectedPage;

		/// <summary>
		/// m_bOCRNumericOnly field
		/// </summary>
		private bool m_bOCRNumericOnly;

		/// <summary>
		/// m_sOCRWhiteList field
		/// </summary>
		private string m_sOCRWhiteList;

		/// <summary>
		/// m_sOCRBlackList field
		/// </summary>
		private string m_sOCRBlackList;

		/// <summary>
		/// m_bOCRAutoOrientation field
		/// </summary>
		private bool m_bOCRAutoOrientation;

		/// <summary>
		/// m_nSelectedPage field
		/// </summary>
		private int m_nSelectedPage;

		/// <summary>
		/// m_rOCRSelRect field
		/// </summary>
		private ICRectangle m_rOCRSelRect;

		/// <summary>
		/// m_lZoneID field
		/// </summary>
		private int m_lZoneID;

		/// <summary>
		/// Processed item
		/// </summary>
		private int m_lProcessedItem;

		/// <summary>
		/// Total items to process
		/// </summary>
		private int m_lProcessedTotal;

		/// <summary>
		/// OCR Page Result
		/// </summary>
		private ICImageWordList l_OCRPageResult;

		/// <summary>
		/// OCR Zone Result
		/// </summary>
		private string m_sOCRZoneResult;

		/// <summary>
		/// OCR Zone Formated Result
		/// </summary>
		private string m_sOCRZoneFormatedResult;

		/// <summary>
		/// OCR is finished
		/// </summary>
		private bool m_bOCRFinished;

		/// <summary>
		/// Gets or sets the image OCR language.
		/// </summary>
		/// <value>The image OCR language.</value>
		[DataMember]
		public CyraNia.Shared.Common.ICImageOCRLanguages ImageOCRLanguage
		{
			// The wire name comes from the property name, because DataMember sets no Name.
			// Renaming this property breaks the contract with the service, as does renaming any
			// other member in the class.
			get { return this.m_ImageOCRLanguage; }
			set { this.m_ImageOCRLanguage = value; }
		}

		/// <summary>
		/// Gets or sets the image OCR type.
		/// </summary>
		/// <value>The image OCR type.</value>
		[DataMember]
		public CyraNia.Shared.Common.ICImageOCRType ImageOCRType
		{
			// A newly constructed instance starts at OEM_DEFAULT, but the data contract serializer
			// does not run field initializers when it builds an object from a message. A message
			// that omits this member therefore yields the enum's zero value, not OEM_DEFAULT.
			get { return this.m_ImageOCRType; }
			set { this.m_ImageOCRType = value; }
		}

		/// <summary>
		/// Gets or sets the type of the image OCR page.
		/// </summary>
		/// <value>The type of the image OCR page.</value>
		[DataMember]
		public CyraNia.Shared.ImgEdit.ICImageOCRPageType ImageOCRPageType
		{
			// A new instance defaults to SelectedPage. As with the OCR type, that default only
			// holds for locally constructed objects and is skipped when the object is
			// deserialized.
			get { return this.m_ImageOCRPageType; }
			set { this.m_ImageOCRPageType = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [OCR numeric only].
		/// </summary>
		/// <value><c>true</c> if [OCR numeric only]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool OCRNumericOnly
		{
			get { return this.m_bOCRNumericOnly; }
			set { this.m_bOCRNumericOnly = value; }
		}

		/// <summary>
		/// Gets or sets the OCR white list.
		/// </summary>
		/// <value>The OCR white list.</value>
		[DataMember]
		public string OCRWhiteList
		{
			// Null and empty are both valid here and travel as sent. This class does nothing to
			// reconcile the whitelist with the blacklist or with OCRNumericOnly.
			get { return this.m_sOCRWhiteList; }
			set { this.m_sOCRWhiteList = value; }
		}

		/// <summary>
		/// Gets or sets the OCR black list.
		/// </summary>
		/// <value>The OCR black list.</value>
		[DataMember]
		public string OCRBlackList
		{
			get { return this.m_sOCRBlackList; }
			set { this.m_sOCRBlackList = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [OCR auto orientation].
		/// </summary>
		/// <value><c>true</c> if [OCR auto orientation]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool OCRAutoOrientation
		{
			get { return this.m_bOCRAutoOrientation; }
			set { this.m_bOCRAutoOrientation = value; }
		}

		/// <summary>
		/// Gets or sets the selected page.
		/// </summary>
		/// <value>The selected page.</value>
		[DataMember]
		public int SelectedPage
		{
			get { return this.m_nSelectedPage; }
			set { this.m_nSelectedPage = value; }
		}

		/// <summary>
		/// Gets or sets the selection rectangle.
		/// </summary>
		/// <value>The selection rectangle.</value>
		[DataMember]
		public ICRectangle SelectionRectangle
		{
			// This can be null, since nothing here assigns it. The unit and origin of the
			// rectangle are whatever ICRectangle and the service define.
			get { return this.m_rOCRSelRect; }
			set { this.m_rOCRSelRect = value; }
		}

		/// <summary>
		/// Gets or sets the zone ID.
		/// </summary>
		/// <value>The zone ID.</value>
		[DataMember]
		public int ZoneID
		{
			get { return this.m_lZoneID; }
			set { this.m_lZoneID = value; }
		}

		/// <summary>
		/// Processed item
		/// </summary>
		[DataMember]
		public int ProcessedItem
		{
			// Nothing here keeps ProcessedItem at or below ProcessedTotal, or stops either from
			// going negative; the caller must keep them consistent. With ProcessedTotal at zero,
			// any ratio computed from the two divides by zero.
			get { return this.m_lProcessedItem; }
			set { this.m_lProcessedItem = value; }
		}

		/// <summary>
		/// Total items to process
		/// </summary>
		[DataMember]
		public int ProcessedTotal
		{
			get { return this.m_lProcessedTotal; }
			set { this.m_lProcessedTotal = value; }
		}

		/// <summary>
		/// OCR page result
		/// </summary>
		[DataMember]
		public ICImageWordList OCRPageResult
		{
			// This stays null until the service fills it in; a request normally carries it unset.
			get { return this.l_OCRPageResult; }
			set { this.l_OCRPageResult = value; }
		}

		/// <summary>
		/// OCR zone result
		/// </summary>
		[DataMember]
		public string OCRZoneResult
		{
			get { return this.m_sOCRZoneResult; }
			set { this.m_sOCRZoneResult = value; }
		}

		/// <summary>
		/// OCR zone formated result
		/// </summary>
		[DataMember]
		public string OCRZoneFormatedResult
		{
			get { return this.m_sOCRZoneFormatedResult; }
			set { this.m_sOCRZoneFormatedResult = value; }
		}

		/// <summary>
		/// OCR finished
		/// </summary>
		[DataMember]
		public bool OCRFinished
		{
			// OCRFinished is the only end-of-work flag in this contract. The progress counters
			// alone do not signal completion.
			get { return this.m_bOCRFinished; }
			set { this.m_bOCRFinished = value; }
		}
	}
}
