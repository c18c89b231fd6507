using System;
using System.Windows.Forms;

namespace CyraNia.ScanEngine
{
    /// <summary>
    /// A window whose messages the engine filters while a source is enabled (TWAIN hands every
    /// message to the source, which answers with its own events).
    /// </summary>
    public interface IWindowsMessageHook : IDisposable
    {
        IntPtr WindowHandle { get; }
        bool UseFilter { get; set; }
        FilterMessage FilterMessageCallback { get; set; }
    }

    /// <summary>A window message offered to the filter; handled stops its dispatch.</summary>
    public delegate IntPtr FilterMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);

    /// <summary>
    /// The engine's own hook: a hidden form of its own, filtered as WinFormsWindowMessageHook does.
    /// </summary>
    internal sealed class WindowMessageHook : WinFormsWindowMessageHook
    {
        private readonly Form m_Window;

        public WindowMessageHook() : this(new Form())
        {
        }

        private WindowMessageHook(Form window) : base(window)
        {
            m_Window = window;
        }

        public override void Dispose()
        {
            base.Dispose();
            m_Window.Dispose();
        }
    }
}
