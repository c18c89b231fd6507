namespace CyraNia.Win32.Imaging
{
	/// <summary>
	/// Read-only view of a page's pixel size, resolution, sample layout and compression for a
	/// property grid.
	/// </summary>
	public class PageProperties
	{
		private CyraNia.Imaging.ICImageProperties _imageProperties;
		public PageProperties(CyraNia.Imaging.ICImageProperties ImageProperties)
		{
			_imageProperties = ImageProperties;
		}

		#region Public properties
		/// <summary>
		/// Indicates information about image page width.
		/// </summary>
		[System.ComponentModel.Category("Image Page Properties")]
		[System.ComponentModel.Description("Image page width value in pixels.")]
		[System.ComponentModel.ReadOnly(true)]
		public int Width
		{
			get
			{
				return _imageProperties.Width;
			}
		}
		/// <summary>
		/// Indicates information about image page height.
		/// </summary>
		[System.ComponentModel.Category("Image Page Properties")]
		[System.ComponentModel.Description("Image page height value in pixels.")]
		[System.ComponentModel.ReadOnly(true)]
		public int Height
		{
			get
			{
				return _imageProperties.Height;
			}
		}
		/// <summary>
		/// Indicates information about image page X resolition.
		/// </summary>
		[System.ComponentModel.Category("Image Page Properties")]
		[System.ComponentModel.Description("Image page horizontal resolution.")]
		[System.ComponentModel.ReadOnly(true)]
		public double XResolution
		{
			get
			{
				return _imageProperties.XResolution;
			}
		}
		/// <summary>
		/// Indicates information about image page Y resolition.
		/// </summary>
		[System.ComponentModel.Category("Image Page Properties")]
		[System.ComponentModel.Description("Image page vertical resolution.")]
		[System.ComponentModel.ReadOnly(true)]
		public double YResolution
		{
			get
			{
				return _imageProperties.YResolution;
			}
		}
		/// <summary>
		/// Indicates information about image page bits per sample.
		/// </summary>
		[System.ComponentModel.Category("Image Page Properties")]
		[System.ComponentModel.Description("Image page bits per sample.")]
		[System.ComponentModel.ReadOnly(true)]
		public int BitsPerSample
		{
			get
			{
				return _imageProperties.BitsPerSample;
			}
		}
		/// <summary>
		/// Indicates information about image page samples per pixel.
		/// </summary>
		[System.ComponentModel.Category("Image Page Properties")]
		[System.ComponentModel.Description("Image page samples per pixel.")]
		[System.ComponentModel.ReadOnly(true)]
		public int SamplesPerPixel
		{
			get
			{
				return _imageProperties.SamplesPerPixel;
			}
		}
		/// <summary>
		/// Indicates information about image page compression.
		/// </summary>
		[System.ComponentModel.Category("Image Page Properties")]
		[System.ComponentModel.Description("Image page compression.")]
		[System.ComponentModel.ReadOnly(true)]
		public ICPritaRiaression Compression
		{
			get
			{
				// The raw compression value is cast to the nested enum. A number with no matching
				// member still casts without error and is shown by the grid as the plain number.
				return (ICPritaRiaression)_imageProperties.Compression;
			}
		}

		#endregion

		#region internal methods
		/// <summary>
		/// Replaces the wrapped properties object when another page is shown, in the same way as
		/// the other page views.
		/// </summary>
		internal void UpdateImageProperties(CyraNia.Imaging.ICImageProperties ImageProperties)
		{
			this._imageProperties = ImageProperties;
		}
		#endregion

		/// <summary>
		/// Indicates compression types that can be used with a specific encoder object.
		/// </summary>
		public enum ICPritaRiaression
		{
			UNKNOWN          = -1,
			DEFAULT			= 0,
			NONE				= 1,
			RLE				= 2,
			CCITT3			= 3,
			CCITT4			= 4,
			LZW				= 5,
			OJPEG			= 6,
			JPEG				= 7,
			NEXT				= 32766,
			CCITTRLEW		= 32771,
			PACKBITS			= 32773,
			THUNDERSCAN		= 32809,
			IT8CTPAD			= 32895,
			IT8LW			= 32896,
			IT8MP			= 32897,
			IT8BL			= 32898,
			PIXARFILM		= 32908,
			PIXARLOG			= 32909,
			DEFLATE          = 32946,
			ADOBE_DEFLATE    = 8, 
			DCS				= 32947,
			JBIG				= 34661,
			SGILOG			= 34676,
			SGILOG24			= 34677,
			JP2000			= 34712
		}
	}
}
