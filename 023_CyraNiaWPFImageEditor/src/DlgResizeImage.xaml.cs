/*
 * Collects resize settings in a modal dialog: a scale factor from a slider, or an explicit width
 * and height when the toggle makes the boxes editable. After the dialog returns true, the caller
 * reads the results through the getters. The OK handler validates and stores the sizes only while
 * CropNotScale is true. Otherwise it accepts without touching Width and Height, which keep their
 * previous values (1 by default).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyraNia.WPF.ImageEditor
{
    using static ResourceStrings;

    /// <summary>
    /// Interaction logic for DlgResizeImage.xaml
    /// </summary>
    public sealed partial class DlgResizeImage : Window
    {
        public DlgResizeImage()
        {
            InitializeComponent();
        }

        #region Fields

        /// <summary>
        /// True while the toggle is on, and it decides whether OK validates and stores the typed
        /// width and height. GetScaleEnabled and SetScaleEnabled read and write it.
        /// </summary>
        private bool CropNotScale = false;
        private bool UseRatio = true;
        private float Ratio = 1;
        private int Width = 1;
        private int Height = 1;

        #endregion

        #region Base methods

        public bool GetScaleEnabled()
        {
            return CropNotScale;
        }

        public void SetScaleEnabled(bool newCrop)
        {
            CropNotScale = newCrop;
        }

        public bool GetKeepAspectRatio()
        {
            return UseRatio;
        }

        public void SetKeepAspectRatio(bool newCrop)
        {
            UseRatio = newCrop;
        }

        public float GetScaleFactor()
        {
            return Ratio;
        }

        public void SetScaleFactor(float newRatio)
        {
            Ratio = newRatio;
        }

        public int GetWidth()
        {
            return Width;
        }

        public void SetWidth(int newWidth)
        {
            Width = newWidth;
        }

        public int GetHeight()
        {
            return Height;
        }

        public void SetHeight(int newHeight)
        {
            Height = newHeight;
        }

        /// <summary>
        /// Passing true makes both boxes writable and enables the aspect checkbox; passing false
        /// locks them.
        /// </summary>
        private void DisableControls(bool bEnble)
        {
            WidthBox.IsReadOnly = !bEnble;
            HeightBox.IsReadOnly = !bEnble;
            KeepAspectCheckBox.IsEnabled = bEnble;
        }

        private void ClearFields()
        {
            WidthBox.Text = string.Empty;
            HeightBox.Text = string.Empty;
            KeepAspectCheckBox.IsChecked = false;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Lets through only the top-row digit keys and Backspace. Every other key, including
        /// numeric keypad digits, is swallowed.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.Back)
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void TbScale_Changed(object sender, RoutedEventArgs e)
        {
            DisableControls(true);
            SetScaleEnabled(true);
        }

        /// <summary>
        /// Clearing the boxes here means a later switch back starts from empty fields.
        /// </summary>
        private void TbScale_Unchecked(object sender, RoutedEventArgs e)
        {
            DisableControls(false);
            ClearFields();
            SetScaleEnabled(false);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it. When the check fails, the dialog
            // stays open with the alert showing.
            if(CropNotScale)
            {
                if (Check_Input())
                {
                    SetHeight(Convert.ToInt32(HeightBox.Text));
                    SetWidth(Convert.ToInt32(WidthBox.Text));
                    DialogResult = true;
                }                  
            }
            else
            {
                DialogResult = true;
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Returns false with the relevant alert shown, or true with the alert hidden. When the
        /// aspect ratio is kept, one empty box is allowed and is filled with strMessages[204]
        /// before both boxes are parsed. Without it, both boxes are required and each must parse to
        /// at least 1.
        /// </summary>
        bool Check_Input()
        {
            if(GetKeepAspectRatio())
            {
                if(WidthBox.Text == string.Empty && HeightBox.Text == string.Empty)
                {
                    ResizeAlert.ShowInfo(strMessages[200]);
                    ResizeAlert.Visibility = Visibility.Visible;
                    return false;
                }
                else
                {
                    if(WidthBox.Text == string.Empty)
                        WidthBox.Text = strMessages[204];

                    if (HeightBox.Text == string.Empty)
                        HeightBox.Text = strMessages[204];

                    // Only whether each box parses matters here; the parsed value is discarded.
                    int parsed;
                    if (!int.TryParse(WidthBox.Text, out parsed) || !int.TryParse(HeightBox.Text, out parsed))
                    {
                        ResizeAlert.ShowInfo(strMessages[199]);
                        ResizeAlert.Visibility = Visibility.Visible;
                        return false;
                    }
                }
            }
            else
            {
                if (WidthBox.Text == string.Empty)
                {
                    ResizeAlert.ShowInfo(strMessages[202]);
                    ResizeAlert.Visibility = Visibility.Visible;
                    return false;
                }

                if (HeightBox.Text == string.Empty)
                {
                    ResizeAlert.ShowInfo(strMessages[201]);
                    ResizeAlert.Visibility = Visibility.Visible;
                    return false;
                }

                int width, height;
                if(!int.TryParse(WidthBox.Text, out width) || !int.TryParse(HeightBox.Text, out height) || width < 1 || height < 1)
                {
                    ResizeAlert.ShowInfo(strMessages[199]);
                    ResizeAlert.Visibility = Visibility.Visible;
                    return false;
                }
            }
            
            ResizeAlert.Visibility = Visibility.Hidden;
            return true;
        }

        private void KeepAspectCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SetKeepAspectRatio(true);
        }

        private void KeepAspectCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            SetKeepAspectRatio(false);
        }

        /// <summary>
        /// The slider value is divided by ten. A value of 15 gives a factor of 1.5, and the label
        /// reads 50 followed by strMessages[205].
        /// </summary>
        private void sldRatio_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetScaleFactor(Convert.ToSingle(e.NewValue / 10));
            // The null check covers the handler firing before the label exists, which can happen
            // while InitializeComponent is still applying the slider's initial value.
            if(ScaleValueLabel != null)
                ScaleValueLabel.Text = Convert.ToString(GetScaleFactor() * 100 - 100) + strMessages[205];
        }

        #endregion
    }
}
