namespace CyraNia.Core.Imaging {
	using CyraNia.Imaging;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Runtime.Serialization.Formatters;

	using ICFIxCompression = CyraNia.Imaging.ICFIxCompression;
	using ICLeadCompression = CyraNia.Imaging.ICLeadCompression;

	/// <summary>
	/// Provides properties of an image page.
	/// </summary>
	/// <example></example>
	public class ICPageProperties {
		/// <summary>
		/// Image manager that the page was bound to; set by the internal constructor or
		/// SetPageProperties, and left null when the public constructor is used.
		/// </summary>
		private ICImageManager imageManger;
		private CyraNia.Imaging.ICImageProperties imageProperties;
		/// <summary>
		/// Page index within the image held by imageManger; the shown code stores it as passed,
		/// without a range check.
		/// </summary>
		private int actualPage;

		/// <summary>
		/// Initializes a new instance of the ICPageProperties class. Do not create an ICPageProperties outside ICDemoSolution project!
		/// </summary>
		/// <example></example>
		public ICPageProperties() {
		}

		/// <summary>
		/// Binds the page to a manager and a page index; callers outside the assembly use the
		/// public constructor, which leaves both unset.
		/// </summary>
		internal ICPageProperties( ICImageManager ImageManager, int ActualPage ) {
			this.imageManger = ImageManager;
			this.actualPage = ActualPage;
		}
	
		/// <summary>
		/// Width of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page width value in pixels." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( true )]
		public int Width {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Height of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page height value in pixels." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( true )]
		public int Height {
			get {
				return 0;
			}
		}

		///<summary>
		/// The horizontal resolution, in dots per inch, of the image.
		///</summary>
		/// <example></example>
		[Description( "Image page horizontal resolution." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( true )]
		public double XResolution {
			get {
				return 0;
			}
		}

		///<summary>
		/// The vertical resolution, in dots per inch, of the image.
		///</summary>
		/// <example></example>
		[Description( "Image page vertical resolution." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( true )]
		public double YResolution {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Pixel bit depth of actual image page. 
		/// </summary>
		/// <example></example>
		[Description( "Image page bits per sample." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( true )]
		public int BitsPerSample {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Number of samples per pixel of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page samples per pixel." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( true )]
		public int SamplesPerPixel {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Pixel format of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page pixel format." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( true )]
		public PixelFormat PixelFormat {
			get {
				return default(PixelFormat);
			}
		}

		/// <summary>
		/// Compression of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page compression." )]
		[Category( "Image Page Properties" )]
		[ReadOnly( false )]
		public ICPritaRiaression Compression {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Rebinds an existing instance to another manager or page, so one object can be reused
		/// across page changes instead of being created again.
		/// </summary>
		internal void SetPageProperties( ICImageManager imageManager, int actualPage ) {
			this.imageManger = imageManager;
			this.actualPage = actualPage;
		}
		
		/// <summary>
		/// Gets a string value representing the data members of ICPageProperties instance separated with '\r' and '\n' for each member.
		/// </summary>
		/// <returns>A string containing the data members of ICPageProperties instance separated with '\r' and '\n' for each member.</returns>
		/// <example></example>
		public override string ToString() {
			return null;
		}

	}
}
