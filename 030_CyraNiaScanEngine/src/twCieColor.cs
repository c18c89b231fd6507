using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_CIECOLOR operations
	public class twCieColor
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twCieColor(ref Twain Parent)
		{
			ParentObject = Parent;
		}

		// get the enumeration
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			// This is a placeholder that returns default(ReturnCode).
			return default(ReturnCode);
		}
	}
}
