using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_DEVICEEVENT operations
	public class twDeviceEvent
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twDeviceEvent(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// get
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			// This is a placeholder that returns default(ReturnCode).
			return default(ReturnCode);
		}
	}
}
