using System;
using System.Reflection;

namespace CyraNia.Blazor.Utilities
{
    /// <summary>
    /// Reads and writes a named public property of a device object that is known only at run time.
    /// A null object has no properties: reads give the default value, writes do nothing.
    /// </summary>
    public static class DynamicReflection
    {
        public static T Invoke<T>(object item, string propertyName)
        {
            object value = Invoke(item, propertyName);
            return value is T result ? result : default(T);
        }

        public static object Invoke(object item, string propertyName)
        {
            PropertyInfo property = item?.GetType().GetProperty(propertyName);
            return property != null && property.CanRead ? property.GetValue(item, null) : null;
        }

        public static void Invoke(object item, string propertyName, object value)
        {
            PropBool(value, propertyName, item);
        }

        /// <summary>
        /// Writes value to the named property of item; true when the item has such a writable property.
        /// </summary>
        public static bool PropBool(object value, string propertyName, object item)
        {
            PropertyInfo property = item?.GetType().GetProperty(propertyName);
            if (property == null || !property.CanWrite)
            {
                return false;
            }
            property.SetValue(item, value, null);
            return true;
        }
    }
}
