/*
 * Copies property values from one object onto another by reflection, matching public and
 * non-public instance properties by name. Copy<T> builds a new T and fills it, while the
 * two-argument Copy fills an existing target. Both assign values of the same type directly,
 * convert between enum types through ConvertTo, rebuild collections item by item through
 * CopyCollection, and recurse into other members. The recursion always runs through the
 * two-argument Copy, so nested objects and collection items follow its rules rather than those of
 * Copy<T>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;

namespace CyraNia.Blazor.Utilities.Reflection
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// T needs a public parameterless constructor, since Activator.CreateInstance&lt;T&gt;
        /// builds the result. Properties are read from the runtime type of parent, so a derived
        /// instance passed as T lists extra properties, but these are copied only if T declares
        /// them too.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public static T Copy<T>(this T parent)
        {
            var child = Activator.CreateInstance<T>();
            Type parentType = parent.GetType();
            Type childType = child.GetType();

            // 1. Copy properties
            foreach (PropertyInfo parentProperty in parentType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Write-only properties are skipped because there is no value to read.
                if (parentProperty.CanRead)
                {
                    // Lookup on the target is by name only; a source property with no counterpart
                    // or no setter leaves the target at its constructed default.
                    PropertyInfo childProperty = childType.GetProperty(parentProperty.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (childProperty != null && childProperty.CanWrite)
                    {
                        // Enum pairs pass even when the two enum types differ; the value then goes
                        // through ConvertTo, which maps by underlying number rather than by name.
                        if (childProperty.PropertyType == parentProperty.PropertyType || (childProperty.PropertyType.IsEnum && parentProperty.PropertyType.IsEnum))
                        {
                            if (!childProperty.PropertyType.IsEnum)
                            {
                                childProperty.SetValue(child, parentProperty.GetValue(parent, null), null);
                            }
                            else
                            {
                                // Enum
                                childProperty.SetValue(child, ConvertTo(parentProperty.GetValue(parent, null), childProperty.PropertyType), null);
                            }

                        }
                        else
                        {
                            // Complex Type
                            var parentValue = parentProperty.GetValue(parent, null);
                            // A null source value is not copied, so the target keeps whatever its
                            // constructor set.
                            if (parentValue != null)
                            {
                                var childValue = childProperty.GetValue(child, null);
                                if (childValue == null)
                                {
                                    // A null target member is replaced by a fresh instance of the
                                    // declared property type, which needs a public parameterless
                                    // constructor.
                                    childValue = Activator.CreateInstance(childProperty.PropertyType);
                                }
                                // Collections are recognised by namespace text, so types from
                                // System.Collections and System.Collections.Generic both take this
                                // path.
                                if (parentProperty.PropertyType.Namespace.Contains("System.Collections"))
                                {
                                    // 1. List
                                    CopyCollection(parentValue, childValue);
                                    childProperty.SetValue(child, childValue, null);
                                }
                                else
                                {
                                    // The instance is attached before it is filled; for a
                                    // reference type the following Copy still reaches it through
                                    // the same reference.
                                    childProperty.SetValue(child, childValue, null);
                                    parentValue.Copy(childValue);
                                }
                            }
                        }
                    }
                }
            }
            return child;
        }
        /// <summary>
        /// Both values must implement IList. Each source item becomes a new instance of the target
        /// list's first generic argument, filled by the two-argument Copy. Example: a source
        /// List&lt;A&gt; with three items yields a target List&lt;B&gt; of three new B objects,
        /// each with the same-named properties copied from its A.
        /// </summary>
        static void CopyCollection(object parentValue, object childValue)
        {
            IList toCopy = parentValue as IList;
            IList list = childValue as IList;
            // Clearing first means existing target items are replaced, not merged.
            list.Clear();
            Type type = list.GetType().GetGenericArguments()[0];
            foreach (var objItem in toCopy)
            {
                var item = Activator.CreateInstance(type);
                objItem.Copy(item);
                list.Add(item);
            }
        }
        /// <summary>
        /// Nullable&lt;T&gt; targets are unwrapped first, and a null input for them returns null.
        /// For enum targets the value is read as an Int32 and mapped to the member with that
        /// number. When no member has it, the first name Enum.GetNames returns is used. Example:
        /// value 5 into an enum whose members are 0, 1 and 2 falls back to that first name.
        /// </summary>
        static object ConvertTo(object value, Type propertyType)
        {
            Type nullableConvert = propertyType;
            // If it's not a nullable type, just do a Convert.ChangeType
            if (nullableConvert.IsGenericType && nullableConvert.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                // If it's null, just return null
                if (value == null)
                    return null;

                // It's nullable, so get the underlying type. For example, if
                // type is of Nullable<Guid>, "nullableConvert" will be of type Guid
                nullableConvert = Nullable.GetUnderlyingType(nullableConvert);
            }
            if (nullableConvert.IsEnum)
            {
                string enumName = Enum.GetName(nullableConvert, Convert.ToInt32(value));
                if (enumName == null)
                {
                    var enumList = Enum.GetNames(nullableConvert);
                    if (enumList.Length > 0)
                    {
                        enumName = enumList[0];
                    }
                }
                value = Enum.Parse(nullableConvert, enumName);
            }
            return Convert.ChangeType(value, nullableConvert);
        }
        /// <summary>
        /// Fills an existing child from parent, and nested objects and collection items pass
        /// through here too. It differs from Copy&lt;T&gt; for mismatched types: class-to-class
        /// pairs are filled recursively, and any other pair, such as int into long or int into
        /// int?, goes through ConvertTo.
        /// </summary>
        public static void Copy(this object parent, object child)
        {
            Type parentType = parent.GetType();
            Type childType = child.GetType();

            // 1. Copy properties
            foreach (PropertyInfo parentProperty in parentType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (parentProperty.CanRead)
                {
                    PropertyInfo childProperty = childType.GetProperty(parentProperty.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (childProperty != null && childProperty.CanWrite)
                    {
                        if (childProperty.PropertyType == parentProperty.PropertyType || (childProperty.PropertyType.IsEnum && parentProperty.PropertyType.IsEnum))
                        {
                            if (!childProperty.PropertyType.IsEnum)
                            {
                                childProperty.SetValue(child, parentProperty.GetValue(parent, null), null);
                            }
                            else
                            {
                                // Enum
                                childProperty.SetValue(child, ConvertTo(parentProperty.GetValue(parent, null), childProperty.PropertyType), null);
                            }

                        }
                        else
                        {
                            // Complex Type
                            var parentValue = parentProperty.GetValue(parent, null);
                            if (parentValue != null)
                            {
                                var childValue = childProperty.GetValue(child, null);
                                if(childValue == null)
                                {
                                    childValue = Activator.CreateInstance(childProperty.PropertyType);
                                }
                                if(parentProperty.PropertyType.Namespace.Contains("System.Collections"))
                                {
                                    // 1. List
                                    CopyCollection(parentValue, childValue);
                                    // The filled collection is assigned back, since a fresh one
                                    // made above for a null child member is not on the child yet.
                                    childProperty.SetValue(child, childValue, null);
                                    continue;
                                }
                                else if(childProperty.PropertyType.IsClass && parentProperty.PropertyType.IsClass)
                                {
                                    // Filling comes before the assignment here, the reverse of
                                    // Copy<T>; for reference types the outcome is the same.
                                    parentValue.Copy(childValue);
                                    // Any exception from the setter is caught and discarded, so
                                    // copying carries on with the next property.
                                    try 
                                    {
                                        childProperty.SetValue(child, childValue, null);
                                    }
                                    catch { }
                                }
                                else
                                {
                                    // The source value is read again here and converted to the
                                    // target type, e.g. an int 7 becomes a long 7.
                                    childProperty.SetValue(child, ConvertTo(parentProperty.GetValue(parent, null), childProperty.PropertyType), null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
