/*
 * Holds a display name for a property. The name is set only through the constructor and read
 * through DisplayName, and the parameterless form leaves it null. AttributeUsage allows one
 * instance per property and marks it inherited.
 */
using System;

namespace CyraNia.WPF.PropertyGrid
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DisplayNameAttribute : Attribute
    {
        private string _DisplayName;
        public string DisplayName { get { return _DisplayName; } }

        public DisplayNameAttribute() { }

        public DisplayNameAttribute(string displayName)
        {
            SetDisplayName(displayName);
        }

        private void SetDisplayName(string value)
        {
            _DisplayName = value;
        }
    }
}
