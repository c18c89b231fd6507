/*
 * Drives the DAT_IDENTITY triplets that pick, open and close a data source for the owning Twain
 * object. Each triplet has a zero destination and carries MsgPump.pDest as the identity structure,
 * so it goes to the source manager and pDest is the record read or filled. OpenDs and CloseDS gate
 * on TwState, treating 4 as an open source and 3 as not open, while the query methods do not check
 * it. Each triplet's return code goes through Status.RcCc, which yields the bool returned.
 */
using System;
using CyraNia.ScanEngine.Enumerations;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_IDENTITY operations
	public class twIdentity
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twIdentity(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// close the data source
		public bool CloseDS()
		{
			
			MyTrace.WriteLine("twIdentity.CloseDS", ".", TraceLevelEnum.Information);
			
			// Only state 4 sends the close. State 3 reports success without a call, and any other
			// value, for example 2 or 5, returns false with no triplet sent.
			switch (ParentObject.TwState)
			{
				case 4:
					break;
				case 3:
					MyTrace.WriteLine("Not Open", ".", TraceLevelEnum.Information);
					return true;
				default:
					MyTrace.WriteLine("State error.", ".", TraceLevelEnum.Error);
					return false;
			}
			
			// send operation triplet
			CyraNia.ScanEngine.Enumerations.ReturnCode rc = DllImports.twain_32.Identity(this.ParentObject.MsgPump.pOrigin, System.IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Identity, Message.CloseDs, ParentObject.MsgPump.pDest);
			// The 3 passed here matches the state this method accepts as already closed, just as
			// OpenDs passes 4, the state it accepts as already open.
			return ParentObject.OperationTriplets.Control.Status.RcCc("twIdentity.CloseDS", rc, 3, false);
		}
		
		// retrieve the twIdentity stuff for the current selected data source
		public bool GetDefault()
		{
			
			MyTrace.WriteLine("twIdentity.GetDefault", ".", TraceLevelEnum.Information);
			
			// send operation triplet
			CyraNia.ScanEngine.Enumerations.ReturnCode rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			// pDest is handed over as the identity record, so the result lands in the same shared
			// structure that OpenDs later sends.
			rc = DllImports.twain_32.Identity(this.ParentObject.MsgPump.pOrigin, System.IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Identity, Message.GetDefault, ParentObject.MsgPump.pDest);
			return ParentObject.OperationTriplets.Control.Status.RcCc("twIdentity.GetDefault", rc, -1, false);
		}
		
		// retrieve the first twIdentity stuff in the collection
		public bool GetFirst()
		{
			
			MyTrace.WriteLine("twIdentity.GetFirst", ".", TraceLevelEnum.Information);
			
			// send operation triplet
			CyraNia.ScanEngine.Enumerations.ReturnCode rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			rc = DllImports.twain_32.Identity(this.ParentObject.MsgPump.pOrigin, System.IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Identity, Message.GetFirst, ParentObject.MsgPump.pDest);
			// GetFirst is the only query here that passes true to RcCc; GetNext, GetDefault and
			// UserSelect pass false.
			return ParentObject.OperationTriplets.Control.Status.RcCc("twIdentity.GetFirst", rc, -1, true);
		}
		
		// retrieve the next twIdentity stuff in the collection
		public bool GetNext()
		{
			
			MyTrace.WriteLine("twIdentity.GetNext", ".", TraceLevelEnum.Information);
			
			// send operation triplet
			CyraNia.ScanEngine.Enumerations.ReturnCode rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			rc = DllImports.twain_32.Identity(this.ParentObject.MsgPump.pOrigin, System.IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Identity, Message.GetNext, ParentObject.MsgPump.pDest);
			return ParentObject.OperationTriplets.Control.Status.RcCc("twIdentity.GetNext", rc, -1, false);
		}
		
		// open the data source manager
		public bool OpenDs()
		{
			
			MyTrace.WriteLine("twIdentity.OpenDs", ".", TraceLevelEnum.Information);
			
			// States up to 3 attempt the open, 4 counts as already open, and higher states fall
			// through to the error return.
			if (ParentObject.TwState <= 3)
			{
				CyraNia.ScanEngine.Enumerations.ReturnCode rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
				// surpress dialogs
				if (this.ParentObject.SurpressDialogs)
				{
					// send the message to the scanner window
					this.ParentObject.MsgPump.Start();
				}
				// send operation triplet
				rc = DllImports.twain_32.Identity(this.ParentObject.MsgPump.pOrigin, System.IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Identity, Message.OpenDs, ParentObject.MsgPump.pDest);
				// surpress dialogs
				if (this.ParentObject.SurpressDialogs)
				{
					// Runs under the same SurpressDialogs test as Start, so the pump is stopped
					// only when it was started above, whatever code the triplet returned.
					this.ParentObject.MsgPump.Stop();
				}
				return ParentObject.OperationTriplets.Control.Status.RcCc("twIdentity.OpenDs", rc, 4, true);
			}
			
			if (ParentObject.TwState == 4)
			{
				MyTrace.WriteLine("Data Soure already open.", ".", TraceLevelEnum.Information);
				return true;
			}
			
			MyTrace.WriteLine("State error.", ".", TraceLevelEnum.Error);
			return false;
		}
		
		// open the source selection dialog
		public bool UserSelect()
		{
			
			MyTrace.WriteLine("twIdentity.UserSelect", ".", TraceLevelEnum.Information);
			
			// send operation triplet
			CyraNia.ScanEngine.Enumerations.ReturnCode rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			// pDest receives the user's choice, so a following OpenDs opens the source picked in
			// the dialog.
			rc = DllImports.twain_32.Identity(this.ParentObject.MsgPump.pOrigin, System.IntPtr.Zero, DataGroup.Control, DataArgumentTypes.Identity, Message.UserSelect, ParentObject.MsgPump.pDest);
			return ParentObject.OperationTriplets.Control.Status.RcCc("twIdentity.UserSelect", rc, -1, false);
		}
	}
}
