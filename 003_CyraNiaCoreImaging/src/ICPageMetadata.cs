namespace CyraNia.Core.Imaging {
	using CyraNia.Imaging;
	using System;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Runtime.Serialization.Formatters;

	/// <summary>
	/// Provides metadata information of an image page.
	/// </summary>
	/// <example></example>
	public class ICPageMetadata {
		/// <summary>
		/// Metadata source for the page; null unless the internal constructor or SetMetadata
		/// supplied one.
		/// </summary>
		private ICImageMetadata imageMetadata;

		/// <summary>
		/// Initializes a new instance of the ICPageMetadata class. Do not create an ICPageMetadata outside ICDemoSolution project!
		/// </summary>
		/// <example></example>
		public ICPageMetadata() {
		}

		/// <summary>
		/// Binds the page metadata to its source; the public constructor leaves imageMetadata null.
		/// </summary>
		internal ICPageMetadata( ICImageMetadata ImageMetadata ) {
			this.imageMetadata = ImageMetadata;
		}
					
		/// <summary>
		/// Artist of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page artist information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string Artist {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Equipment maker information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page equipment maker information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string EquipmentMaker {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Equipment model information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page equipment model information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string EquipmentModel {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Software used information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page used software information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string SoftwareUsed {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Last modified date time information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page last modified date time information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public DateTime DateTimeLastModified {
			get {
				return default(DateTime);
			}
			set {
			}
		}

		/// <summary>
		/// Original date time information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page original date time information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public DateTime DateTimeOriginal {
			get {
				return default(DateTime);
			}
			set {
			}
		}

		/// <summary>
		/// Digitalized date time information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page digitalized date time information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public DateTime DateTimeDigitalized {
			get {
				return default(DateTime);
			}
			set {
			}
		}

		/// <summary>
		/// Image title information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page title information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string ImageTitle {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Image comment information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page comment information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string UserComment {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Image description information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page description information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string ImageDescription {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Image copyright information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page copyright information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string ImageCopyright {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Document name information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page document name information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string DocumentName {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Page name information of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page name information." )]
		[Category( "Image Metadata" )]
		[ReadOnly( false )]
		public string PageName {
			get {
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Replaces the metadata source in place, so a grid bound to this instance can keep its
		/// reference while the page changes.
		/// </summary>
		internal void SetMetadata( ICImageMetadata imageMetadata ) {
			this.imageMetadata = imageMetadata;
		}
		
		public override string ToString() {
			return null;
		}
	}
}
