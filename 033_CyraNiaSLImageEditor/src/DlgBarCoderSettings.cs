/*
 * Silverlight child dialog that collects barcode settings, validates them, previews the barcode
 * and hands the chosen values back through its Selected properties. On load it fills the barcode
 * type list from an enumeration, creates an ImgBarCoder and attaches its events; closing detaches
 * them. Preview and OK both run CheckValues, which copies the entered values into the properties
 * only when every check passes. Preview then pushes those properties into the encoder, whose
 * EncodeFinished event shows the bitmap, while OK sets DialogResult true. ImgEditComponent must be
 * assigned before the dialog loads, because the type list is only filled when it is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CyraNia.SL.Utilities;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.SL.ImageEditor
{
	// Barcode coding
	[DesignerGenerated()]
	public partial class DlgBarCoderSettings : System.Windows.Controls.ChildWindow
	{

		/// <summary>
		/// Created in ChildWindow_Loaded and null before that, so previewing depends on the window
		/// having loaded.
		/// </summary>
		private CyraNia.SL.Imaging.ImgBarCoder m_ImgBarCoderComponent;

		/// <summary>
		/// Supplied by the caller; the OK path reads its PageCount and the preview passes it to the
		/// encoder.
		/// </summary>
		private CyraNia.SL.Imaging.ImgEdit m_ImgEditComponent;

		/// <summary>
		/// Holds the enumeration value taken from the chosen combo item's Tag, not the combo index.
		/// </summary>
		private int m_SelectedBarcodeType;
		private int m_SelectedImageSizeTemplate;
		private int m_SelectedImageSizeWidth;
		private int m_SelectedImageSizeHeight;
		private bool m_SelectedIsFreeSize;
		private bool m_SelectedShowHeader;
		private bool m_SelectedShowFooter;
		private System.Windows.Media.Color m_SelectedBarcodeBackground;
		private System.Windows.Media.Color m_SelectedBarcodeForecolor;
		private int m_SelectedBarcodeWidth;
		private int m_SelectedBarcodeHeight;
		private string m_SelectedBarcodeHeaderValue;
		private string m_SelectedBarcodeValue;

		private bool m_SelectedCreateNewImage;
		private bool m_SelectedAppendExisting;
		/// <summary>
		/// Set only by a successful OK validation; a preview leaves the previous values in place.
		/// </summary>
		private int m_SelectedBarcodeXPosition;
		private int m_SelectedBarcodeYPosition;

		/// <summary>
		/// White background and black bars are the defaults until the user picks other colors.
		/// </summary>
		public DlgBarCoderSettings()
		{
			m_ImgBarCoderComponent = null;

			m_SelectedBarcodeBackground = System.Windows.Media.Colors.White;
			m_SelectedBarcodeForecolor = System.Windows.Media.Colors.Black;

            this.InitializeComponent();
		}

		public CyraNia.SL.Imaging.ImgEdit ImgEditComponent
		{
			get
			{
				return m_ImgEditComponent;
			}
			set
			{
				m_ImgEditComponent = value;
			}
		}

		/// <summary>
		/// CreateBarcodePreview casts this integer to ImgBarCoder.ICImageBarcodeType.
		/// </summary>
		public int SelectedBarcodeType
		{
			get
			{
				return m_SelectedBarcodeType;
			}
			set
			{
				m_SelectedBarcodeType = value;
			}
		}

		public bool SelectedShowHeader
		{
			get
			{
				return m_SelectedShowHeader;
			}
			set
			{
				m_SelectedShowHeader = value;
			}
		}

		public bool SelectedShowFooter
		{
			get
			{
				return m_SelectedShowFooter;
			}
			set
			{
				m_SelectedShowFooter = value;
			}
		}

		public System.Windows.Media.Color SelectedBarcodeBackground
		{
			get
			{
				return m_SelectedBarcodeBackground;
			}
			set
			{
				m_SelectedBarcodeBackground = value;
			}
		}

		public System.Windows.Media.Color SelectedBarcodeForecolor
		{
			get
			{
				return m_SelectedBarcodeForecolor;
			}
			set
			{
				m_SelectedBarcodeForecolor = value;
			}
		}

		public int SelectedBarcodeWidth
		{
			get
			{
				return m_SelectedBarcodeWidth;
			}
			set
			{
				m_SelectedBarcodeWidth = value;
			}
		}

		public int SelectedBarcodeHeight
		{
			get
			{
				return m_SelectedBarcodeHeight;
			}
			set
			{
				m_SelectedBarcodeHeight = value;
			}
		}

		/// <summary>
		/// Copied from the text box on every successful validation, even when the header is hidden.
		/// </summary>
		public string SelectedBarcodeHeaderValue
		{
			get
			{
				return m_SelectedBarcodeHeaderValue;
			}
			set
			{
				m_SelectedBarcodeHeaderValue = value;
			}
		}

		public string SelectedBarcodeValue
		{
			get
			{
				return m_SelectedBarcodeValue;
			}
			set
			{
				m_SelectedBarcodeValue = value;
			}
		}

		public int SelectedBarcodeXPosition
		{
			get
			{
				return m_SelectedBarcodeXPosition;
			}
			set
			{
				m_SelectedBarcodeXPosition = value;
			}
		}

		public int SelectedBarcodeYPosition
		{
			get
			{
				return m_SelectedBarcodeYPosition;
			}
			set
			{
				m_SelectedBarcodeYPosition = value;
			}
		}

		/// <summary>
		/// The type list is built first, then the encoder is created and its completion and error
		/// handlers are attached.
		/// </summary>
		private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
		{
			LoadBarCoderOptions();

			m_ImgBarCoderComponent = new CyraNia.SL.Imaging.ImgBarCoder();
			m_ImgBarCoderComponent.EncodeFinished += ImgBarCoderComponent_EncodeFinished;
			m_ImgBarCoderComponent.ErrorOccurred += m_ImgBarCoderComponent_ErrorOccurred;
		}

		/// <summary>
		/// The null check covers a window closed before Loaded ran; detaching stops the encoder
		/// from calling back into a closed dialog.
		/// </summary>
		private void ChildWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_ImgBarCoderComponent != null)
			{
				m_ImgBarCoderComponent.EncodeFinished -= ImgBarCoderComponent_EncodeFinished;
				m_ImgBarCoderComponent.ErrorOccurred -= m_ImgBarCoderComponent_ErrorOccurred;
			}
		}

		/// <summary>
		/// One color picker serves both swatches; its Tag of 0 tells
		/// cpBackColor_SelectedValueChanged to set the background.
		/// </summary>
		private void btnBackgroundColor_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			grdColorSelection.Visibility = System.Windows.Visibility.Visible;
			cpBackColor.Tag = 0;
		}

		/// <summary>
		/// A Tag of 1 routes the next picked color to the bar color.
		/// </summary>
		private void btnBarcodeForecolor_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			grdColorSelection.Visibility = System.Windows.Visibility.Visible;
			cpBackColor.Tag = 1;
		}

		/// <summary>
		/// A null bitmap leaves the previous preview image on screen.
		/// </summary>
		private void ImgBarCoderComponent_EncodeFinished(object sender, CyraNia.SL.Imaging.ImgBarCoder.BarcodeResult Result)
		{
			if (Result.BarcodeBitmap != null)
				pbBarcodePreview.Source = Result.BarcodeBitmap;
		}

		/// <summary>
		/// The picked value is turned into a string and parsed as hex; any Tag other than 0 is
		/// treated as the bar color, and the picker is hidden afterwards.
		/// </summary>
		private void cpBackColor_SelectedValueChanged(object sender, CyraNia.SL.PropertyGrid.Controls.SelectedValueChangedEventArgs e)
		{
			System.Windows.Media.Color tmpColor = CyraNia.SL.Utilities.Helper.GetColorFromHex(e.Value.ToString());
			if (Convert.ToInt32(cpBackColor.Tag) == 0)
			{
				btnBackgroundColor.Fill = new System.Windows.Media.SolidColorBrush(tmpColor);
				SelectedBarcodeBackground = tmpColor;
			}
			else
			{
				btnBarcodeForecolor.Fill = new System.Windows.Media.SolidColorBrush(tmpColor);
				SelectedBarcodeForecolor = tmpColor;
			}
			grdColorSelection.Visibility = System.Windows.Visibility.Collapsed;
		}

		/// <summary>
		/// The alert shows the control name and the error message text reported by the encoder.
		/// </summary>
		private void m_ImgBarCoderComponent_ErrorOccurred(object sender, string ControlName, string MethodName, string ErrorMessage)
		{
			MessageAlert tmpAlert = new MessageAlert();
			tmpAlert.Show("Error occurred...", "One error occurred in the control '" + ControlName + "'." + System.Environment.NewLine + "The error detail is as follows:" + System.Environment.NewLine + System.Environment.NewLine + ErrorMessage + System.Environment.NewLine + System.Environment.NewLine + "Sorry for this inconvenient. ", MessageAlert.MessageIcon.Alert, MessageAlert.MessageButtons.OK);
		}

		/// <summary>
		/// Each enumeration name has underscores shown as spaces, so a name "A_B" appears as "A B",
		/// while the Tag keeps the numeric value. The first entry is preselected, and CheckValues
		/// treats index 0 as no type chosen.
		/// </summary>
		private void LoadBarCoderOptions()
		{
			if (ImgEditComponent != null)
			{
				System.Windows.Controls.ComboBoxItem tmpComboItem = null;
				cmbBarcodeType.Items.Clear();
				foreach (CyraNia.SL.Utilities.EnumerationItem tmpItem in CyraNia.SL.Utilities.Helper.GetEnumerationNames(typeof(CyraNia.SL.Imaging.ImgBarCoder.ICImageBarcodeType)))
				{
					tmpComboItem = new System.Windows.Controls.ComboBoxItem();
					tmpComboItem.Content = tmpItem.Name.Replace("_", " ");
					tmpComboItem.Tag = tmpItem.Value;
					cmbBarcodeType.Items.Add(tmpComboItem);
				}
				cmbBarcodeType.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Matches on the numeric Tag; the first match wins and the selection is left unchanged
		/// when no item matches.
		/// </summary>
		private void SelectItem(System.Windows.Controls.ComboBox combo, int value)
		{
			foreach (System.Windows.Controls.ComboBoxItem item in combo.Items)
			{
				if (Convert.ToInt32(item.Tag) == value)
				{
					combo.SelectedItem = item;
					break;
				}
			}
		}

		/// <summary>
		/// Relies on CheckValues(true) having just refreshed the Selected properties and on the
		/// encoder created at load; the result arrives through EncodeFinished rather than a return
		/// value.
		/// </summary>
		private void CreateBarcodePreview()
		{
			m_ImgBarCoderComponent.ImgEditComponent = ImgEditComponent;

			m_ImgBarCoderComponent.BackColor = SelectedBarcodeBackground;
			m_ImgBarCoderComponent.BarcodeValue = SelectedBarcodeValue;
			m_ImgBarCoderComponent.EncodeBarcodeType = (CyraNia.SL.Imaging.ImgBarCoder.ICImageBarcodeType)(SelectedBarcodeType);
			m_ImgBarCoderComponent.ForeColor = SelectedBarcodeForecolor;
			m_ImgBarCoderComponent.HeaderValue = SelectedBarcodeHeaderValue;
			m_ImgBarCoderComponent.BarcodeHeight = SelectedBarcodeHeight;
			m_ImgBarCoderComponent.ShowFooter = SelectedShowFooter;
			m_ImgBarCoderComponent.ShowHeader = SelectedShowHeader;
			m_ImgBarCoderComponent.BarcodeWidth = SelectedBarcodeWidth;
			// The preview always asks for a JPEG bitmap regardless of other settings.
			m_ImgBarCoderComponent.EncodeBarcodeOutputFormat = CyraNia.SL.Imaging.ImgBarCoder.ICImageOutputFormat.JPEG;
			m_ImgBarCoderComponent.EncodeBarcodeOutputType = CyraNia.SL.Imaging.ImgBarCoder.ICImageOutputType.BITMAP;

			m_ImgBarCoderComponent.EncodeBarcode((CyraNia.SL.Imaging.ImgBarCoder.ICImageBarcodeType)SelectedBarcodeType, SelectedBarcodeValue);
		}

		/// <summary>
		/// The dialog closes with a true result only when the full check, including positions and a
		/// loaded image, passes.
		/// </summary>
		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			if (CheckValues(false))
				this.DialogResult = true;
		}

		/// <summary>
		/// A preview skips the position and loaded image checks, so it works before those fields
		/// are filled.
		/// </summary>
		private void btnPreview_Click(object sender, RoutedEventArgs e)
		{
			if (CheckValues(true))
				CreateBarcodePreview();
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		// Only accept the digit keys and backspace
		private void OnlyNumbers(object sender, KeyEventArgs e)
		{
			// Both sides of the non-short-circuit | are evaluated; only the top-row digit keys D0
			// to D9 and Backspace get through, so keypad digits fall outside the range and are
			// blocked.
			if ((e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9) | e.Key == System.Windows.Input.Key.Back)
				e.Handled = false;
			else
				e.Handled = true;
		}

		/// <summary>
		/// All callouts are closed first so at most one message shows; checks run in order and the
		/// first failure shows its callout and returns false. The properties are written only after
		/// every check passes, so a failed check keeps the earlier values.
		/// </summary>
		private bool CheckValues(bool IsPreview)
		{
			caBarcodeHeader.Close();
			caBarcodeValue.Close();
			caBarcodeType.Close();
			caBarcodeSize.Close();
			caXPosition.Close();
			caYPosition.Close();
			caAppendImage.Close();

			if (string.IsNullOrEmpty(txtBarcodeWidth.Text))
			{
				caBarcodeSize.ErrorMessage = "Please specify a barcode size width value.";
				caBarcodeSize.Show();
				return false;
			}

			if (string.IsNullOrEmpty(txtBarcodeHeight.Text))
			{
				caBarcodeSize.ErrorMessage = "Please specify a barcode size height value.";
				caBarcodeSize.Show();
				return false;
			}

			// Zero is rejected here, so a width of "0" shows the higher than zero message.
			if (Convert.ToInt32(txtBarcodeWidth.Text) < 1)
			{
				caBarcodeSize.ErrorMessage = "Please specify a barcode size width value higher than zero.";
				caBarcodeSize.Show();
				return false;
			}

			if (Convert.ToInt32(txtBarcodeHeight.Text) < 1)
			{
				caBarcodeSize.ErrorMessage = "Please specify a barcode size height value higher than zero.";
				caBarcodeSize.Show();
				return false;
			}

			if (!IsPreview)
			{
				if (string.IsNullOrEmpty(txtXPosition.Text))
				{
					caXPosition.ErrorMessage = "Please specify a barcode X position value.";
					caXPosition.Show();
					return false;
				}

				if (string.IsNullOrEmpty(txtYPosition.Text))
				{
					caYPosition.ErrorMessage = "Please specify a barcode Y position value.";
					caYPosition.Show();
					return false;
				}

				// Unlike the size, a position of 0 is accepted.
				if (Convert.ToInt32(txtXPosition.Text) < 0)
				{
					caXPosition.ErrorMessage = "Please specify a barcode X position value higher or equal than zero.";
					caXPosition.Show();
					return false;
				}

				if (Convert.ToInt32(txtYPosition.Text) < 0)
				{
					caYPosition.ErrorMessage = "Please specify a barcode Y position value higher or equal than zero.";
					caYPosition.Show();
					return false;
				}
			}

			// Index 0 is the first enumeration entry preselected at load, which counts as no type
			// chosen.
			if (cmbBarcodeType.SelectedIndex == 0)
			{
				caBarcodeType.ErrorMessage = "Please specify a barcode type value.";
				caBarcodeType.Show();
				return false;
			}

			// A header text is required only while the show header box is checked.
			if (cbShowHeader.IsChecked == true & string.IsNullOrEmpty(txtBarcodeHeaderValue.Text))
			{
				caBarcodeHeader.ErrorMessage = "Please specify a barcode header value.";
				caBarcodeHeader.Show();
				return false;
			}

			if (string.IsNullOrEmpty(txtBarcodeValue.Text))
			{
				caBarcodeValue.ErrorMessage = "Please specify a barcode value.";
				caBarcodeValue.Show();
				return false;
			}

			if (!IsPreview)
			{
				// The OK path requires at least one page in the edit component.
				if (ImgEditComponent.PageCount == 0)
				{
					caAppendImage.ErrorMessage = "No image is loaded.";
					caAppendImage.Show();
					return false;
				}
			}

			// The Tag holds the enumeration value stored by LoadBarCoderOptions.
			SelectedBarcodeType = Convert.ToInt32((cmbBarcodeType.SelectedItem as System.Windows.Controls.ComboBoxItem).Tag);
			SelectedShowHeader = cbShowHeader.IsChecked.Value;
			SelectedShowFooter = cbShowFooter.IsChecked.Value;

			SelectedBarcodeWidth = Convert.ToInt32(txtBarcodeWidth.Text);
			SelectedBarcodeHeight = Convert.ToInt32(txtBarcodeHeight.Text);

			// Positions are stored only on OK, matching the checks that run only then.
			if (!IsPreview)
			{
				SelectedBarcodeXPosition = Convert.ToInt32(txtXPosition.Text);
				SelectedBarcodeYPosition = Convert.ToInt32(txtYPosition.Text);
			}

			SelectedBarcodeHeaderValue = txtBarcodeHeaderValue.Text;
			SelectedBarcodeValue = txtBarcodeValue.Text;
			return true;
		}
	}
}
