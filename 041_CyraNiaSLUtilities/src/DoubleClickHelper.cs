/*
 * Detects double clicks on one element: the first left-button press sets a flag and starts a
 * DispatcherTimer, and a second press while the flag is still set raises DoubleClicked. The
 * timer's tick clears the flag and stops itself, which closes the window. Dispose detaches the
 * mouse handler and the timer.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace CyraNia.SL.Utilities
{
    public class DoubleClickHelper : IDisposable
    {
        public delegate void DoubleClickedEventHandler(FrameworkElement sender);

        FrameworkElement _UI;
        /// <summary>
        /// Seconds. It is read only when the timer is first built, so changing it afterwards has no
        /// effect.
        /// </summary>
        internal double doubleClickInterval = 0.2;
        bool _DoubleClick;
        DispatcherTimer _timer;

        public DoubleClickHelper(FrameworkElement UI)
        {
            _UI = UI;
            // Passing true also delivers presses that child controls have already marked handled.
            _UI.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(UI_MouseLeftButtonDown), true);

            CreateTimer();
        }

        public event DoubleClickedEventHandler DoubleClicked;

        #region implementation
        protected bool DoubleClick
        {
            get { return _DoubleClick; }
            // CreateTimer does nothing once a timer exists.
            set { _DoubleClick = value; CreateTimer(); }
        }
        void CreateTimer()
        {
            if (_timer == null)
            {
                _timer = new DispatcherTimer();
                _timer.Interval = TimeSpan.FromSeconds(doubleClickInterval);
                _timer.Tick += new EventHandler(timer_Tick);
            }
        }

        protected virtual void timer_Tick(object sender, EventArgs e)
        {
            DoubleClick = false;
            _timer.Stop();
        }

        protected virtual void UI_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DoubleClick)
            {
                // The flag stays set here, so further presses before the tick also raise
                // DoubleClicked.
                HandleDoubleClick(sender as FrameworkElement);
            }
            else
            {
                HandleFirstClick(sender as FrameworkElement);
            }
        }

        protected virtual void HandleDoubleClick(FrameworkElement sender)
        {
            if (DoubleClicked != null)
            {
                DoubleClicked(sender);
            }
        }

        protected virtual void HandleFirstClick(FrameworkElement sender)
        {
            _timer.Start();
            DoubleClick = true;
        }
        #endregion

        public void Dispose()
        {
            // A fresh delegate still matches, because delegates compare equal by target and
            // method.
            _UI.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(UI_MouseLeftButtonDown));
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Tick -= new EventHandler(timer_Tick);
                _timer = null;
            }
        }
    }
}
