using System.Text.Json;

namespace CyraNia.Blazor.Utilities
{
    /// <summary>
    /// The serializer options the components share, made once by the first component built.
    /// </summary>
    public static class JsonHelpers
    {
        static JsonSerializerOptions options;

        public static JsonSerializerOptions Options
        {
            get { return options; }
        }

        public static void AddJsonSerializerOptions()
        {
            if (options == null)
            {
                options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
            }
        }
    }
}
