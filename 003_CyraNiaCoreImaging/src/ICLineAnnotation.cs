namespace CyraNia.Core.Imaging
{
	/// <summary>
    /// The ICLineAnnotation class.
    /// Represents an line annotation.
	/// </summary> 
	public class ICLineAnnotation : ICShapeAnnotation
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ICLineAnnotation()
		{
		}
	}
}
