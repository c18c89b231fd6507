/*
 * Groups static helpers that read and write properties named by a string. They can get a value
 * with an optional Type, get a property's Type, and set a value on one object or across an IList.
 * A private helper converts a value to a given Type. When the type argument of GetValue is
 * omitted, it is null.
 */
using System;
using System.Collections;
namespace PropertyAccess {
    internal class PropertyAccessor {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object GetValue(Object source, System.String propertyName, System.Type type = null) { return default(Object); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetListValue(IList list, System.String propertyName, Object value) { }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetPropertyType(Object source, System.String propertyName) { return default(System.Type); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetValue(Object target, System.String propertyName, Object value) { }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Object ConvertValue(Object value, System.Type type) { return default(Object); }
    }
}
