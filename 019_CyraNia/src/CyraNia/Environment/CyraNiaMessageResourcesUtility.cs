using System.Resources;

namespace CyraNia.Environment
{
    /// <summary>
    /// Reads the dialogs' message texts (ErrorMessageNN) from the assembly's message resources.
    /// </summary>
    internal static class CyraNiaMessageResourcesUtility
    {
        private static readonly ResourceManager m_Resources = new ResourceManager("CyraNia.Environment.Resources.CyraNiaMessageResources", typeof(CyraNiaMessageResourcesUtility).Assembly);

        /// <summary>
        /// Text of the given message name; null when the resources hold no such message.
        /// </summary>
        public static string GetString(string Name)
        {
            return m_Resources.GetString(Name);
        }
    }
}
