/*
 * Holds an error report as a data contract with thirteen members, each written under a short wire
 * name such as "P" or "ED" instead of its property name. Peers match on these Name strings, so
 * changing one breaks the exchange, while renaming a property does not.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace IC.WS.LicenseManagerV5.Messaging
{
	[DataContract]
	public class ErrorLogMessage
	{
		/// <summary>
		/// No Order is set, so members are written in ordinal order of their wire names: C, CK, E,
		/// ED, ID, M, MUV, P, R, RK, RL, USR, VD.
		/// </summary>
		[DataMember(Name = "P")]
		public string ProductName
		{
			// NoInlining only stops the JIT from inlining the accessor; it has no effect on the
			// serialized form.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "C")]
		public string CustomerName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "M")]
		public string MachineName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "CK")]
		public string ChecksumKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "RK")]
		public string RegistrationKey
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "RL")]
		public string ReleaseLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "ED")]
		public string ErrorDetails
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "VD")]
		public string VersionDescription
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "ID")]
		public string RequestId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "USR")]
		public string UserName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "MUV")]
		public string MinimumVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Typed as object, so the serializer must recognise the runtime type of whatever is stored
		/// here, or serialization fails for that value.
		/// </summary>
		[DataMember(Name = "R")]
		public object ResponseData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[DataMember(Name = "E")]
		public string ErrorText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
