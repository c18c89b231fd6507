namespace CyraNia.Core.Imaging
{
	/// <summary>
    /// The ICEllipseAnnotation class.
    /// Represents an ellipse annotation.
	/// </summary> 
	public class ICEllipseAnnotation : ICShapeAnnotation
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ICEllipseAnnotation()
		{
		}
	}
}
