/*
 * Reads and writes public instance properties or fields by name through reflection, trying a
 * property first and then a field of the same name. Written values, and read values when a target
 * type is given, pass through ConvertValue to the member's type. Every public method swallows all
 * exceptions, so an unknown name, a failed conversion or a null source ends silently, and the
 * readers return null.
 */
using System.Collections;
using System.Reflection;

namespace CyraNia.Blazor.UI.Utilities {

    internal class ICReflectionExtension
    {

        /// <summary>
        /// Returns null for a null source, an unknown name or any exception, and callers cannot
        /// tell that apart from a member whose value is null.
        /// </summary>
        internal static object GetMemberValue(object source, string memberName, System.Type targetType = null)
        {
            try
            {
                if (source != null)
                {
                    var sourceType = source.GetType();

                    var property = sourceType.GetProperty(memberName);

                    if (property != null)
                    {
                        if (targetType == null)
                        {
                            return property.GetValue(source, null);
                        }
                        else
                        {
                            return ConvertValue(property.GetValue(source, null), targetType);
                        }
                    }

                    var field = sourceType.GetField(memberName);

                    if (field != null)
                    {
                        if (targetType == null)
                        {
                            return field.GetValue(source);
                        }
                        else
                        {
                            return ConvertValue(field.GetValue(source), targetType);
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
        /// Fills a generic list property with items converted to its element type. It reuses the
        /// list the property returns, or creates one of the property's declared type, then writes
        /// the list back. Null items empties the old list and sets the property to null.
        /// </summary>
        internal static void SetListProperty(IList items, string propertyName, object target)
        {
            try
            {
                if (target != null)
                {
                    var targetType = target.GetType();
                    var property = targetType.GetProperty(propertyName);
                    if (property != null)
                    {
                        var list = property.GetValue(target, null) as IList;

                        if (list == null)
                        {
                            // Creating the list needs a concrete type with a parameterless
                            // constructor; a property declared as an interface throws here.
                            list = Activator.CreateInstance(property.PropertyType) as IList;
                        }

                        // A non-generic list type has no generic arguments, so this index throws
                        // before anything is changed.
                        var itemType = property.PropertyType.GetGenericArguments()[0];

                        // Every item is converted before the list is touched, so a failed
                        // conversion also leaves the target unchanged.
                        var converted = items == null ? null : items.Cast<object>().Select(item => ConvertValue(item, itemType)).ToList();

                        // Clearing runs even for null items, so a list object shared elsewhere is
                        // emptied before the property is nulled.
                        list.Clear();

                        if (items != null)
                        {
                            foreach (var item in converted)
                            {
                                list.Add(item);
                            }
                        }
                        else
                        {
                            list = null;
                        }

                        // This write-back is what attaches a newly created list. If the property
                        // has no setter, it throws after the existing list has already been
                        // refilled.
                        property.SetValue(target, list, null);
                    }

                }
            }
            catch
            {
            }
        }


        internal static Type GetMemberType(object source, string memberName)
        {
            try
            {
                if (source != null)
                {
                    var sourceType = source.GetType();
                    var property = sourceType.GetProperty(memberName);

                    if (property != null)
                    {
                        return property.PropertyType;
                    }

                    var field = sourceType.GetField(memberName);

                    if (field != null)
                    {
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
        /// Converts before setting, so a failed conversion leaves the member unchanged; a null
        /// target throws on GetType and is swallowed.
        /// </summary>
        internal static void SetMemberValue(object target, string memberName, object value)
        {
            try
            {
                var targetType = target.GetType();
                var property = targetType.GetProperty(memberName);

                if (property != null)
                {
                    value = ConvertValue(value, property.PropertyType);
                    property.SetValue(target, value, null);
                }
                else
                {
                    var field = targetType.GetField(memberName);

                    if (field != null)
                    {
                        value = ConvertValue(value, field.FieldType);
                        field.SetValue(target, value);
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Nullable&lt;T&gt; accepts null and otherwise converts to T. Enums are parsed
        /// case-sensitively from the value's string, so both a name such as "B" and a number such
        /// as 2 (read as "2") work. A null value fails on ToString for a plain enum, and
        /// Convert.ChangeType throws for any other value-type target.
        /// </summary>
        private static object ConvertValue(object value, Type targetType)
        {
            Type type = targetType;

            if (type.IsGenericType
                && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    return null;
                }

                type = Nullable.GetUnderlyingType(type);
            }

            if (type.IsEnum)
            {
                value = Enum.Parse(type, value.ToString(), false);
            }

            return Convert.ChangeType(value, type);
        }
    }

}
