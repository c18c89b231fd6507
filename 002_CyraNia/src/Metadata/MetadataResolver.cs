using System;

namespace Metadata
{
	internal class MetadataResolver
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetTypeHandle(int token)
		{
			// The token must be a type token in that module.
			return CurrentModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle GetFieldHandle(int token)
		{
			// The token must be a field token in that module.
			return CurrentModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		/// <summary>
		/// Takes the assembly's first module, so tokens passed in must come from that module's
		/// metadata.
		/// </summary>
		internal static ModuleHandle CurrentModuleHandle = typeof(MetadataResolver).Assembly.GetModules()[0].ModuleHandle;
	}
}
