using System;

namespace CyraNia.Utilities
{
    /// <summary>
    /// Extension methods on object that the parts call through "using CyraNia.Utilities"
    /// (written from their callers).
    /// </summary>
    public static class ObjectExtensions
    {
        public static object GetPropertyValue(this object obj, string Name, Type type)
        {
            return Reflection.Helper.GetProperty(obj, Name, type);
        }

        public static void SetPropertyValue(this object obj, string Name, object Value)
        {
            Reflection.Helper.SetProperty(obj, Name, Value);
        }

        /// <summary>
        /// Hands a new property value on to the parent object's property of the same name, so
        /// that a parent, when there is one, holds what its proxy was given; nothing without one.
        /// </summary>
        public static void RaisePropertyChanged(this object value, string Name, object parent)
        {
            if (parent != null)
                Reflection.Helper.SetProperty(parent, Name, value);
        }
    }
}
