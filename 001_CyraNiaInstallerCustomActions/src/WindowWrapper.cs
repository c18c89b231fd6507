using System;
using System.Windows.Forms;

namespace CyraNia.Installer.CustomActions
{
  /// <summary>
  /// A .NET wrapper class to represent a generic WIN32 window.
  /// </summary>
  public class WindowWrapper : IWin32Window
  {
    /// <summary>
    /// The handle may be zero when no window was found, and then it is used as if there were no
    /// owner window.
    /// </summary>
    private IntPtr _hwnd;
    /// <summary>
    /// Create a IWin32Window from a IntPtr
    /// </summary>
    /// <param name="handle">The win32 handle</param>
    public WindowWrapper(IntPtr handle)
    {
      _hwnd = handle;
    }

    /// <summary>
    /// Gets the win32 handle for this window
    /// </summary>
    public IntPtr Handle
    {
      get { return _hwnd; }
    }
  }
}
