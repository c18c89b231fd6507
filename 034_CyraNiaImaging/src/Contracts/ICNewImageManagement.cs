using System.Runtime.Serialization;


namespace CyraNia.Imaging.Contracts
{
	/// <summary>
	/// Class: ICNewImageManagement
	/// </summary>
	[DataContract(Name = "ICNewImageManagement", Namespace = "urn:ic.cyrania.net")]
	public class ICNewImageManagement
	{
		/// <summary>
		/// m_lImageTemplate field
		/// </summary>
		private int m_lImageTemplate;

		/// <summary>
		/// m_lDPISize field
		/// </summary>
		private int m_lDPISize;

		/// <summary>
		/// m_lPixelWidth field
		/// </summary>
		private int m_lPixelWidth;

		/// <summary>
		/// m_lPixelHeight field
		/// </summary>
		private int m_lPixelHeight;

		/// <summary>
		/// m_lBackColor field
		/// </summary>
		private string m_lBackColor;

		/// <summary>
		/// Gets or sets the image template.
		/// </summary>
		/// <value>The image template.</value>
		[DataMember]
		public int ImageTemplate
		{
			get { return m_lImageTemplate; }
			set { m_lImageTemplate = value; }
		}

		/// <summary>
		/// Gets or sets the DPI size.
		/// </summary>
		/// <value>The DPI size.</value>
		[DataMember]
		public int DPISize
		{
			// A zero DPI is not rejected here. The receiver must guard any physical-size
			// calculation based on this value, since it would divide by zero.
			get { return m_lDPISize; }
			set { m_lDPISize = value; }
		}

		/// <summary>
		/// Gets or sets the width of the pixel.
		/// </summary>
		/// <value>The width of the pixel.</value>
		[DataMember]
		public int PixelWidth
		{
			// Width and height are in pixels and can be zero or negative. The product can overflow
			// int if both are large, for example 50000 × 50000 = 2.5e9.
			get { return m_lPixelWidth; }
			set { m_lPixelWidth = value; }
		}

		/// <summary>
		/// Gets or sets the height of the pixel.
		/// </summary>
		/// <value>The height of the pixel.</value>
		[DataMember]
		public int PixelHeight
		{
			get { return m_lPixelHeight; }
			set { m_lPixelHeight = value; }
		}

		/// <summary>
		/// Gets or sets the color of the back.
		/// </summary>
		/// <value>The color of the back.</value>
		[DataMember]
		public string BackColor
		{
			// The colour is sent as a string with no format check here. The receiver decides how
			// to parse it and what null means.
			get { return m_lBackColor; }
			set { m_lBackColor = value; }
		}
	}
}
