/*
 * Status bar that shows connection state and page position, and turns user input into navigation
 * requests. The previous and next buttons, and Enter in the page box, raise NavigationChanged.
 * Relative moves send a null page, and typed pages are sent zero-based. Callers set PageCount and
 * call SetPageStatus to show the one-based position. The page box clears its text on focus and
 * restores it on blur if nothing was typed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CyraNia.SL.Utilities;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.SL.ImageEditor
{
	public partial class StatusBar : UserControl
	{
		#region Fields

		int m_PageCount;
		string m_tmpPagesValue;
		NavigationChangedDelegate NavigationChangedEvent;

		#endregion Fields

		#region Constructor

		public StatusBar()
		{
			InitializeComponent();
		}

		#endregion Constructor

		#region Properties

		public int PageCount
		{
			get { return m_PageCount; }
			set { m_PageCount = value; }
		}

		#endregion Properties

		#region Event Handlers

		public delegate void NavigationChangedDelegate(PageNavigation NavigationRequest, int? Page);

		[Category("StatusBar")]
		[Description("Occurs every navigation request.")]
		public event NavigationChangedDelegate NavigationChanged
		{
			add { NavigationChangedEvent += value; }
			remove { NavigationChangedEvent -= value; }
		}

		public enum ConnectionStatus
		{
			NotConnected,
			Connecting,
			Connected
		}

		public enum PageNavigation
		{
			PreviousPage,
			NextPage,
			Page
		}


		#endregion Event Handlers

		#region Control

		private void btnPreviousPage_Click(object sender, RoutedEventArgs e)
		{
			if (NavigationChangedEvent != null)
			{
				NavigationChangedEvent(PageNavigation.PreviousPage, null);
			}
		}

		private void btnNextPage_Click(object sender, RoutedEventArgs e)
		{
			if (NavigationChangedEvent != null)
			{
				NavigationChangedEvent(PageNavigation.NextPage, null);
			}
		}

		private void txtPages_KeyDown(object sender, KeyEventArgs e)
		{
			int iChar = 0;
			iChar = e.PlatformKeyCode;
			// Only digit keys (48–57), Enter (13) and Backspace (8) pass. Any other key is marked
			// handled so it never reaches the box.
			if ((iChar < 48 | iChar > 57) & iChar != 13 & iChar != 8)
				iChar = 0;

			if (iChar == 0)
				e.Handled = true;
			else
			{
				e.Handled = false;
			}


			if (iChar == 13)
			{
				// Empty text, or digits beyond the int range, raise no event.
				if (IsInteger(txtPages.Text))
				{
					if (NavigationChangedEvent != null)
					{
						// Converts the typed one-based page to zero-based: typing 3 sends Page
						// with 2.
						NavigationChangedEvent(PageNavigation.Page, checked(Conversions.ToInteger(txtPages.Text) - 1));
					}
				}
				// Moving focus off the box fires LostFocus, which puts the saved text back if the
				// box was empty.
				Focus();
			}
		}

		private void txtPages_GotFocus(object sender, RoutedEventArgs e)
		{
			// Kept so LostFocus can restore it when the user leaves without typing.
			m_tmpPagesValue = txtPages.Text;
			txtPages.Text = "";
		}

		private void txtPages_LostFocus(object sender, RoutedEventArgs e)
		{
			if (Operators.CompareString(txtPages.Text, "", false) == 0)
				txtPages.Text = m_tmpPagesValue;
		}

		private bool IsInteger(string Value)
		{
			int retVal;
			return int.TryParse(Value, out retVal);
		}


		#endregion Control

		#region Public Methods

		public void SetConnectionStatus(ConnectionStatus ServiceConnectionStatus)
		{
			// A value outside the three cases leaves the image and text unchanged.
			switch (ServiceConnectionStatus)
			{
				case ConnectionStatus.NotConnected:
					imgConnection.Source = Helper.GetResourceImage("Images", "Red.png");
					txtConnection.Text = "Not connected";
					break;
				case ConnectionStatus.Connecting:
					imgConnection.Source = Helper.GetResourceImage("Images", "Yellow.png");
					txtConnection.Text = "Connecting";
					break;
				case ConnectionStatus.Connected:
					imgConnection.Source = Helper.GetResourceImage("Images", "Green.png");
					txtConnection.Text = "Connected";
					break;
			}
		}

		public void SetConnectionPing()
		{
			((System.Windows.Media.Animation.Storyboard)Resources["ConnectionPing"]).Begin();
		}

		public void SetPageStatus(int SelectedPage)
		{
			// SelectedPage is zero-based: 0 with PageCount 5 shows "Page 1 of 5".
			txtPages.Text = "Page " + Conversions.ToString(checked(SelectedPage + 1)) + " of " + PageCount.ToString();
		}

		public void ClearPageValue()
		{
			PageCount = 0;
			txtPages.Text = "";
		}

		#endregion Public Methods

	}
}
