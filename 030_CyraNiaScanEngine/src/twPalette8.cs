/*
 * Provides DAT_PALETTE8 Get, GetDefault, Set and Reset methods on the owning Twain object; each
 * returns default(ReturnCode) and sends no triplet.
 */
using CyraNia.ScanEngine.Enumerations;
using CyraNia.ScanEngine.DataStructures;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_PALETTE8 operations
	public class twPalette8
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		/// <summary>
		/// Keeps the owner reference in the same way as the other triplet wrappers in this
		/// namespace.
		/// </summary>
		public twPalette8(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			
			return default(ReturnCode);
		}
		
		public CyraNia.ScanEngine.Enumerations.ReturnCode GetDefault()
		{
			
			return default(ReturnCode);
		}
		
		public CyraNia.ScanEngine.Enumerations.ReturnCode Set()
		{
			
			return default(ReturnCode);
		}

		public CyraNia.ScanEngine.Enumerations.ReturnCode Reset()
		{
			
			return default(ReturnCode);
		}
	}
}
