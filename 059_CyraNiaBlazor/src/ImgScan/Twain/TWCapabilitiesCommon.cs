using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
namespace CyraNia.Blazor.ImgScan.Twain
{
    /// <summary>
    /// Provide the Get and Set methods for the CapabilityResult and Capabile.
    /// </summary>
    internal class TWCapabilitiesCommon
    {
        /// <summary>
        /// Return the property or field value.
        /// </summary>
        /// <param name="instance">The instance of the property or field.</param>
        /// <param name="name">The property or field's name.</param>
        /// <param name="type">The type to convert the value to, or null to return it unchanged.</param>
        internal static object GetValue(object instance, string name, Type type = null)
        {
            // Every reflection or conversion error is swallowed, so callers cannot tell "member
            // missing" from "conversion failed". Both come back as null.
            try
            {
                if (instance != null)
                {
                    Type instanceType = instance.GetType();
                    // Only public instance members are found with the default binding flags.
                    // Properties take precedence over fields of the same name.
                    PropertyInfo property = instanceType.GetProperty(name);
                    if (property != null)
                    {
                        if (type == null)
                            return property.GetValue(instance, null);
                        else
                            return ConvertToValueType(property.GetValue(instance, null), type);
                    }
                    else
                    {
                        FieldInfo field = instanceType.GetField(name);
                        if (field != null)
                        {
                            if (type == null)
                                return field.GetValue(instance);
                            else
                                return ConvertToValueType(field.GetValue(instance), type);
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Set the value for the property or field.
        /// </summary>
        /// <param name="instance">The instance of the property or field.</param>
        /// <param name="name">The property or field's name.</param>
        /// <param name="value">The value.</param>
        internal static void SetValue(object instance, string name, object value)
        {
            // There is no null check on instance, but the exception it causes is caught, so a null
            // instance is a silent no-op.
            try
            {
                Type instanceType = instance.GetType();
                PropertyInfo property = instanceType.GetProperty(name);
                if (property != null)
                {
                    // The value is converted to the member's declared type first, so an enum from
                    // this library can be written into a field of another enum or numeric type.
                    value = ConvertToValueType(value, property.PropertyType);
                    property.SetValue(instance, value, null);
                }
                else
                {
                    FieldInfo field = instanceType.GetField(name);
                    if (field != null)
                    {
                        value = ConvertToValueType(value, field.FieldType);
                        field.SetValue(instance, value);
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Using to Set the IList type property.
        /// </summary>
        /// <param name="list">The items to copy.</param>
        /// <param name="name">The list property's name.</param>
        /// <param name="value">The instance that holds the list property.</param>
        internal static void SetValue(IList list, string name, object value)
        {
            // Copies items instead of sharing the list instance, so later edits to the caller's
            // list do not reach the target.
            try
            {
                if (value != null)
                {
                    PropertyInfo property = value.GetType().GetProperty(name);
                    if (property != null)
                    {
                        IList targetList = property.GetValue(value, null) as IList;
                        if (targetList == null)
                            targetList = Activator.CreateInstance(property.PropertyType) as IList;
                        targetList.Clear();
                        // Assumes a generic list type. A non-generic property throws at [0], and
                        // the copy is skipped.
                        Type itemType = property.PropertyType.GetGenericArguments()[0];
                        if (list != null)
                        {
                            foreach (var item in list)
                            {
                                targetList.Add(ConvertToValueType(item, itemType));
                            }
                        }
                        else
                            targetList = null;
                        // Writes back even when the existing list was reused, so a new list or
                        // null always reaches the property.
                        property.SetValue(value, targetList, null);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Return the property or field's type.
        /// </summary>
        /// <param name="instance">The instance of the property or field.</param>
        /// <param name="name">The property or field's name.</param>
        internal static Type GetValueType(object instance, string name)
        {
            try
            {
                if (instance != null)
                {
                    Type instanceType = instance.GetType();
                    PropertyInfo property = instanceType.GetProperty(name);
                    if (property != null)
                        return property.PropertyType;
                    else
                    {
                        FieldInfo field = instanceType.GetField(name);
                        if (field != null)
                            return field.FieldType;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Convert the value to target type.
        /// </summary>
        /// <param name="value">Target value.</param>
        /// <param name="type">Target type.</param>
        private static object ConvertToValueType(object value, Type type)
        {
            Type targetType = type;
            // A null value is allowed only for nullable targets. For other types, a null goes on
            // to Convert and fails.
            if (targetType.IsGenericType
                && targetType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                    return null;
                targetType = Nullable.GetUnderlyingType(targetType);
            }
            if (targetType.IsEnum)
            {
                // Convert.ToInt32 allows a source enum, int or boxed number. For example, 3
                // becomes the member named for 3, or the first declared name if no member has that
                // value.
                string name = Enum.GetName(targetType, Convert.ToInt32(value));
                if (name == null)
                {
                    string[] names = Enum.GetNames(targetType);
                    if (names.Length != 0)
                        name = names[0];
                }
                // Enum.Parse throws only for an enum with no members, because name is then null.
                value = Enum.Parse(targetType, name, false);
            }

            // For enum targets this returns the already-typed value unchanged. Otherwise it
            // applies normal IConvertible rules, for example a double 300.0 becomes a float 300.
            return Convert.ChangeType(value, targetType);
        }
    }
}
