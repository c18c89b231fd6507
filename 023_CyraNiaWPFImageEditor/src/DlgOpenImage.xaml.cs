/*
 * Shows a dialog that takes an image address and, for ftp addresses, connection settings, then
 * loads the image into an ImgEdit object. When the window loads, the fields are filled from that
 * object's FTPSettings, so SetImage must be called before the window loads for the caller's
 * settings to appear. OK validates the address, loads the image, and closes the dialog with a true
 * result.
 */
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Imaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyraNia.WPF.ImageEditor
{
	/// <summary>
	/// Interaction logic for DlgOpenImage.xaml
	/// </summary>
	[System.ComponentModel.DesignTimeVisible(false)]
	public sealed partial class DlgOpenImage : Window
	{
		/// <summary>
		/// Default instance, so the getters and LoadSettings have an object even if SetImage is
		/// never called.
		/// </summary>
		private Imaging.ImgEdit imageEdit = new Imaging.ImgEdit();

		public Imaging.ImgEdit GetImage()
		{
			return imageEdit;
		}

		public void SetImage(Imaging.ImgEdit image)
		{
			imageEdit = image;
		}

		private void LoadSettings()
		{
			UrlTextBox.Text = GetImage().FTPSettings.FTPUrl;
			DomainTextBox.Text = GetImage().FTPSettings.FTPDomain;
			PasswordInput.Password = GetImage().FTPSettings.FTPPassword;
			TimeoutTextBox.Text = $"{GetImage().FTPSettings.FTPTimeout}";
			UserNameTextBox.Text = GetImage().FTPSettings.FTPUserName;
			AnonymousCheckBox.IsChecked = GetImage().FTPSettings.FTPAnonymous;
		}

		private void RootWindow_Loaded(object sender, RoutedEventArgs e)
		{
			LoadSettings();
		}

		private void OkButton_Click(object sender, RoutedEventArgs e)
		{
			if (ValidateInput())
			{
				// Addresses starting with "ftp" are loaded through FTP settings. Any other address
				// has already passed the absolute Uri check in ValidateInput.
				if (UrlTextBox.Text.StartsWith("ftp"))
				{
					ICFTPSettings ICFTPSettings = new ICFTPSettings();
					ICFTPSettings.FTPUrl = UrlTextBox.Text;
					ICFTPSettings.FTPDomain = DomainTextBox.Text;
					ICFTPSettings.FTPPassword = PasswordInput.Password;
					int timeout;
					// Empty, non-numeric or overflowing text, such as "" or "99999999999", keeps
					// the previous timeout.
					if (!int.TryParse(TimeoutTextBox.Text, out timeout))
					{
						timeout = GetImage().FTPSettings.FTPTimeout;
					}
					ICFTPSettings.FTPTimeout = timeout;
					ICFTPSettings.FTPUserName = UserNameTextBox.Text;
					ICFTPSettings.FTPAnonymous = AnonymousCheckBox.IsChecked.Value;
					GetImage().Load(ICFTPSettings);
				}
				else
				{
					GetImage().Load(new Uri(UrlTextBox.Text));
				}
				// Setting DialogResult closes the dialog, and this happens only after Load
				// returns.
				base.DialogResult = true;
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
			Owner.Focus();
		}

		private void TimeoutTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Only the top-row digits and Backspace are let through. Numpad digits and all other
			// keys are swallowed.
			if (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key == Key.Back)
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}

		private bool ValidateInput()
		{
			if (string.IsNullOrEmpty(UrlTextBox.Text))
			{
				AlertControl.SetMessage("Please provide image path");
				AlertControl.AlertPopupOpen();
				return false;
			}
			if (!UrlTextBox.Text.StartsWith("ftp") && !UrlTextBox.Text.StartsWith("http") && !UrlTextBox.Text.StartsWith("file"))
			{
				AlertControl.SetMessage("Please provide a valid http,ftp or file URI");
				AlertControl.AlertPopupOpen();
				return false;
			}
			Uri parsedUri;
			// ftp addresses skip this check because they are handed to Load as settings rather
			// than a Uri.
			if (!UrlTextBox.Text.StartsWith("ftp") && !Uri.TryCreate(UrlTextBox.Text, UriKind.Absolute, out parsedUri))
			{
				AlertControl.SetMessage("Please provide a valid http,ftp or file URI");
				AlertControl.AlertPopupOpen();
				return false;
			}
			// Closes any alert left open by an earlier failed attempt.
			AlertControl.AlertPopupClose();
			return true;
		}

		public DlgOpenImage()
		{
			InitializeComponent();
		}
	}
}
