using CyraNia.ScanEngine.DataStructures;
using System;
using System.Linq;
using System.Text;
using CyraNia.ScanEngine.Enumerations;

namespace CyraNia.ScanEngine
{
	// convenience methods for DAT_CUSTOMDSDATA operations
	public class twCustomDsData
	{
		
		// reference to the owner object
		private Twain ParentObject;
		
		public twCustomDsData(ref Twain Parent)
		{
			ParentObject = Parent;
		}
		
		// get a string from a data source
		public void Get()
		{
			byte b;
			CyraNia.ScanEngine.DataStructures.twCustomDsData CustomDs;
			System.IntPtr handle = System.IntPtr.Zero;
			int offset = 0;
			CyraNia.ScanEngine.Enumerations.ReturnCode rc;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			CustomDs = new CyraNia.ScanEngine.DataStructures.twCustomDsData();
			rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			offset = 0;
			
			// send operation triplet
			rc = DllImports.twain_32.CustomDsData(this.ParentObject.MsgPump.pOrigin, this.ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.CustomDSData, Message.Get, CustomDs);
			// On failure nothing is read, and LastCustomDsData becomes an empty string.
			if (rc == CyraNia.ScanEngine.Enumerations.ReturnCode.Success)
			{
				handle = DllImports.kernel32.GlobalLock(CustomDs.hData);
				
				// The loop stops at the first zero byte or after InfoLength bytes.
				// Each byte is mapped to one char, so it is read as single-byte text.
				for (uint i = 0;i < CustomDs.InfoLength;++i)
				{
					b = System.Runtime.InteropServices.Marshal.ReadByte(handle, offset);
					char c = System.Convert.ToChar(b);
					if (b == 0)
						break;
					sb.Append(c);
					offset = offset + 1;
				}
			}
			
			DllImports.kernel32.GlobalUnlock(CustomDs.hData);
			this.ParentObject.LastCustomDsData = sb.ToString();
		}
		
		// set a retrieved as a string from a data source
		public bool Set(string customDsData)
		{
			byte b;
			System.IntPtr handle = new System.IntPtr();
			CyraNia.ScanEngine.DataStructures.twCustomDsData CustomDs;
			int offset = 0;
			CyraNia.ScanEngine.Enumerations.ReturnCode rc;
			
			// From state 2 both the manager and the source are opened, so the settings can be sent
			// from a session that has not started yet.
			if (this.ParentObject.TwState == 2)
			{
				this.ParentObject.OperationTriplets.Control.Parent.OpenDsm();
				this.ParentObject.OperationTriplets.Control.Identity.OpenDs();
			}
			MyTrace.WriteLine("twCustomDsData.Set", ".", TraceLevelEnum.Information);
			if (this.ParentObject.TwState == 4)
			{
				MyTrace.WriteLine("twState = 4", TraceLevelEnum.Information);
			}
			else
			{
				MyTrace.WriteLine("twState <> 4", TraceLevelEnum.Information);
			}
			CustomDs = new CyraNia.ScanEngine.DataStructures.twCustomDsData();
			offset = 0;
			// translate the data back to an intptr
			handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(customDsData.Length);
			foreach (char c in customDsData)
			{
				b = System.Convert.ToByte(c);
				System.Runtime.InteropServices.Marshal.WriteByte(handle, offset, b);
				offset = offset + 1;
			}
			CustomDs.InfoLength = (uint) offset;
			CustomDs.hData = handle;
			rc = CyraNia.ScanEngine.Enumerations.ReturnCode.Failure;
			// send operation triplet
			rc = DllImports.twain_32.CustomDsData(this.ParentObject.MsgPump.pOrigin, this.ParentObject.MsgPump.pDest, DataGroup.Control, DataArgumentTypes.CustomDSData, Message.Set, CustomDs);
			// free the marshalled memory
			System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);

			// The buffer is freed right after the call, so the source must have copied the data
			// during the call.
			return this.ParentObject.OperationTriplets.Control.Status.RcCc("twCustomDsData.Set", rc, -1, true);
		}
	}
}
