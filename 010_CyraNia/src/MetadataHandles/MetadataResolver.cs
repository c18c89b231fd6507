namespace MetadataHandles {
    using System;
    using System.Runtime.CompilerServices;
    class MetadataResolver {
        /// <summary>
        /// Module handle is taken from the first module of this assembly, so tokens passed to these
        /// methods must come from that module's metadata.
        /// </summary>
        static internal ModuleHandle CurrentModuleHandle = typeof (MetadataResolver).Assembly.GetModules()[0].ModuleHandle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal RuntimeTypeHandle GetTypeHandle (int token) {
            // Throws if the token is not a valid type token in that module.
            return CurrentModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal RuntimeFieldHandle GetFieldHandle (int token) {
            return CurrentModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataResolver () {
        }
    }
}
