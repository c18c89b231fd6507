namespace CyraNia.Core.Imaging
{
	using CyraNia.Imaging;

	/// <example></example>
	public class ICOutlinePage
	{
		private int pageNumber;
		private string pageLabel;

		/// <summary>
		/// Location within the destination page, stored as whole numbers.
		/// </summary>
		private int locationX;
		private int locationY;
		/// <summary>
		/// Zoom factor for the destination, exposed through the Z property.
		/// </summary>
		private int zoomFactor;
		/// <summary>
		/// Gets or sets the page number.
		/// </summary>
		/// <value>The page number.</value>
		/// <example></example>
		public int PageNumber
		{
			get
			{
				return default(int);
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the page label.
		/// </summary>
		/// <value>The page label.</value>
		/// <example></example>
		public string PageLabel
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the X value of location
		/// </summary>
		public int X
		{
			get
			{
				return default(int);
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the Y value of location
		/// </summary>
		public int Y
		{
			get
			{
				return default(int);
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the Zoom factor
		/// </summary>
		public int Z
		{
			get
			{
				return default(int);
			}
			set
			{
			}
		}
	}
}
