/*
 * Child window that lets the user choose OCR settings and keeps them in isolated-storage
 * application settings. On load it fills the language list sorted by name and the type list in
 * enumeration order, then restores each control from its stored key or a default. OK writes every
 * control back under the same keys and closes with a true result. Cancel closes with false and
 * leaves the stored values as they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using CyraNia.SL.Utilities;
using static CyraNia.SL.Imaging.ImgEdit;

namespace CyraNia.SL.ImageEditor
{
    public partial class DlgOCRSettings : ChildWindow
    {
        IsolatedStorageSettings AppSettings;
        int  m_SelectedOCRLanguage;
        int m_SelectedOCRType;
        public DlgOCRSettings()
        {
            // The same settings dictionary is read in ChildWindow_Loaded and written in
            // SaveSettings, so both use the same key names.
            AppSettings = IsolatedStorageSettings.ApplicationSettings;
            InitializeComponent();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBoxItem ddl;
            List<EnumerationItem> enumList;
            EnumerationItem enumItem;
            enumList = Helper.GetEnumerationNames(typeof(ICImageOCRLanguages));
           
            // An item is selected only when its Tag equals the stored language value. A stored
            // value that matches no item leaves nothing selected, which the check further down
            // handles.
            foreach (EnumerationItem c in from c in (from c in enumList orderby c.Name select c) select c)
            {
                ddl = new ComboBoxItem();                
                ddl.Content = c.Name;
                ddl.Tag = c.Value;
                cmbOCRLanguage.Items.Add(ddl);
                if (AppSettings.Contains("ICOCRLanguage"))
                {
                    if (Convert.ToInt32(AppSettings["ICOCRLanguage"]) == c.Value)
                        cmbOCRLanguage.SelectedItem = ddl;
                }
            }

            enumList = Helper.GetEnumerationNames(typeof(ICImageOCRType));
            foreach (EnumerationItem c in enumList)
            {
                ddl = new ComboBoxItem();
                ddl.Content = c.Name;
                ddl.Tag = c.Value;
                cmbOCRType.Items.Add(ddl);
            }

            if (AppSettings.Contains("ICOCRLanguage") == false)
                cmbOCRLanguage.SelectedIndex = 0;
            else
            {
                // A language key exists but matched no item, for example a value no longer in the
                // enumeration, so fall back to the first sorted entry.
                if (cmbOCRLanguage.SelectedItem == null)
                    cmbOCRLanguage.SelectedIndex = 0;
            }

            if (AppSettings.Contains("ICOCRType") == false)
                cmbOCRType.SelectedIndex = 0;
            else
            {
                // The type is stored as a list position, not an enumeration value, so it depends
                // on the items keeping the order GetEnumerationNames returned.
                cmbOCRType.SelectedIndex = Convert.ToInt32(AppSettings["ICOCRType"]);
            }

            if (AppSettings.Contains("ICOCRWhiteList") == false)
                txtWhiteList.Text = "";
            else
            {
                txtWhiteList.Text = AppSettings["ICOCRWhiteList"].ToString();
            }

            if (AppSettings.Contains("ICOCRBlackList") == false)
                txtBlackList.Text = "";
            else
            {
                txtBlackList.Text = AppSettings["ICOCRBlackList"].ToString();
            }

            if (AppSettings.Contains("ICOCRNumericOnly") == false)
                cbNumericOnly.IsChecked = false;
            else
            {
                cbNumericOnly.IsChecked = Convert.ToBoolean(AppSettings["ICOCRNumericOnly"]);
            }

            if (AppSettings.Contains("ICOCRAutoOrientation") == false)
                cbAutoOrientation.IsChecked = false;
            else
            {
                cbAutoOrientation.IsChecked = Convert.ToBoolean(AppSettings["ICOCRAutoOrientation"]);
            }
        }

        private void SaveSettings()
        {
            // The language is saved as the item's Tag, its enumeration value, because loading
            // compares against c.Value rather than an index.
            AppSettings["ICOCRLanguage"] = Convert.ToInt32((cmbOCRLanguage.SelectedItem as ComboBoxItem).Tag);
            AppSettings["ICOCRType"] = cmbOCRType.SelectedIndex;
            AppSettings["ICOCRWhiteList"] = txtWhiteList.Text;
            AppSettings["ICOCRBlackList"] = txtBlackList.Text;
            // Both flags are stored as text and turned back into booleans by Convert.ToBoolean on
            // load.
            AppSettings["ICOCRNumericOnly"] = cbNumericOnly.IsChecked.ToString();
            AppSettings["ICOCRAutoOrientation"] = cbAutoOrientation.IsChecked.ToString();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Settings are saved before DialogResult is set, because setting DialogResult closes
            // the window.
            SaveSettings();
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
