using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.Security;
using System.Runtime.CompilerServices;

namespace Metadata
{
    class MetadataHandleResolver
    {
        /// <summary>
        /// NoInlining keeps this as a distinct call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return ExecutingModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(int token)
        {
            return ExecutingModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        /// <summary>
        /// Tokens resolve only against the first module of this class's assembly, so tokens from
        /// other modules give wrong handles or throw.
        /// </summary>
        internal static ModuleHandle ExecutingModuleHandle = typeof(MetadataHandleResolver).Assembly.GetModules()[0].ModuleHandle;
    }
}
