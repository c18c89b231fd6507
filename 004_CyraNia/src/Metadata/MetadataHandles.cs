using System;
using System.Runtime.CompilerServices;
using System.Reflection;

#pragma warning disable 1591

namespace Metadata
{
	internal class MetadataHandles
	{
		/// <summary>
		/// Only the first module of the assembly is used, so tokens must come from that module; a
		/// token from another module or of the wrong kind makes the lookup throw.
		/// </summary>
		internal static ModuleHandle HostModule = typeof(MetadataHandles).Assembly.GetModules()[0].ModuleHandle;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetTypeHandleFromToken(int token)
		{
			return HostModule.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle GetFieldHandleFromToken(int token)
		{
			return HostModule.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataHandles()
		{
		}
	}
}
