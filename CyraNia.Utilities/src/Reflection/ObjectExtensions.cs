using System;

namespace CyraNia.Utilities.Reflection
{
    /// <summary>
    /// The Helper property accessors as extension methods on the parent object (written from their
    /// callers: parent.GetProperty("Name", type), parent.SetProperty("Name", value)).
    /// </summary>
    public static class ObjectExtensions
    {
        public static object GetProperty(this object obj, string Name, Type type)
        {
            return Helper.GetProperty(obj, Name, type);
        }

        public static void SetProperty(this object obj, string Name, object Value)
        {
            Helper.SetProperty(obj, Name, Value);
        }
    }
}
