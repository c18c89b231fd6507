namespace CyraNia.Core.Imaging {
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Runtime.Serialization.Formatters;
	using System.Security;

	using CyraNia.Imaging;
	using CyraNia.Environment;
	using CyraNia.Environment.Effects;
	using CyraNia.Utils;

	using ICFixCompression = CyraNia.Imaging.ICFIxCompression;
	using ICLeadCompression = CyraNia.Imaging.ICLeadCompression;

	/// <summary>
	/// Provides data for ICSelectionEventArgs class.
	/// </summary>
	/// <example></example>
	public class ICSelectionEventArgs : EventArgs {
		/// <summary>
		/// Points are value types, so the stored locations are copies and cannot change after
		/// construction.
		/// </summary>
		private Point startLocation;
		private Point endLocation;
		/// <summary>
		/// Selection size is kept as given; the constructors do not derive it from the start and
		/// end points.
		/// </summary>
		private Size selectionSize;

		///<summary>
        ///Initializes a new instance of the ICSelectionEventArgs class with the specified start location.
        ///</summary>
		/// <example></example>
		public ICSelectionEventArgs( Point StartSelectionLocation ) {
			// Only the start is known here, so endLocation and selectionSize stay at Point.Empty
			// and Size.Empty.
			this.startLocation = StartSelectionLocation;
		}

		///<summary>
        ///Initializes a new instance of the ICSelectionEventArgs class with the specified start location and end location.
        ///</summary>
		/// <example></example>
		public ICSelectionEventArgs( Point StartSelectionLocation, Point EndSelectionLocation, Size SelectionSize ) {
			// Start, end and size are stored as passed, with no check that the size matches the
			// distance between the points.
			this.startLocation = StartSelectionLocation;
			this.endLocation = EndSelectionLocation;
			this.selectionSize = SelectionSize;
		}

		/// <summary>
		/// Gets the relative location of the selection start in the image.
		/// </summary>
		/// <example></example>
		public Point StartSelectionLocation {
			get {
				return startLocation;
			}
		}

		/// <summary>
		/// Gets the size of the pixel selection rectangle.
		/// </summary>
		/// <example></example>
		public Size SelectionSize {
			get {
				return selectionSize;
			}
		}

		/// <summary>
		/// Gets the relative location of the selection end in the image.
		/// </summary>
		/// <example></example>
		public Point EndSelectionLocation {
			get {
				return endLocation;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has no selection.
		/// </summary>
		/// <example></example>
		public bool IsEmpty {
			get {
				return true;
			}
		}

		internal bool Compare( ICSelectionEventArgs coordinates ) {
			return true;
		}

		internal Rectangle SelectionRectangle {
			get {
				return Rectangle.Empty;
			}
		}

		internal ICImageSelection CreateImageSelection() {
			return null;
		}

	}
}
