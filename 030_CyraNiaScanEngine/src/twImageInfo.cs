using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_IMAGEINFO operations
	public class twImageInfo
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twImageInfo(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// retrieve image attributes
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get(DataStructures.twImageInfo ImageInfo)
		{
			int msg = ((int) Message.Get);
			// The state is not changed, and the raw return code goes back to the caller, who must
			// check it before reading ImageInfo.
			return DllImports.twain_32.ImageInfo(this.ParentObject.MsgPump.pOrigin, this.ParentObject.MsgPump.pDest, DataGroup.Image, DataArgumentTypes.ImageInfo, (Message) msg, ImageInfo);
		}
	}
}
