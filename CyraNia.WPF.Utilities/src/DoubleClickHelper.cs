using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace CyraNia.WPF.Utilities
{
    /// <summary>
    /// Raises DoubleClicked when a second left press follows the first within 0.2 s (written from
    /// 056's Thumbnail, after 041's Silverlight helper).
    /// </summary>
    public class DoubleClickHelper
    {
        public delegate void DoubleClickedEventHandler(FrameworkElement sender);
        public event DoubleClickedEventHandler DoubleClicked;

        private bool firstClick;
        private DispatcherTimer timer;

        public DoubleClickHelper(FrameworkElement UI)
        {
            UI.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(UI_MouseLeftButtonDown), true);
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(0.2);
            timer.Tick += new EventHandler(timer_Tick);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            firstClick = false;
            timer.Stop();
        }

        private void UI_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (firstClick)
            {
                if (DoubleClicked != null)
                    DoubleClicked(sender as FrameworkElement);
                return;
            }
            firstClick = true;
            timer.Start();
        }
    }
}
