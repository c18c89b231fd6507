// Stand-in for Silverlight's XamlReader.Load(string); WPF reads a XAML string with XamlReader.Parse.
namespace System.Windows.Markup
{
    public static class XamlReaderExtensions
    {
        extension(XamlReader)
        {
            public static object Load(string xaml)
            {
                return XamlReader.Parse(xaml);
            }
        }
    }
}
