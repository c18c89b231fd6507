/*
 * Modal dialog that gathers the settings for a new image: a DPI choice, either a size template or
 * a free width and height, and a background color. On Loaded it fills the template and DPI combo
 * boxes from the ImgEdit enumerations, but only if ImgEditComponent has been assigned. The
 * free-size check box sets IsFreeSize and makes the width and height boxes editable or read-only.
 * The OK handler reads IsFreeSize to decide whether to validate and store the typed size or to
 * store the selected template. A true DialogResult tells the caller to read the public properties.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CyraNia.SL.Imaging;
using CyraNia.SL.PropertyGrid.Controls;
using CyraNia.SL.Utilities;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.SL.ImageEditor
{
    // ImgEdit is the control (CyraNia.SL.Imaging.ImgEdit), not the namespace CyraNia.SL.ImgEdit.
    using ImgEdit = CyraNia.SL.Imaging.ImgEdit;

    public partial class DlgNewImage : ChildWindow
    {
        public DlgNewImage()
        {
            // White is the background reported when the user never picks a color.
            m_BackgroundColor = Colors.White;
            InitializeComponent();

            // The combo boxes are filled on Loaded rather than here, so a caller can assign
            // ImgEditComponent after construction but before the dialog is shown.
            this.Loaded += this.DlgNewImage_Loaded;
        }

        private ImgEdit m_ImgEditComponent;
        public ImgEdit ImgEditComponent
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

        private bool m_IsFreeSize;
        public bool IsFreeSize
        {
            get
            {
                return m_IsFreeSize;
            }
            set
            {
                m_IsFreeSize = value;
            }
        }

        private ImgEdit.ICImageSizeTemplate m_ImageSizeTemplate;
        public ImgEdit.ICImageSizeTemplate ImageSizeTemplate
        {
            get
            {
                return m_ImageSizeTemplate;
            }
            set
            {
                m_ImageSizeTemplate = value;
            }
        }

        private ImgEdit.ICImageDPISize m_ImageDPISize;
        public ImgEdit.ICImageDPISize ImageDPISize
        {
            get
            {
                return m_ImageDPISize;
            }
            set
            {
                m_ImageDPISize = value;
            }
        }

        private int m_SizeWidth;
        public int SizeWidth
        {
            get
            {
                return m_SizeWidth;
            }
            set
            {
                m_SizeWidth = value;
            }
        }

        private int m_SizeHeight;
        public int SizeHeight
        {
            get
            {
                return m_SizeHeight;
            }
            set
            {
                m_SizeHeight = value;
            }
        }

        private Color m_BackgroundColor;
        public Color BackgroundColor
        {
            get
            {
                return m_BackgroundColor;
            }
            set
            {
                m_BackgroundColor = value;
            }
        }

        #region Form Events

        #region MAIN
        private void DlgNewImage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            LoadOptions();
        }

        private void cbFreeSize_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            EnableControls(true);
            IsFreeSize = true;
        }

        private void cbFreeSize_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unchecking also empties the size boxes, so old numbers are not kept while the boxes
            // are read-only.
            EnableControls(false);
            ClearControls();
            IsFreeSize = false;
        }

        private void cpBackColor_SelectedValueChanged(object sender, SelectedValueChangedEventArgs e)
        {
            Color l_Color;
            string l_ColorString;

            // The picker value is turned into text and parsed as a hex color. The result paints
            // the swatch button, becomes BackgroundColor and hides the picker grid that
            // btnBackgroundColor_MouseLeftButtonDown opened.
            l_ColorString = e.Value.ToString();
            l_Color = Helper.GetColorFromHex(l_ColorString);
            btnBackgroundColor.Fill = new SolidColorBrush(l_Color);
            BackgroundColor = l_Color;
            grdColorSelection.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion
        #endregion

        #region Public Procedures
        private void LoadOptions()
        {
            ComboBoxItem ci;

            cmbSizeTemplate.Items.Clear();
            cmbImageDPI.Items.Clear();

            // Without ImgEditComponent both lists stay empty and no selection is made.
            if (ImgEditComponent != null)
            {
                foreach (EnumerationItem li in Helper.GetEnumerationNames(typeof(ImgEdit.ICImageSizeTemplate)))
                {
                    ci = new ComboBoxItem();
                    // Underscores in enum names become spaces for display. Tag keeps the numeric
                    // value that OKButton_Click casts back to the enum.
                    ci.Content = li.Name.Replace("_", " ");
                    ci.Tag = li.Value;

                    cmbSizeTemplate.Items.Add(ci);
                }

                foreach (EnumerationItem li in Helper.GetEnumerationNames(typeof(ImgEdit.ICImageDPISize)))
                {
                    ci = new ComboBoxItem();
                    ci.Content = li.Name.Replace("_", " ");
                    ci.Tag = li.Value;

                    cmbImageDPI.Items.Add(ci);
                }

                // The first enum entry is preselected in each list, so once the lists are filled
                // OK has a selection to read.
                cmbSizeTemplate.SelectedIndex = 0;
                cmbImageDPI.SelectedIndex = 0;
            }
        }

        private void SelectItem(ComboBox combo, int value)
        {
            // Selects the first item whose Tag converts to value. If no item matches, the current
            // selection is left as it is.
            foreach (ComboBoxItem i in combo.Items)
            {
                if (Convert.ToInt32(i.Tag) == value)
                {
                    combo.SelectedItem = i;
                    break;
                }
            }
        }
        #endregion

        #region CONTROL EVENTS

        private void btnBackgroundColor_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdColorSelection.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region Form Buttons
        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // DPI is read from its combo box in both modes.
            ImageDPISize = (ImgEdit.ICImageDPISize)Conversions.ToInteger(((ComboBoxItem)cmbImageDPI.SelectedItem).Tag);

            // In free-size mode the typed width and height are stored only after CheckValues
            // passes, and ImageSizeTemplate keeps its earlier value. In template mode the template
            // is stored and the size boxes are not checked.
            if (IsFreeSize)
            {
                if (CheckValues())
                {
                    SizeWidth = Convert.ToInt32(txtWidth.Text);
                    SizeHeight = Convert.ToInt32(txtHeight.Text);

                    DialogResult = true;
                }
            }
            else
            {
                ImageSizeTemplate = (ImgEdit.ICImageSizeTemplate)Conversions.ToInteger(((ComboBoxItem)cmbSizeTemplate.SelectedItem).Tag);

                DialogResult = true;
            }
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void OnlyNumbers(object sender, KeyEventArgs e)
        {
            // Only the digit keys D0 to D9 and Back reach the text box; every other key is marked
            // handled.
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.Back) e.Handled = false; else e.Handled = true;
        }

        private void EnableControls(bool Value)
        {
            txtHeight.IsReadOnly = !Value;
            txtWidth.IsReadOnly = !Value;
        }

        private void ClearControls()
        {
            txtWidth.Text = "";
            txtHeight.Text = "";
        }

        private bool CheckValues()
        {
            // The checks run in a fixed order and stop at the first failure. With a width of 0 and
            // an empty height, the height message is shown, because both empty-box checks come
            // before the zero checks.
            if (txtWidth.Text == "")
            {
                InputAlert.ErrorMessage = "Please specify a width value.";
                InputAlert.Show();
                return false;
            }
            else if (txtHeight.Text == "")
            {
                InputAlert.ErrorMessage = "Please specify a height value.";
                InputAlert.Show();
                return false;
            }
            else if (txtWidth.Text == "0")
            {
                InputAlert.ErrorMessage = "Please specify a width value.";
                InputAlert.Show();
                return false;
            }
            else if (txtHeight.Text == "0")
            {
                InputAlert.ErrorMessage = "Please specify a height value.";
                InputAlert.Show();
                return false;
            }
            else
            {
                // Closing the alert on success removes any message left from an earlier failed
                // attempt.
                InputAlert.Close();
                return true;
            }
        }
        #endregion

    }
}
