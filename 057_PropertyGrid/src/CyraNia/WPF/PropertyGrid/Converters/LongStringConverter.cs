/*
 * Returns a bool that decides visibility from text length. For "EditorVisibility", the value's
 * ToString must be shorter than 40 characters; for "ValueNameEditorVisibility", shorter than 30.
 * For "CategoryNameEditorVisibility", the value is cast to a MemberInfo and its display name must
 * be shorter than 30. Any other parameter, a null parameter, or a null value gives true. Only
 * Convert is overridden, and the class has no access modifier, so it is internal to its assembly.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace CyraNia.WPF.PropertyGrid.Converters
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    class LongStringConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (parameter != null)
                {
                    string name = parameter.ToString();
                    switch (name)
                    {
                        case "EditorVisibility":
                            string text = value.ToString();
                            // A length at or above the limit gives false, so a 39-character string
                            // returns true and a 40-character one returns false.
                            if (text.Length >= 40)
                            {
                                return false;
                            }
                            return true;
                        case "CategoryNameEditorVisibility":
                            // The cast throws InvalidCastException when the value is not a
                            // MemberInfo, for example a plain string.
                            System.Reflection.MemberInfo info = (System.Reflection.MemberInfo)value;
                            Attribute displayAttr;
                            string displayName = info.GetDisplayName(out displayAttr);
                            // The test measures the name from GetDisplayName, not the member's
                            // Name property.
                            if (displayName.Length >= 30)
                            {
                                return false;
                            }
                            return true;
                        case "ValueNameEditorVisibility":
                            string text2 = value.ToString();
                            if (text2.Length >= 30)
                            {
                                return false;
                            }
                            return true;
                        // Unknown parameter names leave the switch and reach the final true.
                        default:
                            break;
                    }
                }
            }
            return true;
        }
    }
}
