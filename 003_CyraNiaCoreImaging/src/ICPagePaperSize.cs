namespace CyraNia.Core.Imaging {
	using CyraNia.Imaging;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Runtime.Serialization.Formatters;

	/// <summary>
	/// Provides paper size information of an image page.
	/// </summary>
	/// <example></example>
	public class ICPagePaperSize {
		/// <summary>
		/// Paper size source for the page; null unless the internal constructor or
		/// SetPaperSizeProperties supplied one.
		/// </summary>
		private ICImagePaperSize imagePaperSize;

		/// <summary>
		/// Initializes a new instance of the ICPagePaperSize class. Do not create an ICPagePaperSize outside ICDemoSolution project!
		/// </summary>
		/// <example></example>
		public ICPagePaperSize() {
		}

		/// <summary>
		/// Binds the page to its paper size source; the public constructor leaves imagePaperSize
		/// null.
		/// </summary>
		internal ICPagePaperSize( ICImagePaperSize ImagePaperSize ) {
			this.imagePaperSize = ImagePaperSize;
		}
			
		/// <summary>
		/// X-size of paper inches. 
		/// <para>
		/// Note: The X-size of paper in inches with actual DPI resolution.
		/// </para>
		/// </summary>
		/// <example></example>
		[Description( "Image page X paper inches information." )]
		[Category( "Image Page Paper Information" )]
		[ReadOnly( true )]
		public double PaperInchesX {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Y-size of paper inches. 
		/// <para>
		/// Note: The Y-size of paper in inches with actual DPI resolution.
		/// </para>
		/// </summary>
		/// <example></example>
		[Description( "Image page Y paper inches information." )]
		[Category( "Image Page Paper Information" )]
		[ReadOnly( true )]
		public double PaperInchesY {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Paper name of actual image page.
		/// </summary>
		/// <example></example>
		[Description( "Image page paper name information." )]
		[Category( "Image Page Paper Information" )]
		[ReadOnly( true )]
		public string PaperName {
			get {
				return null;
			}
		}

		/// <summary>
		/// X-size of paper centimeters. 
		/// <para>
		/// Note: The X-size of paper in centimeters with actual DPI resolution.
		/// </para>
		/// </summary>
		/// <example></example>
		[Description( "Image page X paper centimeters information." )]
		[Category( "Image Page Paper Information" )]
		[ReadOnly( true )]
		public double PaperCmX {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Y-size of paper centimeters. 
		/// <para>
		/// Note: The Y-size of paper in centimeters with actual DPI resolution.
		/// </para>
		/// </summary>
		/// <example></example>
		[Description( "Image page Y paper centimeters information." )]
		[Category( "Image Page Paper Information" )]
		[ReadOnly( true )]
		public double PaperCmY {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Replaces the paper size source in place, so one instance can follow the current page.
		/// </summary>
		internal void SetPaperSizeProperties( ICImagePaperSize imagePaperSize ) {
			this.imagePaperSize = imagePaperSize;
		}
		
		public override string ToString() {
			return null;
		}
	}
}
