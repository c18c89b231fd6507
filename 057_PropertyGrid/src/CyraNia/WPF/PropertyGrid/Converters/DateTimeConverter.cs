/*
 * Passes DateTime values through a binding and maps null or any other type to DateTime.MinValue.
 * On the way back, a DateTime is returned as it is, and any other value goes to
 * System.Convert.ChangeType to produce a DateTime. GetSupportTypes supplies the single type both
 * directions compare against.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.Generic;
using System.Windows;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class DateTimeConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Types are compared for exact equality, so a DateTimeOffset or a date string is
                // not matched and shows as DateTime.MinValue.
                Type type = value.GetType();
                IList<Type> list = GetSupportTypes();
                foreach (Type sType in list)
                {
                    if (sType == type) return value;
                }
            }
            return DateTime.MinValue;
        }

        public override object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A null from the target becomes DateTime.MinValue, which the loop then passes through
            // unchanged.
            object etValue = value ?? DateTime.MinValue;
            Type etType = etValue.GetType();
            IList<Type> list = GetSupportTypes();
            foreach (Type mType in list)
            {
                // A DateTime input skips the only listed type, so it reaches the return below and
                // is passed through.
                if (mType != etType)
                {
                    // A string is parsed with the current culture's rules. Text it cannot read, or
                    // a type with no DateTime conversion such as a double, throws here.
                    object result = System.Convert.ChangeType(etValue, mType);
                    if (result != null) return result;
                }
            }
            return etValue;
        }

        protected override IList<Type> GetSupportTypes()
        {
            IList<Type> list = new List<Type>();
            list.Add(typeof(DateTime));
            return list;
        }
    }
}
