// Stand-ins for Silverlight members that WPF's types lack: Dispatcher.BeginInvoke(Action) (Silverlight's
// overload that takes an anonymous method), KeyEventArgs.PlatformKeyCode and TextBlock.FontSource.
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows
{
    public static class DispatcherExtensions
    {
        public static DispatcherOperation BeginInvoke(this Dispatcher dispatcher, Action a)
        {
            return dispatcher.BeginInvoke((Delegate)a);
        }
    }
}

namespace System.Windows.Input
{
    public static class KeyEventArgsExtensions
    {
        extension(KeyEventArgs e)
        {
            // The platform's virtual-key code of the key (Windows VK codes, as Silverlight gives on Windows).
            public int PlatformKeyCode
            {
                get { return KeyInterop.VirtualKeyFromKey(e.Key == Key.System ? e.SystemKey : e.Key); }
            }
        }
    }
}

namespace System.Windows.Controls
{
    public static class TextBlockExtensions
    {
        extension(TextBlock textBlock)
        {
            // Silverlight's font stream source; WPF takes fonts from FontFamily alone, so nothing is kept.
            public object FontSource
            {
                get { return null; }
                set { }
            }
        }
    }
}

namespace System.Windows.Browser
{
    // Silverlight's HTML bridge namespace: the parts only import it.
    internal static class HtmlPage
    {
    }
}
