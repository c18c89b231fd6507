using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_IMAGELAYOUT operations
	public class twImageLayout
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twImageLayout(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// retrieve current settings
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			// This does nothing and always returns default(ReturnCode), the enum's zero value; no
			// triplet is sent.
			return default(ReturnCode);
		}
		
		// retrieve default settings
		public CyraNia.ScanEngine.Enumerations.ReturnCode GetDefault()
		{
			// This is a placeholder that returns default(ReturnCode).
			return default(ReturnCode);
		}
		
		// establish initial settings
		public CyraNia.ScanEngine.Enumerations.ReturnCode Set()
		{
			// No layout is sent, so callers cannot count on any setting taking effect.
			return default(ReturnCode);
		}
		
		// restore recently provided settings
		public CyraNia.ScanEngine.Enumerations.ReturnCode Reset()
		{
			// This is a placeholder that returns default(ReturnCode).
			return default(ReturnCode);
		}
	}
}
