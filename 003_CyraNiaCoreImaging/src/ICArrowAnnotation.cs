namespace CyraNia.Core.Imaging
{
	/// <summary>
    /// The ICArrowAnnotation class.
    /// Represents an arrow annotation.
	/// </summary> 
	public class ICArrowAnnotation : ICShapeAnnotation
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ICArrowAnnotation()
		{
		}
	}
}
