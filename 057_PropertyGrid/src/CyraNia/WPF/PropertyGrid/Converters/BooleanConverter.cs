/*
 * Passes bool values through to the binding target and maps anything else to false. On the way
 * back, a bool is returned unchanged and any other value goes to System.Convert.ChangeType to
 * produce a bool. The list from GetSupportTypes drives both directions, so adding a type there
 * widens what Convert passes through and what ConvertBack tries to convert into.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class BooleanConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Types are compared for exact equality, so a null value or a non-bool such as the
            // string "true" falls through to false.
            if (value != null)
            {
                Type type = value.GetType();
                IList<Type> list = GetSupportTypes();
                foreach (Type sType in list)
                {
                    if (sType == type) return value;
                }
            }
            return false;
        }

        public override object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A null coming back is treated as false, so GetType below always has an object to
            // work on.
            object etValue = value ?? false;
            Type etType = etValue.GetType();
            IList<Type> list = GetSupportTypes();
            foreach (Type mType in list)
            {
                if (mType != etType)
                {
                    // A string "True" gives true here; text that ChangeType cannot read, such as
                    // "yes", throws instead of falling through.
                    object result = System.Convert.ChangeType(etValue, mType);
                    if (result != null) return result;
                }
            }
            // Reached when every supported type equals the input type, for example a plain bool,
            // which is written back as it is.
            return etValue;
        }

        protected override IList<Type> GetSupportTypes()
        {
            IList<Type> list = new List<Type>();
            list.Add(typeof(bool));
            return list;
        }
    }
}
