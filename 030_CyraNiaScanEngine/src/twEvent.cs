using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience method for DAT_EVENT operations
	public class twEvent
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twEvent(ref Twain Parent)
		{
			ParentObject = Parent;
		}

		// event processing for macinotsh
		public CyraNia.ScanEngine.Enumerations.ReturnCode ProcessEvent()
		{
			// This is a placeholder that returns default(ReturnCode).
			return default(ReturnCode);
		}
	}
}
