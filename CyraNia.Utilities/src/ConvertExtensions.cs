using System;

namespace CyraNia.Utilities
{
    /// <summary>
    /// Conversions that give a default instead of throwing, for values read by reflection from
    /// plug-in objects that may be null (written from their callers in 029).
    /// </summary>
    public static class ConvertExtensions
    {
        public static string ToSafeString(this object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public static bool ToSafeBoolean(this object value)
        {
            try
            {
                return value != null && Convert.ToBoolean(value);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int ToSafeInt(this object value)
        {
            return ToSafeInt(value, 0);
        }

        public static int ToSafeInt(this object value, int defaultValue)
        {
            int result;
            if (value == null)
                return defaultValue;
            if (value is IConvertible && !(value is string))
            {
                try
                {
                    return Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
            return int.TryParse(value.ToString().Trim(), out result) ? result : defaultValue;
        }
    }
}
