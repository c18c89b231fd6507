/*
 * Declares internal extension methods on System.Enum that yield sequences of Enum values. The two
 * visible entry points take a single enum value and are called with extension syntax, such as
 * someValue.GetFlagMembers(), once EnumExtensions is imported. Two private helpers take either a
 * value with an array of candidate members or an enum Type.
 */
using System;
using System.Collections.Generic;
namespace EnumExtensions {
    internal static class EnumHelpers {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.IEnumerable<System.Enum> GetFlagMembers(this System.Enum value) { return default(System.Collections.Generic.IEnumerable<System.Enum>); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Collections.Generic.IEnumerable<System.Enum> GetEnumMembers(this System.Enum value) { return default(System.Collections.Generic.IEnumerable<System.Enum>); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.IEnumerable<System.Enum> GetMembers(System.Enum value, System.Enum[] values) { return default(System.Collections.Generic.IEnumerable<System.Enum>); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static System.Collections.Generic.IEnumerable<System.Enum> GetValues(System.Type enumType) { return default(System.Collections.Generic.IEnumerable<System.Enum>); }
    }
}
