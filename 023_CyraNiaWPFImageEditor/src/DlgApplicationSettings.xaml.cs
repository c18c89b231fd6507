/*
 * Shows and edits the application settings: a list of keyboard shortcuts, each tied to an event
 * source, and two on/off options, all kept in Properties.Settings. Loading the window fills the
 * combo boxes from enums, reads the saved shortcut list and builds the display rows. The model
 * list m_ShortcutValues and the bound row list m_ListViewItem are kept parallel, so row i on
 * screen describes shortcut i, and every handler addresses both through the list view's
 * SelectedIndex. Add, edit and remove change both lists in memory and refresh the view. Nothing is
 * written to settings until OK calls SaveSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CyraNia.WPF.ImgEdit.Keyboard;
using CyraNia.WPF.ImageEditor.Properties;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// Interaction logic for DlgApplicationSettings.xaml
    /// </summary>
    public partial class DlgApplicationSettings : Window
    {
        #region Fields
        //List of Modifier Checkbox controls
        List<CheckBox> m_ModifierControls = null;
        /// <summary>
        /// Persisted model, deserialized on load and serialized on save; null until something is
        /// loaded or added.
        /// </summary>
        List<ICShortcutValues> m_ShortcutValues = null;
        /// <summary>
        /// Rows bound as the list view's ItemsSource; List raises no change events, so every change
        /// is followed by a refresh of the default collection view.
        /// </summary>
        List<ListViewItemData> m_ListViewItem = null;
        #endregion
        public DlgApplicationSettings()
        {
            InitializeComponent();
        }
 
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadSavedSettings();
        }

        private void lvShortcutKeys_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //select a row to populate shortcut information
            if (lvShortcutKeys.SelectedItems != null && lvShortcutKeys.SelectedItems.Count > 0)
            {
               // Fills the checkboxes and combos from the selected row so it can be edited and
               // then saved.
               SelectShortcutRow(lvShortcutKeys.SelectedItem as ListViewItemData );
            }
        }
        #region Methods specific to this Window class
        void LoadSavedSettings()
        {
            //---------------------------------------------------------------------------------
            //Load saved settings and shortcut keys into UI control
            //---------------------------------------------------------------------------------
            m_ModifierControls = new List<CheckBox>();
            // Matched later by Tag against the stored modifier numbers, so the order they are
            // added in does not matter for lookup.
            m_ModifierControls.Add(cbAlt);
            m_ModifierControls.Add(cbCTRL);
            m_ModifierControls.Add(cbShift);
            // Each item shows the enum member's name and keeps its numeric value in Tag, which is
            // what gets stored.
            List<Helper.EnumNameValue> lstEvents = Helper.EnumToList<Shared.EventSource>();
            ComboBoxItem cbItem = null;
            cmbEventSource.Items.Clear();
            if (lstEvents != null)
            {
                foreach (Helper.EnumNameValue item in lstEvents)
                {
                    cbItem = new ComboBoxItem();
                    cbItem.Content = item.Name;
                    cbItem.Tag = item.Value;
                    cmbEventSource.Items.Add(cbItem);
                }
            }
            // Index 0 counts as nothing chosen: the add and save handlers act only when
            // SelectedIndex is greater than 0.
            cmbEventSource.SelectedIndex = 0;
            //Keyboard short cut
            List<Helper.EnumNameValue> lstKeys = Helper.EnumToList<ICShortcuts.ShortKeys>();
            cmbKey.Items.Clear();
            foreach (Helper.EnumNameValue item in lstKeys)
            {
                cbItem = new ComboBoxItem();
                // Every occurrence of "Alpha" is removed from the displayed name, so a member
                // named Alpha5 would show as 5; Tag still holds the enum value.
                cbItem.Content = item.Name.Replace("Alpha", string.Empty);
                cbItem.Tag = item.Value;
                cmbKey.Items.Add(cbItem);
            }
            cmbKey.SelectedIndex = 0;

            // A binary-serialized list, or an empty string when SaveSettings had no shortcuts to
            // write.
            string strShortcutValues = Properties.Settings.Default._ShortcutKeys;
            if( !string.IsNullOrEmpty(strShortcutValues))
            {
               object objDes = Utilities.Helper.BinaryDeserialize(strShortcutValues);
               if (objDes != null)
               {
                  // The as cast gives null for any other type, which leaves the dialog with no
                  // shortcuts loaded.
                  m_ShortcutValues = objDes as List<ICShortcutValues>;
               }
            }
            LoadShortcutKeys();
            cbEnablePreview.IsChecked = Properties.Settings.Default._EnablePreview;
            cbEnableAsyncWork.IsChecked = Properties.Settings.Default._EnableAsyncWork;
        }
        void LoadShortcutKeys()
        {
            lvShortcutKeys.Items.Clear();
            m_ListViewItem = new List<ListViewItemData>();
            // The icon column's cell template is built in code: an Image bound to the row's Icon
            // path, sized 16 by 16.
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(Image.SourceProperty, new Binding("Icon"));
            image.SetValue(Image.WidthProperty, 16.0);
            image.SetValue(Image.HeightProperty, 16.0);
            DataTemplate imageDataTemplate = new DataTemplate();
            imageDataTemplate.VisualTree = image;
            (lvShortcutKeys.View as GridView).Columns[0].CellTemplate = imageDataTemplate;
            (lvShortcutKeys.View as GridView).Columns[1].DisplayMemberBinding = new Binding("Shortcut");
            (lvShortcutKeys.View as GridView).Columns[2].DisplayMemberBinding = new Binding("Event");

            // Bound before filling; the refresh below makes the view pick up the added rows.
            lvShortcutKeys.ItemsSource = m_ListViewItem;
            if (m_ShortcutValues != null && m_ShortcutValues.Count > 0)
            {
               string strShortcut = string.Empty;
               foreach (ICShortcutValues item in m_ShortcutValues)
                {
                   strShortcut = string.Empty;
                   // Display text is rebuilt from the stored numbers by casting them back to enum
                   // names, each prefixed with "+". Two modifiers and a key give "+A+B+K", and the
                   // leading "+" is then removed to give "A+B+K".
                   foreach (int modifier in item.Modifiers)
                   {
                      strShortcut += "+" + ((ICShortcuts.KeyModifiers)modifier).ToString();
                   }
                   strShortcut += "+" + ((ICShortcuts.ShortKeys)item.Key).ToString();
                   if (strShortcut.StartsWith("+"))
                   {                      
                          strShortcut = strShortcut.Remove(0,1);
                   }
                   m_ListViewItem.Add(new ListViewItemData() { Shortcut = strShortcut, Event = ((Shared.EventSource)item.EventSource).ToString(), Icon = "IconHotKey.png" });
                }
                lvShortcutKeys.ItemsSource = m_ListViewItem;
                ICollectionView v = CollectionViewSource.GetDefaultView(m_ListViewItem);
                v.Refresh();
            }
        }
        void SelectShortcutRow(ListViewItemData item)
        {
            ClearModifiers();
            cmbEventSource.SelectedIndex = 0;
            cmbKey.SelectedIndex = 0;
            if (item != null && m_ShortcutValues != null && m_ShortcutValues.Count > 0)
            {
               // Looks the model up by the list view's index instead of by the row object, relying
               // on the two lists staying aligned.
               ICShortcutValues selItem = m_ShortcutValues[lvShortcutKeys.SelectedIndex];
               foreach (int modifier in selItem.Modifiers)
               {
                  CheckBox cb = GetModifierControl(modifier);
                  if (cb != null)
                  {
                     cb.IsChecked = true;
                  }
               }               
                cmbEventSource.SelectItemByValue(selItem.EventSource);
                cmbKey.SelectItemByValue(selItem.Key);
            }
        }

        void ClearModifiers()
        {
            foreach (CheckBox modifier in m_ModifierControls)
            {
                modifier.IsChecked = false;
            }
        }
        CheckBox GetModifierControl(int index)
        {
            foreach (CheckBox modifier in m_ModifierControls)
            {
                // Tag is converted to int so it can be compared with the stored modifier numbers.
                bool bFound = Convert.ToInt32(modifier.Tag) == index;
                if (bFound)
                {
                    return modifier;
                }
            }
            return null;
        }

        void SaveSettings()
        {
            string strShorcutKeys = string.Empty;
            if (m_ShortcutValues != null && m_ShortcutValues.Count > 0)
            {
               // An empty list is saved as an empty string, which LoadSavedSettings skips on the
               // next load.
               strShorcutKeys = Utilities.Helper.BinarySerialize(m_ShortcutValues);
            }
            Properties.Settings.Default._ShortcutKeys = strShorcutKeys;
            // IsChecked.Value needs a non-null IsChecked, which holds for two-state checkboxes.
            Properties.Settings.Default._EnablePreview = cbEnablePreview.IsChecked.Value;
            Properties.Settings.Default._EnableAsyncWork = cbEnableAsyncWork.IsChecked.Value;
            Properties.Settings.Default.Save();
        }
        #endregion

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            // Setting DialogResult closes a window opened with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            // Relies on the caller having set Owner before showing the dialog.
            this.Owner.Focus();
        }
        private void btnAddShortcut_Click(object sender, RoutedEventArgs e)
        {
          if (m_ShortcutValues == null)
          {
             m_ShortcutValues = new List<ICShortcutValues>();
          }
          // Created before the check but added only when both an event source and a key past index
          // 0 are chosen.
          ICShortcutValues objValue = new ICShortcutValues();
          if (cmbEventSource.SelectedIndex > 0 && cmbKey.SelectedIndex > 0)
          {
             string strShortcut = string.Empty;
             // Modifier codes are written literally: CTRL 2, SHIFT 4, ALT 1. Text is always built
             // in CTRL, SHIFT, ALT order, so CTRL and SHIFT with a key give Modifiers [2, 4] and
             // "CTRL+SHIFT+key".
             if (cbCTRL.IsChecked.Value)
             {
                strShortcut += "+CTRL";
                objValue.Modifiers.Add(2);
             }
             if (cbShift.IsChecked.Value)
             {
                strShortcut += "+SHIFT";
                objValue.Modifiers.Add(4);
             }
             if (cbAlt.IsChecked.Value)
             {
                strShortcut += "+ALT";
                objValue.Modifiers.Add(1);
             }
             // The outer condition already guarantees a key past index 0, so the key is always
             // added here.
             if (cmbKey.SelectedIndex != 0)
             {
                strShortcut += "+" + (cmbKey.SelectedItem as ComboBoxItem).Content.ToString();
                objValue.Key = Convert.ToInt32((cmbKey.SelectedItem as ComboBoxItem).Tag);
             }
             if (strShortcut.StartsWith("+"))
             {
                strShortcut = strShortcut.Remove(0, 1);
             }
             objValue.EventSource = Convert.ToInt32((cmbEventSource.SelectedItem as ComboBoxItem).Tag);
             objValue.HotKey = strShortcut;

             m_ShortcutValues.Add(objValue);

             // The row is appended in step with the model so that row index and model index stay
             // equal.
             m_ListViewItem.Add(new ListViewItemData() { Shortcut = strShortcut, Event = ((Shared.EventSource)objValue.EventSource).ToString(), Icon = "IconHotKey.png" });
             ICollectionView view = CollectionViewSource.GetDefaultView(m_ListViewItem);
             view.Refresh();
          }
        }

        private void btnRemoveShortcut_Click(object sender, RoutedEventArgs e)
        {
            if (lvShortcutKeys.SelectedItems.Count > 0)
            {
                // SelectedIndex refers to a row in m_ListViewItem, and removing from the model
                // first does not change it, so the same index removes the matching entry from both
                // lists.
                m_ShortcutValues.RemoveAt(lvShortcutKeys.SelectedIndex);
                m_ListViewItem.RemoveAt(lvShortcutKeys.SelectedIndex);
                ICollectionView view = CollectionViewSource.GetDefaultView(m_ListViewItem);
                view.Refresh();
            }
        }

        private void btnSaveShortcut_Click(object sender, RoutedEventArgs e)
        {
            ListViewItemData item = null;
          if (lvShortcutKeys.SelectedItems != null && lvShortcutKeys.SelectedItems.Count > 0)
          {
             if (cmbEventSource.SelectedIndex > 0 && cmbKey.SelectedIndex > 0)
             {
                item = lvShortcutKeys.SelectedItem as ListViewItemData;
                // The existing model object is changed in place. Its Modifiers are cleared first
                // so that unchecked modifiers are dropped.
                ICShortcutValues objValue = m_ShortcutValues[lvShortcutKeys.SelectedIndex];
                string strShortcut = string.Empty;
                objValue.Modifiers.Clear();
                if (cbCTRL.IsChecked.Value)
                {
                   strShortcut += "+CTRL";
                   objValue.Modifiers.Add(2);
                }
                if (cbShift.IsChecked.Value)
                {
                   strShortcut += "+SHIFT";
                   objValue.Modifiers.Add(4);
                }
                if (cbAlt.IsChecked.Value)
                {
                   strShortcut += "+ALT";
                   objValue.Modifiers.Add(1);
                }
                if (cmbKey.SelectedIndex != 0)
                {
                   strShortcut += "+" + (cmbKey.SelectedItem as ComboBoxItem).Content.ToString();
                   objValue.Key = Convert.ToInt32((cmbKey.SelectedItem as ComboBoxItem).Tag);
                }
                if (strShortcut.StartsWith("+"))
                {
                   strShortcut = strShortcut.Remove(0, 1);
                }
                // The bound row is changed in place, and the refresh below makes the list view
                // show the new text.
                item.Shortcut = strShortcut;
                // The row's Event comes from the combo's Content, which holds the enum member
                // name, the same text that loading produces.
                item.Event = (cmbEventSource.SelectedItem as ComboBoxItem).Content.ToString();
                objValue.EventSource = Convert.ToInt32((cmbEventSource.SelectedItem as ComboBoxItem).Tag);
                objValue.HotKey = strShortcut;
                ICollectionView view = CollectionViewSource.GetDefaultView(m_ListViewItem);
                view.Refresh();
             }
          }
        }

        private void btnOpenLog_Click(object sender, RoutedEventArgs e)
        {
            // Built from the application's base directory. Notepad is started only if the file
            // exists; otherwise the click does nothing.
            string LogFile = AppDomain.CurrentDomain.BaseDirectory + "IC.Error.log";
            if (File.Exists(LogFile))
            {
                Process.Start("notepad.exe", "\"" + LogFile + "\"");
            }
        }
    }
}
