/*
 * Returns the value unchanged in both directions and ignores the target type, parameter and
 * culture.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class MyParamConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
