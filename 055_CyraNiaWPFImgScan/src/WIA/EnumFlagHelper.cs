using System;
using System.Collections.Generic;
using System.Linq;

namespace CyraNia.WPF.ImgScan.WIA
{
    internal static class EnumFlagHelper
    {
        /// <summary>
        /// Returns the values of an enumeration that consist of a single bit.
        /// </summary>
        internal static IEnumerable<Enum> GetSingleBitValues(Type enumType)
        {
            // bit is not reset between values because GetValues returns them in ascending order.
            long bit = 1L;
            foreach (Enum value in Enum.GetValues(enumType).Cast<Enum>())
            {
                long number = Convert.ToInt64(value);
                if (number == 0L)
                    continue;
                // Masks are skipped: for 0x0F, bit climbs to 0x10 and misses.
                while (bit < number)
                    bit <<= 1;
                if (bit == number)
                    yield return value;
            }
        }
    }
}
