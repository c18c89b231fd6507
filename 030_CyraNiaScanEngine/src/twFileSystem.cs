/*
 * Exposes each DG_CONTROL/DAT_FILESYSTEM message as its own method on the owning Twain object.
 * Every method sends one triplet from MsgPump.pOrigin to MsgPump.pDest with the caller's
 * twFileSystem structure and hands back the raw return code. None of them checks TwState, writes a
 * trace or passes the code through Status.RcCc, so the caller decides what a non-success result
 * means. A directory listing follows the order GetFirstFile, then GetNextFile repeatedly, then
 * GetClose.
 */
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_FILESYSTEM operations
	public class twFileSystem
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		/// <summary>
		/// Keeps the shared Twain owner. The origin and destination identities are read from its
		/// MsgPump on every call rather than stored here, so a source opened after construction is
		/// still the one addressed.
		/// </summary>
		public twFileSystem(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// have the Data Source select an “automatic capture directory”
		public CyraNia.ScanEngine.Enumerations.ReturnCode AutomaticCaptureDirectory(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			// Every method below has this call shape and differs only in the Message value, so
			// adding another file-system message means copying this line and changing that
			// argument.
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.AutomaticCaptureDirectory, FileSystem);
		}
		
		// change the current directory
		public CyraNia.ScanEngine.Enumerations.ReturnCode ChangeDirectory(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			// No path or state check is made locally, so any rejection reaches the caller only as
			// the return code.
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.ChangeDirectory, FileSystem);
		}
		
		// copy the current file
		public CyraNia.ScanEngine.Enumerations.ReturnCode Copy(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.Copy, FileSystem);
		}
		
		// create a new directory in the current directory
		public CyraNia.ScanEngine.Enumerations.ReturnCode CreateDirectory(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.CreateDirectory, FileSystem);
		}
		
		// delete the specified file
		public CyraNia.ScanEngine.Enumerations.ReturnCode Delete(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			// Delete, like Rename and FormatMedia, changes data on the device in a single call,
			// with no confirmation step in this class.
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.Delete, FileSystem);
		}
		
		// format the specified media
		public CyraNia.ScanEngine.Enumerations.ReturnCode FormatMedia(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.FormatMedia, FileSystem);
		}
		
		// free up any resources held for the enumeration
		public CyraNia.ScanEngine.Enumerations.ReturnCode GetClose(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			// Ends a listing started by GetFirstFile. Call it after the last GetNextFile so the
			// source can let go of what it holds for the enumeration.
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.GetClose, FileSystem);
		}
		
		// get information about the specified file
		public CyraNia.ScanEngine.Enumerations.ReturnCode GetInfo(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.GetInfo, FileSystem);
		}
		
		// start enumerating the current directory
		public CyraNia.ScanEngine.Enumerations.ReturnCode GetFirstFile(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.GetFirstFile, FileSystem);
		}
		
		// get the next filename found by the previous DG_CONTROL/DAT_FILESYSTEM/MSG_GETFIRSTFILE
		public CyraNia.ScanEngine.Enumerations.ReturnCode GetNextFile(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			// Only meaningful after a GetFirstFile on the same source. The position in the listing
			// is kept by the source, because this class stores no state between calls.
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.GetNextFile, FileSystem);
		}
		
		// rename a file in the current directory
		public CyraNia.ScanEngine.Enumerations.ReturnCode Rename(ref CyraNia.ScanEngine.DataStructures.twFileSystem FileSystem)
		{
			return DllImports.twain_32.FileSystem(ParentObject.MsgPump.pOrigin, ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.FileSystem, Message.Rename, FileSystem);
		}
	}
}
