/*
 * Routes a WPF window's native messages to a replaceable callback. The constructor captures the
 * window's HwndSource, which must already exist, or enabling the filter has no source to hook.
 * UseFilter adds or removes FilterMessage as a hook on that source, and FilterMessage forwards
 * each message to FilterMessageCallback.
 */
using System;
using System.Windows.Interop;
using System.Windows;

namespace CyraNia.ScanEngine
{
    public class WpfWindowMessageHook : IWindowsMessageHook
    {
        #region Member Variables

        HwndSource mWindowSource;
        WindowInteropHelper mWindowInteropHelper;
        bool mUseFilter;
        FilterMessage mFilterMessage;

        #endregion

        #region constrcutors
        public WpfWindowMessageHook(Window window)
        {
            mWindowSource = (HwndSource)HwndSource.FromDependencyObject(window);
            mWindowInteropHelper = new WindowInteropHelper(window);
        }
        #endregion

        #region Methods

        public IntPtr FilterMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The callback is read on every message, so replacing it takes effect at once; with
            // none set, IntPtr.Zero is returned and handled is left untouched.
            if (FilterMessageCallback != null)
                return FilterMessageCallback(hwnd, msg, wParam, lParam, ref handled);

            return IntPtr.Zero;
        }

        #endregion

        #region Properties

        public bool UseFilter
        {
            get { return mUseFilter; }
            set 
            { 
                // Only a real change adds or removes the hook, so setting true twice never
                // registers it twice.
                if (!mUseFilter && value)
                {
                    mWindowSource.AddHook(FilterMessage);
                    mUseFilter = true;
                }
                else if (mUseFilter && !value)
                {
                    // A new delegate over the same method and instance compares equal, so this
                    // removes the hook added above.
                    mWindowSource.RemoveHook(FilterMessage);
                    mUseFilter = false;
                }
            }
        }

        public FilterMessage FilterMessageCallback
        {
            get { return mFilterMessage; }
            set { mFilterMessage = value; }
        }

        public IntPtr WindowHandle
        {
            // EnsureHandle creates the window handle if it does not exist yet.
            get { return mWindowInteropHelper.EnsureHandle(); }
        }

        #endregion

        /// <summary>
        /// Stops filtering; the window stays its owner's.
        /// </summary>
        public void Dispose()
        {
            UseFilter = false;
        }
    }
}
