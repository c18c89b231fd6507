/*
 * Groups a list of TraceItem entries under a key, alongside two flags for process and
 * operating-system bitness, as one data contract.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace IC.WS.LicenseManagerV5.Messaging
{
	[DataContract]
	public class TraceItems
	{
		[DataMember]
		public string Key
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember]
		public bool Is64BitProc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember]
		public bool Is64BitOS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// There is no initializer, and data contract deserialization does not run constructors, so
		/// Items stays null unless it is set or present in the input.
		/// </summary>
		[DataMember]
		public List<TraceItem> Items
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
