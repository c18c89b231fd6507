namespace CyraNia.Core.Imaging {
	using CyraNia.Imaging;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Runtime.Serialization.Formatters;
	using System.IO;
	using ICFixCompression = CyraNia.Imaging.ICFIxCompression;
	using ICLeadCompression = CyraNia.Imaging.ICLeadCompression;

	/// <summary>
	/// Provides metada information of the current image.
	/// </summary>
	/// <example></example>
	public class ICImageProperties {
		/// <summary>
		/// Manager of the current image; null unless the internal constructor or SetImageProperties
		/// supplied one.
		/// </summary>
		private ICImageManager imageManager;

		/// <summary>
		/// Initializes a new instance of the ICImageProperties class. Do not create an ICImageProperties outside ICDemoSolution project!
		/// </summary>
		/// <example></example>
		public ICImageProperties() {
		}

		/// <summary>
		/// Binds the image properties to a manager; the public constructor leaves imageManager
		/// null.
		/// </summary>
		internal ICImageProperties( ICImageManager ImageManager ) {
			this.imageManager = ImageManager;
		}
		
		/// <summary>
		/// Image file name information.
		/// </summary>
		/// <example></example>
		[Description( "Image file path information." )]
		[Category( "Image Properties" )]
		[ReadOnly( true )]
		public string ImageFilePath {
			get {
				return null;
			}
		}

		/// <summary>
		/// Path of the directory that containing the current image.
		/// </summary>
		/// <example></example>
		[Description( "Image file directory information." )]
		[Category( "Image Properties" )]
		[ReadOnly( true )]
		public string ImageFileDirectory {
			get {
				return null;
			}
		}

		/// <summary>
		/// Name of the current image containing the extension.
		/// </summary>
		/// <example></example>
		[Description( "Image file name information." )]
		[Category( "Image Properties" )]
		[ReadOnly( true )]
		public string ImageFileName {
			get {
				return null;
			}
		}

		/// <summary>
		/// File extension information of the current image.
		/// </summary>
		/// <example></example>
		[Description( "Image file extension information." )]
		[Category( "Image Properties" )]
		[ReadOnly( true )]
		public string ImageFileExtension {
			get {
				return null;
			}
		}

		/// <summary>
		/// Size of file in bytes.
		/// </summary>
		[Description( "Image file byte size information." )]
		[Category( "Image Properties" )]
		[ReadOnly( true )]
		public long ImageFileSize {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Image format information of the current image.
		/// </summary>
		/// <example></example>
		[Description( "Image file format information." )]
		[Category( "Image Properties" )]
		[ReadOnly( true )]
		public ICImageFormat ImageFormat {
			get {
				return null;
			}
		}

		/// <summary>
		/// Rebinds the instance to another manager in place, so a grid bound to this object keeps
		/// the same reference.
		/// </summary>
		internal void SetImageProperties( ICImageManager imageManager ) {
			this.imageManager = imageManager;
		}
		
		/// <summary>
		/// Returns a string value representing the data members of ICImageProperties instance separated with '\r' and '\n' for each member.
		/// </summary>
		/// <returns>Returns a string containing the data members of ICImageProperties instance separated with '\r' and '\n' for each member.</returns>
		/// <example></example>
		public override string ToString() {
			return null;
		}
	}
}
