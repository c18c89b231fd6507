using System.Windows;

namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// Reads a string resource of the running application by its key (written from its callers).
    /// </summary>
    public static class ResourceUtility
    {
        public static string GetResourceValue(string Key)
        {
            return Application.Current == null ? null : Application.Current.TryFindResource(Key) as string;
        }
    }
}
