/*
 * Holds a license request or reply as a data contract that uses the same thirteen wire names as
 * ErrorLogMessage, with "E" bound to LicenseText instead of ErrorText. Peers match on these Name
 * strings rather than on property names, so changing a Name breaks the exchange.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace IC.WS.LicenseManagerV5.Messaging
{
	[DataContract]
	public class LicenseMessage
	{
		[DataMember(Name = "P")]
		public string ProductName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// No member is marked IsRequired, so input that lacks any of these names still
		/// deserializes and leaves that property null.
		/// </summary>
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
		/// Typed as object, so any value stored here needs a runtime type the serializer
		/// recognises, or writing the message fails.
		/// </summary>
		[DataMember(Name = "R")]
		public object ResponseData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Uses the same wire name "E" as ErrorLogMessage.ErrorText, so both contracts have
		/// identical member names and differ only in the property behind this one.
		/// </summary>
		[DataMember(Name = "E")]
		public string LicenseText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
