namespace CyraNia.Core.Imaging
{
	/// <summary>
    /// The ICHighlightAnnotation class.
    /// Represents a highlight annotation.
	/// </summary> 
	public class ICHighlightAnnotation : ICShapeAnnotation
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ICHighlightAnnotation()
		{
		}
	}
}
