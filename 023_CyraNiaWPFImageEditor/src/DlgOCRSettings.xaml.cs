/*
 * Shows the saved OCR settings in a dialog, lets the user edit them and writes them back to the
 * application settings. The language and type combo boxes are built from two enums, each item
 * showing the enum name and keeping its numeric value in Tag. Saved settings are then matched
 * against those Tags to pick the current selections. OK stores the controls' state and saves it;
 * Cancel only sets a false dialog result.
 */
using System;
using CyraNia.WPF.Utilities;
using System.Linq;
using System.Windows;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.ImageEditor.Properties;
using System.Windows.Controls;

namespace CyraNia.WPF.ImageEditor {
    /// <summary>
    /// Interaktionslogik für DlgOCRSettings.xaml
    /// </summary>
    public sealed partial class DlgOCRSettings : Window {
        public DlgOCRSettings()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Filling must run before InitOCRSettings, because SelectItemByValue can only select items
        /// that already exist in the lists.
        /// </summary>
        private void DlgOCRSettings_Loaded(object sender, RoutedEventArgs e) {
            FillLanguageList();
            InitOCRSettings();
        }

        /// <summary>
        /// Fills the language list
        /// </summary>
        private void FillLanguageList() {
            ComboBoxItem cboxItem = null;

            //Languages
            var languages = Helper.EnumToList<ICImageOCRLanguages>();

            //Clear
            LanguageComboBox.Items.Clear();
            TypeComboBox.Items.Clear();

            //Fill
            var sortedLangs = languages.OrderBy(x => x.Name);
            foreach (Helper.EnumNameValue lang in sortedLangs) {
                cboxItem = new ComboBoxItem();
                cboxItem.Content = lang.Name;
                cboxItem.Tag = lang.Value;
                LanguageComboBox.Items.Add(cboxItem);
            }

            var icImageOCR = Helper.EnumToList<ICImageOCRType>();
            foreach (Helper.EnumNameValue ocrType in icImageOCR) {
                cboxItem = new ComboBoxItem();
                cboxItem.Content = ocrType.Name;
                cboxItem.Tag = ocrType.Value;
                TypeComboBox.Items.Add(cboxItem);
            }
        }

        /// <summary>
        /// Inits the ocr settings
        /// </summary>
        private void InitOCRSettings() {
            SelectItemByValue(LanguageComboBox, Settings.Default.OCRLanguage);
            SelectItemByValue(TypeComboBox, Settings.Default.OCRType);
            AutoOrientationCheckBox.IsChecked = Settings.Default.OCRAutoOrientation;
            NumericOnlyCheckBox.IsChecked = Settings.Default.OCRNumericOnly;
            BlackListTextBox.Text = Settings.Default.OCRBlackList;
            WhiteListTextBox.Text = Settings.Default.OCRWhiteList;
        }

        /// <summary>
        /// Selects the first item whose Tag, converted to int, equals the stored value; if none
        /// matches, the current selection is left as it is.
        /// </summary>
        private void SelectItemByValue(ComboBox comboBox, int value) {
            foreach (ComboBoxItem item in comboBox.Items) {
                if (Convert.ToInt32(item.Tag) == value) {
                    comboBox.SelectedItem = item;
                    break;
                }
            }
        }

        private void Accept() {
            // Stores the numeric value from Tag rather than the displayed name, so it matches what
            // SelectItemByValue compares on the next load.
            Settings.Default.OCRLanguage = Convert.ToInt32(((ComboBoxItem)LanguageComboBox.SelectedItem).Tag);
            Settings.Default.OCRType = Convert.ToInt32(((ComboBoxItem)TypeComboBox.SelectedItem).Tag);
            // An indeterminate (null) check box state is stored as false.
            Settings.Default.OCRAutoOrientation = AutoOrientationCheckBox.IsChecked ?? false;
            Settings.Default.OCRNumericOnly = NumericOnlyCheckBox.IsChecked ?? false;
            Settings.Default.OCRBlackList = BlackListTextBox.Text;
            Settings.Default.OCRWhiteList = WhiteListTextBox.Text;
            // Without Save the new values would last only for the current run.
            Settings.Default.Save();
        }

        private void OK_Click(object sender, RoutedEventArgs e) {
            Accept();
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
        }
    }
}
