/*
 * A WPF dialog that collects barcode settings, can preview the encoded barcode, and stores the
 * choices in the application settings. On Loaded it fills the two combo boxes from enum values,
 * restores every control from Settings.Default, and subscribes to the encoder's EncodeFinished
 * event so finished bitmaps appear in PreviewImage. Preview and OK both run ValidateControls,
 * which checks the text boxes in a fixed order and copies control values into the private fields
 * only when every check passes. Preview then hands those fields to the encoder, while OK writes
 * them to Settings and closes the dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CyraNia.WPF.Utilities;
using CyraNia.WPF.ImgBarCoder;
using ICImageSizeTemplate = CyraNia.Shared.Common.ICImageSizeTemplate;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using CyraNia.WPF.ImageEditor.Properties;

namespace CyraNia.WPF.ImageEditor
{
    public sealed partial class DlgBarCoderSettings : Window
    {
        /// <summary>
        /// Encoder created in the constructor; Preview drives it through Fill_Controls, and its
        /// EncodeFinished event feeds PreviewImage.
        /// </summary>
        CyraNia.WPF.Imaging.ImgBarCoder imageBarCoder = null;

        /// <summary>
        /// Supplied by the caller through SetImageEditor; read only when OK is pressed with the
        /// existing-image option, to check its PageCount.
        /// </summary>
        private Imaging.ImgEdit imageEditor;
        /// <summary>
        /// Holds the selected ICImageBarcodeType as its integer value, taken from the combo item's
        /// Tag; Fill_Controls casts it back to the enum.
        /// </summary>
        private int barcodeType;
        /// <summary>
        /// These fields hold validated values between ValidateControls and either Fill_Controls or
        /// Save_Controls; apart from the two colors, only the success branch of ValidateControls
        /// writes them.
        /// </summary>
        private int imageSizeTemplate;
        private int imageWidth;
        private int imageHeight;
        private bool imageFreeSize;
        private bool showHeader;
        private bool showFooter;
        /// <summary>
        /// The two colors are set in Load_Controls and by the swatch color pickers rather than by
        /// validation, because no text box holds them.
        /// </summary>
        private Color backgroundColor;
        private Color foreColor;
        private int encodeWidth;
        private int encodeHeight;
        private string headerValue;
        private string barcodeValue;
        private bool createNewImage;
        private bool isDirty;
        private int xPosition;
        private int yPosition;

        /// <summary>
        /// The Loaded subscription defers combo filling and settings loading until the window is
        /// shown.
        /// </summary>
        public DlgBarCoderSettings()
        {
            this.InitializeComponent();
            this.Loaded += DlgBarCoderSettings_Loaded;
            // Loaded fires after the constructor returns, so the encoder already exists when the
            // Loaded handler checks it.
            imageBarCoder = new Imaging.ImgBarCoder();
        }

        #region Properties

        /// <summary>
        /// Plain get/set method pairs over the fields above, with no validation or change
        /// notification.
        /// </summary>
        public Imaging.ImgEdit GetImageEditor() { return imageEditor; }
        public void SetImageEditor(Imaging.ImgEdit value) { imageEditor = value; }

        public int GetBarcodeType() { return barcodeType; }
        public void SetBarcodeType(int value) { barcodeType = value; }

        public int GetImageSizeTemplate() { return imageSizeTemplate; }
        public void SetImageSizeTemplate(int value) { imageSizeTemplate = value; }

        public int GetImageWidth() { return imageWidth; }
        public void SetImageWidth(int value) { imageWidth = value; }

        public int GetImageHeight() { return imageHeight; }
        public void SetImageHeight(int value) { imageHeight = value; }

        public bool GetImageFreeSize() { return imageFreeSize; }
        public void SetImageFreeSize(bool value) { imageFreeSize = value; }

        public bool GetShowHeader() { return showHeader; }
        public void SetShowHeader(bool value) { showHeader = value; }

        public bool GetShowFooter() { return showFooter; }
        public void SetShowFooter(bool value) { showFooter = value; }

        public Color GetBackgroundColor() { return backgroundColor; }
        public void SetBackgroundColor(Color value) { backgroundColor = value; }

        public Color GetForeColor() { return foreColor; }
        public void SetForeColor(Color value) { foreColor = value; }

        public int GetEncodeWidth() { return encodeWidth; }
        public void SetEncodeWidth(int value) { encodeWidth = value; }

        public int GetEncodeHeight() { return encodeHeight; }
        public void SetEncodeHeight(int value) { encodeHeight = value; }

        public string GetHeaderValue() { return headerValue; }
        public void SetHeaderValue(string value) { headerValue = value; }

        public string GetBarcodeValue() { return barcodeValue; }
        public void SetBarcodeValue(string value) { barcodeValue = value; }

        public bool GetCreateNewImage() { return createNewImage; }
        public void SetCreateNewImage(bool value) { createNewImage = value; }

        public bool GetIsDirty() { return isDirty; }
        public void SetIsDirty(bool value) { isDirty = value; }

        public int GetXPosition() { return xPosition; }
        public void SetXPosition(int value) { xPosition = value; }

        public int GetYPosition() { return yPosition; }
        public void SetYPosition(int value) { yPosition = value; }

        #endregion

        /// <summary>
        /// FillComboBox must run before Load_Controls, because SelectComboValue can only select
        /// items that already exist.
        /// </summary>
        private void DlgBarCoderSettings_Loaded(object sender, RoutedEventArgs e)
        {
            FillComboBox();
            Load_Controls();

            if (imageBarCoder != null)
            {
                // When the handler receives a null bitmap, the preview keeps showing the previous
                // image.
                imageBarCoder.EncodeFinished += delegate (object bar, CyraNia.WPF.Imaging.ImgBarCoder.BarcodeResult arg)
                {
                    if (arg.BarcodeBitmap != null)
                    {
                        PreviewImage.Source = arg.BarcodeBitmap;
                    }
                };
            }

        }

        /// <summary>
        /// The null check covers Checked firing while the XAML is still loading, before OptionsGrid
        /// has been assigned; choosing a new image enables the size options.
        /// </summary>
        private void radCreateNewImage_Checked(object sender, RoutedEventArgs e)
        {
            if (OptionsGrid != null)
            {
                OptionsGrid.IsEnabled = true;
            }
        }

        /// <summary>
        /// Writing onto an existing image disables the new-image options grid.
        /// </summary>
        private void radWriteExisting_Checked(object sender, RoutedEventArgs e)
        {
            if (OptionsGrid != null)
            {
                OptionsGrid.IsEnabled = false;
            }
        }

        /// <summary>
        /// Builds one ComboBoxItem per enum member, showing the name with underscores replaced by
        /// spaces (A_B shows as "A B") and keeping the numeric value in Tag, which SelectComboValue
        /// and ValidateControls read back with Convert.ToInt32.
        /// </summary>
        private void FillComboBox()
        {
            ComboBoxItem component = null;
            List<Helper.EnumNameValue> enumValues = Helper.EnumToList<ICImageBarcodeType>();

            // Both lists are cleared first, so calling this again does not duplicate items.
            this.BarcodeTypeList.Items.Clear();
            this.SizeTemplateList.Items.Clear();
            foreach (Helper.EnumNameValue itemType in enumValues)
            {
                component = new ComboBoxItem();
                component.Content = itemType.Name.Replace('_', ' ');
                component.Tag = itemType.Value;

                this.BarcodeTypeList.Items.Add(component);
            }

            List<Helper.EnumNameValue> imageSizes = Helper.EnumToList<ICImageSizeTemplate>();
            foreach (Helper.EnumNameValue itemType in imageSizes)
            {
                component = new ComboBoxItem();
                component.Content = itemType.Name.Replace('_', ' ');
                component.Tag = itemType.Value;
                this.SizeTemplateList.Items.Add(component);
            }
        }

        /// <summary>
        /// Restores the controls from the saved settings; apart from the colors, values stay in the
        /// controls until ValidateControls copies them into the fields.
        /// </summary>
        private void Load_Controls()
        {
            SelectComboValue(BarcodeTypeList, Settings.Default.EncodeBarcodeType);
            SelectComboValue(SizeTemplateList, Settings.Default.ImageSizeTemplate);
            FreeSizeCheck.IsChecked = Settings.Default.ImageFreeSize;

            ImageWidthBox.Text = Settings.Default.ImageSizeWidth.ToString();
            ImageHeightBox.Text = Settings.Default.ImageSizeHeight.ToString();

            ShowHeaderCheck.IsChecked = Settings.Default.ShowBarcodeHeader;
            ShowFooterCheck.IsChecked = Settings.Default.ShowBarcodeFooter;

            // Colors are stored as hex strings and converted back through Helper.GetColorFromHex,
            // the reverse of Helper.ConvertToHex in Save_Controls.
            SetBackgroundColor(Helper.GetColorFromHex(Settings.Default.EncodeBarcodeBackground));
            BackColorSwatch.Fill = new SolidColorBrush(GetBackgroundColor());

            SetForeColor(Helper.GetColorFromHex(Settings.Default.EncodeBarcodeForecolor));
            ForeColorSwatch.Fill = new SolidColorBrush(GetForeColor());

            EncodeWidthBox.Text = Settings.Default.EncodeBarcodeWidth.ToString();
            EncodeHeightBox.Text = Settings.Default.EncodeBarcodeHeight.ToString();

            XPositionBox.Text = Settings.Default.EncodeBarcodeXPosition.ToString();
            YPositionBox.Text = Settings.Default.EncodeBarcodeYPosition.ToString();


            // Checking one radio button fires its Checked handler, so the options grid's enabled
            // state follows the saved choice.
            if (Settings.Default.CreateNewImage)
            {
                CreateNewRadio.IsChecked = true;
            }
            else
            {
                ExistingImageRadio.IsChecked = true;
            }
        }

        /// <summary>
        /// Linear search that selects the first item whose Tag equals the value; if no item
        /// matches, the current selection is left unchanged.
        /// </summary>
        private void SelectComboValue(ComboBox combo, int value)
        {
            foreach(ComboBoxItem item in combo.Items)
            {
                if(Convert.ToInt32(item.Tag) == value)
                {
                    combo.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the fields, not the control text, so it depends on a successful ValidateControls
        /// having filled them first; the header and barcode text are not persisted.
        /// </summary>
        private void Save_Controls()
        {
            Settings.Default.EncodeBarcodeType = GetBarcodeType();
            Settings.Default.ImageSizeTemplate = GetImageSizeTemplate();
            Settings.Default.ImageFreeSize = GetImageFreeSize();
            Settings.Default.ImageSizeWidth = this.GetImageWidth();
            Settings.Default.ImageSizeHeight = this.GetImageHeight();

            Settings.Default.ShowBarcodeHeader = GetShowHeader();
            Settings.Default.ShowBarcodeFooter = GetShowFooter();

            Settings.Default.EncodeBarcodeBackground = Helper.ConvertToHex(GetBackgroundColor());
            Settings.Default.EncodeBarcodeForecolor = Helper.ConvertToHex(GetForeColor());

            Settings.Default.EncodeBarcodeWidth = GetEncodeWidth();
            Settings.Default.EncodeBarcodeHeight = GetEncodeHeight();

            Settings.Default.EncodeBarcodeXPosition = GetXPosition();
            Settings.Default.EncodeBarcodeYPosition = GetYPosition();
            Settings.Default.CreateNewImage = GetCreateNewImage();

            // Save writes the changed values to the user settings store so Load_Controls sees them
            // next time.
            Settings.Default.Save();
        }

        /// <summary>
        /// Copies the validated fields into the encoder and starts encoding; the result arrives
        /// through the EncodeFinished handler registered in the Loaded handler. Image size and X/Y
        /// position are not passed here.
        /// </summary>
        private void Fill_Controls()
        {
            imageBarCoder.BackColor = this.GetBackgroundColor();
            imageBarCoder.BarcodeValue = this.GetBarcodeValue();
            imageBarCoder.EncodeBarcodeType = (ICImageBarcodeType)GetBarcodeType();
            imageBarCoder.ForeColor = this.GetForeColor();
            imageBarCoder.HeaderValue = this.GetHeaderValue();
            imageBarCoder.BarcodeHeight = this.GetEncodeHeight();
            imageBarCoder.ShowFooter = this.GetShowFooter();
            imageBarCoder.ShowHeader = this.GetShowHeader();
            imageBarCoder.BarcodeWidth = this.GetEncodeWidth();
            // Bitmap output is requested so the result can be assigned to PreviewImage.Source.
            imageBarCoder.EncodeBarcodeOutputType = ICImageOutputType.Bitmap;
            imageBarCoder.EncodeBarcode((ICImageBarcodeType)GetBarcodeType(), GetBarcodeValue());
        }

        #region Buttons events

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and returns false to the
            // caller.
            DialogResult = false;
        }

        #endregion

        #region KeyEvents

        /// <summary>
        /// Lets through only the top-row digit keys D0 to D9 and Backspace; every other key,
        /// including numpad digits, minus, Delete, arrows and Tab, is marked handled and therefore
        /// suppressed. Text pasted into the box is not filtered here, which is why validation still
        /// parses it.
        /// </summary>
        private void txtDigitsOnly_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.Back)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Show error messages with setting alert control

        /// <summary>
        /// Hides every alert first so that only the current error is shown. The free-size checks
        /// return at the first failure; the remaining checks form an else-if chain, so only the
        /// first failing one is reported. The fields are written only in the final branch. Passing
        /// isPreview true skips the existing-image page check.
        /// </summary>
        private bool ValidateControls(bool isPreview)
        {
            ImageSizeAlert.HideAlert();
            EncodeSizeAlert.HideAlert();
            HeaderTextAlert.HideAlert();
            FooterTextAlert.HideAlert();
            XPositionAlert.HideAlert();
            YPositionAlert.HideAlert();
            ExistingImageAlert.HideAlert();

            bool isValidate = true;
            int parsed;

            // Image width and height are checked only when free size is on; otherwise the boxes
            // are cleared, so the final branch stores 0 for both (for example, free size off gives
            // SetImageWidth(0), which is then saved).
            if (FreeSizeCheck.IsChecked == true)
            {
                if (string.IsNullOrEmpty(ImageWidthBox.Text))
                {
                    ImageSizeAlert.ShowAlert("Please provide valid page No");
                    ImageSizeAlert.StartTimer();
                    return false;
                }

                if (string.IsNullOrEmpty(ImageHeightBox.Text))
                {
                    ImageSizeAlert.ShowAlert("Please provide End page No");
                    ImageSizeAlert.StartTimer();
                    return false;
                }

                // TryParse rejects non-numeric text such as pasted letters, and values below 1
                // fail, so "0" is rejected while "1" passes.
                if (!int.TryParse(ImageWidthBox.Text, out parsed) || parsed < 1)
                {
                    ImageSizeAlert.ShowAlert("Start page No should be greater than 0");
                    ImageSizeAlert.StartTimer();
                    return false;
                }

                if (!int.TryParse(ImageHeightBox.Text, out parsed) || parsed < 1)
                {
                    ImageSizeAlert.ShowAlert("End page No should be greater than 0");
                    ImageSizeAlert.StartTimer();
                    return false;
                }
            }
            else
            {
                ImageWidthBox.Text = "";
                ImageHeightBox.Text = "";
            }

            if (string.IsNullOrEmpty(EncodeWidthBox.Text))
            {
                EncodeSizeAlert.ShowAlert("Please enter barcode width");
                EncodeSizeAlert.StartTimer();
                isValidate = false;
            }
            else if (string.IsNullOrEmpty(EncodeHeightBox.Text))
            {
                EncodeSizeAlert.ShowAlert("Please enter barcode height");
                EncodeSizeAlert.StartTimer();
                isValidate = false;
            }
            else if (!int.TryParse(EncodeWidthBox.Text, out parsed) || parsed < 1)
            {
                EncodeSizeAlert.ShowAlert("Barcode width should be greater than 0");
                EncodeSizeAlert.StartTimer();
                isValidate = false;
            }
            else if (!int.TryParse(EncodeHeightBox.Text, out parsed) || parsed < 1)
            {
                EncodeSizeAlert.ShowAlert("Barcode height should be greater than 0");
                EncodeSizeAlert.StartTimer();
                isValidate = false;
            }
            else if (string.IsNullOrEmpty(XPositionBox.Text))
            {
                XPositionAlert.ShowAlert("Please enter barcode position X");
                XPositionAlert.StartTimer();
                isValidate = false;
            }
            else if (string.IsNullOrEmpty(YPositionBox.Text))
            {
                YPositionAlert.ShowAlert("Please enter barcode position Y");
                YPositionAlert.StartTimer();
                isValidate = false;
            }
            else if (!int.TryParse(XPositionBox.Text, out parsed) || parsed < 0)
            {
                XPositionAlert.ShowAlert("Position X should be greater than 0");
                XPositionAlert.StartTimer();
                isValidate = false;
            }
            else if (!int.TryParse(YPositionBox.Text, out parsed) || parsed < 0)
            {
                YPositionAlert.ShowAlert("Position Y should be greater than 0");
                YPositionAlert.StartTimer();
                isValidate = false;
            }
            else if (ShowHeaderCheck.IsChecked == true && string.IsNullOrEmpty(HeaderTextBox.Text))
            {
                HeaderTextAlert.ShowAlert("Please enter header value");
                HeaderTextAlert.StartTimer();
                isValidate = false;
            }
            else if (string.IsNullOrEmpty(BarcodeTextBox.Text))
            {
                FooterTextAlert.ShowAlert("Please enter footer value");
                FooterTextAlert.StartTimer();
                isValidate = false;
            }
            else if (!isPreview && CreateNewRadio.IsChecked == false && GetImageEditor().PageCount == 0)
            {
                ExistingImageAlert.ShowAlert("No image available to BarCode"); ExistingImageAlert.StartTimer();
                isValidate = false;
            }
            else
            {
                // Reached only after every check passes, so the Convert.ToInt32 calls below parse
                // text that the earlier TryParse checks already accepted, and the image boxes are
                // either validated or empty.
                SetCreateNewImage(this.CreateNewRadio.IsChecked.Value);
                SetBarcodeType(System.Convert.ToInt32((BarcodeTypeList.SelectedItem as ComboBoxItem).Tag));
                SetImageSizeTemplate(System.Convert.ToInt32((SizeTemplateList.SelectedItem as ComboBoxItem).Tag));

                SetImageFreeSize(FreeSizeCheck.IsChecked.Value);
                SetImageWidth(string.IsNullOrEmpty(ImageWidthBox.Text) ? 0 : System.Convert.ToInt32(ImageWidthBox.Text));
                SetImageHeight(string.IsNullOrEmpty(ImageHeightBox.Text) ? 0 : System.Convert.ToInt32(ImageHeightBox.Text));

                SetShowHeader(ShowHeaderCheck.IsChecked.Value);
                SetShowFooter(ShowFooterCheck.IsChecked.Value);

                SetEncodeWidth(System.Convert.ToInt32(EncodeWidthBox.Text));
                SetEncodeHeight(System.Convert.ToInt32(EncodeHeightBox.Text));
                SetXPosition(System.Convert.ToInt32(XPositionBox.Text));
                SetYPosition(System.Convert.ToInt32(YPositionBox.Text));

                SetHeaderValue(HeaderTextBox.Text);
                SetBarcodeValue(BarcodeTextBox.Text);

                isValidate = true;
            }

            return isValidate;
        }
        #endregion

        /// <summary>
        /// Preview validates without the existing-image check and encodes for display only; nothing
        /// is saved.
        /// </summary>
        private void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            bool result = ValidateControls(true);

            if (result)
            {
                Fill_Controls();
            }
        }

        /// <summary>
        /// OK saves the validated values to the settings and then closes the dialog with a true
        /// result; a failed validation leaves the dialog open with an alert showing.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            bool result = ValidateControls(false);

            if (result)
            {
                Save_Controls();
                DialogResult = true;
            }
        }

        private void rctBackgrounColor_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Uses the WinForms ColorDialog, so its System.Drawing color is copied into a WPF
            // Color channel by channel, alpha included.
            System.Windows.Forms.ColorDialog colorDlg = new System.Windows.Forms.ColorDialog();
            colorDlg.AllowFullOpen = true;
            if (colorDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Color color = new Color();
                color.A = colorDlg.Color.A;
                color.B = colorDlg.Color.B;
                color.G = colorDlg.Color.G;
                color.R = colorDlg.Color.R;
                // The swatch and the field are updated together; the color is persisted only when
                // OK succeeds.
                this.BackColorSwatch.Fill = new SolidColorBrush(color);
                this.SetBackgroundColor(color);
            }
        }

        private void rctForeground_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same picker flow as for the background, applied to the foreground swatch and the
            // foreground field.
            System.Windows.Forms.ColorDialog colorDlg = new System.Windows.Forms.ColorDialog();
            colorDlg.AllowFullOpen = true;
            if (colorDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Color color = new Color();
                color.A = colorDlg.Color.A;
                color.B = colorDlg.Color.B;
                color.G = colorDlg.Color.G;
                color.R = colorDlg.Color.R;
                this.ForeColorSwatch.Fill = new SolidColorBrush(color);
                this.SetForeColor(color);
            }
        }
    }
}
