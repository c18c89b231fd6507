/*
 * Lets the user choose an OCR language and an OCR type from two drop-down lists built from enums,
 * and stores the choice in application settings. On load, the lists are bound to ListItem
 * collections first, and only then are the stored values selected, because selection searches the
 * bound items. OK writes the selected keys back to settings and saves them before closing with
 * DialogResult.OK. Cancel closes without touching settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using static CyraNia.Win32.Imaging.ImgEdit;
using CyraNia.Win32.Utilities;

namespace CyraNia.Win32.ImageEditor
{
    public partial class DlgOCRSettings
    {
        /// <summary>
        /// Pairs an enum member's integer value (Key) with its name (Value), so a combo shows the
        /// name while the key is what gets stored.
        /// </summary>
        public class ListItem
        {
            private string m_Value;
            private int m_Key;

            public ListItem()
                : base()
            {
            }

            public ListItem(int key, string value)
            {
                this.Key = key;
                this.Value = value;
            }

            public string Value
            {
                get { return m_Value; }
                set { m_Value = value; }
            }

            public int Key
            {
                get { return m_Key; }
                set { m_Key = value; }
            }
        }

        private int m_SelectedOCRLanguage;
        public int SelectedOCRLanguage
        {
            get { return m_SelectedOCRLanguage; }
            set { m_SelectedOCRLanguage = value; }
        }

        private int m_SelectedOCRType;
        public int SelectedOCRType
        {
            get { return m_SelectedOCRType; }
            set { m_SelectedOCRType = value; }
        }

        /// <summary>
        /// The order matters: SelectItem can only find a match once LoadOCROptions has set each
        /// DataSource.
        /// </summary>
        private void DlgOCRSettings_Load(object sender, EventArgs e)
        {
            LoadOCROptions();
            LoadSavedSettings();
        }

        /// <summary>
        /// cmbOCRLanguage receives the members of ICImageOCRLanguages and cmbOCRType those of
        /// ICImageOCRType; DisplayMember and ValueMember name ListItem's properties as strings, so
        /// renaming those properties breaks the binding.
        /// </summary>
        private void LoadOCROptions()
        {
            List<Helper.EnumNameValue> ocrType = Helper.EnumToList<ICImageOCRLanguages>();
            cmbOCRLanguage.Items.Clear();
            cmbOCRType.Items.Clear();

            ArrayList list = new ArrayList();
            foreach (Helper.EnumNameValue kvp in ocrType)
            {
                list.Add(new ListItem(kvp.Value, kvp.Name));
            }
            this.cmbOCRLanguage.DisplayMember = "Value";
            this.cmbOCRLanguage.ValueMember = "Key";
            this.cmbOCRLanguage.DataSource = list;

            List<Helper.EnumNameValue> ocrLanguages;
            ocrLanguages = Helper.EnumToList<ICImageOCRType>();
            list = new ArrayList();

            foreach (Helper.EnumNameValue kvp in ocrLanguages)
            {
                list.Add(new ListItem(kvp.Value, kvp.Name));
            }

            this.cmbOCRType.DisplayMember = "Value";
            this.cmbOCRType.ValueMember = "Key";
            this.cmbOCRType.DataSource = list;
        }

        private void LoadSavedSettings()
        {
            SelectItem(cmbOCRLanguage, My.MySettingsProperty.Settings.OCRLanguage);
            SelectItem(cmbOCRType, My.MySettingsProperty.Settings.OCRType);
        }

        /// <summary>
        /// Takes the first item whose Key equals value; with no match, the combo keeps the
        /// selection that binding gave it, e.g. a stored 7 against keys 0 to 3 changes nothing.
        /// </summary>
        private void SelectItem(ComboBox combo, int value)
        {
            foreach (ListItem item in combo.Items)
            {
                if (Convert.ToInt32(item.Key) == value)
                {
                    combo.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Both keys are assigned before one Save call persists them together.
        /// </summary>
        private void SaveSettings()
        {
            My.MySettingsProperty.Settings.OCRLanguage = ((ListItem)cmbOCRLanguage.SelectedItem).Key;
            My.MySettingsProperty.Settings.OCRType = ((ListItem)cmbOCRType.SelectedItem).Key;
            My.MySettingsProperty.Settings.Save();
        }

        private void OKButton_Click(Object sender, EventArgs e)
        {
            SaveSettings();
            // Setting DialogResult closes the modal dialog; settings are saved first so the caller
            // reads updated values.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Nothing is saved, so the settings keep their previous values.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
