using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;
using System.Windows;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    /// <summary>
    /// Shows values whose runtime type is Type or derives from it; read-only.
    /// </summary>
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class TypeConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                Type type = value.GetType();
                IList<Type> list = GetSupportTypes();
                foreach (Type sType in list)
                {
                    // Assignable match lets a RuntimeType instance count as typeof(Type), so
                    // typical Type values are shown.
                    if (sType.IsAssignableFrom(type)) return value;
                }
            }
            return null;
        }

        public override object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Always null; edits are never written back.
            return null;
        }

        protected override IList<Type> GetSupportTypes()
        {
            IList<Type> list = new List<Type>();
            list.Add(typeof(Type));
            return list;
        }
    }
}
