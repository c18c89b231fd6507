using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_JPEGCOMPRESSION operations
	public class twJpegCompression
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twJpegCompression(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// retrieve current settings
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			// This does nothing and always returns default(ReturnCode); no triplet is sent.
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
			// No compression setting is sent to the source.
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
