/*
 * Pairs a display name with an integer value as plain data.
 */
namespace CyraNia.SL.Utilities
{
    public class EnumerationItem
    {
        public string Name { get; set; }

        public int Value { get; set; }
    }
}
