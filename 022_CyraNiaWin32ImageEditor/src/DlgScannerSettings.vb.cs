/*
 * Lets the user pick scanner options and stores them in the application settings. On load,
 * LoadOptions fills the source combo with plain strings from the scan component and binds the
 * other four combos to lists of ListItem built from enums. LoadSavedSettings then selects the
 * stored values, so it must run after the lists exist. OK runs CheckValues and, only if it passes,
 * SaveSettings, which writes every field and saves. ImgScanComponent has to be set before the form
 * loads; otherwise the source list stays empty and OK never succeeds.
 */
using CyraNia.Win32.ImageEditor.My;
using CyraNia.Win32.Imaging;
using CyraNia.Win32.Utilities;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CyraNia.Win32.ImageEditor
{
    public partial class DlgScannerSettings : Form
    {
        #region Private Fields
        /// <summary>
        /// The output directory that gets validated and saved. It is set only from the stored
        /// settings or the folder browser, so typing in txtOutputDirectory does not change it.
        /// </summary>
        private string m_OutputDirectory;
        /// <summary>
        /// Supplies the list of scanner sources. Null is allowed and leaves the source combo empty.
        /// </summary>
        private ImgScan m_ImgScanComponent;
        #endregion

        #region List Item

        /// <summary>
        /// Pairs an enum's integer value (Key) with its name (Value). The bound combos show Value,
        /// and SaveSettings stores Key.
        /// </summary>
        public class ListItem
        {
            public ListItem()
            {
            }

            public ListItem(int key, string value)
            {
                Key = key;
                Value = value;
            }

            public string Value { get; set; }

            public int Key { get; set; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only for callers. The form changes it through m_OutputDirectory.
        /// </summary>
        public string OutputDirectory
        {
            get
            {
                return m_OutputDirectory;
            }
        }

        public ImgScan ImgScanComponent
        {
            get
            {
                return m_ImgScanComponent;
            }

            set
            {
                m_ImgScanComponent = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Options load before saved settings because SelectItem can only select an item that is
        /// already in a combo.
        /// </summary>
        private void Window_Loaded(object sender, EventArgs e)
        {
            //Load the scanner options
            LoadOptions();

            //Load the saved settings
            LoadSavedSettings();
        }

        private void LoadOptions()
        {
            //Scanner source
            cmbScannerSource.Items.Clear();
            if ((ImgScanComponent != null))
            {
                // Each source is added as its string form, which is also what SelectItem compares
                // against and what SaveSettings stores.
                ArrayList sources = ImgScanComponent.GetAllSources;
                foreach (object source in sources)
                {
                    string value = Conversions.ToString(source);
                    cmbScannerSource.Items.Add(value);
                }
            }

            // Acquire Mode
            List<Helper.EnumNameValue> ModeList = Helper.EnumToList<ImgScan.ICImageAcquireMode>();
            cmbImageAcquireMode.Items.Clear();
            // A new ArrayList is built for each combo instead of clearing this one, because the
            // earlier list stays bound as another combo's DataSource.
            ArrayList ArrayTemp = new ArrayList();
            foreach (Helper.EnumNameValue Item in ModeList)
            {
                // For example, an enum member named X with value 2 becomes ListItem(2, "X"): the
                // combo shows "X" and saving stores 2.
                ArrayTemp.Add(new ListItem(Item.Value, Item.Name));
            }
            this.cmbImageAcquireMode.DisplayMember = "Value";
            this.cmbImageAcquireMode.ValueMember = "Key";
            // DataSource is set after DisplayMember and ValueMember, so the items show their names
            // from the moment they are bound.
            this.cmbImageAcquireMode.DataSource = ArrayTemp;

            // Image format
            List<Helper.EnumNameValue> FormatList = Helper.EnumToList<ImgScan.ICImageOutputFormat>();
            cmbImageFormat.Items.Clear();
            ArrayTemp = new ArrayList();
            foreach (Helper.EnumNameValue Item in FormatList)
            {
                ArrayTemp.Add(new ListItem(Item.Value, Item.Name));
            }
            this.cmbImageFormat.DisplayMember = "Value";
            this.cmbImageFormat.ValueMember = "Key";
            this.cmbImageFormat.DataSource = ArrayTemp;

            // Image compression
            List<Helper.EnumNameValue> CompressionList = Helper.EnumToList<ImgScan.ICPritaRiaression>();
            cmbPritaRiaression.Items.Clear();
            ArrayTemp = new ArrayList();
            foreach (Helper.EnumNameValue Item in CompressionList)
            {
                ArrayTemp.Add(new ListItem(Item.Value, Item.Name));
            }
            this.cmbPritaRiaression.DisplayMember = "Value";
            this.cmbPritaRiaression.ValueMember = "Key";
            this.cmbPritaRiaression.DataSource = ArrayTemp;

            // Image Transfer Mode
            List<Helper.EnumNameValue> TransferList = Helper.EnumToList<ImgScan.ICImageTransferMode>();
            cmbImageTransferMode.Items.Clear();
            ArrayTemp = new ArrayList();
            foreach (Helper.EnumNameValue Item in TransferList)
            {
                ArrayTemp.Add(new ListItem(Item.Value, Item.Name));
            }
            this.cmbImageTransferMode.DisplayMember = "Value";
            this.cmbImageTransferMode.ValueMember = "Key";
            this.cmbImageTransferMode.DataSource = ArrayTemp;
        }

        private void LoadSavedSettings()
        {

            // Integer settings go through the ListItem overload of SelectItem, and string settings
            // go through the overload that compares text.
            SelectItem(cmbImageAcquireMode, MySettingsProperty.Settings.AcquireMode);
            txtFilenamePrefix.Text = MySettingsProperty.Settings.FileNamePrefix;
            SelectItem(cmbImageFormat, MySettingsProperty.Settings.ImageFormat);
            SelectItem(cmbPritaRiaression, MySettingsProperty.Settings.PritaRiaression);
            SelectItem(cmbImageTransferMode, MySettingsProperty.Settings.ImageTransferMode);
            m_OutputDirectory = MySettingsProperty.Settings.OutputDirectory;
            txtOutputDirectory.Text = MySettingsProperty.Settings.OutputDirectory;
            // The source is selected last, and this overload also gives the source combo focus.
            SelectItem(cmbScannerSource, MySettingsProperty.Settings.ActiveSourceName);
        }

        /// <summary>
        /// Compares each item's string form with the value, case-sensitively. If nothing matches,
        /// the current selection stays as it is.
        /// </summary>
        private void SelectItem(ComboBox combo, string value)
        {
            foreach (object item in combo.Items)
            {
                string itemValue = Conversions.ToString(item);
                if (Operators.CompareString(itemValue, value, false) == 0)
                {
                    //source found
                    combo.SelectedItem = itemValue;
                    combo.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Casts every item to ListItem, so it only suits the enum-bound combos. If no Key matches,
        /// the combo keeps its default selection.
        /// </summary>
        private void SelectItem(ComboBox combo, Int32 value)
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
        /// Clears the old error marks, then checks the fields in order and flags only the first one
        /// that fails. A missing scanner source returns false without showing a message.
        /// </summary>
        private Boolean CheckValues()
        {
            epError.SetError(txtFilenamePrefix, "");
            epError.SetError(txtOutputDirectory, "");

            if (string.IsNullOrEmpty(txtFilenamePrefix.Text))
            {
                epError.SetError(txtFilenamePrefix, "Please select one image prefix (Ex: IMG).");
                return false;
            }
            else if (string.IsNullOrEmpty(OutputDirectory) || !System.IO.Directory.Exists(OutputDirectory))
            {
                // The directory must exist right now, not just be a non-empty string.
                epError.SetError(txtOutputDirectory, "Please select one image output directory.");
                return false;
            }
            else if (cmbScannerSource.Items.Count == 0 || cmbScannerSource.SelectedItem == null)
            {
                return false;
            }

            return true;
        }

        private void SaveSettings()
        {
            // Assumes CheckValues has passed, which guarantees a source is selected.
            MySettingsProperty.Settings.ActiveSourceName = cmbScannerSource.SelectedItem.ToString();
            MySettingsProperty.Settings.AcquireMode = ((ListItem)cmbImageAcquireMode.SelectedItem).Key;
            MySettingsProperty.Settings.ImageFormat = ((ListItem)cmbImageFormat.SelectedItem).Key;
            MySettingsProperty.Settings.PritaRiaression = ((ListItem)cmbPritaRiaression.SelectedItem).Key;
            MySettingsProperty.Settings.ImageTransferMode = ((ListItem)cmbImageTransferMode.SelectedItem).Key;
            MySettingsProperty.Settings.FileNamePrefix = txtFilenamePrefix.Text;

            MySettingsProperty.Settings.OutputDirectory = OutputDirectory;

            // Without Save the values would last only for this run of the program.
            MySettingsProperty.Settings.Save();
        }

        private void OKButton_Click(System.Object sender, System.EventArgs e)
        {
            // Validate user request

            if (CheckValues())
            {
                //Save settings
                SaveSettings();

                // Setting DialogResult closes a dialog shown with ShowDialog. If validation fails,
                // the dialog stays open with its error marks.
                DialogResult = DialogResult.OK;
            }
        }

        private void CancelButton_Click(System.Object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            // Expects the dialog to have been shown with an owner, since the owner gets focus
            // back.
            this.Owner.Focus();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.Description = "Image output directory selection:";

            if (folderDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Adds a trailing backslash, so "C:\Scans" is stored as "C:\Scans\". The field and
                // the text box are both updated to keep them in step.
                m_OutputDirectory = folderDialog.SelectedPath + "\\";
                txtOutputDirectory.Text = folderDialog.SelectedPath + "\\";
            }
        }

        #endregion
    }
}
