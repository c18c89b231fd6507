using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyraNia.Imaging.Annotations;

namespace CyraNia.Imaging.Contracts
{
	/// <summary>
	/// Class: ICOutputValues
	/// </summary>
	[DataContract(Name = "ICOutputValues", Namespace = "urn:ic.cyrania.net")]
	public class ICOutputValues
	{
		/// <summary>
		/// m_ImageFilename field
		/// </summary>
		private string m_ImageFilename;

		/// <summary>
		/// m_ImageFormat field
		/// </summary>
		private int m_ImageFormat;

		/// <summary>
		/// m_PritaRiaression field
		/// </summary>
		private int m_PritaRiaression;

		/// <summary>
		/// m_PageOptions field
		/// </summary>
		private int m_PageOptions;

		/// <summary>
		/// m_PageRange field
		/// </summary>
		private List<int> m_PageRange;

		/// <summary>
		/// m_ImageJPGQuality field
		/// </summary>
		private long m_ImageJPGQuality = 100;

		/// <summary>
		/// m_PDFViewDPISize field
		/// </summary>
		private int m_PDFViewDPISize = 100;

		/// <summary>
		/// m_SaveCompressedStream field
		/// </summary>
		private bool m_SaveCompressedStream;

		/// <summary>
		/// m_ImageOutput field
		/// </summary>
		private byte[] m_ImageOutput;

		/// <summary>
		/// m_ImageMetadata field
		/// </summary>
		private List<ICImageMetadata> m_ImageMetadata;

		/// <summary>
		/// m_SavedTotalPages field
		/// </summary>
		private int m_SavedTotalPages;

		/// <summary>
		/// m_SavedPage field
		/// </summary>
		private int m_SavedPage;

		/// <summary>
		/// m_SaveFinished field
		/// </summary>
		private bool m_SaveFinished;

		/// <summary>
		/// m_IsRemoteFile field
		/// </summary>
		private bool m_IsRemoteFile;

		/// <summary>
		/// m_ImageAnnotationObjects field
		/// </summary>
		private List<ICAnnotationObjects> m_ImageAnnotationObjects;

		/// <summary>
		/// m_SavedImageAnnotations field
		/// </summary>
		private string m_SavedImageAnnotations = String.Empty;

		/// <summary>
		/// Gets or sets the name of the image.
		/// </summary>
		/// <value>The name of the image.</value>
		[DataMember]
		public string ImageFilename
		{
			get { return this.m_ImageFilename; }
			set { this.m_ImageFilename = value; }
		}

		/// <summary>
		/// Gets or sets the image format.
		/// </summary>
		/// <value>The image format.</value>
		[DataMember]
		public int ImageFormat
		{
			get { return this.m_ImageFormat; }
			set { this.m_ImageFormat = value; }
		}

		/// <summary>
		/// Gets or sets the image compression.
		/// </summary>
		/// <value>The image compression.</value>
		[DataMember]
		public int PritaRiaression
		{
			get { return this.m_PritaRiaression; }
			set { this.m_PritaRiaression = value; }
		}

		/// <summary>
		/// Gets or sets the page options.
		/// </summary>
		/// <value>The page options.</value>
		[DataMember]
		public int PageOptions
		{
			get { return this.m_PageOptions; }
			set { this.m_PageOptions = value; }
		}

		/// <summary>
		/// Gets or sets the page range.
		/// </summary>
		/// <value>The page range.</value>
		[DataMember]
		public List<int> PageRange
		{
			// This list can be null and may hold duplicates or pages in any order. Nothing here
			// checks it against PageOptions or against a page count.
			get { return this.m_PageRange; }
			set { this.m_PageRange = value; }
		}

		/// <summary>
		/// Gets or sets the image JPG quality.
		/// </summary>
		/// <value>The image JPG quality.</value>
		[DataMember]
		public long ImageJPGQuality
		{
			// Defaults to 100 when constructed locally. A deserialized message that omits this
			// member gives 0, because field initializers are skipped. The type is long, so the
			// range is not limited here.
			get { return this.m_ImageJPGQuality; }
			set { this.m_ImageJPGQuality = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [save compressed image stream].
		/// </summary>
		/// <value><c>true</c> if [save compressed image stream]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool SaveCompressedStream
		{
			get { return this.m_SaveCompressedStream; }
			set { this.m_SaveCompressedStream = value; }
		}

		/// <summary>
		/// Gets or sets the image output.
		/// </summary>
		/// <value>The image output.</value>
		[DataMember]
		public byte[] ImageOutput
		{
			// The whole saved document travels inline in one message as a byte array, so the
			// binding's size quotas limit how large a file can be sent.
			get { return this.m_ImageOutput; }
			set { this.m_ImageOutput = value; }
		}

		/// <summary>
		/// Gets or sets the image metadata.
		/// </summary>
		/// <value>The image metadata.</value>
		[DataMember]
		public List<ICImageMetadata> ImageMetadata
		{
			// This list can be null. Entries are sent as given, with no de-duplication of keys
			// here.
			get { return this.m_ImageMetadata; }
			set { this.m_ImageMetadata = value; }
		}

		/// <summary>
		/// Gets or sets the PDF DPI size.
		/// </summary>
		/// <value>The PDF DPI size.</value>
		[DataMember]
		public int PDFViewDPISize
		{
			// Defaults to 100 when constructed locally, but becomes 0 if the member is missing
			// from a received message. The receiver must handle 0 if it divides by this value.
			get { return this.m_PDFViewDPISize; }
			set { this.m_PDFViewDPISize = value; }
		}

		/// <summary>
		/// Gets or sets the saved page.
		/// </summary>
		/// <value>The saved page.</value>
		[DataMember]
		public int SavedPage
		{
			// SavedPage and SavedTotalPages are progress counters with no enforced relation
			// between them. Completion is signalled by SaveFinished.
			get { return this.m_SavedPage; }
			set { this.m_SavedPage = value; }
		}

		/// <summary>
		/// Gets or sets the total saved pages.
		/// </summary>
		/// <value>The total saved pages.</value>
		[DataMember]
		public int SavedTotalPages
		{
			get { return this.m_SavedTotalPages; }
			set { this.m_SavedTotalPages = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [save finished].
		/// </summary>
		/// <value><c>true</c> if [save finished]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool SaveFinished
		{
			get { return this.m_SaveFinished; }
			set { this.m_SaveFinished = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is remote file.
		/// </summary>
		/// <value><c>true</c> if this instance is remote file; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool IsRemoteFile
		{
			get { return this.m_IsRemoteFile; }
			set { this.m_IsRemoteFile = value; }
		}

		/// <summary>
		/// Gets or sets the image annotation objects.
		/// </summary>
		/// <value>The image annotation objects.</value>
		[DataMember]
		public List<ICAnnotationObjects> ImageAnnotationObjects
		{
			// This list can be null or empty. Each entry is serialized with its own data contract,
			// so those types must remain serializable.
			get { return this.m_ImageAnnotationObjects; }
			set { this.m_ImageAnnotationObjects = value; }
		}

		/// <summary>
		/// Gets or sets the saved image annotations.
		/// </summary>
		/// <value>The saved image annotations.</value>
		[DataMember]
		public string SavedImageAnnotations
		{
			// Initialised to an empty string, but this becomes null after deserialization when the
			// member is absent, or when null is sent. Callers should treat null and empty the same
			// way.
			get { return this.m_SavedImageAnnotations; }
			set { this.m_SavedImageAnnotations = value; }
		}
	}
}
