/*
 * Reads and writes instance members by name through reflection, public or not, looking for a
 * property first and then a field of that name. Written values, and read values when a type is
 * given, pass through ConvertValue. A null target or empty name gives null or does nothing.
 */
using System;
using System.Collections;
using System.Reflection;

namespace ReflectionHelpers
{
    internal class ReflectionAccessor
    {
        private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        internal static object GetValue(object target, string name, Type type = null)
        {
            if (target == null || string.IsNullOrEmpty(name))
                return null;
            Type targetType = target.GetType();
            object value;
            PropertyInfo prop = targetType.GetProperty(name, MemberFlags);
            if (prop != null)
            {
                value = prop.GetValue(target, null);
            }
            else
            {
                // With no property or field of that name the result is null, the same as a member
                // holding null.
                FieldInfo field = targetType.GetField(name, MemberFlags);
                if (field == null)
                    return null;
                value = field.GetValue(target);
            }
            return type == null ? value : ConvertValue(value, type);
        }

        internal static void SetListItem(IList list, string name, object value)
        {
            if (list == null)
                return;
            // Every item gets the same value; an item lacking the member is skipped.
            foreach (object item in list)
                SetMemberValue(item, name, value);
        }

        internal static Type GetMemberType(object target, string name)
        {
            if (target == null || string.IsNullOrEmpty(name))
                return null;
            Type targetType = target.GetType();
            PropertyInfo prop = targetType.GetProperty(name, MemberFlags);
            if (prop != null)
                return prop.PropertyType;
            FieldInfo field = targetType.GetField(name, MemberFlags);
            return field != null ? field.FieldType : null;
        }

        internal static void SetMemberValue(object target, string name, object value)
        {
            if (target == null || string.IsNullOrEmpty(name))
                return;
            Type targetType = target.GetType();
            PropertyInfo prop = targetType.GetProperty(name, MemberFlags);
            // A read-only property falls through to a field lookup; without a field of that name
            // nothing is written.
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(target, ConvertValue(value, prop.PropertyType), null);
                return;
            }
            FieldInfo field = targetType.GetField(name, MemberFlags);
            if (field != null)
                field.SetValue(target, ConvertValue(value, field.FieldType));
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null || type == null || type.IsInstanceOfType(value))
                return value;
            // Nullable targets convert to their underlying type, so the string "5" for an int?
            // member becomes 5.
            Type targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (targetType.IsEnum)
            {
                // Names parse case-insensitively, so "red" matches Red; numbers map through
                // Enum.ToObject.
                if (value is string)
                    return Enum.Parse(targetType, (string)value, true);
                return Enum.ToObject(targetType, value);
            }
            // Unconvertible input throws, for example "abc" to int, and nothing here catches it.
            return Convert.ChangeType(value, targetType);
        }
    }
}
