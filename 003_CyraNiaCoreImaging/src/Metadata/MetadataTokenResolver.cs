/*
 * Converts integer metadata tokens into runtime type and field handles, resolving each against one
 * module handle cached in a static field.
 */
using System;
using System.Runtime.CompilerServices;

namespace CyraNia.Core.Imaging.Metadata
{
	internal class MetadataTokenResolver
	{
		/// <summary>
		/// Set at type initialization from the first module of this class's assembly, so tokens
		/// passed in must come from that module.
		/// </summary>
		internal static ModuleHandle Module = typeof(MetadataTokenResolver).Assembly.GetModules()[0].ModuleHandle;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return Module.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return Module.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataTokenResolver()
		{
		}
	}
}
