/*
 * Edits the barcode reading options kept in the application settings: which barcode types and
 * orientations to look for, the search mode, whether to stop on the first result and whether to
 * use check digits. On load, checkboxes are built from the barcode type and orientation enums and
 * a combo box from the search mode enum, then they are ticked or selected from the comma-separated
 * values in Settings. Each panel starts with an "all" box (tag 0 for types, -1 for orientations)
 * that, when ticked, unticks and disables the other boxes in its panel. OK collects the ticked
 * tags and refuses to close when a panel has none. Otherwise it writes every option back to
 * Settings, saves, and leaves the chosen id lists readable through the getters.
 */
using CyraNia.WPF.ImageEditor.Properties;
using CyraNia.WPF.ImgBarDecoder;
using CyraNia.Shared.ImgBarcodes;
using CyraNia.WPF.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Interaction logic for DlgBarDecoderSettings.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class DlgBarDecoderSettings
    {
        public DlgBarDecoderSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Type ids from the last LoadParameters or SaveParameters run. Each run replaces the list
        /// with a new one, so a list a caller fetched earlier no longer follows later changes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<int> _barType;

        /// <summary>
        /// Orientation ids, rebuilt the same way and at the same times as the type ids.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<int> _barOrientation;

        /// <summary>
        /// Backs the check-digit getter and setter only. It is separate from checkDigitCheckBox and
        /// from the ReadEnableCheckDigit setting, and no method in this class writes it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _logger;

        /// <summary>
        /// Gets the barcode type ids
        /// </summary>
        public List<int> GetBarcodeTypeIds()
        {
            // Returns the live list rather than a copy, which lets LoadParameters and
            // SaveParameters fill it through GetBarcodeTypeIds().Add.
            return _barType;
        }

        /// <summary>
        /// Sets the barcode type ids
        /// </summary>
        public void SetBarcodeTypeIds(List<int> value)
        {
            _barType = value;
        }

        /// <summary>
        /// Gets barcode orientation ids
        /// </summary>
        public List<int> GetOrientationIds()
        {
            return _barOrientation;
        }

        /// <summary>
        /// Sets barcode orientation ids
        /// </summary>
        public void SetOrientationIds(List<int> value)
        {
            _barOrientation = value;
        }

        /// <summary>
        /// Gets check digit flag
        /// </summary>
        public bool GetCheckDigitEnabled()
        {
            return _logger;
        }

        /// <summary>
        /// Sets check digit flag
        /// </summary>
        public void SetCheckDigitEnabled(bool value)
        {
            _logger = value;
        }

        /// <summary>
        /// Method Invoked when the window is loaded
        /// </summary>
        /// <param name="sender">window</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // LoadParameters ticks the boxes it finds in the panels by tag, so the boxes must be
            // built first.
            FillBarTypes();
            LoadParameters();
        }

        /// <summary>
        /// Method Invoked when btnOk Click event occurs
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // When saving fails the dialog stays open, with the alert shown beside the panel that
            // has nothing ticked.
            if (SaveParameters())
            {
                DialogResult = true;
            }
        }

        /// <summary>
        /// Method Invoked for btnCancel Click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Method Invoked on Type_Checked event
        /// </summary>
        /// <param name="sender">type control</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void Type_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked both route here; Type_Changed reads the box's current
            // IsChecked to tell the two cases apart.
            if (sender != null)
            {
                Type_Changed(sender);
            }
        }

        /// <summary>
        /// Method Invoked on Type_Unchecked event
        /// </summary>
        /// <param name="sender">type control</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void Type_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                Type_Changed(sender);
            }
        }

        /// <summary>
        /// Method Invoked For Orientation_Checked
        /// </summary>
        /// <param name="sender">Orient control</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void Orientation_Checked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                Orientation_Changed(sender);
            }
        }

        /// <summary>
        /// Method Invoked For Orientation_Unhecked
        /// </summary>
        /// <param name="sender">Orient control</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        private void Orientation_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                Orientation_Changed(sender);
            }
        }

        /// <summary>
        /// Method to fillBarTypes
        /// </summary>
        private void FillBarTypes()
        {
            // The loop below starts at index 1, so entry 0 of this list gets no box of its own;
            // the "all" box with tag 0 comes first instead.
            List<Helper.EnumNameValue> lstBarCodeType = Helper.EnumToList<ICImageBarcodeType>();
            barcodeTypePanel.Children.Clear();
            CheckBox chckAll = new CheckBox();
            // The handlers are attached before any box is ticked, so ticking from settings in
            // LoadParameters also runs the "all" logic.
            chckAll.Checked += Type_Checked;
            chckAll.Unchecked += Type_Unchecked;
            chckAll.Width = 90;
            chckAll.Content = ImageEditorResources.Type_All;
            chckAll.Tag = 0;
            barcodeTypePanel.Children.Add(chckAll);

            for (int i = 1; i < (lstBarCodeType.Count); i++)
            {
                chckAll = new CheckBox();
                chckAll.Checked += Type_Checked;
                chckAll.Unchecked += Type_Unchecked;
                chckAll.Width = 90;
                chckAll.Content = lstBarCodeType[i].Name;
                chckAll.Tag = lstBarCodeType[i].Value;
                barcodeTypePanel.Children.Add(chckAll);
            }

            List<Helper.EnumNameValue> lstOrientation = Helper.EnumToList<ICImageBarcodeOrientation>();
            orientationPanel.Children.Clear();
            CheckBox chkOritAll = new CheckBox();
            chkOritAll.Checked += Orientation_Checked;
            chkOritAll.Unchecked += Orientation_Unchecked;
            chkOritAll.Width = 120;
            chkOritAll.Content = ImageEditorResources.Horizontal_All;
            // -1 marks the orientation "all" box, and Orientation_Changed matches on exactly this
            // value.
            chkOritAll.Tag = -1;
            orientationPanel.Children.Add(chkOritAll);

            // The loop stops at Count - 1, so the last entry of the orientation list gets no box.
            for (int i = 0; i < (lstOrientation.Count - 1); i++)
            {
                chkOritAll = new CheckBox();
                chkOritAll.Checked += Orientation_Checked;
                chkOritAll.Unchecked += Orientation_Unchecked;
                chkOritAll.Width = 120;
                chkOritAll.Content = lstOrientation[i].Name;
                chkOritAll.Tag = lstOrientation[i].Value;
                orientationPanel.Children.Add(chkOritAll);
            }

            ComboBoxItem item = null;
            List<Helper.EnumNameValue> lstSearchMode = Helper.EnumToList<ICImageBarcodeSearchMode>();
            searchModeComboBox.Items.Clear();

            foreach (Helper.EnumNameValue val in lstSearchMode)
            {
                item = new ComboBoxItem();
                item.Content = val.Name;
                item.Tag = val.Value;
                searchModeComboBox.Items.Add(item);
            }

            // Selects the stored search mode right away; LoadParameters then repeats the same
            // selection.
            FillComboBoxItemData(searchModeComboBox, Settings.Default.ReadSearchMode);
        }

        /// <summary>
        /// Method to SelectItem for Combobox
        /// </summary>
        /// <param name="cmb">combobox</param>
        /// <param name="data">data</param>
        private void FillComboBoxItemData(ComboBox cmb, int data)
        {
            // The first item whose tag converts to data is selected, e.g. data 2 selects the item
            // tagged 2. If no tag matches, the current selection is left unchanged.
            foreach (ComboBoxItem item in cmb.Items)
            {
                bool selected = Convert.ToInt32(item.Tag) == data;
                if (!selected)
                {
                    continue;
                }

                cmb.SelectedItem = item;
                break;
            }
        }

        /// <summary>
        /// Method to LoadParameters
        /// </summary>
        private void LoadParameters()
        {
            string strBarcode = Settings.Default.ReadBarcodeType;
            // Splitting "1,4" gives "1" and "4", and each box is matched by the text of its tag,
            // so the boxes tagged 1 and 4 get ticked. An empty setting splits into one empty
            // string, which matches no tag.
            string[] arrBarcode = strBarcode.Split(Convert.ToChar(","));
            SetBarcodeTypeIds(new List<int>());

            foreach (CheckBox chkBarType in barcodeTypePanel.Children)
            {
                bool sel = arrBarcode.Contains(chkBarType.Tag.ToString());
                if (!sel)
                {
                    continue;
                }

                // Ticking fires Type_Checked. If "0" is stored, the "all" box comes first in the
                // panel, so it unticks and disables the rest before the loop reaches them. Any
                // later stored id still ticks its box, which stays disabled.
                chkBarType.IsChecked = true;
                GetBarcodeTypeIds().Add((int)chkBarType.Tag);
            }

            string barcodeOrientation = Settings.Default.ReadBarcodeOrientation;
            string[] arrOrientation = barcodeOrientation.Split(Convert.ToChar(","));
            SetOrientationIds(new List<int>());
            foreach (CheckBox chkOrient in orientationPanel.Children)
            {
                bool sel = arrOrientation.Contains(chkOrient.Tag.ToString());
                if (sel)
                {
                    chkOrient.IsChecked = true;
                    GetOrientationIds().Add((int)chkOrient.Tag);
                }
            }

            stopOnFirstResultCheckBox.IsChecked = Settings.Default.ReadStopOnFirstResult;
            FillComboBoxItemData(searchModeComboBox, Settings.Default.ReadSearchMode);
            checkDigitCheckBox.IsChecked = Settings.Default.ReadEnableCheckDigit;
        }

        /// <summary>
        /// Method to SaveParameters
        /// </summary>
        /// <returns>return true on success else false</returns>
        private bool SaveParameters()
        {
            // Alerts from an earlier failed attempt are cleared first, so only a failure in this
            // attempt is shown.
            barcodeTypeAlert.ClearControlAlert();
            orientationAlert.ClearControlAlert();
            string barType = string.Empty;
            SetBarcodeTypeIds(new List<int>());
            foreach (CheckBox chk in barcodeTypePanel.Children)
            {
                bool chask = chk.IsChecked != null && chk.IsChecked.Value;
                if (chask)
                {
                    // Builds a string with a trailing comma; ticking the boxes tagged 2 and 5
                    // gives "2,5,", which is trimmed to "2,5" below.
                    barType = barType + chk.Tag.ToString() + ",";
                    GetBarcodeTypeIds().Add((int)chk.Tag);
                }
            }

            {
                bool typeEmpty = string.IsNullOrEmpty(barType);
                if (typeEmpty)
                {
                    barcodeTypeAlert.ShowControlAlert(ImageEditorResources.Dlg_BarCodeType_Alert);
                    barcodeTypeAlert.PlayControlAlertSound();
                    // Returns before any setting is written.
                    return false;
                }

                // This is written to Settings.Default in memory before the orientation check. If
                // that check fails, the value stays set but Save is not called.
                Settings.Default.ReadBarcodeType = barType.Substring(0, barType.Length - 1);

                string orient = string.Empty;
                SetOrientationIds(new List<int>());
                foreach (CheckBox check1 in orientationPanel.Children)
                {
                    // The orientation string is built and checked the same way as the type string
                    // above.
                    bool chask = (bool)check1.IsChecked;
                    if (chask)
                    {
                        orient = orient + check1.Tag.ToString() + ",";
                        GetOrientationIds().Add((int)check1.Tag);
                    }
                }

                {
                    bool orientEmpty = string.IsNullOrEmpty(orient);
                    if (orientEmpty)
                    {
                        orientationAlert.ShowControlAlert(ImageEditorResources.Dlg_BarCodeOrientation_Alert);
                        orientationAlert.PlayControlAlertSound();
                        return false;
                    }

                    Settings.Default.ReadBarcodeOrientation = orient.Substring(0, orient.Length - 1);
                    Settings.Default.ReadStopOnFirstResult = (bool)(stopOnFirstResultCheckBox.IsChecked);
                    // The selected item's tag is stored as an int; FillComboBoxItemData compares
                    // against the same value on the next load.
                    Settings.Default.ReadSearchMode = Convert.ToInt32(((ComboBoxItem)(searchModeComboBox.SelectedItem)).Tag);
                    Settings.Default.ReadEnableCheckDigit = (bool)(checkDigitCheckBox.IsChecked);
                    // Persists every value assigned above; until this call the changes exist in
                    // memory only.
                    Settings.Default.Save();
                    return true;
                }
            }
        }

        /// <summary>
        /// Method to check all and all None
        /// </summary>
        /// <param name="sender">sender</param>
        private void Type_Changed(object sender)
        {
            CheckBox chkType = sender as CheckBox;
            // Only the "all" box (tag 0) reacts here. Ticking it unticks and disables every other
            // type box. Unticking it re-enables them but leaves them unticked.
            if ((int)(chkType.Tag) == 0)
            {
                foreach (CheckBox chk in barcodeTypePanel.Children)
                {
                    if (!chk.Equals(chkType))
                    {
                        if ((bool)chkType.IsChecked)
                        {
                            // IsChecked is true in this branch, so this always unticks the
                            // sibling.
                            chk.IsChecked = !(bool)(chkType.IsChecked);
                        }

                        chk.IsEnabled = !(bool)(chkType.IsChecked);
                    }
                }
            }
        }

        /// <summary>
        /// Method to check all and all None
        /// </summary>
        /// <param name="sender">sender</param>
        private void Orientation_Changed(object sender)
        {
            CheckBox chkType = sender as CheckBox;
            // Mirrors Type_Changed for the orientation panel, using -1 as the tag of the "all"
            // box.
            if ((int)(chkType.Tag) == -1)
            {
                foreach (CheckBox chk in orientationPanel.Children)
                {
                    if (!chk.Equals(chkType))
                    {
                        if ((bool)chkType.IsChecked)
                        {
                            chk.IsChecked = !(bool)(chkType.IsChecked);
                        }

                        chk.IsEnabled = !(bool)(chkType.IsChecked);
                    }
                }
            }
        }
    }
}
