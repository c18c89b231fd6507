using System;

namespace CyraNia.Plugins.XPS.Shared
{
	/// <summary>
	/// Raised when a page of the document could not be parsed for rendering.
	/// </summary>
	public class ImageParseFailedException : Exception
	{
		/// <summary>
		/// The page that failed, 1-based.
		/// </summary>
		public int PageNumber { get; private set; }

		public ImageParseFailedException(string message, int pageNumber, Exception innerException)
			: base(message, innerException)
		{
			PageNumber = pageNumber;
		}
	}
}
