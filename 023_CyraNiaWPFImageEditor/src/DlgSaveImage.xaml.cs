/*
 * Collects save options for an already opened image, copies them onto that image object and starts
 * the save. On load, InitializeDialog fills four combo boxes from enums through Helper.EnumToList,
 * stores each enum value in the item's Tag, and preselects the image's current format and default
 * options. The target path starts as the image's own path. Changing the format enables or resets
 * the format-specific controls and swaps the path's extension, and changing the page option
 * enables or clears the range box. On Save, CheckRanges validates the path and, for a page range,
 * turns the typed text into zero-based page indices; then every selection is written to the image
 * and the save runs synchronously or asynchronously depending on an application setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Imaging;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Implements the 'Save Image' dialog
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class DlgSaveImage : System.Windows.Window
    {
        /// <summary>
        /// Path that Save actually uses. It is set at initialization, on every format change and
        /// after browsing, and mirrored into FilePathBox.Text at those points.
        /// </summary>
        private string filePath;
        /// <summary>
        /// Must be assigned through SetImageEdit before the window loads, because InitializeDialog
        /// reads its file properties right away.
        /// </summary>
        private Imaging.ImgEdit imageToSave;
        /// <summary>
        /// Zero-based page indices built by CheckRanges. The list is empty unless the Range page
        /// option is selected.
        /// </summary>
        private List<int> pagesToSave = null;

        public DlgSaveImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Get the name of the current image
        /// </summary>
        /// <returns>Current file name</returns>
        public string GetFilePath()
        {
            return filePath;
        }
        private void SetfilePath(string val)
        {
            filePath = val;
        }

        /// <summary>
        /// Get the image to save
        /// </summary>
        /// <returns>An reference to the opened image</returns>
        public Imaging.ImgEdit GetImageEdit()
        {
            return imageToSave;
        }

        /// <summary>
        /// Set the image to save
        /// </summary>
        /// <param name="value"></param>
        public void SetImageEdit(Imaging.ImgEdit value)
        {
            imageToSave = value;
        }

        private void OnLoadedEventHandler(object sender, RoutedEventArgs e)
        {
            InitializeDialog();
        }

        private void OutputRangesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each item's Tag holds the enum value as an int, so selection is compared by value
            // and not by item text.
            bool bShow = Convert.ToInt32(((ComboBoxItem)PageOptionsComboBox.SelectedItem).Tag) == (int)ICImageSavePageOptions.Range;
            if (bShow)
                PageRangeBox.IsEnabled = true;
            else
            {
                // Leaving Range disables the range box and empties it, so no leftover text stays
                // on screen.
                PageRangeBox.IsEnabled = false;
                PageRangeBox.Text = string.Empty;
            }
        }

        private void FormatChanged(object sender, SelectionChangedEventArgs e)
        {
            // The searchable and PDF/A options only make sense for PDF. For any other format they
            // are both disabled and unchecked, so Save writes false for them.
            bool bPDF = Convert.ToInt32(((ComboBoxItem)FormatComboBox.SelectedItem).Tag) == (int)ICImageOutputFormat.PDF;
            if (bPDF)
            {
                SearchableCheckBox.IsEnabled = true;
                PdfaCheckBox.IsEnabled = true;
            }
            else
            {
                SearchableCheckBox.IsEnabled = false;
                SearchableCheckBox.IsChecked = false;
                PdfaCheckBox.IsEnabled = false;
                PdfaCheckBox.IsChecked = false;
            }
            bool bJPEG = Convert.ToInt32(((ComboBoxItem)FormatComboBox.SelectedItem).Tag) == (int)ICImageOutputFormat.JPEG;
            if (bJPEG)
                QualitySlider.IsEnabled = true;
            else
            {
                QualitySlider.IsEnabled = false;
                // Leaving JPEG puts the quality slider back to 80, the value that Save passes as
                // the JPEG quality.
                QualitySlider.Value = 80;
            }

            // Skipped while no path is known yet, so the extension is only rewritten once a path
            // exists.
            if (!string.IsNullOrEmpty(GetFilePath()))
            {
                string dirPart = System.IO.Path.GetDirectoryName(GetFilePath());
                string fileName = System.IO.Path.GetFileNameWithoutExtension(GetFilePath());
                // For example, with "C:\img\scan.tif" and a selected item whose text is PNG,
                // dirPart is "C:\img" and fileName is "scan", which gives "C:\img\scan.png".
                string fileDir = dirPart + "\\" + fileName;
                // An item tagged -2 takes its extension from the opened image's file; every other
                // format uses its own lowercased item text as the extension.
                if (Convert.ToInt32(((ComboBoxItem)FormatComboBox.SelectedItem).Tag) != -2)
                    SetfilePath(fileDir + "." + ((ComboBoxItem)FormatComboBox.SelectedItem).Content.ToString().ToLower());
                else SetfilePath(fileDir + GetImageEdit().ImageFileProperties.ImageFileExtension);

                FilePathBox.Text = GetFilePath();
            }
        }

        /// <summary>
        /// Initialize user interface
        /// </summary>
        private void InitializeDialog()
        {
            foreach (Helper.EnumNameValue itemEnum in Helper.EnumToList<ICImageOutputFormat>())
            {
                // A format value of -1 is not offered. The compression and PNG flag lists below
                // skip every negative value, while the page options list adds all values.
                if (itemEnum.Value != -1)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = itemEnum.Name;
                    item.Tag = itemEnum.Value;
                    FormatComboBox.Items.Add(item);
                }
            }
            // Select the same extension as the opened image
            setSelected(FormatComboBox, (int)this.GetImageEdit().ImageFileProperties.ImageFormat);
            // The path box starts on the image's own file, and the field is seeded from the box so
            // both hold the same value.
            FilePathBox.Text = this.GetImageEdit().ImageFileProperties.ImageFilePath;
            SetfilePath(FilePathBox.Text);

            foreach (Helper.EnumNameValue itemEnum in Helper.EnumToList<ICPritaRiaression>())
            {
                if (itemEnum.Value > -1)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = itemEnum.Name;
                    item.Tag = itemEnum.Value;
                    CompressionComboBox.Items.Add(item);
                }
            }
            // Compression and PNG flags both start on their DEFAULT values; page options start on
            // All.
            ICPritaRiaression compr = ICPritaRiaression.DEFAULT;
            setSelected(CompressionComboBox, (int)compr);

            foreach (Helper.EnumNameValue itemEnum in Helper.EnumToList<ICPNGImageFlags>())
            {
                if (itemEnum.Value > -1)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = itemEnum.Name;
                    item.Tag = itemEnum.Value;
                    PngFlagsComboBox.Items.Add(item);
                }
            }
            setSelected(PngFlagsComboBox, (int)ICPNGImageFlags.DEFAULT);

            foreach (Helper.EnumNameValue itemEnum in Helper.EnumToList<ICImageSavePageOptions>())
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = itemEnum.Name;
                item.Tag = itemEnum.Value;
                PageOptionsComboBox.Items.Add(item);
            }
            setSelected(PageOptionsComboBox, (int)ICImageSavePageOptions.All);
        }

        /// <summary>
        /// Splits the text on commas. Each token is either "a-b" or a single 1-based page number,
        /// and the method returns the unique zero-based indices in the order they appear. For
        /// example, "1-3,5,2" with 6 pages gives [0,1,2,4]. Any malformed token, a reversed or
        /// equal range, an out-of-bounds range or a non-positive number makes the whole result
        /// null.
        /// </summary>
        private List<int> GetPageRanges(string range, int pageCount)
        {
            List<int> retVal = new List<int>();
            string[] pages = null;
            try
            {
                // A null text yields null without any parsing.
                if (range == null)
                    return null;

                pages = range.Split(Convert.ToChar(","));
                foreach (string number in pages)
                {
                    if (number.IndexOf("-") > -1)
                    {
                        // get pages range
                        string[] arr = number.Split(Convert.ToChar("-"));
                        // "1-2-3" splits into three parts and is rejected. "-5" splits into "" and
                        // "5", and the empty part later throws inside Convert.ToInt32.
                        if (arr.Length != 2)
                        {
                            retVal = null;
                            break;
                        }
                        int firstPage = Convert.ToInt32(arr[0]);
                        int lastPage = Convert.ToInt32(arr[1]);
                        // "3-3" is rejected because the first page must be strictly smaller than
                        // the last one; a single page has to be entered without a dash.
                        if (firstPage >= lastPage)
                        {
                            retVal = null;
                            break;
                        }
                        // Both ends must lie within 1..pageCount; with 6 pages, "4-8" makes the
                        // result null.
                        if (firstPage <= pageCount && firstPage > 0 && lastPage > 0 && lastPage <= pageCount)
                        {
                            // Turns the 1-based inclusive range into zero-based indices, so "2-4"
                            // adds 1, 2 and 3.
                            for (int i = firstPage - 1; i < lastPage; i++)
                            {
                                // Overlapping ranges such as "1-3,2-5" add each page only once.
                                if (!retVal.Contains(i))
                                    retVal.Add(i);
                            }
                        }
                        else
                        {
                            retVal = null;
                            break;
                        }
                    }
                    else
                    {
                        // get page numbers enumeration
                        int enumerate = 0;
                        enumerate = Convert.ToInt32(number);
                        if (enumerate > 0)
                        {
                            // A single number above pageCount is dropped silently instead of
                            // failing. With 6 pages, "9" alone gives an empty list, which
                            // CheckRanges then reports as invalid.
                            if (!retVal.Contains(enumerate - 1) && enumerate <= pageCount)
                                retVal.Add(enumerate - 1);
                        }
                        else
                        {
                            retVal = null;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Convert.ToInt32 throws on empty, non-numeric or overflowing tokens, so an empty
                // text or ",," ends up here and yields null.
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        /// Picks the first item whose value equals the text and moves focus to the box. If nothing
        /// matches, the selection is cleared.
        /// </summary>
        private void setSelected(ComboBox list, string text)
        {
            foreach (string item in list.Items)
            {
                if (item == text)
                {
                    list.SelectedItem = item;
                    list.Focus();
                    return;
                }
            }
            list.SelectedItem = null;
        }

        /// <summary>
        /// Matches on the integer Tag set during initialization. If no item carries that value, the
        /// box is left with nothing selected.
        /// </summary>
        private void setSelected(ComboBox list, int val)
        {
            foreach (ComboBoxItem item in list.Items)
            {
                if (Convert.ToInt32(item.Tag) == val)
                {
                    list.SelectedItem = item;
                    return;
                }
            }
            list.SelectedItem = null;
        }

        private void SaveButtonClicked(object sender, RoutedEventArgs e)
        {
            // CheckRanges has to run first, because it fills pagesToSave, which is assigned below.
            if (CheckRanges())
            {
                GetImageEdit().SaveImageFormat = (ICImageOutputFormat)Convert.ToInt32(((ComboBoxItem)FormatComboBox.SelectedItem).Tag);
                GetImageEdit().SavePritaRiaression = (ICPritaRiaression)Convert.ToInt32(((ComboBoxItem)CompressionComboBox.SelectedItem).Tag);
                GetImageEdit().SavePageOptions = (ICImageSavePageOptions)Convert.ToInt32(((ComboBoxItem)PageOptionsComboBox.SelectedItem).Tag);
                // The slider's double value is truncated to a long quality.
                GetImageEdit().SaveJPGQuality = (long)QualitySlider.Value;
                GetImageEdit().SavePageRange = pagesToSave;
                // IsChecked is a nullable bool, and it is cast to a plain bool here.
                GetImageEdit().SavePDFAsSearchable = (bool)SearchableCheckBox.IsChecked;
                GetImageEdit().SavePDFAsPDFA = (bool)PdfaCheckBox.IsChecked;
                GetImageEdit().SavePNGFlags = (ICPNGImageFlags)Convert.ToInt32(((ComboBoxItem)PngFlagsComboBox.SelectedItem).Tag);
                // Save the image
                if (ImageEditor.Properties.Settings.Default._EnableAsyncWork)
                    GetImageEdit().SaveImageAsAsync(GetFilePath());
                else
                    GetImageEdit().SaveImageAs(GetFilePath());

                // Setting DialogResult closes a window shown with ShowDialog and reports success
                // to the caller. It is only reached when validation passed.
                DialogResult = true;
            }
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Focus goes back to the owner window, so Owner has to be set by whoever opens the
            // dialog.
            this.Owner.Focus();
        }
        // Select the saved file
        private void BrowseFileEvent(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveAs = new Microsoft.Win32.SaveFileDialog();
            // The filter has eight entries, and FilterIndex is 1-based. The .jpg entry (3) is
            // chosen over .jpeg (4), and the .tif entry (6) over .tiff (7).
            saveAs.Filter = "BMP files (*.bmp)|*.bmp|GIF files (*.gif)|*.gif|JPEG files (*.jpg)|*.jpg|JPEG files (*.jpeg)|*.jpeg|PNG files (*.png)|*.png|TIF files (*.tif)|*.tif|TIF files (*.tiff)|*.tiff|PDF files (*.pdf)|*.pdf";

            ICImageOutputFormat current = (ICImageOutputFormat)Convert.ToInt32(((ComboBoxItem)FormatComboBox.SelectedItem).Tag);
            // The -2 item is replaced by the opened image's own format so that a matching filter
            // can still be chosen.
            if ((int)current == -2) current = GetImageEdit().ImageFileProperties.ImageFormat;
            // A format without a case here leaves FilterIndex at the dialog's default.
            switch (current)
            {
                case ICImageOutputFormat.BMP:
                    saveAs.FilterIndex = 1;
                    break;
                case ICImageOutputFormat.JPEG:
                    saveAs.FilterIndex = 3;
                    break;
                case ICImageOutputFormat.TIFF:
                    saveAs.FilterIndex = 6;
                    break;
                case ICImageOutputFormat.GIF:
                    saveAs.FilterIndex = 2;
                    break;
                case ICImageOutputFormat.PNG:
                    saveAs.FilterIndex = 5;
                    break;
                case ICImageOutputFormat.PDF:
                    saveAs.FilterIndex = 8;
                    break;
            }

            // ShowDialog returns a nullable bool, and only true updates the path. Cancelling keeps
            // the previous path.
            if (saveAs.ShowDialog() == true)
            {
                SetfilePath(saveAs.FileName);
                FilePathBox.Text = GetFilePath();
            }
        }
        // allow only digits and backspace
        private void BoxKeyDown(object sender, KeyEventArgs e)
        {
            // Only the top-row digit keys and Backspace reach the box. Every other key, including
            // numeric keypad digits, is marked handled and swallowed.
            if (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key == Key.Back)
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// Resets pagesToSave on every call, so a save without Range passes an empty list. Returns
        /// false and shows an alert either for an empty path box or, when Range is selected, for a
        /// range that parses to null or to no pages.
        /// </summary>
        private bool CheckRanges()
        {
            // parse ranges text
            pagesToSave = new List<int>();
            if (string.IsNullOrEmpty(FilePathBox.Text))
            {
                FilePathAlert.SetMessage("File name cannot be null");
                FilePathAlert.NotifyFail();
                return false;
            }
            else
            {
                FilePathAlert.CloseAlert();
                if (Convert.ToInt32(((ComboBoxItem)PageOptionsComboBox.SelectedItem).Tag) == (int)ICImageSavePageOptions.Range)
                {
                    pagesToSave = GetPageRanges(PageRangeBox.Text, GetImageEdit().PageCount);
                    if (pagesToSave == null || pagesToSave.Count == 0)
                    {
                        PageRangeAlert.SetMessage("Invalid page ranges!");
                        PageRangeAlert.NotifyFail();
                        return false;
                    }
                }
                FilePathAlert.CloseAlert();
                return true;
            }
        }

        /// <summary>
        /// Holds a label and an index behind get and set methods.
        /// </summary>
        public sealed class LabelIndexPair
        {
            /// <summary>
            /// Keeps the backing fields out of debugger variable views.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string label;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int index;

            public string GetLabel()
            {
                return this.label;
            }

            public void SetLabel(string value)
            {
                this.label = value;
            }

            public int GetIndex()
            {
                return this.index;
            }

            public void SetIndex(int value)
            {
                this.index = value;
            }
        }
    }
}
