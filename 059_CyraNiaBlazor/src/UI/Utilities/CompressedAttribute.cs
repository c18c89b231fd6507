/*
 * Internal attribute holding one integer Value, set only by its constructor; it may be placed on
 * any target and repeated on the same one.
 */
namespace CyraNia.Blazor.UI.Utilities
{
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true)]
    internal class CompressedAttribute : System.Attribute
    {
        int attributeValue;
        internal int Value
        {
            get { return attributeValue; }
            private set { attributeValue = value; }
        }
        internal CompressedAttribute(int value)
        {
            Value = value;
        }
    }
}
