using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_EXTIMAGEINFO operations
	public class twExtImageInfo
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twExtImageInfo(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// retrieve image attributes
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			// This is a placeholder that returns default(ReturnCode).
			return default(ReturnCode);
		}
	}
}
