using CyraNia.ScanEngine.Enumerations;
using CyraNia.ScanEngine.DataStructures;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_GRAYRESPONSE operations
	public class twGreyResponse
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twGreyResponse(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		/// <summary>
		/// Both members return default(ReturnCode) without sending a triplet.
		/// </summary>
		public CyraNia.ScanEngine.Enumerations.ReturnCode Reset()
		{
			return default(ReturnCode);
		}
		
		public CyraNia.ScanEngine.Enumerations.ReturnCode Set()
		{
			return default(ReturnCode);
		}
	}
}
