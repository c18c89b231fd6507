namespace CyraNia.WPF.ImageEditor
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using CyraNia.WPF.Imaging;
  using CyraNia.WPF.ImgEdit;
  using CyraNia.WPF.Utilities;
  using System.Windows;
  using System.Windows.Controls.Primitives;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Media.Animation;
  using Utilities;
  using System.CodeDom.Compiler;

  /// <summary>
  /// Interaction logic for DlgOpenDBImage.xaml
  /// </summary>
  [DesignTimeVisible(false)]
  public sealed partial class DlgOpenDBImage : Window
  {
    public DlgOpenDBImage()
    {
      InitializeComponent();
    }

    #region Fields
    /// <summary>
    /// Must be set before the window loads: the Loaded handler and OK both dereference it.
    /// </summary>
    private ImgEdit imageEdit;
    #endregion

    #region Public Interface

    /// <summary>
    /// Gets the image edit.
    /// </summary>
    /// <returns>Image edit</returns>
    public ImgEdit GetImage()
    {
      return this.imageEdit;
    }

    /// <summary>
    /// Sets the image edit.
    /// </summary>
    /// <param name="imageEdit">Image edit</param>
    public void SetImage(ImgEdit imageEdit)
    {
      this.imageEdit = imageEdit;
    }
    #endregion

    #region Private Method
    /// <summary>
    /// Event handler for DlgOpenDBImage window loaded
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void DlgOpenDBImage_Loaded(object sender, RoutedEventArgs e)
    {
      this.FillComboBoxDataAccessType();
    }

    /// <summary>
    /// Fills the combo box data access type.
    /// </summary>
    private void FillComboBoxDataAccessType()
    {
      ComboBoxItem item = null;

      List<Helper.EnumNameValue> dats = Helper.EnumToList<ICImageDataAccessType>();
      this.DatabaseTypeComboBox.Items.Clear();
      foreach (Helper.EnumNameValue one in dats)
      {
        item = new ComboBoxItem();
        // Names are shown exactly as declared, with underscores kept.
        item.Content = one.Name;

        item.Tag = one.Value;
        this.DatabaseTypeComboBox.Items.Add(item);
      }

      // Existing settings pre-fill the script and connection string and select their database
      // type; otherwise the first type is selected.
      if (this.GetImage().DataSettings != null)
      {
        this.ScriptTextBox.Text = this.GetImage().DataSettings.GetValueScript;
        this.ConnectionStringTextBox.Text = this.GetImage().DataSettings.ConnectionString;

        this.SelectComboBoxItem(this.DatabaseTypeComboBox, (int)this.GetImage().DataSettings.DatabaseType);
      }
      else
      {
        this.DatabaseTypeComboBox.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Selects the comb box item.
    /// </summary>
    /// <param name="comboBox">Ccomb box</param>
    /// <param name="tagValue">Tag value</param>
    private void SelectComboBoxItem(ComboBox comboBox, int tagValue)
    {
      ComboBoxItem comboBoxItem;

      foreach (ComboBoxItem item in comboBox.Items)
      {
        comboBoxItem = item;

        // Tags hold enum values, so they are compared as integers against the requested type.
        if ((Convert.ToInt32(comboBoxItem.Tag)) == tagValue)
        {
          comboBox.SelectedItem = comboBoxItem;
          return;
        }
      }

      // When no tag matches, the selection is cleared rather than left on an earlier item.
      comboBox.SelectedItem = null;
    }

    /// <summary>
    /// Event handler for Button Ok clicked
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      if (this.CheckAlert())
      {
        IDataAccess sqlDataAccess = null;
        ICImageDataAccessType dataAccessType = (ICImageDataAccessType)Convert.ToInt32(((ComboBoxItem)this.DatabaseTypeComboBox.SelectedItem).Tag);

        switch (dataAccessType)
        {
          case ICImageDataAccessType.MSSQL:
            sqlDataAccess = new ICMSSQLDataAccess();
            break;
          case ICImageDataAccessType.MySQL:
            sqlDataAccess = new ICMySQLDataAccess();
            break;
          case ICImageDataAccessType.SQLite:
            sqlDataAccess = new ICSQLiteDataAccess();
            break;
          default:
            break;
        }

        sqlDataAccess.ConnectionString = this.ConnectionStringTextBox.Text;
        sqlDataAccess.GetValueScript = this.ScriptTextBox.Text;
        // Load runs before DialogResult is set, so the dialog closes only after Load returns.
        this.GetImage().Load(sqlDataAccess);
        this.DialogResult = true;
      }
    }

    /// <summary>
    /// Event handler for Button Cancel clicked
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      // Focus is handed back to the owner window once the dialog is cancelled.
      this.Owner.Focus();
    }

    /// <summary>
    /// Check alert
    /// </summary>
    /// <returns>True if we want closed all popup otherwise false</returns>
    private bool CheckAlert()
    {
      // The script is checked before the connection string; both use the same message, and only
      // the first failure is shown.
      if (string.IsNullOrEmpty(this.ScriptTextBox.Text))
      {
        this.ScriptAlert.SetMessage(ResourceUtility.GetResourceValue("DatabaseSQLInvalid"));
        this.ScriptAlert.AlertPopupOpen();
        return false;
      }
      else if (string.IsNullOrEmpty(this.ConnectionStringTextBox.Text))
      {
        this.ConnectionAlert.SetMessage(ResourceUtility.GetResourceValue("DatabaseSQLInvalid"));
        this.ConnectionAlert.AlertPopupOpen();
        return false;
      }

      // On success both popups are closed, so any alert from an earlier attempt disappears.
      this.ScriptAlert.AlertPopupClose();
      this.ConnectionAlert.AlertPopupClose();
      return true;
    }
    #endregion
  }
}
