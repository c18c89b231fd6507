using System.Linq;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_IMAGEMEMXFER operations
	public class twImageMemXfer
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twImageMemXfer(ref Twain Parent)
		{
			ParentObject= Parent;
		}
		
		// transfer image from source
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			// No memory transfer happens here, and TwState is never updated.
			return default(ReturnCode);
		}
	}
}
