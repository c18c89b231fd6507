using System.Runtime.Serialization;

namespace CyraNia.Imaging.Contracts
{
	/// <summary>
	/// Class: ICImageThumbnailsValues
	/// </summary>
	[DataContract(Name = "ICImageThumbnailsValues", Namespace = "urn:ic.cyrania.net")]
	public class ICImageThumbnailsValues
	{
		/// <summary>
		/// m_lThumbnailWidth field
		/// </summary>
		private int m_lThumbnailWidth;

		/// <summary>
		/// m_lThumbnailHeight field
		/// </summary>
		private int m_lThumbnailHeight;

		/// <summary>
		/// m_aThumbnail
		/// </summary>
		private byte[] m_aThumbnail;

		/// <summary>
		/// m_lThumbnailItem field
		/// </summary>
		private int m_lThumbnailItem;

		/// <summary>
		/// m_lThumbnailOffset field
		/// </summary>
		private int m_lThumbnailOffset;

		/// <summary>
		/// m_lTotalThumbnails field
		/// </summary>
		private int m_lTotalThumbnails;

		/// <summary>
		/// m_lStartPage field
		/// </summary>
		private int m_lStartPage;

		/// <summary>
		/// m_lEndPage field
		/// </summary>
		private int m_lEndPage;

		/// <summary>
		/// m_lDrawAnnotations field
		/// </summary>
		private bool m_lDrawAnnotations;

		/// <summary>
		/// m_lImageThumbnailsCount field
		/// </summary>
		private int m_lImageThumbnailsCount;

		/// <summary>
		/// Gets or sets the width of the thumbnail.
		/// </summary>
		/// <value>The width of the thumbnail.</value>
		[DataMember]
		public int ThumbnailWidth
		{
			// Zero or negative sizes are not rejected here. The receiver must validate width and
			// height before scaling with them.
			get { return m_lThumbnailWidth; }
			set { m_lThumbnailWidth = value; }
		}

		/// <summary>
		/// Gets or sets the height of the thumbnail.
		/// </summary>
		/// <value>The height of the thumbnail.</value>
		[DataMember]
		public int ThumbnailHeight
		{
			get { return m_lThumbnailHeight; }
			set { m_lThumbnailHeight = value; }
		}

		/// <summary>
		/// Gets or sets the thumbnail image.
		/// </summary>
		/// <value>The thumbnail image.</value>
		[DataMember]
		public byte[] ThumbnailImage
		{
			// These are raw image bytes serialized inline, as base64 in XML encodings. The message
			// grows by about a third of the array size, so large thumbnails can exceed the
			// binding's message size limits.
			get { return m_aThumbnail; }
			set { m_aThumbnail = value; }
		}

		/// <summary>
		/// Gets or sets the thumbnail item.
		/// </summary>
		/// <value>The thumbnail item.</value>
		[DataMember]
		public int ThumbnailItem
		{
			get { return m_lThumbnailItem; }
			set { m_lThumbnailItem = value; }
		}

		/// <summary>
		/// Gets or sets the thumbnail offset.
		/// </summary>
		/// <value>The thumbnail offset.</value>
		[DataMember]
		public int ThumbnailOffset
		{
			// Offset, item and total are independent integers. Nothing here enforces ThumbnailItem
			// < TotalThumbnails or StartPage <= EndPage.
			get { return m_lThumbnailOffset; }
			set { m_lThumbnailOffset = value; }
		}

		/// <summary>
		/// Gets or sets the total thumbnails.
		/// </summary>
		/// <value>The total thumbnails.</value>
		[DataMember]
		public int TotalThumbnails
		{
			get { return m_lTotalThumbnails; }
			set { m_lTotalThumbnails = value; }
		}

		/// <summary>
		/// Gets or sets the start page.
		/// </summary>
		/// <value>The start page.</value>
		[DataMember]
		public int StartPage
		{
			get { return m_lStartPage; }
			set { m_lStartPage = value; }
		}

		/// <summary>
		/// Gets or sets the end page.
		/// </summary>
		/// <value>The end page.</value>
		[DataMember]
		public int EndPage
		{
			get { return m_lEndPage; }
			set { m_lEndPage = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [draw annotations].
		/// </summary>
		/// <value><c>true</c> if [draw annotations]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool DrawAnnotations
		{
			// The field carries an l prefix but is a bool. Only the property name appears on the
			// wire.
			get { return m_lDrawAnnotations; }
			set { m_lDrawAnnotations = value; }
		}

		/// <summary>
		/// Gets or sets the image thumbnails count.
		/// </summary>
		/// <value>The image thumbnails count.</value>
		[DataMember]
		public int ImageThumbnailsCount
		{
			get { return m_lImageThumbnailsCount; }
			set { m_lImageThumbnailsCount = value; }
		}
	}
}
