namespace CyraNia.Core.Imaging
{
	/// <summary>
	/// The abstract ICImageAnnotation class.
	/// Represents an image annotation.
	/// </summary>
	public abstract class ICImageAnnotation : ICAnnotationObject
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		protected ICImageAnnotation()
		{
		}
	}
}
