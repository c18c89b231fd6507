using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CyraNia.WPF.Utilities;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CyraNia.WPF.ImageEditor
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [System.ComponentModel.DesignTimeVisible(false)]
    [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class DlgScannerSettings : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {

    private string m_OutputDirectory;

        private CyraNia.WPF.Imaging.ImgScan m_ImgScanComponent;

        #region Properties
        public string OutputDirectory
        {
            get { return m_OutputDirectory; }
        }

        public CyraNia.WPF.Imaging.ImgScan ImgScanComponent
        {
            get { return m_ImgScanComponent; }
            set { m_ImgScanComponent = value; }
        }
        #endregion

        #region Constructor
        public DlgScannerSettings()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadOptions();
            this.LoadSavedSettings();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.CheckValues())
            {
                this.SaveSettings();
                this.DialogResult = true;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Owner.Focus();
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            BrowserFolderDialog folderDialog = new BrowserFolderDialog();
            folderDialog.Title = "Image output directory selection:";
            if (Convert.ToBoolean(folderDialog.ShowDialog(this)))
            {
                m_OutputDirectory = folderDialog.SelectedFolder + "\\";
                this.txtOutputDirectory.Text = folderDialog.SelectedFolder + "\\";
            }
        }
        #endregion

        #region Methods
        private void LoadOptions()
        {
            this.cmbScannerSource.Items.Clear();
            ComboBoxItem item = null;

            ////////////////////////////////////////////////////
            // Load all scanner sources
            if (this.ImgScanComponent != null)
            {
                ArrayList sourceList = this.ImgScanComponent.GetAllSources;
                foreach (string source in sourceList)
                {
                    item = new ComboBoxItem();
                    item.Content = source;
                    item.Tag = source;
                    this.cmbScannerSource.Items.Add(item);
                }
            }

            ////////////////////////////////////////////////////
            // Load all acquire modes
            List<Helper.EnumNameValue> imageAcquireModeList = Helper.EnumToList<CyraNia.WPF.Imaging.ImgScan.ICImageAcquireMode>();
            this.cmbImageAcquireMode.Items.Clear();
            foreach (Helper.EnumNameValue enumItem in imageAcquireModeList)
            {
                item = new ComboBoxItem();
                item.Content = enumItem.Name;
                item.Tag = enumItem.Value;
                this.cmbImageAcquireMode.Items.Add(item);
            }

            ////////////////////////////////////////////////////
            // Load all image file format
            List<Helper.EnumNameValue> imageFormatList = Helper.EnumToList<CyraNia.WPF.Imaging.ImgScan.ICImageOutputFormat>();
            this.cmbImageFormat.Items.Clear();
            foreach (Helper.EnumNameValue enumItem in imageFormatList)
            {
                item = new ComboBoxItem();
                item.Content = enumItem.Name;
                item.Tag = enumItem.Value;
                this.cmbImageFormat.Items.Add(item);
            }

            ////////////////////////////////////////////////////
            // Load all image compressions
            List<Helper.EnumNameValue> pritaRiaressionList = Helper.EnumToList<CyraNia.WPF.Imaging.ImgScan.ICPritaRiaression>();
            this.cmbPritaRiaression.Items.Clear();
            foreach (Helper.EnumNameValue enumItem in pritaRiaressionList)
            {
                item = new ComboBoxItem();
                item.Content = enumItem.Name;
                item.Tag = enumItem.Value;
                this.cmbPritaRiaression.Items.Add(item);
            }

            ////////////////////////////////////////////////////
            // Load all image transfer modes
            List<Helper.EnumNameValue> imageTransferModeList = Helper.EnumToList<CyraNia.WPF.Imaging.ImgScan.ICImageTransferMode>();
            this.cmbImageTransferMode.Items.Clear();
            foreach (Helper.EnumNameValue enumItem in imageTransferModeList)
            {
                item = new ComboBoxItem();
                item.Content = enumItem.Name;
                item.Tag = enumItem.Value;
                this.cmbImageTransferMode.Items.Add(item);
            }
        }

        private void LoadSavedSettings()
        {
            this.SelectItem(this.cmbImageAcquireMode, My.MySettingsProperty.Settings.AcquireMode);
            this.txtFilenamePrefix.Text = My.MySettingsProperty.Settings.FileNamePrefix;
            this.SelectItem(this.cmbImageFormat, My.MySettingsProperty.Settings.ImageFormat);
            this.SelectItem(this.cmbPritaRiaression, My.MySettingsProperty.Settings.PritaRiaression);
            this.SelectItem(this.cmbImageTransferMode, My.MySettingsProperty.Settings.ImageTransferMode);
            m_OutputDirectory = My.MySettingsProperty.Settings.OutputDirectory;
            this.txtOutputDirectory.Text = My.MySettingsProperty.Settings.OutputDirectory;
            this.SelectItem(this.cmbScannerSource, My.MySettingsProperty.Settings.ActiveSourceName);
        }

        private void SelectItem(ComboBox combo, string value)
        {
            foreach (ComboBoxItem item in combo.Items)
            {
                if (item.Tag.ToString() == (Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture)))
                {
                    combo.SelectedItem = item;
                    combo.Focus();
                    return;
                }
            }
        }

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
        /// Check the current selected values.
        /// </summary>
        private Boolean CheckValues()
        {
            if (string.IsNullOrEmpty(this.txtFilenamePrefix.Text))
            {
                this.caFileNamePrefix.ErrorMessage = "Please select one image prefix (Ex: IMG).";
                this.caFileNamePrefix.Show();
                return false;
            }
            else
            {
                this.caFileNamePrefix.Close();
            }

            if (string.IsNullOrEmpty(this.OutputDirectory) | System.IO.Directory.Exists(this.OutputDirectory) == false)
            {
                this.caOutputDirectory.ErrorMessage = "Please select one image output directory.";
                this.caOutputDirectory.Show();
                return false;
            }
            else
            {
                this.caOutputDirectory.Close();
            }

            //If there is no scanner source
            if (this.cmbScannerSource.Items.Count == 0 || this.cmbScannerSource.SelectedItem == null)
            {
                return false;
            }

            return true;
        }

        private void SaveSettings()
        {
            My.MySettingsProperty.Settings.ActiveSourceName = ((ComboBoxItem)this.cmbScannerSource.SelectedItem).Tag.ToString();
            My.MySettingsProperty.Settings.AcquireMode = Convert.ToInt32(((ComboBoxItem)this.cmbImageAcquireMode.SelectedItem).Tag);
            My.MySettingsProperty.Settings.ImageFormat = Convert.ToInt32(((ComboBoxItem)this.cmbImageFormat.SelectedItem).Tag);
            My.MySettingsProperty.Settings.PritaRiaression = Convert.ToInt32(((ComboBoxItem)this.cmbPritaRiaression.SelectedItem).Tag);
            My.MySettingsProperty.Settings.ImageTransferMode = Convert.ToInt32(((ComboBoxItem)this.cmbImageTransferMode.SelectedItem).Tag);
            My.MySettingsProperty.Settings.FileNamePrefix = this.txtFilenamePrefix.Text;
            My.MySettingsProperty.Settings.OutputDirectory = this.OutputDirectory;
            My.MySettingsProperty.Settings.Save();
        }
        #endregion
    }
}
