namespace CyraNia.Core.Imaging
{
	/// <summary>
    /// The ICHideAnnotation class.
    /// Represents a hide annotation.
	/// </summary> 
	public class ICHideAnnotation : ICShapeAnnotation
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ICHideAnnotation()
		{
		}
	}
}
