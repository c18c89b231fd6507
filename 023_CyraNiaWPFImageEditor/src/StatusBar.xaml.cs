/*
 * Provides the image editor's status bar: previous and next buttons, a page-number box, a format
 * icon and label, and a busy indicator. User actions go out through one multicast
 * NavigationHandler delegate that callers attach with AddNavigationHandler, and each one passes a
 * PageRequest and an optional zero-based page index. The host pushes state back in through
 * SetCurrentIndex, DisplayPage, SetPageText, SetStatusState and SetProgressActive. DisplayPage
 * reads the value stored by SetCurrentIndex, so that value should be set before the page text is
 * built.
 */
using CyraNia.WPF.Utilities;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace CyraNia.WPF.ImageEditor
{
	/// <summary>
	/// Interaction logic for StatusBar.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public sealed partial class StatusBar : UserControl
	{

		public delegate void NavigationHandler(PageRequest p_ButtonType, int? p_Position);
		private NavigationHandler ButtonClick;
		/// <summary>
		/// Holds the page box text saved on focus so that it can be put back if the user leaves the
		/// box empty.
		/// </summary>
		private string m_CurrentPos=String.Empty;


		public StatusBar()
		{
			this.InitializeComponent();
		}

		private int m_CurrentImagePosition;

		#region "public Methods"

		/// <summary>
		/// To retrieve the properties of Image Position from the Status bar
		/// </summary>
		public int GetCurrentIndex()
		{
			return this.m_CurrentImagePosition;
		}

		/// <summary>
		/// To set the Image Position from the Status bar
		/// </summary>
		public void SetCurrentIndex(int r_CurrentImagePosition)
		{
			this.m_CurrentImagePosition = r_CurrentImagePosition;
		}

		public string GetPageText()
		{
			string strInformation = PageLabel.Text;
			return (strInformation);
		}

		public void SetPageText(string r_Information)
		{
            if (string.IsNullOrEmpty(r_Information))
            { 
                this.PageLabel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.PageLabel.Visibility = System.Windows.Visibility.Visible;
                this.PageLabel.Text = r_Information;
            }
		}

        /// <summary>
        /// Adds the handler without a lock: it builds the combined list from the current value and
        /// swaps it in only if no other thread changed the field meanwhile, otherwise it retries
        /// with the newer value.
        /// </summary>
        public void AddNavigationHandler(NavigationHandler p_ButtonClick)
		{
            NavigationHandler saved = this.ButtonClick;
            NavigationHandler prev;

            do
            {
                prev = saved;
                var upd = (NavigationHandler)Delegate.Combine(prev, p_ButtonClick);
                saved = Interlocked.CompareExchange(ref this.ButtonClick, upd, prev);
            }
            while (saved != prev);
		}

        /// <summary>
        /// Uses the same compare-and-swap retry as AddNavigationHandler; removing a handler that
        /// was never added leaves the list unchanged.
        /// </summary>
        public void RemoveNavigationHandler(NavigationHandler p_ButtonClick)
        {
            NavigationHandler saved = this.ButtonClick;
            NavigationHandler prev;

            do
            {
                prev = saved;
                var upd = (NavigationHandler)Delegate.Remove(prev, p_ButtonClick);
                saved = Interlocked.CompareExchange(ref this.ButtonClick, upd, prev);
            }
            while (saved != prev);
        }

		#endregion


		/// <summary>
		/// on Next button click, raising the event to show the next image in the Image Editor
		/// </summary>
		private void StatusBarButton_Click(object r_Sender, RoutedEventArgs r_RoutedEventArgs)
		{
		    if (this.ButtonClick != null)
		    {
                this.ButtonClick(PageRequest.NextImage, null);
            }
		}

		private void txtPosition_GotFocus(object p_Sender, RoutedEventArgs p_RoutedEventArgs)
		{
			// Clears the box on focus so the user types a fresh page number instead of editing the
			// displayed text.
			m_CurrentPos = PageInput.Text;
			PageInput.Text = string.Empty;
		}

		private void txtPosition_LostFocus(object p_Sender, RoutedEventArgs p_RoutedEventArgs)
		{
			if (PageInput.Text == string.Empty)
			{
				PageInput.Text = m_CurrentPos;
			}
		}

		private bool IsNumeric(string p_ValueToCheck)
		{
			int p_numValue;
			bool blnReturn = Int32.TryParse(p_ValueToCheck, out p_numValue);
			return blnReturn;
		}

		private void txtPosition_KeyDown(object p_Sender, KeyEventArgs p_KeyEventArgs)
		{
			// Only top-row digits, Backspace and Enter reach the box; numpad digits and all other
			// keys are swallowed by setting Handled.
			if ((p_KeyEventArgs.Key >= Key.D0 && p_KeyEventArgs.Key <= Key.D9) || p_KeyEventArgs.Key == Key.Back || p_KeyEventArgs.Key == Key.Return)
			{
					if (p_KeyEventArgs.Key == Key.Return)
					{
						// TryParse rejects text too large for Int32, such as "99999999999", so no
						// request is raised for it.
						if (!string.IsNullOrEmpty(PageInput.Text) && IsNumeric(PageInput.Text))
						{
                            if (this.ButtonClick != null)
                            {
                                // Converts the one-based number the user sees to a zero-based
                                // index, so typing 3 asks for index 2.
                                this.ButtonClick(PageRequest.PageNumber, Convert.ToInt32(PageInput.Text) - 1);
                            }
						}
						// Moving focus away ends editing and fires LostFocus, which restores the
						// old text if the box is empty.
						NextButton.Focus();
					}
				p_KeyEventArgs.Handled = false;
			}
			else
			{
				p_KeyEventArgs.Handled = true;
			}
		}

		private void btnLeft_Click(object p_Sender, RoutedEventArgs p_RoutedEventArgs)
		{
            if (this.ButtonClick != null)
            {
                this.ButtonClick(PageRequest.PreviousImage, null);
            }
		}

		public void SetStatusState(StatusState p_Type)
		{
			switch (p_Type)
			{
				// Any state other than these two leaves the icon and label unchanged.
				case StatusState.tiff:
					StatusIcon.Source = Helper.GetResourceImage("CyraNia.WPF.ImageEditor", "tiff"+".png");
					StatusText.Text = "TIFF";
					break;
				case StatusState.tif:
					StatusIcon.Source = Helper.GetResourceImage("CyraNia.WPF.ImageEditor", "tif" + ".png");
					StatusText.Text = "TIF";
					break;
			}
		}

		public void DisplayPage(int p_Index)
		{
			// Shows p_Index as one-based, so index 0 appears as 1, followed by the value stored
			// through SetCurrentIndex.
			PageInput.Text = ResourceStrings.DecodeString(1056604582) + Convert.ToString(p_Index + 1) + ResourceStrings.DecodeString(1056608035) + GetCurrentIndex().ToString();
		}

		public void ResetPageInput()
		{
			SetCurrentIndex(0);
			PageInput.Text = string.Empty;
		}

        public void SetProgressActive(bool flag)
        {
            if (flag)
            {
                ProgressIndicator.Visibility = System.Windows.Visibility.Visible;
                ProgressIndicator.IsIndeterminate = true;
                ProgressIndicator.IsEnabled = true;
            }
            else
            {
                ProgressIndicator.IsEnabled = false;
                ProgressIndicator.IsIndeterminate = false;
                // Hidden keeps the indicator's layout space, unlike Collapsed in SetPageText, so
                // the bar does not reflow when progress toggles.
                ProgressIndicator.Visibility = System.Windows.Visibility.Hidden;
            }
        }
	}
}
