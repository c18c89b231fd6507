/*
 * Detects a press-and-hold on one element. A left-button press starts a DispatcherTimer, and if
 * the button is still down when it ticks after delaySeconds, Pressed becomes true and
 * ElementPressed is raised with the element. Releasing the button first stops the timer, so a
 * short click raises nothing.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace CyraNia.SL.Utilities
{
	public class PressedElementHelper
	{
		public delegate void ElementPressedEventHandler(FrameworkElement sender);
		public event ElementPressedEventHandler ElementPressed;
		/// <summary>
		/// Read when a press starts the timer, so a change takes effect on the next press.
		/// </summary>
		internal double delaySeconds = 1;

		private FrameworkElement UIElementPressed;
		private bool _Pressed;
		private DispatcherTimer timer;

		protected bool Pressed
		{
			get { return _Pressed; }
			set { _Pressed = value; }
		}

		public PressedElementHelper(FrameworkElement UI)
		{
			timer = new DispatcherTimer();
			UIElementPressed = UI;

			// The true argument subscribes even to events that are already marked handled, so
			// controls that handle mouse presses themselves still report holds.
			UI.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(UI_MouseLeftButtonDown), true);
			UI.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(UI_MouseLeftButtonUp), true);
		}

		/// <summary>
		/// When set, the next press starts no timer; the down handler then clears the flag, so it
		/// skips one press only.
		/// </summary>
		private bool _ByPassMouseDownEvent;
		public bool ByPassMouseDownEvent
		{
			get { return _ByPassMouseDownEvent; }
			set { _ByPassMouseDownEvent = value; }
		}

		/// <summary>
		/// Drops any earlier timer and its handler before creating a new one, so a tick left over
		/// from a previous press cannot fire.
		/// </summary>
		private void ResetTimer()
		{
			if (timer != null)
			{
				timer.Tick -= new EventHandler(timer_Tick);
				timer.Stop();
				timer = null;
			}
			timer = new DispatcherTimer();
			timer.Interval = TimeSpan.FromSeconds(delaySeconds);
			timer.Tick += new EventHandler(timer_Tick);
			timer.Start();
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

		protected virtual void timer_Tick(object sender, EventArgs e)
		{
			_Pressed = true;
			StopTimer();

			if (ElementPressed != null)
				ElementPressed(UIElementPressed);
		}

		protected virtual void UI_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			Pressed = false;
			if (!ByPassMouseDownEvent)
			{
				ResetTimer();
			}
			ByPassMouseDownEvent = false;
		}

		protected virtual void UI_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			StopTimer();
		}

		/// <summary>
		/// Stops a pending hold the same way StopTimer does, for callers outside the class.
		/// </summary>
		public void ClearEvent()
		{
			if (timer != null)
			{
				timer.Tick -= new EventHandler(timer_Tick);
				timer.Stop();
				timer = null;
			}
		}
		/// <summary>
		/// Removes the two mouse handlers; a running timer is stopped only by StopTimer or
		/// ClearEvent.
		/// </summary>
		public void Dispose()
		{
			UIElementPressed.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(UI_MouseLeftButtonDown));
			UIElementPressed.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(UI_MouseLeftButtonUp));
		}
	}
}
