using System;
using System.Runtime.CompilerServices;

namespace Internal.Metadata
{
    class MetadataHandleResolver
    {
        /// <summary>
        /// Resolved once per type load from the first module of this assembly; tokens below are
        /// only meaningful against that module.
        /// </summary>
        internal static ModuleHandle ModuleHandle = typeof(MetadataHandleResolver).Assembly.GetModules()[0].ModuleHandle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            // Throws if the token does not name a type in this module.
            return ModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(int token)
        {
            return ModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
    }
}
