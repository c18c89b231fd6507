/*
 * Lets the user pick an OCR language and an OCR type from two combo boxes filled from the ImgEdit
 * enums. It preselects the values stored in application settings and writes the new choice back to
 * those settings when OK is pressed. On load, the lists are built first and the saved values are
 * then matched against each item's Tag. On OK, the selected Tags are converted back to integers
 * and persisted.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using CyraNia.WPF.Imaging;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor
{
    public partial class DlgOCRSettings : Window
    {
        // construckter
        public DlgOCRSettings()
        {
            // inizialize
            InitializeComponent();
        }
    
        #region Public members

        public int SelectedOCRLanguage
        {
            get { return m_SelectedOCRLanguage; }
            set { m_SelectedOCRLanguage = value; }
        }
        private int m_SelectedOCRLanguage;

        public int SelectedOCRType
        {
            get { return m_SelectedOCRType; }
            set { m_SelectedOCRType = value; }
        }
        private int m_SelectedOCRType;

        #endregion
        #region DlgOCRSettings event handler

        /// <summary>
        /// Order matters: SelectItem searches the combo items, so the lists must be filled before
        /// the saved settings are applied, or nothing would be selected.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadOCROptions();
            LoadSavedSettings();
        }

        #endregion
        #region Private methods

        private void LoadOCROptions()
        {
            ComboBoxItem item = null;
            // enum   ICImageOCRLanguages
            List<Helper.EnumNameValue> ocrLanguages = Helper.EnumToList<ImgEdit.ICImageOCRLanguages>();
                                                
            // Both lists are emptied first so that a repeated load does not duplicate entries.
            this.cmbOCRLanguage.Items.Clear();
            this.cmbOCRType.Items.Clear();

            foreach (Helper.EnumNameValue lan in ocrLanguages)
            {
                item = new ComboBoxItem();
                item.Content = lan.Name;
                // Content shows the enum name, while Tag keeps the enum value so that SelectItem
                // and SaveSettings can compare and store it as an integer.
                item.Tag = lan.Value;
                this.cmbOCRLanguage.Items.Add(item);
            }

            List<Helper.EnumNameValue> ocrTypes = Helper.EnumToList<ImgEdit.ICImageOCRType>();
                                                
            foreach (Helper.EnumNameValue ocrType in ocrTypes)
            {
                item = new ComboBoxItem();
                item.Content = ocrType.Name;
                item.Tag = ocrType.Value;
                this.cmbOCRType.Items.Add(item);
            }
        }

        private void LoadSavedSettings()
        {
            this.SelectItem(this.cmbOCRLanguage, CyraNia.WPF.ImageEditor.My.MySettingsProperty.Settings.OCRLanguage);
            this.SelectItem(this.cmbOCRType, CyraNia.WPF.ImageEditor.My.MySettingsProperty.Settings.OCRType);
        }

        /// <summary>
        /// Selects the first item whose Tag converts to value; if no item matches, the combo's
        /// selection is left as it was.
        /// </summary>
        private void SelectItem(ComboBox combo, int value)
        {
            foreach (ComboBoxItem item in combo.Items)
            {
                if (Convert.ToInt32(item.Tag) == value)
                {
                    combo.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Stores the integer Tag of each selected item in the application settings and persists
        /// them with Save, so the next LoadSavedSettings preselects them.
        /// </summary>
        private void SaveSettings()
        {
            CyraNia.WPF.ImageEditor.My.MySettingsProperty.Settings.OCRLanguage = Convert.ToInt32(((ComboBoxItem)this.cmbOCRLanguage.SelectedItem).Tag);
            CyraNia.WPF.ImageEditor.My.MySettingsProperty.Settings.OCRType = Convert.ToInt32(((ComboBoxItem)this.cmbOCRType.SelectedItem).Tag);
            CyraNia.WPF.ImageEditor.My.MySettingsProperty.Settings.Save();

        }
        #endregion

        /// <summary>
        /// Settings are saved before DialogResult is set, which closes a dialog shown with
        /// ShowDialog.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            this.DialogResult = true;
        }

        /// <summary>
        /// Cancel saves nothing, so the stored settings stay unchanged.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }


    }
}
