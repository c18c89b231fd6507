/*
 * Runs the DG_IMAGE/DAT_IMAGEFILEXFER Get triplet through the same ImageTransfer import used for
 * native transfers, then updates the owner's TwState from the result. XferDone or Cancel set it to
 * 7, Failure sets it to 6, and any other code leaves it unchanged.
 */
using System;
using System.Linq;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_IMAGEFILEXFER operations
	public class twImageFileXfer
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twImageFileXfer(ref Twain Parent)
		{
			ParentObject= Parent;
		}
		
		// transfer image from source
		public CyraNia.ScanEngine.Enumerations.ReturnCode Get()
		{
			
			CyraNia.ScanEngine.Enumerations.ReturnCode rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			CyraNia.ScanEngine.DataStructures.twIdentity origin = this.ParentObject.MsgPump.pOrigin;
			CyraNia.ScanEngine.DataStructures.twIdentity dest = this.ParentObject.MsgPump.pDest;
			int dg = ((int) CyraNia.ScanEngine.Enumerations.DataGroup.Image);
			int dat = ((int) CyraNia.ScanEngine.Enumerations.DataArgumentTypes.ImageFileXfer);
			int msg = ((int) CyraNia.ScanEngine.Enumerations.Message.Get);
			// This is the handle slot the import requires. Its value after the call is not passed
			// back, so callers receive only the return code.
			IntPtr hbitmap = IntPtr.Zero;
			
			// send operation triplet
			rc = CyraNia.ScanEngine.DllImports.twain_32.ImageTransfer(origin, dest, (CyraNia.ScanEngine.Enumerations.DataGroup) dg, (CyraNia.ScanEngine.Enumerations.DataArgumentTypes) dat, (CyraNia.ScanEngine.Enumerations.Message) msg, ref hbitmap);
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
			// Returned as given, so callers can tell Cancel from XferDone even though both set
			// state 7.
			return rc;
		}
	}
}
