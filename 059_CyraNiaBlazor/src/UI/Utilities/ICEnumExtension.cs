/*
 * Splits an enum value into declared members whose bits compose it. GetFlags tries all members,
 * while GetIndividualFlags tries only the single-bit ones from GetFlagValues.
 */
using System.Collections;

namespace CyraNia.Blazor.UI.Utilities
{
    internal static class ICEnumExtension
    {
        internal static IEnumerable<Enum> GetFlags(this Enum value)
        {
            return GetFlags(value, Enum.GetValues(value.GetType()).Cast<Enum>().ToArray());
        }

        internal static IEnumerable<Enum> GetIndividualFlags(this Enum value)
        {
            return GetFlags(value, GetFlagValues(value.GetType()).ToArray());
        }

        /// <summary>
        /// Peels members off from the last one down, keeping each whose bits are all still set.
        /// With A=1, B=2, AB=3 and value 3, AB matches first, so GetFlags gives [AB] and
        /// GetIndividualFlags gives [A, B]. Leftover bits give an empty result.
        /// </summary>
        private static IEnumerable<Enum> GetFlags(Enum value, Enum[] values)
        {
            var bits = Convert.ToUInt64(value);
            var results = new List<Enum>();

            for (int index = values.Length - 1; index >= 0; index--)
            {
                var mask = Convert.ToUInt64(values[index]);

                // A zero member at index 0 would match any value, so it is left for the check
                // after the loop.
                if (index == 0 && mask == 0L)
                {
                    break;
                }

                if ((bits & mask) == mask)
                {
                    results.Add(values[index]);
                    bits -= mask;
                }
            }

            if (bits != 0L)
            {
                return Enumerable.Empty<Enum>();
            }

            if (Convert.ToUInt64(value) != 0L)
            {
                return results.Reverse<Enum>();
            }

            if (bits == Convert.ToUInt64(value) && values.Length != 0
                && Convert.ToUInt64(values[0]) == 0L)
            {
                return values.Take(1);
            }

            return Enumerable.Empty<Enum>();
        }

        /// <summary>
        /// Yields single-bit members. Because flag only doubles upward, this relies on GetValues
        /// being ascending: for 1, 2, 3, 4 it yields 1 and 2, reaches 4 at 3 and skips it, then
        /// yields 4.
        /// </summary>
        private static IEnumerable<Enum> GetFlagValues(Type enumType)
        {
            long flag = 1L;

            foreach (Enum value in Enum.GetValues(enumType).Cast<Enum>())
            {
                long bits = Convert.ToInt64(value);

                if (bits == 0L)
                {
                    continue;
                }

                while (flag < bits)
                {
                    flag <<= 1;
                }

                if (flag != bits)
                {
                    continue;
                }

                yield return value;
            }

            yield break;
        }
    }
}
