/*
 * Backs a modal WPF dialog where the user picks a scanner driver type and source, and sets
 * acquisition, output, page separation, barcode and blank-page options plus TWAIN or WIA device
 * capabilities, all kept in Settings.Default. On load, InitListValues fills the enum-based combo
 * boxes and SetDefaultUserConfig selects the saved values. Picking a driver type lists that
 * driver's sources, and picking a source fills the TWAIN or WIA tab from what the device supports
 * and its current values. Stored capability values use -1 (9999 for brightness and contrast) to
 * mean no user choice, so the device's own value is shown instead. OK validates, copies every
 * control back into Settings.Default and saves; the caller then reads GetOutputDirectory and
 * GetScanner.
 */
using CyraNia.WPF.ImgScan;
using CyraNia.WPF.ImgScan.Twain;
using CyraNia.WPF.ImgScan.WIA;
using CyraNia.WPF.ImageEditor.Properties;
using CyraNia.WPF.Utilities;
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Interaction logic for DlgScannerSettings.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class DlgScannerSettings : Window
    {
        public DlgScannerSettings()
        {
            InitializeComponent();
        }

        #region Properties & Attributes

        /// <summary>
        /// Folder for scan output. It is set from the saved setting on load or from the folder
        /// browser, and must pass Directory.Exists before OK is accepted.
        /// </summary>
        string OutputDirectory;
        /// <summary>
        /// Scanner supplied by the caller through SetScanner. The source and configuration handlers
        /// use it without a null check, so it must be set before the dialog loads.
        /// </summary>
        CyraNia.WPF.Imaging.ImgScan ImgScanner;

        /// <summary>
        /// Returns the folder as last set, with the trailing backslash added when it came from the
        /// browser; it is whatever was saved if the user never browsed.
        /// </summary>
        public string GetOutputDirectory()
        {
            return OutputDirectory;
        }

        /// <summary>
        /// Changes only the field; callers update OutputDirectoryTextBox themselves, and the text
        /// box is never read back.
        /// </summary>
        void SetOutputFolder(string path)
        {
            OutputDirectory = path;
        }

        /// <summary>
        /// Returns the scanner given to SetScanner, whose driver type and active source have been
        /// changed in place by the selection handlers of this dialog.
        /// </summary>
        public CyraNia.WPF.Imaging.ImgScan GetScanner()
        {
            return ImgScanner;
        }

        /// <summary>
        /// Must be called before ShowDialog; OnDriverTypeSelectionChanged lists sources only when a
        /// scanner is present.
        /// </summary>
        public void SetScanner(CyraNia.WPF.Imaging.ImgScan imgScan)
        {
            ImgScanner = imgScan;
        }

        #endregion Properties & Attributes

        #region Events

        /// <summary>
        /// Fills every list before selecting saved values, because SetComboItemId only picks among
        /// items already present; reversing these two calls would leave the combos without a
        /// selection.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            InitListValues();
            SetDefaultUserConfig();
        }


        /// <summary>
        /// If validation fails the dialog stays open with the failing field's alert shown. On
        /// success the settings are written before DialogResult closes the window, so they are in
        /// place as soon as ShowDialog returns true.
        /// </summary>
        void OnOKClick(object sender, RoutedEventArgs e)
        {
            bool result = false;
            result = ValidatedByUserControl();
            if (result)
            {
                SaveUserConfig();
                DialogResult = true;
            }
        }


        void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false closes the modal dialog without calling
            // Settings.Default.Save, so nothing is written to disk; focus then goes back to the
            // owner window.
            DialogResult = false; Owner.Focus();
        }

        void OnBrowseOutputFolder(object sender, RoutedEventArgs e)
        {
            BrowserFolderDialog BrowseFolder = new BrowserFolderDialog();
            BrowseFolder.Title = LocalizedStrings.GetInstance().GetString("ZAD001");
            // The nullable dialog result is converted to bool, so a null result counts as
            // cancelled and leaves the folder unchanged.
            bool outputFolder = Convert.ToBoolean(BrowseFolder.ShowDialog(this));
            if (outputFolder)
            {
                // The same path, with a backslash appended, goes both to the field that validation
                // and saving read and to the text box that only displays it.
                SetOutputFolder(BrowseFolder.SelectedFolder + "\\");
                OutputDirectoryTextBox.Text = BrowseFolder.SelectedFolder + "\\";
            }
        }

        /// <summary>
        /// KeyDown filter for number boxes: only the top-row digit keys D0 to D9 and Backspace
        /// reach the text box; every other key, including numeric keypad digits and Delete, is
        /// marked handled and dropped.
        /// </summary>
        void OnOnlyNumericValidation(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            if ((key >= System.Windows.Input.Key.D0 && key <= System.Windows.Input.Key.D9)
                || key == System.Windows.Input.Key.Back)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The barcode-on-first-page and remove-barcode-page options exclude each other: checking
        /// one clears the other. The null check covers Checked events raised while
        /// InitializeComponent is still applying XAML values, before the other box's field is
        /// assigned.
        /// </summary>
        void OnBarcodeInFirstPageChecked(object sender, RoutedEventArgs e)
        {
            if (RemoveBarcodePageCheckBox != null)
            {
                RemoveBarcodePageCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Mirror of OnBarcodeInFirstPageChecked. Clearing the other box raises its Unchecked
        /// event, not Checked, so the two handlers never call each other in a loop.
        /// </summary>
        void OnRemoveBarcodePageChecked(object sender, RoutedEventArgs e)
        {
            if (IsBarcodeInFirstPageCheckBox != null)
            {
                IsBarcodeInFirstPageCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// When a source is picked, asks the scanner to switch to it and reads the name back. If
        /// the scanner kept its old source, the combo is moved back to that source; otherwise the
        /// matching TWAIN or WIA tab is filled from the device. Index -1, which occurs when
        /// Items.Clear empties the list, is ignored.
        /// </summary>
        void OnActiveSourceSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SourceComboBox.SelectedIndex != -1)
            {
                string currentSource = GetScanner().ActiveSourceName;
                // The item's Content holds the source name, the same text
                // OnDriverTypeSelectionChanged also stores in Tag.
                string selectedSource = (SourceComboBox.SelectedItem as ComboBoxItem).Content.ToString();
                if (selectedSource != currentSource)
                {
                    GetScanner().ActiveSourceName = selectedSource;
                    // Comparing again after the assignment detects a source the scanner did not
                    // switch to.
                    if (selectedSource == GetScanner().ActiveSourceName)
                    {
                        if (GetScanner().DeviceDriverType == ICDeviceDriverType.Twain)
                        {
                            SetTwainConfiguration(GetScanner().ActiveSourceName);
                        }
                        else
                        {
                            SetWIAConfiguration(GetScanner().ActiveSourceName);
                        }
                    }
                    else
                    {
                        // Selecting the old source raises this handler again; this time the names
                        // match, so the else branch below refreshes the configuration for the
                        // source the scanner actually has.
                        SetComboItemId(SourceComboBox, GetScanner().ActiveSourceName);
                    }
                }
                else
                {
                    // The scanner already has this source, as with the first selection after
                    // loading; the tab is still rebuilt so its controls reflect that device.
                    if (GetScanner().DeviceDriverType == ICDeviceDriverType.Twain)
                    {
                        SetTwainConfiguration(GetScanner().ActiveSourceName);
                    }
                    else
                    {
                        SetWIAConfiguration(GetScanner().ActiveSourceName);
                    }
                }
            }
        }

        /// <summary>
        /// Switches the scanner to the chosen driver, enables only that driver's tab (Isis gets
        /// neither) and relists the sources the scanner reports for it. Without a scanner nothing
        /// happens, so the source list stays empty and validation rejects OK.
        /// </summary>
        void OnDriverTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GetScanner() != null)
            {
                ComboBoxItem selectedItem = DriverTypeComboBox.SelectedItem as ComboBoxItem;
                if (selectedItem != null)
                {
                    // Tag holds the driver value stored by InitListValues; the switch below
                    // assigns the same value again while toggling the tabs.
                    GetScanner().DeviceDriverType = (ICDeviceDriverType)selectedItem.Tag;
                    int driverType = (int)selectedItem.Tag;
                    switch (driverType)
                    {
                        case (int)ICDeviceDriverType.Twain:
                            GetScanner().DeviceDriverType = ICDeviceDriverType.Twain;
                            // Which tab is enabled decides which capability group SaveUserConfig
                            // writes.
                            TwainTab.IsEnabled = true;
                            WiaTab.IsEnabled = false;
                            break;
                        case (int)ICDeviceDriverType.WIA:
                            GetScanner().DeviceDriverType = ICDeviceDriverType.WIA;
                            TwainTab.IsEnabled = false;
                            WiaTab.IsEnabled = true;
                            break;
                        case (int)ICDeviceDriverType.Isis:
                            GetScanner().DeviceDriverType = ICDeviceDriverType.Isis;
                            TwainTab.IsEnabled = false;
                            WiaTab.IsEnabled = false;
                            break;
                    }

                    // Clearing the list drops the selection, which OnActiveSourceSelectionChanged
                    // ignores because the index is -1; a source must then be selected again,
                    // either by the user or by SetDefaultUserConfig if it runs afterwards.
                    SourceComboBox.Items.Clear();
                    ArrayList sources = GetScanner().GetScannerSources();
                    ComboBoxItem item = null;
                    // Each source name is both shown and stored in Tag, so the string overload of
                    // SetComboItemId and SaveUserConfig can match it by text.
                    foreach (string source in sources)
                    {
                        item = new ComboBoxItem();
                        item.Content = source;
                        item.Tag = source;
                        SourceComboBox.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the TWAIN brightness value after a prefix taken from the resource strings. The
        /// null check covers ValueChanged firing during InitializeComponent, before the label field
        /// is assigned.
        /// </summary>
        void OnBrightnessChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (BrightnessLabel != null)
            {
                BrightnessLabel.Text = ResourceStrings.DecodeString(1056608293) + BrightnessSlider.Value.ToString();
            }
        }

        /// <summary>
        /// Same pattern as OnBrightnessChanged for contrast; the two WIA handlers below reuse the
        /// same prefixes but update the labels on the WIA tab.
        /// </summary>
        void OnContrastChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (ContrastLabel != null)
            {
                ContrastLabel.Text = ResourceStrings.DecodeString(1056608272) + ContrastSlider.Value.ToString();
            }
        }

        void OnWiaBrightnessChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (WiaBrightnessLabel != null)
            {
                WiaBrightnessLabel.Text = ResourceStrings.DecodeString(1056608293) + WiaBrightnessSlider.Value.ToString();
            }
        }

        void OnWiaContrastChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (WiaContrastLabel != null)
            {
                WiaContrastLabel.Text = ResourceStrings.DecodeString(1056608272) + WiaContrastSlider.Value.ToString();
            }
        }

        /// <summary>
        /// The slider works in thousandths of the stored tolerance: a slider value of 50 is shown
        /// as 0.05, formatted with a format string from the resource strings.
        /// </summary>
        void OnBlankPageToleranceChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (BlankPageToleranceLabel != null)
            {
                double tolerance = Convert.ToDouble(BlankPageToleranceSlider.Value) / 1000d;
                BlankPageToleranceLabel.Text = ResourceStrings.DecodeString(1056608257) + tolerance.ToString(ResourceStrings.DecodeString(1056608742));
            }
            // The tooltip is rebuilt on every change outside the label check, so it follows the
            // slider even while the label does not exist yet.
            double toolTipTolerance = Convert.ToDouble(BlankPageToleranceSlider.Value) / 1000d;
            SetToolTip(BlankPageToleranceSlider, ResourceStrings.DecodeString(1056608745) + toolTipTolerance.ToString(ResourceStrings.DecodeString(1056608742)));
        }

        #endregion Events

        #region Private Methods

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, so at most one alert
        /// icon is turned on per attempt; alerts for fields that have already passed are turned
        /// off.
        /// </summary>
        bool ValidatedByUserControl()
        {
            if (string.IsNullOrEmpty(FileNamePrefixTextBox.Text))
            {
                FileNamePrefixAlert.ErrorMsg(LocalizedStrings.GetInstance().GetString("ZAD006"));
                FileNamePrefixAlert.SetImageVisibleOn();
                return false;
            }
            else
            {
                FileNamePrefixAlert.SetImageVisibleOff();
            }
            // The folder must be non-empty and must exist on disk when OK is clicked; a saved path
            // to a folder that has since been removed is rejected.
            if (string.IsNullOrEmpty(GetOutputDirectory()) || Directory.Exists(GetOutputDirectory()) != true)
            {
                OutputDirectoryAlert.ErrorMsg(LocalizedStrings.GetInstance().GetString("ZAD005"));
                OutputDirectoryAlert.SetImageVisibleOn();
                return false;
            }
            else
            {
                OutputDirectoryAlert.SetImageVisibleOff();
            }

            // A missing source or page separation selection fails without showing any alert, so
            // clicking OK then has no visible effect.
            if (SourceComboBox.Items.Count == 0 || SourceComboBox.SelectedItem == null)
            {
                return false;
            }
            if (PageSeparationComboBox.Items.Count == 0 || PageSeparationComboBox.SelectedItem == null)
            {
                return false;
            }
            // When the page separation item tagged 3 is selected, a page count is required: an
            // empty box or "0" fails, while "12" parses to 12 and passes. Other separation modes
            // ignore the count box here.
            if (Convert.ToInt32((PageSeparationComboBox.SelectedItem as ComboBoxItem).Tag) == 3
                    && (string.IsNullOrEmpty(PageCountSeparationTextBox.Text) || Convert.ToInt32(PageCountSeparationTextBox.Text) == 0))
            {
                PageCountSeparationAlert.ErrorMsg(LocalizedStrings.GetInstance().GetString("ZAD003"));
                PageCountSeparationAlert.SetImageVisibleOn();
                return false;
            }
            else
            {
                PageCountSeparationAlert.SetImageVisibleOff();
            }
            return true;
        }

        /// <summary>
        /// Wraps the text in a TextBlock inside a new ToolTip so its flow direction can follow the
        /// current culture; each call replaces the control's previous tooltip.
        /// </summary>
        void SetToolTip(Control control, string text)
        {
            ToolTip toolTip = new ToolTip();
            TextBlock textBlock = new TextBlock();
            if (Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft)
            {
                textBlock.FlowDirection = FlowDirection.RightToLeft;
            }
            textBlock.Text = text;
            toolTip.Content = textBlock;
            control.ToolTip = toolTip;
        }

        #endregion Private Methods

        #region Load & Save Configurations

        /// <summary>
        /// Rebuilds the fixed, enum-based lists. Each item shows the enum name and keeps its value
        /// in Tag, which SetComboItemId and SaveUserConfig later read with Convert.ToInt32. Only
        /// the driver type is selected here; the rest are selected by SetDefaultUserConfig, and the
        /// device-specific lists are filled later by SetTwainConfiguration and SetWIAConfiguration.
        /// </summary>
        void InitListValues()
        {
            ComboBoxItem item = null;

            // Devices drivers
            var eDevicesDrivers = Helper.EnumToList<ICDeviceDriverType>();

            DriverTypeComboBox.Items.Clear();
            foreach (Helper.EnumNameValue valueType in eDevicesDrivers)
            {
                item = new ComboBoxItem();
                item.Content = valueType.Name;
                item.Tag = valueType.Value;
                DriverTypeComboBox.Items.Add(item);
            }
            // Selecting the saved driver type raises the combo's SelectionChanged event while the
            // dialog loads; the source list that SetDefaultUserConfig then searches is built by
            // OnDriverTypeSelectionChanged.
            SetComboItemId(DriverTypeComboBox, Settings.Default.DriverType);

            // Acquisition modes
            var eAcquireModes = Helper.EnumToList<ICImageAcquireMode>();

            AcquireModeComboBox.Items.Clear();
            foreach (Helper.EnumNameValue valueMode in eAcquireModes)
            {
                ComboBoxItem fileFormat = new ComboBoxItem();
                fileFormat.Content = valueMode.Name;
                fileFormat.Tag = valueMode.Value;
                AcquireModeComboBox.Items.Add(fileFormat);
            }

            // Image format
            var eImageFormats = Helper.EnumToList<ICImageOutputFormat>();

            ImageFormatComboBox.Items.Clear();
            foreach (Helper.EnumNameValue imageFormat in eImageFormats)
            {
                item = new ComboBoxItem();
                item.Content = imageFormat.Name;
                item.Tag = imageFormat.Value;
                ImageFormatComboBox.Items.Add(item);
            }

            // Image compression
            var ePritaRiaression = Helper.EnumToList<ICPritaRiaression>();

            PritaRiaressionComboBox.Items.Clear();
            foreach (Helper.EnumNameValue compression in ePritaRiaression)
            {
                item = new ComboBoxItem();
                item.Content = compression.Name;
                item.Tag = compression.Value;
                PritaRiaressionComboBox.Items.Add(item);
            }

            // Page Separation Mode
            var ePageSeparationTypes = Helper.EnumToList<ICImagePageSeparationType>();

            PageSeparationComboBox.Items.Clear();
            foreach (Helper.EnumNameValue type in ePageSeparationTypes)
            {
                item = new ComboBoxItem();
                item.Content = type.Name;
                item.Tag = type.Value;
                PageSeparationComboBox.Items.Add(item);
            }

            // Barcode Separation Type
            var eBarcodeSeparationTypes = Helper.EnumToList<ICImageBarcodeType>();

            BarcodeSeparationComboBox.Items.Clear();
            foreach (Helper.EnumNameValue type in eBarcodeSeparationTypes)
            {
                item = new ComboBoxItem();
                item.Content = type.Name;
                item.Tag = type.Value;
                BarcodeSeparationComboBox.Items.Add(item);
            }

            // Binarization Filter Type
            var eBinarizationFilterTypes = Helper.EnumToList<ICImageBinarizationFilterType>();

            BinarizationFilterComboBox.Items.Clear();
            foreach (Helper.EnumNameValue type in eBinarizationFilterTypes)
            {
                item = new ComboBoxItem();
                item.Content = type.Name;
                item.Tag = type.Value;
                BinarizationFilterComboBox.Items.Add(item);
            }

            // Page Search Mode
            var eBarcodeSearchMode = Helper.EnumToList<ICImageBarcodeSearchMode>();

            ReadSearchModeComboBox.Items.Clear();
            foreach (Helper.EnumNameValue mode in eBarcodeSearchMode)
            {
                item = new ComboBoxItem();
                item.Content = mode.Name;
                item.Tag = mode.Value;
                ReadSearchModeComboBox.Items.Add(item);
            }
        }


        /// <summary>
        /// Fills the TWAIN tab for the given source. For each capability the device's supported
        /// values become the items; the stored value is selected unless it is the -1 marker (9999
        /// for brightness and contrast), in which case the device's current value is used. A
        /// control whose device value is missing is disabled.
        /// </summary>
        void SetTwainConfiguration(string activeSource)
        {
            // Compares with the source saved at the last OK, not the one shown before, so stored
            // capability choices are cleared only for a different device and kept when the saved
            // source is reselected.
            bool flag = activeSource != Settings.Default.ActiveSourceName;
            if(flag)
            {
                ResetUserCapabilitiesConfig();
            }
            ImageTransferModeComboBox.Items.Clear();
            ComboBoxItem item = null;
            // Items come from the device's supported transfer mechanisms; Content is the enum
            // member name and Tag its integer value, the form SetComboItemId matches against.
            foreach (ICAP_XFERMECH xFERMECH in ImgScanner.GetTwainSettings.TwainICapabilities.ICapabilitiesValues.ImageXferMechs)
            {
                item = new ComboBoxItem();
                item.Content = System.Enum.GetName(xFERMECH.GetType(), xFERMECH);
                item.Tag = (int)xFERMECH;
                ImageTransferModeComboBox.Items.Add(item);
            }
            bool flagCapImageXferMech = Settings.Default.CapImageXferMech != -1;
            if (flagCapImageXferMech)
            {
                SetComboItemId(ImageTransferModeComboBox, Settings.Default.CapImageXferMech);
            }
            else
            {
                // The transfer mechanism, file format and pixel type current values are read
                // without a HasValue check, unlike the optional capabilities below.
                SetComboItemId(ImageTransferModeComboBox,(int)ImgScanner.GetTwainSettings.TwainICapabilities.ImageXferMech);
            }

            TwainImageFormatComboBox.Items.Clear();
            foreach (ICAP_IMAGEFILEFORMAT iCAP_IMAGEFILEFORMAT in ImgScanner.GetTwainSettings.TwainICapabilities.ICapabilitiesValues.ImageFileFormats)
            {
                item = new ComboBoxItem();
                item.Content = System.Enum.GetName(iCAP_IMAGEFILEFORMAT.GetType(), iCAP_IMAGEFILEFORMAT);
                item.Tag = (int)iCAP_IMAGEFILEFORMAT;
                TwainImageFormatComboBox.Items.Add(item);
            }
            bool flagCapImageFileFormat = Settings.Default.CapImageFormat != -1;
            if (flagCapImageFileFormat)
            {
                SetComboItemId(TwainImageFormatComboBox, Settings.Default.CapImageFormat);
            }
            else
            {
                SetComboItemId(TwainImageFormatComboBox,(int)ImgScanner.GetTwainSettings.TwainICapabilities.ImageFileFormatValue);
            }

            PaperOrientationComboBox.Items.Clear();
            foreach (ICAP_ORIENTATION iCAP_ORIENTATION in ImgScanner.GetTwainSettings.TwainICapabilities.ICapabilitiesValues.PaperOrientations)
            {
                item = new ComboBoxItem();
                item.Content = System.Enum.GetName(iCAP_ORIENTATION.GetType(), iCAP_ORIENTATION);
                item.Tag = (int)iCAP_ORIENTATION;
                PaperOrientationComboBox.Items.Add(item);
            }
            bool flagCapPaperOrientation = Settings.Default.CapPaperOrientation != -1;
            if (flagCapPaperOrientation)
            {
                SetComboItemId(PaperOrientationComboBox, Settings.Default.CapPaperOrientation);
            }
            else
            {
                // A null current value means the device reported none, so the combo is disabled.
                // SaveUserConfig then writes -1 or skips it, and either way the setting stays at
                // its -1 marker.
                bool flagCap = !ImgScanner.GetTwainSettings.TwainICapabilities.PaperOrientationValue.HasValue;
                if (flagCap)
                {
                    PaperOrientationComboBox.IsEnabled = false;
                }
                else
                {
                    SetComboItemId(PaperOrientationComboBox, (int)ImgScanner.GetTwainSettings.TwainICapabilities.PaperOrientationValue.Value);
                }
            }

            PaperSizeComboBox.Items.Clear();
            foreach (ICAP_SUPPORTEDSIZES iCAP_SUPPORTEDSIZES in ImgScanner.GetTwainSettings.TwainICapabilities.ICapabilitiesValues.PaperSizes)
            {
                item = new ComboBoxItem();
                item.Content = System.Enum.GetName(iCAP_SUPPORTEDSIZES.GetType(), iCAP_SUPPORTEDSIZES);
                item.Tag = (int)iCAP_SUPPORTEDSIZES;
                PaperSizeComboBox.Items.Add(item);
            }
            bool flagCapPaperSize = Settings.Default.CapPaperSize != -1;
            if (flagCapPaperSize)
            {
                SetComboItemId(PaperSizeComboBox, Settings.Default.CapPaperSize);
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainICapabilities.PaperSizeValue.HasValue;
                if (flagCap)
                {
                    PaperSizeComboBox.IsEnabled = false;
                }
                else
                {
                    SetComboItemId(PaperSizeComboBox, (int)ImgScanner.GetTwainSettings.TwainICapabilities.PaperSizeValue.Value);
                }
            }

            PixelTypeComboBox.Items.Clear();
            foreach (ICAP_PIXELTYPE iCAP_PIXELTYPE in ImgScanner.GetTwainSettings.TwainICapabilities.ICapabilitiesValues.PixelTypes)
            {
                item = new ComboBoxItem();
                item.Content = System.Enum.GetName(iCAP_PIXELTYPE.GetType(), iCAP_PIXELTYPE);
                item.Tag = (int)iCAP_PIXELTYPE;
                PixelTypeComboBox.Items.Add(item);
            }
            bool flagCapPixelType = Settings.Default.CapPixelType != -1;
            if (flagCapPixelType)
            {
                SetComboItemId(PixelTypeComboBox, Settings.Default.CapPixelType);
            }
            else
            {
                SetComboItemId(PixelTypeComboBox, (int)ImgScanner.GetTwainSettings.TwainICapabilities.PixelTypeValue);
            }

            ResolutionComboBox.Items.Clear();
            foreach (float num in ImgScanner.GetTwainSettings.TwainICapabilities.ICapabilitiesValues.XResolutions)
            {
                // Resolutions are floats truncated to whole numbers for display and matching:
                // 300.0 becomes 300 and 150.5 would become 150, so the stored resolution is
                // compared as an int.
                int num2 = (int)num;
                item = new ComboBoxItem();
                item.Content = num2.ToString();
                item.Tag = num2;
                ResolutionComboBox.Items.Add(item);
            }
            bool flagCapResolutions = Settings.Default.CapResolutions != -1;
            if (flagCapResolutions)
            {
                SetComboItemId(ResolutionComboBox, Settings.Default.CapResolutions);
            }
            else
            {
                SetComboItemId(ResolutionComboBox, (int)ImgScanner.GetTwainSettings.TwainICapabilities.XResolutionValue.Value);
            }

            // Source feeder mode..
            var eDuplexTypes = Helper.EnumToList<CAP_DUPLEX>();

            // Duplex types are listed from the whole CAP_DUPLEX enum rather than from the device;
            // only the current value comes from the device.
            DuplexTypeComboBox.Items.Clear();
            foreach (Helper.EnumNameValue duplex in eDuplexTypes)
            {
                item = new ComboBoxItem();
                item.Content = duplex.Name;
                item.Tag = duplex.Value;
                DuplexTypeComboBox.Items.Add(item);
            }

            // should be enabled true if source is a document feeder..
            bool flagCapDuplexType = Settings.Default.CapDuplexType != -1;
            if (flagCapDuplexType)
            {
                SetComboItemId(DuplexTypeComboBox, Settings.Default.CapDuplexType);
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.DuplexTypeValue.HasValue;
                if (flagCap)
                {
                    DuplexTypeComboBox.IsEnabled = false;
                }
                else
                {
                    SetComboItemId(DuplexTypeComboBox, (int)ImgScanner.GetTwainSettings.TwainCapabilities.DuplexTypeValue.Value);
                }
            }

            // Blank-page discard options also come from the whole enum, with the device supplying
            // only the current value.
            var eAutoDiscardBlankPages = Helper.EnumToList<ICAP_AUTODISCARDBLANKPAGES>();

            // should be enabled true if capability is supported..
            AutoRemoveBlankPagesComboBox.Items.Clear();
            foreach (Helper.EnumNameValue blankPage in eAutoDiscardBlankPages)
            {
                item = new ComboBoxItem();
                item.Content = blankPage.Name;
                item.Tag = blankPage.Value;
                AutoRemoveBlankPagesComboBox.Items.Add(item);
            }
            bool flagCapIsAutoRemoveBlankPagesEnabled = Settings.Default.CapIsAutoRemoveBlankPagesEnabled != -1;
            if (flagCapIsAutoRemoveBlankPagesEnabled)
            {
                SetComboItemId(AutoRemoveBlankPagesComboBox, Settings.Default.CapIsAutoRemoveBlankPagesEnabled);
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainICapabilities.IsAutoRemoveBlankPagesEnabled.HasValue;
                if (flagCap)
                {
                    AutoRemoveBlankPagesComboBox.IsEnabled = false;
                }
                else
                {
                    SetComboItemId(AutoRemoveBlankPagesComboBox, (int)ImgScanner.GetTwainSettings.TwainICapabilities.IsAutoRemoveBlankPagesEnabled.Value);
                }
            }

            // Brightness and contrast treat 9999, not -1, as unset; a stored -1 is applied to the
            // slider as a real value.
            bool flagCapBrightness = Settings.Default.CapBrightness != 9999;
            if (flagCapBrightness)
            {
                BrightnessSlider.Value = (double)Settings.Default.CapBrightness;
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainICapabilities.BrightnessValue.HasValue;
                if (flagCap)
                {
                    BrightnessSlider.IsEnabled = false;
                }
                else
                {
                    BrightnessSlider.Value = (double)ImgScanner.GetTwainSettings.TwainICapabilities.BrightnessValue.Value;
                }
            }
            bool flagCapContrast = Settings.Default.CapContrast != 9999;
            if (flagCapContrast)
            {
                ContrastSlider.Value = (double)Settings.Default.CapContrast;
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainICapabilities.ContrastValue.HasValue;
                if (flagCap)
                {
                    ContrastSlider.IsEnabled = false;
                }
                else
                {
                    ContrastSlider.Value = (double)ImgScanner.GetTwainSettings.TwainICapabilities.ContrastValue.Value;
                }
            }

            bool flagCapIsAutoBrightEnabled = Settings.Default.CapIsAutoBrightEnabled != -1;
            if (flagCapIsAutoBrightEnabled)
            {
                // Check box capabilities are stored by SaveUserConfig as 1 or 0; Convert.ToBoolean
                // turns any non-zero value into checked.
                AutoBrightCheckBox.IsChecked = new bool?(Convert.ToBoolean(Settings.Default.CapIsAutoBrightEnabled));
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainICapabilities.IsAutoBrightEnabled.HasValue;
                if (flagCap)
                {
                    AutoBrightCheckBox.IsEnabled = false;
                }
                else
                {
                    AutoBrightCheckBox.IsChecked = new bool?(ImgScanner.GetTwainSettings.TwainICapabilities.IsAutoBrightEnabled.Value);
                }
            }
            bool flagCapIsAutoBorderDetectionEnabled = Settings.Default.CapIsAutoBorderDetectionEnabled != -1;
            if (flagCapIsAutoBorderDetectionEnabled)
            {
                AutoBorderDetectionCheckBox.IsChecked = new bool?(Convert.ToBoolean(Settings.Default.CapIsAutoBorderDetectionEnabled));
            }
            else
            {
                // Border detection, deskew, feed, rotation, scan, duplex and feeder come from
                // TwainCapabilities, while brightness, contrast and auto-bright above come from
                // TwainICapabilities.
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoBorderDetectionEnabled.HasValue;
                if (flagCap)
                {
                    AutoBorderDetectionCheckBox.IsEnabled = false;
                }
                else
                {
                    AutoBorderDetectionCheckBox.IsChecked = new bool?(ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoBorderDetectionEnabled.Value);
                }
            }
            bool flagCapIsAutoDeskewEnabled = Settings.Default.CapIsAutoDeskewEnabled != -1;
            if (flagCapIsAutoDeskewEnabled)
            {
                AutoDeskewCheckBox.IsChecked = new System.Nullable<bool>(Convert.ToBoolean(Settings.Default.CapIsAutoDeskewEnabled));
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoDeskewEnabled.HasValue;
                if (flagCap)
                {
                    AutoDeskewCheckBox.IsEnabled = false;
                }
                else
                {
                    AutoDeskewCheckBox.IsChecked = new System.Nullable<bool>(ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoDeskewEnabled.Value);
                }
            }
            bool flagIsAutoFeedEnabled = Settings.Default.CapIsAutoFeedEnabled != -1;
            if (flagIsAutoFeedEnabled)
            {
                AutoFeedCheckBox.IsChecked = new System.Nullable<bool>(Convert.ToBoolean(Settings.Default.CapIsAutoFeedEnabled));
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoFeedEnabled.HasValue;
                if (flagCap)
                {
                    AutoFeedCheckBox.IsEnabled = false;
                }
                else
                {
                    AutoFeedCheckBox.IsChecked = new System.Nullable<bool>(ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoFeedEnabled.Value);
                }
            }
            bool flagCapIsAutoRotationEnabled = Settings.Default.CapIsAutoRotationEnabled != -1;
            if (flagCapIsAutoRotationEnabled)
            {
                AutoRotationCheckBox.IsChecked = new System.Nullable<bool>(Convert.ToBoolean(Settings.Default.CapIsAutoRotationEnabled));
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoRotationEnabled.HasValue;
                if (flagCap)
                {
                    AutoRotationCheckBox.IsEnabled = false;
                }
                else
                {
                    AutoRotationCheckBox.IsChecked = new System.Nullable<bool>(ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoRotationEnabled.Value);
                }
            }
            bool flagCapIsAutoScanEnabled = Settings.Default.CapIsAutoScanEnabled != -1;
            if (flagCapIsAutoScanEnabled)
            {
                AutoScanCheckBox.IsChecked = new System.Nullable<bool>(Convert.ToBoolean(Settings.Default.CapIsAutoScanEnabled));
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoScanEnabled.HasValue;
                if (flagCap)
                {
                    AutoScanCheckBox.IsEnabled = false;
                }
                else
                {
                    AutoScanCheckBox.IsChecked = new System.Nullable<bool>(ImgScanner.GetTwainSettings.TwainCapabilities.IsAutoScanEnabled.Value);
                }
            }
            bool flagCapIsDuplexEnabled = Settings.Default.CapIsDuplexEnabled != -1;
            if (flagCapIsDuplexEnabled)
            {
                DuplexCheckBox.IsChecked = new System.Nullable<bool>(Convert.ToBoolean(Settings.Default.CapIsDuplexEnabled));
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.IsDuplexEnabled.HasValue;
                if (flagCap)
                {
                    DuplexCheckBox.IsEnabled = false;
                }
                else
                {
                    DuplexCheckBox.IsChecked = new System.Nullable<bool>(ImgScanner.GetTwainSettings.TwainCapabilities.IsDuplexEnabled.Value);
                }
            }
            bool flagCapIsFeederEnabled = Settings.Default.CapIsFeederEnabled != -1;
            if (flagCapIsFeederEnabled)
            {
                FeederCheckBox.IsChecked = new System.Nullable<bool>(Convert.ToBoolean(Settings.Default.CapIsFeederEnabled));
            }
            else
            {
                bool flagCap = !ImgScanner.GetTwainSettings.TwainCapabilities.IsFeederEnabled.HasValue;
                if (flagCap)
                {
                    FeederCheckBox.IsEnabled = false;
                }
                else
                {
                    FeederCheckBox.IsChecked = new System.Nullable<bool>(ImgScanner.GetTwainSettings.TwainCapabilities.IsFeederEnabled.Value);
                }
            }
        }

        /// <summary>
        /// Fills the WIA tab for the given source, following SetTwainConfiguration: stored choices
        /// are cleared when the source differs from the saved one, stored values win over device
        /// values, and a negative device value disables the control. Lists backed by a device
        /// collection are left empty when that collection is null.
        /// </summary>
        void SetWIAConfiguration(string activeSource)
        {
            bool flag = activeSource != Settings.Default.ActiveSourceName;
            if (flag)
            {
                ResetWIACapabilitiesConfig();
            }
            
            WiaHandlingSelectComboBox.Items.Clear();
            ComboBoxItem item = null;
            // A null capability list leaves the combo empty and skips selection, so SaveUserConfig
            // finds no selected item and keeps the stored value.
            if (ImgScanner.GetWiaSettings.WIADeviceSettings.DocumentHandlingCapabilities != null)
            {
                foreach (DocumentHandlingSelect documentHandlingSelect in ImgScanner.GetWiaSettings.WIADeviceSettings.DocumentHandlingCapabilities)
                {
                    item = new ComboBoxItem();
                    item.Content = System.Enum.GetName(documentHandlingSelect.GetType(), documentHandlingSelect);
                    item.Tag = (int)documentHandlingSelect;
                    WiaHandlingSelectComboBox.Items.Add(item);
                }
                bool flagHandlingSelect = Settings.Default.WIAHandlingSelect != -1;
                if (flagHandlingSelect)
                {
                    SetComboItemId(WiaHandlingSelectComboBox, Settings.Default.WIAHandlingSelect);
                }
                else
                {
                    // The image-level handling value is preferred; when it is negative the
                    // device-level value is used instead, and this combo is never disabled.
                    bool flagWiaHandlingSelect = (int)ImgScanner.GetWiaSettings.WIAImageSettings.DocumentHandlingSelect >= 0;
                    if (flagWiaHandlingSelect)
                    {
                        SetComboItemId(WiaHandlingSelectComboBox, (int)ImgScanner.GetWiaSettings.WIAImageSettings.DocumentHandlingSelect);
                    }
                    else
                    {
                        SetComboItemId(WiaHandlingSelectComboBox, (int)ImgScanner.GetWiaSettings.WIADeviceSettings.DocumentHandlingSelect);
                    }
                }
            }

            CurrentIntentComboBox.Items.Clear();
            if (ImgScanner.GetWiaSettings.WIAImageSettings.CurrentIntents != null)
            {
                foreach (CurrentIntent currentIntent in ImgScanner.GetWiaSettings.WIAImageSettings.CurrentIntents)
                {
                    item = new ComboBoxItem();
                    item.Content = System.Enum.GetName(currentIntent.GetType(), currentIntent);
                    item.Tag = (int)currentIntent;
                    CurrentIntentComboBox.Items.Add(item);
                }
                bool flagCurrentIntent = Settings.Default.WIACurrentIntent != -1;
                if (flagCurrentIntent)
                {
                    SetComboItemId(CurrentIntentComboBox, Settings.Default.WIACurrentIntent);
                }
                else
                {
                    bool flagWiaCurrentIntent = (int)ImgScanner.GetWiaSettings.WIAImageSettings.CurrentIntent < 0;
                    if (flagWiaCurrentIntent)
                    {
                        CurrentIntentComboBox.IsEnabled = false;
                    }
                    else
                    {
                        SetComboItemId(CurrentIntentComboBox, (int)ImgScanner.GetWiaSettings.WIAImageSettings.CurrentIntent);
                    }
                }
            }

            WiaImageFormatComboBox.Items.Clear();
            // Image formats, page sizes and orientations are listed from their whole enums, not
            // from what the device reports.
            var eImageFormats = Helper.EnumToList<ImageFormat>();
            foreach (Helper.EnumNameValue imageFormat in eImageFormats)
            {
                item = new ComboBoxItem();
                item.Content = imageFormat.Name;
                item.Tag = imageFormat.Value;
                WiaImageFormatComboBox.Items.Add(item);
            }
            bool flagImageFormat = Settings.Default.WIAImageFormat != -1;
            if (flagImageFormat)
            {
                SetComboItemId(WiaImageFormatComboBox, Settings.Default.WIAImageFormat);
            }
            else
            {
                bool flagWiaImageFormat = (int)ImgScanner.GetWiaSettings.WIAImageSettings.Format < 0;
                if (flagWiaImageFormat)
                {
                    WiaImageFormatComboBox.IsEnabled = false;
                }
                else
                {
                    SetComboItemId(WiaImageFormatComboBox, (int)ImgScanner.GetWiaSettings.WIAImageSettings.Format);
                }
            }

            PageSizeComboBox.Items.Clear();
            var ePageSizes = Helper.EnumToList<PageSize>();
            foreach (Helper.EnumNameValue pageSize in ePageSizes)
            {
                item = new ComboBoxItem();
                item.Content = pageSize.Name;
                item.Tag = pageSize.Value;
                PageSizeComboBox.Items.Add(item);
            }
            bool flagCapPageSize = Settings.Default.WIAPageSize != -1;
            if (flagCapPageSize)
            {
                SetComboItemId(PageSizeComboBox, Settings.Default.WIAPageSize);
            }
            else
            {
                bool flagWiaCapPageSize = (int)ImgScanner.GetWiaSettings.WIAImageSettings.PageSize < 0;
                if (flagWiaCapPageSize)
                {
                    PageSizeComboBox.IsEnabled = false;
                }
                else
                {
                    SetComboItemId(PageSizeComboBox, (int)ImgScanner.GetWiaSettings.WIAImageSettings.PageSize);
                }
            }

            OrientationComboBox.Items.Clear();
            var eOrientations = Helper.EnumToList<OrientationAndRotation>();
            foreach (Helper.EnumNameValue orientation in eOrientations)
            {
                item = new ComboBoxItem();
                item.Content = orientation.Name;
                item.Tag = orientation.Value;
                OrientationComboBox.Items.Add(item);
            }
            bool flagCapOrientation = Settings.Default.WIAOrientation != -1;
            if (flagCapOrientation)
            {
                SetComboItemId(OrientationComboBox, Settings.Default.WIAOrientation);
            }
            else
            {
                bool flagWiaCapOrientation = (int)ImgScanner.GetWiaSettings.WIAImageSettings.Orientation < 0;
                if (flagWiaCapOrientation)
                {
                    OrientationComboBox.IsEnabled = false;
                }
                else
                {
                    SetComboItemId(OrientationComboBox, (int)ImgScanner.GetWiaSettings.WIAImageSettings.Orientation);
                }
            }

            HorizontalResolutionComboBox.Items.Clear();
            if (ImgScanner.GetWiaSettings.WIADeviceSettings.HorizontalResolutions != null)
            {
                foreach (int num in ImgScanner.GetWiaSettings.WIADeviceSettings.HorizontalResolutions)
                {
                    item = new ComboBoxItem();
                    item.Content = num.ToString();
                    item.Tag = num;
                    HorizontalResolutionComboBox.Items.Add(item);
                }
                bool flagCapResolution = Settings.Default.WIAResolution != -1;
                if (flagCapResolution)
                {
                    SetComboItemId(HorizontalResolutionComboBox, Settings.Default.WIAResolution);
                }
                else
                {
                    // The current resolution is already an int, so it is compared and matched
                    // against the int Tags added above without a cast.
                    bool flagWiaCapResolution = ImgScanner.GetWiaSettings.WIAImageSettings.HorizontalResolution < 0;
                    if (flagWiaCapResolution)
                    {
                        HorizontalResolutionComboBox.IsEnabled = false;
                    }
                    else
                    {
                        SetComboItemId(HorizontalResolutionComboBox, ImgScanner.GetWiaSettings.WIAImageSettings.HorizontalResolution);
                    }
                }
            }

            // WIA brightness and contrast are never disabled: with no stored value the device's
            // current value is applied directly.
            bool flagCapBrightness = Settings.Default.WIABrightness != 9999;
            if (flagCapBrightness)
            {
                WiaBrightnessSlider.Value = (double)Settings.Default.WIABrightness;
            }
            else
            {
                WiaBrightnessSlider.Value = (double)ImgScanner.GetWiaSettings.WIAImageSettings.Brightness;
            }
            bool flagCapContrast = Settings.Default.WIAContrast != 9999;
            if (flagCapContrast)
            {
                WiaContrastSlider.Value = (double)Settings.Default.WIAContrast;
            }
            else
            {
                WiaContrastSlider.Value = (double)ImgScanner.GetWiaSettings.WIAImageSettings.Contrast;
            }

            bool flagCapIsAutoDeskewEnabled = Settings.Default.WIAAutoDeskew != -1;
            if (flagCapIsAutoDeskewEnabled)
            {
                WiaAutoDeskewCheckBox.IsChecked = new System.Nullable<bool>(Convert.ToBoolean(Settings.Default.WIAAutoDeskew));
            }
            else
            {
                // Any deskew mode other than Off shows as checked; the check box stores only 1 or
                // 0, so the specific device mode is not kept.
                WiaAutoDeskewCheckBox.IsChecked = new bool?(ImgScanner.GetWiaSettings.WIAImageSettings.AutoDeskew != AutoDeskew.Off);
            }
        }

        /// <summary>
        /// Selects the first item whose Tag converts to the given int, which covers both int and
        /// enum Tags. With no match, or an empty list, the current selection is left as it was.
        /// </summary>
        void SetComboItemId(ComboBox combo, int value)
        {
            foreach (ComboBoxItem item in combo.Items)
            {
                bool isMatch = Convert.ToInt32(item.Tag) == value;
                if (isMatch)
                {
                    combo.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// String overload used for source names: matches the Tag text exactly, including case, and
        /// also moves keyboard focus to the combo after selecting.
        /// </summary>
        void SetComboItemId(ComboBox combo, string value)
        {
            foreach (ComboBoxItem item in combo.Items)
            {
                bool isMatch = item.Tag.ToString() == value;
                if (isMatch)
                {
                    combo.SelectedItem = item;
                    combo.Focus();
                    break;
                }
            }
        }

        #region Load & Restore User Configurations

        /// <summary>
        /// Set default no capability filters in WIA or Twain when user change the config...
        /// </summary>
        void ResetWIACapabilitiesConfig()
        {
            // Re-enables controls that a previous device may have disabled, so the next
            // SetWIAConfiguration decides again from the new device.
            PageSizeComboBox.IsEnabled = true;
            OrientationComboBox.IsEnabled = true;
            WiaImageFormatComboBox.IsEnabled = true;
            WiaBrightnessSlider.IsEnabled = true;
            WiaContrastSlider.IsEnabled = true;

            // config files...
            Settings.Default.WIAContrast = 9999;
            // Brightness and contrast go to 9999 and every other WIA value to -1, the markers
            // SetWIAConfiguration reads as unset. These writes change Settings.Default in memory
            // at once and reach disk only through Save in SaveUserConfig.
            Settings.Default.WIABrightness = 9999;
            Settings.Default.WIAAutoDeskew = -1;
            Settings.Default.WIAHandlingSelect = -1;
            Settings.Default.WIACurrentIntent = -1;
            Settings.Default.WIAPageSize = -1;
            Settings.Default.WIAOrientation = -1;
            Settings.Default.WIAImageFormat = -1;
            Settings.Default.WIAResolution = -1;
        }

        /// <summary>
        /// TWAIN counterpart of ResetWIACapabilitiesConfig: re-enables each capability control that
        /// SetTwainConfiguration can disable, then marks the stored capability values as unset.
        /// </summary>
        void ResetUserCapabilitiesConfig()
        {
            PaperOrientationComboBox.IsEnabled = true;
            PaperSizeComboBox.IsEnabled = true;
            DuplexTypeComboBox.IsEnabled =  true;
            AutoRemoveBlankPagesComboBox.IsEnabled =  true;
            BrightnessSlider.IsEnabled = true;
            ContrastSlider.IsEnabled = true;
            AutoBrightCheckBox.IsEnabled = true;
            AutoBorderDetectionCheckBox.IsEnabled = true;
            AutoDeskewCheckBox.IsEnabled = true;
            AutoFeedCheckBox.IsEnabled = true;
            AutoRotationCheckBox.IsEnabled = true;
            AutoScanCheckBox.IsEnabled = true;
            DuplexCheckBox.IsEnabled = true;
            FeederCheckBox.IsEnabled = true;

            // config files...
            Settings.Default.CapBrightness = 9999;
            Settings.Default.CapContrast = 9999;
            Settings.Default.CapDuplexType = -1;
            Settings.Default.CapImageFormat = -1;
            Settings.Default.CapImageXferMech = 0;
            Settings.Default.CapIsAutoBorderDetectionEnabled = -1;
            Settings.Default.CapIsAutoBrightEnabled = -1;
            Settings.Default.CapPaperOrientation = -1;
            Settings.Default.CapPaperSize = -1;
            Settings.Default.CapPixelType = -1;
            Settings.Default.CapResolutions = -1; 
            Settings.Default.CapIsAutoDeskewEnabled = -1;
            Settings.Default.CapIsAutoFeedEnabled = -1;
            Settings.Default.CapIsAutoRemoveBlankPagesEnabled = -1;
            Settings.Default.CapIsAutoRotationEnabled = -1;
            Settings.Default.CapIsAutoScanEnabled = -1;
            Settings.Default.CapIsDuplexEnabled = -1;
            Settings.Default.CapIsFeederEnabled = -1;
        }


        /// <summary>
        /// Copies saved general options into the controls. Combo selections work only for lists
        /// already filled; the source and transfer-mode lists depend on earlier driver and source
        /// selection, and an unmatched value just leaves no selection.
        /// </summary>
        void SetDefaultUserConfig()
        {
            SetComboItemId(AcquireModeComboBox, Settings.Default.AcquireMode);
            FileNamePrefixTextBox.Text = Settings.Default.FileNamePrefix;
            SetComboItemId(ImageFormatComboBox, Settings.Default.ImageFormat);
            SetComboItemId(PritaRiaressionComboBox, Settings.Default.PritaRiaression);
            // Transfer mode items exist only after SetTwainConfiguration has run for a source;
            // until then this selection finds nothing.
            SetComboItemId(ImageTransferModeComboBox, Settings.Default.ImageTransferMode);
            SetComboItemId(ReadSearchModeComboBox, Settings.Default.ReadSearchMode);

            SetOutputFolder(Settings.Default.OutputDirectory);
            OutputDirectoryTextBox.Text = Settings.Default.OutputDirectory;

            // Set defaults scanner configuration...
            SetComboItemId(SourceComboBox, Settings.Default.ActiveSourceName);
            SetComboItemId(PageSeparationComboBox, Settings.Default.PageSeparationMode);
            SetComboItemId(BarcodeSeparationComboBox, Settings.Default.BarcodeSeparationType);
            SetComboItemId(BinarizationFilterComboBox, Settings.Default.BinarizationFilterType);

            RemoveBlankPagesCheckBox.IsChecked = new bool?(Settings.Default.RemoveBlankPages);
            ShowScannerUICheckBox.IsChecked = new bool?(Settings.Default.ShowScannerUI);
            IsBarcodeInFirstPageCheckBox.IsChecked = new bool?(Settings.Default.IsBarcodeInFirstPage);
            RemoveBarcodePageCheckBox.IsChecked = new bool?(Settings.Default.RemoveBarcodePage);
            EnablePreviewCheckBox.IsChecked = new bool?(Settings.Default.EnablePreview);
            BarcodeSeparationValueTextBox.Text = Settings.Default.BarcodeSeparationValue;
            PageCountSeparationTextBox.Text = Settings.Default.PageCountSeparation.ToString();
            // The tolerance is stored as a fraction and shown in thousandths: 0.05 becomes slider
            // value 50, and the tooltip converts it back to 0.05.
            BlankPageToleranceSlider.Value = (double)Convert.ToInt32(Settings.Default.BlankPageTolerance * 1000d);
            double tolerance = Convert.ToDouble(BlankPageToleranceSlider.Value) / 1000d;
            SetToolTip(BlankPageToleranceSlider, ResourceStrings.DecodeString(1056608745) + tolerance.ToString(ResourceStrings.DecodeString(1056608742)));
            RemoveBordersOnScanCheckBox.IsChecked = Settings.Default.RemoveBordersOnScan;
            BlankPageMarginTextBox.Text = Settings.Default.BlankPageMargin.ToString();
            RemoveBlankPageBordersCheckBox.IsChecked = Settings.Default.RemoveBlankPageBorders;
            BlankPageAutoCropCheckBox.IsChecked = Settings.Default.BlankPageAutoCrop;
            BarcodeReadLRCheckBox.IsChecked = Settings.Default.BarcodeReadLR;
            BarcodeReadRLCheckBox.IsChecked = Settings.Default.BarcodeReadRL;
            BarcodeReadTBCheckBox.IsChecked = new bool?(Settings.Default.BarcodeReadTB);
            BarcodeReadBTCheckBox.IsChecked = new bool?(Settings.Default.BarcodeReadBT);
        }

        #endregion Load & Restore User Configurations

        #region Save User Configurations

        /// <summary>
        /// Writes every control back into Settings.Default and saves. Each combo read here is taken
        /// to have a selection, though validation checks this only for the source and page
        /// separation lists. Capability values are written only for the enabled tab, and a disabled
        /// control is stored as its unset marker so the device value is used next time.
        /// </summary>
        void SaveUserConfig()
        {
            Settings.Default.DriverType = Convert.ToInt32((DriverTypeComboBox.SelectedItem as ComboBoxItem).Tag);
            Settings.Default.ActiveSourceName = (SourceComboBox.SelectedItem as ComboBoxItem).Tag.ToString();
            Settings.Default.AcquireMode = Convert.ToInt32((AcquireModeComboBox.SelectedItem as ComboBoxItem).Tag);
            Settings.Default.ImageFormat = Convert.ToInt32((ImageFormatComboBox.SelectedItem as ComboBoxItem).Tag);
            Settings.Default.PritaRiaression = Convert.ToInt32((PritaRiaressionComboBox.SelectedItem as ComboBoxItem).Tag);
            Settings.Default.FileNamePrefix = FileNamePrefixTextBox.Text;
            Settings.Default.OutputDirectory = GetOutputDirectory();

            Settings.Default.PageSeparationMode = Convert.ToInt32((PageSeparationComboBox.SelectedItem as ComboBoxItem).Tag);
            Settings.Default.BarcodeSeparationType = Convert.ToInt32((BarcodeSeparationComboBox.SelectedItem as ComboBoxItem).Tag);
            Settings.Default.BarcodeSeparationValue = BarcodeSeparationValueTextBox.Text;
            // An empty count or margin box keeps the previously stored number instead of being
            // parsed.
            Settings.Default.PageCountSeparation = string.IsNullOrEmpty(PageCountSeparationTextBox.Text) ? Settings.Default.PageCountSeparation : Convert.ToInt32(PageCountSeparationTextBox.Text);
            Settings.Default.RemoveBlankPages = RemoveBlankPagesCheckBox.IsChecked.Value;
            Settings.Default.ShowScannerUI = ShowScannerUICheckBox.IsChecked.Value;
            Settings.Default.IsBarcodeInFirstPage = IsBarcodeInFirstPageCheckBox.IsChecked.Value;
            Settings.Default.RemoveBarcodePage = RemoveBarcodePageCheckBox.IsChecked.Value;
            Settings.Default.EnablePreview = EnablePreviewCheckBox.IsChecked.Value;

            Settings.Default.BinarizationFilterType = Convert.ToInt32((BinarizationFilterComboBox.SelectedItem as ComboBoxItem).Tag);
            // Inverse of the load conversion: slider value 50 is stored as 0.05.
            Settings.Default.BlankPageTolerance = BlankPageToleranceSlider.Value / 1000d;
            Settings.Default.RemoveBordersOnScan = RemoveBordersOnScanCheckBox.IsChecked.Value;
            Settings.Default.BlankPageMargin = string.IsNullOrEmpty(BlankPageMarginTextBox.Text) ? Settings.Default.BlankPageMargin : Convert.ToInt32(BlankPageMarginTextBox.Text);
            Settings.Default.RemoveBlankPageBorders = RemoveBlankPageBordersCheckBox.IsChecked.Value;
            Settings.Default.BlankPageAutoCrop = BlankPageAutoCropCheckBox.IsChecked.Value;
            Settings.Default.BarcodeReadLR = BarcodeReadLRCheckBox.IsChecked.Value;
            Settings.Default.BarcodeReadRL = BarcodeReadRLCheckBox.IsChecked.Value;
            Settings.Default.BarcodeReadTB = BarcodeReadTBCheckBox.IsChecked.Value;
            Settings.Default.BarcodeReadBT = BarcodeReadBTCheckBox.IsChecked.Value;
            Settings.Default.ReadSearchMode = Convert.ToInt32((ReadSearchModeComboBox.SelectedItem as ComboBoxItem).Tag);

            // Only the tab enabled by the driver choice is saved; for Isis both tabs are disabled
            // and all stored capability values stay as they were.
            bool flag = TwainTab.IsEnabled;
            //Check used WIA or Twain
            if (flag)
            {
                Settings.Default.CapImageXferMech = (ImageTransferModeComboBox.IsEnabled ? Convert.ToInt32((ImageTransferModeComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                Settings.Default.CapImageFormat = (TwainImageFormatComboBox.IsEnabled ? Convert.ToInt32((TwainImageFormatComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                // Orientation and size may have no selection when the device gave no current
                // value; their stored value is then left untouched.
                if (PaperOrientationComboBox.SelectedItem != null)
                {
                    Settings.Default.CapPaperOrientation = (PaperOrientationComboBox.IsEnabled ? Convert.ToInt32((PaperOrientationComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                if (PaperSizeComboBox.SelectedItem != null)
                {
                    Settings.Default.CapPaperSize = (PaperSizeComboBox.IsEnabled ? Convert.ToInt32((PaperSizeComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                Settings.Default.CapPixelType = (PixelTypeComboBox.IsEnabled ? Convert.ToInt32((PixelTypeComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                Settings.Default.CapResolutions = (ResolutionComboBox.IsEnabled ? Convert.ToInt32((ResolutionComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                Settings.Default.CapDuplexType = (DuplexTypeComboBox.IsEnabled ? Convert.ToInt32((DuplexTypeComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                Settings.Default.CapIsAutoRemoveBlankPagesEnabled = (AutoRemoveBlankPagesComboBox.IsEnabled ? Convert.ToInt32((AutoRemoveBlankPagesComboBox.SelectedItem as ComboBoxItem).Tag) : -1);

                Settings.Default.CapBrightness = (BrightnessSlider.IsEnabled ? Convert.ToInt32(BrightnessSlider.Value) : 9999);
                Settings.Default.CapContrast = (ContrastSlider.IsEnabled ? Convert.ToInt32(ContrastSlider.Value) : 9999);
                // Convert.ToInt32 on the nullable check state gives 1 for checked and 0 for
                // unchecked or null, the values SetTwainConfiguration reads back with
                // Convert.ToBoolean.
                Settings.Default.CapIsAutoBrightEnabled = (AutoBrightCheckBox.IsEnabled ? Convert.ToInt32(AutoBrightCheckBox.IsChecked) : -1);
                Settings.Default.CapIsAutoBorderDetectionEnabled = (AutoBorderDetectionCheckBox.IsEnabled ? Convert.ToInt32(AutoBorderDetectionCheckBox.IsChecked) : -1);
                Settings.Default.CapIsAutoDeskewEnabled = (AutoDeskewCheckBox.IsEnabled ? Convert.ToInt32(AutoDeskewCheckBox.IsChecked) : -1);
                Settings.Default.CapIsAutoFeedEnabled = (AutoFeedCheckBox.IsEnabled ? Convert.ToInt32(AutoFeedCheckBox.IsChecked) : -1);
                Settings.Default.CapIsAutoRotationEnabled = (AutoRotationCheckBox.IsEnabled ? Convert.ToInt32(AutoRotationCheckBox.IsChecked) : -1);
                Settings.Default.CapIsAutoScanEnabled = (AutoScanCheckBox.IsEnabled ? Convert.ToInt32(AutoScanCheckBox.IsChecked) : -1);
                Settings.Default.CapIsDuplexEnabled = (DuplexCheckBox.IsEnabled ? Convert.ToInt32(DuplexCheckBox.IsChecked) : -1);
                Settings.Default.CapIsFeederEnabled = (FeederCheckBox.IsEnabled ? Convert.ToInt32(FeederCheckBox.IsChecked) : -1);
            }
            bool flagWIA = WiaTab.IsEnabled;
            if (flagWIA)
            {
                // WIA
                if (WiaHandlingSelectComboBox.SelectedItem != null)
                {
                    Settings.Default.WIAHandlingSelect = (WiaHandlingSelectComboBox.IsEnabled ? Convert.ToInt32((WiaHandlingSelectComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                if (CurrentIntentComboBox.SelectedItem != null)
                {
                    Settings.Default.WIACurrentIntent = (CurrentIntentComboBox.IsEnabled ? Convert.ToInt32((CurrentIntentComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                if (WiaImageFormatComboBox.SelectedItem != null)
                {
                    Settings.Default.WIAImageFormat = (WiaImageFormatComboBox.IsEnabled ? Convert.ToInt32((WiaImageFormatComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                if (PageSizeComboBox.SelectedItem != null)
                {
                    Settings.Default.WIAPageSize = (PageSizeComboBox.IsEnabled ? Convert.ToInt32((PageSizeComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                if (OrientationComboBox.SelectedItem != null)
                {
                    Settings.Default.WIAOrientation = (OrientationComboBox.IsEnabled ? Convert.ToInt32((OrientationComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                if (HorizontalResolutionComboBox.SelectedItem != null)
                {
                    Settings.Default.WIAResolution = (HorizontalResolutionComboBox.IsEnabled ? Convert.ToInt32((HorizontalResolutionComboBox.SelectedItem as ComboBoxItem).Tag) : -1);
                }
                Settings.Default.WIABrightness = (WiaBrightnessSlider.IsEnabled ? Convert.ToInt32(WiaBrightnessSlider.Value) : 9999);
                Settings.Default.WIAContrast = (WiaContrastSlider.IsEnabled ? Convert.ToInt32(WiaContrastSlider.Value) : 9999);
                // Deskew is stored without an enabled check, so after a WIA save it is 1 or 0 and
                // never the -1 marker.
                Settings.Default.WIAAutoDeskew = Convert.ToInt32(WiaAutoDeskewCheckBox.IsChecked);
            }
           
            // Writes all changes to disk, including any resets the configuration methods made
            // while the dialog was open.
            Settings.Default.Save();
        }

        #endregion Save User Configurations

        #endregion Load & Save Configurations

    }
}
