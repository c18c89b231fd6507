using System;

namespace CyraNia.WPF.Utilities.Reflection
{
    /// <summary>
    /// The reflection helper under the name the WPF parts use: the members of
    /// CyraNia.Utilities.Reflection.Helper, plus GetValue/SetValue as the WPF settings types
    /// call them.
    /// </summary>
    public class Helper : CyraNia.Utilities.Reflection.Helper
    {
        /// <summary>
        /// The named property of obj, converted to type when one is given (an enum from its number).
        /// </summary>
        public static object GetValue(object obj, string Name, Type type)
        {
            return GetProperty(obj, Name, type);
        }

        public static void SetValue(object obj, string Name, object Value)
        {
            SetProperty(obj, Name, Value);
        }

        /// <summary>
        /// Calls the named method of obj without arguments.
        /// </summary>
        public static object InvokeMember(object obj, string Name)
        {
            return InvokeMember(obj, Name, (object[])null);
        }
    }
}
