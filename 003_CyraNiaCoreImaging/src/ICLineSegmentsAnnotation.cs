namespace CyraNia.Core.Imaging
{
	/// <summary>
	/// The ICLineSegmentsAnnotation class.
	/// Represents an line segments annotation.
	/// </summary> 
	public class ICLineSegmentsAnnotation : ICShapeAnnotation
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ICLineSegmentsAnnotation()
        {
        }

	}
}
