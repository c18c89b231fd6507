namespace CyraNia.Blazor.Utilities
{
    /// <summary>
    /// Flow marker the settings constructors read on entry; they discard it.
    /// </summary>
    public static class Protector
    {
        public static bool CodeFlowControl
        {
            get { return true; }
        }
    }
}
