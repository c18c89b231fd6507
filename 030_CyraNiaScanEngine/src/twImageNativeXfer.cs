/*
 * Fetches one image with the DG_IMAGE/DAT_IMAGENATIVEXFER Get triplet, writing the source's handle
 * into the caller's hbitmap. It then moves the owner's TwState by the result: XferDone or Cancel
 * give 7, and Failure gives 6.
 */
using System;
using System.Linq;
using CyraNia.ScanEngine.Enumerations;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_IMAGENATIVEXFER operations
	public class twImageNativeXfer
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twImageNativeXfer(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// transfer image from source
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get(ref IntPtr hbitmap)
		{
			
			CyraNia.ScanEngine.Enumerations.ReturnCode rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			try
			{
				rc = DllImports.twain_32.ImageTransfer(this.ParentObject.MsgPump.pOrigin, this.ParentObject.MsgPump.pDest, DataGroup.Image, DataArgumentTypes.ImageNativeXfer, Message.Get, ref hbitmap);
			}
			catch (Exception ex)
			{
				// An exception from the import is recorded and then cleared in the Visual Basic
				// error state. rc therefore stays Failure, and TwState becomes 6.
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			switch (rc)
			{
				case CyraNia.ScanEngine.Enumerations.ReturnCode.XferDone:
					this.ParentObject.TwState = 7;
					break;
				case CyraNia.ScanEngine.Enumerations.ReturnCode.Cancel:
					this.ParentObject.TwState = 7;
					break;
				case CyraNia.ScanEngine.Enumerations.ReturnCode.Failure:
					this.ParentObject.TwState = 6;
					break;
			}
			return rc;
		}
	}
}
