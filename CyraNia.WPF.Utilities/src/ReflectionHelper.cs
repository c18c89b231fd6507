namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// The same reflection helper under the second name the WPF parts call it by.
    /// </summary>
    public class ReflectionHelper : Reflection.Helper
    {
    }
}
