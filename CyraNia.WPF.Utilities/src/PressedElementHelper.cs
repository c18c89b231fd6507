using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// Raises ElementPressed when the left button is held on the element for Delay milliseconds
    /// without release (written from 056's Thumbnail, after 041's Silverlight helper).
    /// </summary>
    public class PressedElementHelper
    {
        public delegate void ElementPressedEventHandler(FrameworkElement sender);
        public event ElementPressedEventHandler ElementPressed;

        private FrameworkElement UIElementPressed;
        private DispatcherTimer timer;
        private int delay = 1000;

        public PressedElementHelper(FrameworkElement UI)
        {
            UIElementPressed = UI;
            // handledEventsToo: presses already handled by child controls still start the timer.
            UI.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(UI_MouseLeftButtonDown), true);
            UI.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(UI_MouseLeftButtonUp), true);
        }

        /// <summary>
        /// The hold time in milliseconds; it applies from the next press.
        /// </summary>
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Tick -= new EventHandler(timer_Tick);
                timer.Stop();
                timer = null;
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            StopTimer();
            if (ElementPressed != null)
                ElementPressed(UIElementPressed);
        }

        private void UI_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new timer on every press, so a stale tick never fires for an earlier one.
            StopTimer();
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(delay);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        private void UI_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StopTimer();
        }
    }
}
