/*
 * Holds one trace entry as a data contract: an integer type code plus class, method and value
 * strings.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace IC.WS.LicenseManagerV5.Messaging
{
	[DataContract]
	public class TraceItem
	{
		/// <summary>
		/// These DataMember attributes set no Name, so each property name is its wire name and
		/// renaming a property changes the format.
		/// </summary>
		[DataMember]
		public int ItemType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember]
		public string ItemClass
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember]
		public string ItemMethod
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember]
		public string ItemValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
