/*
 * Fills two drop-down lists from the barcode type and barcode orientation enums, then preselects
 * the values stored in application settings and sets the stop-on-first-result checkbox from them.
 * Both steps run on form load, and binding must come first. OK writes the three selections back to
 * settings, saves them and closes with an OK result. Cancel closes without writing anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using static CyraNia.Win32.Imaging.ImgBarDecoder;
using CyraNia.Win32.Utilities;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.Win32.ImageEditor
{
    public partial class DlgBarDecoderSettings
    {
        /// <summary>
        /// Pairs an enum's numeric value (Key) with its name (Value). The combos bind DisplayMember
        /// to "Value" and ValueMember to "Key" by string, so renaming these properties breaks the
        /// binding.
        /// </summary>
        public class ListItem
        {
            private string m_Value;

            private int m_Key;

            public ListItem()
            {
            }

            public ListItem(int key, string value)
            {
                Key = key;
                Value = value;
            }

            public string Value
            {
                get
                {
                    return m_Value;
                }

                set
                {
                    m_Value = value;
                }
            }

            public int Key
            {
                get
                {
                    return m_Key;
                }

                set
                {
                    m_Key = value;
                }
            }
        }

        private int m_SelectedBarcodeType;

        private int m_SelectedBarcodeOrientation;

        /// <summary>
        /// Held as object and converted back in the getter with Conversions.ToBoolean.
        /// </summary>
        private object m_SelectedStopOnFirstResult;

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

        public int SelectedBarcodeOrientation
        {
            get
            {
                return m_SelectedBarcodeOrientation;
            }

            set
            {
                m_SelectedBarcodeOrientation = value;
            }
        }

        public bool SelectedStopOnFirstResult
        {
            get
            {
                return Conversions.ToBoolean(m_SelectedStopOnFirstResult);
            }

            set
            {
                m_SelectedStopOnFirstResult = value;
            }
        }

        private void DlgBarDecoderSettings_Load(object sender, EventArgs e)
        {
            // Options must be bound before saved settings are applied, because SelectItem searches
            // the combo's items and would find none in an empty list.
            LoadBarDecoderOptions();
            LoadSavedSettings();
        }

        private void LoadBarDecoderOptions()
        {
            List<Helper.EnumNameValue> lstBarcodeTypes;
            List<Helper.EnumNameValue> lstBarcodeOrientation;

            // Each enum member becomes a ListItem. For example, a member with value 3 gives Key 3
            // and Value set to the member's name.
            lstBarcodeTypes = Helper.EnumToList<ICImageBarcodeType>();
            cmbBarcodeType.Items.Clear();
            cmbBarcodeOrientation.Items.Clear();
            var cmbBarcodeType2 = new ArrayList();
            foreach (var value in lstBarcodeTypes)
                cmbBarcodeType2.Add(new ListItem(value.Value, value.Name));
            cmbBarcodeType.DisplayMember = "Value";
            cmbBarcodeType.ValueMember = "Key";
            cmbBarcodeType.DataSource = cmbBarcodeType2;

            lstBarcodeOrientation = Helper.EnumToList<ICImageBarcodeOrientation>();
            var cmbBarcodeOrientation2 = new ArrayList();
            foreach (var value in lstBarcodeOrientation)
                cmbBarcodeOrientation2.Add(new ListItem(value.Value, value.Name));
            cmbBarcodeOrientation.DisplayMember = "Value";
            cmbBarcodeOrientation.ValueMember = "Key";
            cmbBarcodeOrientation.DataSource = cmbBarcodeOrientation2;
        }

        private void LoadSavedSettings()
        {
            SelectItem(cmbBarcodeType, My.MySettingsProperty.Settings.ReadBarcodeType);
            SelectItem(cmbBarcodeOrientation, My.MySettingsProperty.Settings.ReadBarcodeOrientation);
            cbStopOnFirstResult.Checked = My.MySettingsProperty.Settings.ReadStopOnFirstResult;
        }

        /// <summary>
        /// Walks the items in order and selects the first one whose Key equals value. If no item
        /// matches, the current selection is left unchanged.
        /// </summary>
        private void SelectItem(ComboBox combo, int value)
        {
            foreach (ListItem li in combo.Items)
            {
                if (Convert.ToInt32(li.Key) == value)
                {
                    combo.SelectedItem = li;
                    break;
                }
            }
        }

        private void SaveSettings()
        {
            // Stores the numeric Key of each selection, the same form that SelectItem matches
            // against when the dialog opens again.
            My.MySettingsProperty.Settings.ReadBarcodeType = ((ListItem)cmbBarcodeType.SelectedItem).Key;
            My.MySettingsProperty.Settings.ReadBarcodeOrientation = ((ListItem)cmbBarcodeOrientation.SelectedItem).Key;
            My.MySettingsProperty.Settings.ReadStopOnFirstResult = cbStopOnFirstResult.Checked;
            // Persists the settings so that the next LoadSavedSettings call reads the new values.
            My.MySettingsProperty.Settings.Save();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            SaveSettings();
            // Setting DialogResult closes a modal dialog and returns OK to the caller of
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Skips SaveSettings, so the stored settings keep their earlier values.
            DialogResult = DialogResult.Cancel;
        }
    }
}
