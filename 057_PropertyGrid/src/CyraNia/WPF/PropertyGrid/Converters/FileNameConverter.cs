/*
 * Converts one way only: it asks ImageParser.GetPath for a path from the bound value. A null value
 * or any exception from that call becomes null, and ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    public class FileNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                try
                {
                    object path = ImageParser.GetPath(value);
                    return path;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
