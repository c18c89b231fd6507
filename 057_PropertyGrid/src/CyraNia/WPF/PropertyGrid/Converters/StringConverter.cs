/*
 * Passes string values from source to target and maps null or any non-string to null. ConvertBack
 * always returns null, so edits never flow back through this converter. GetSupportTypes lists
 * string as the single type matched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Markup;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class StringConverter : BaseConverter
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
                    // Types are compared for exact equality, so a number such as 5 is not shown as
                    // "5"; it becomes null.
                    if (sType == type) return value;
                }
            }
            return null;
        }

        public override object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }

        protected override IList<Type> GetSupportTypes()
        {
            IList<Type> list = new List<Type>();
            list.Add(typeof(string));
            return list;
        }
    }
}
