using System;
using System.Windows.Threading;

namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// Runs work on the thread of a WPF element (written from its callers).
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Queues the action on the element's dispatcher and returns at once.
        /// </summary>
        public static void UIThreadBeginInvoke(this DispatcherObject Control, Action Code)
        {
            Control.Dispatcher.BeginInvoke(Code);
        }

        /// <summary>
        /// Runs the action on the element's thread and returns when it has run.
        /// </summary>
        public static void UIThreadInvoke(this DispatcherObject Control, Action Code)
        {
            if (Control.Dispatcher.CheckAccess())
                Code();
            else
                Control.Dispatcher.Invoke(Code);
        }
    }
}
