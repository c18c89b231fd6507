namespace CyraNia.WPF.ImageEditor
{
  using System;
  using System.Collections.Generic;
  using CyraNia.WPF.Imaging;
  using CyraNia.WPF.ImgEdit;
  using Utilities;
  using CyraNia.WPF.Utilities;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.CodeDom.Compiler;

  /// <summary>
  /// Interaction logic for DlgNewImage.xaml
  /// </summary>
  public sealed partial class DlgNewImage : Window
  {
    #region Fields
    /// <summary>
    /// Must be set before the window loads, because LoadUI fills the size and DPI lists only when
    /// it is non-null.
    /// </summary>
    private ImgEdit imageEdit;
    /// <summary>
    /// Mirrors the Custom size check box; OK reads it to choose between the typed width and height
    /// and the size template.
    /// </summary>
    private bool isBlankCanvas;

    /// <summary>
    /// Starts white to match the rectangle's initial White fill, and stays so if the colour dialog
    /// is never confirmed.
    /// </summary>
    private Color fillColor = Colors.White;
    private ICImageSizeTemplate imageSizeTemplate;
    private ICImageDPISize imageDPI;
    /// <summary>
    /// Written only by OK in custom-size mode; in template mode they keep whatever value they had
    /// before, 0 by default.
    /// </summary>
    private int width, height;

    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DlgNewImage" /> class.
    /// </summary>
    public DlgNewImage()
    {
      this.InitializeComponent();
      // The lists are filled on Loaded rather than here, so a SetImage call made between
      // construction and ShowDialog is seen.
      this.Loaded += new RoutedEventHandler(this.DlgNewImage_Loaded);
    }

    #endregion

    #region Public Interface
    /// <summary>
    /// Gets the image edit.
    /// </summary>
    /// <returns>Value of the image edit</returns>
    public ImgEdit GetImage()
    {
      return this.imageEdit;
    }

    /// <summary>
    /// Sets the image edit.
    /// </summary>
    /// <param name="imageEdit">Value of the image edit</param>
    public void SetImage(ImgEdit imageEdit)
    {
      this.imageEdit = imageEdit;
    }

    /// <summary>
    /// Gets whether custom size.
    /// </summary>
    /// <returns>Value of the whether custom size</returns>
    public bool GetIsCustomSize()
    {
      return this.isBlankCanvas;
    }

    /// <summary>
    /// Sets whether custom size.
    /// </summary>
    /// <param name="isBlankCanvas">Value of the whether custom size</param>
    public void SetIsCustomSize(bool isBlankCanvas)
    {
      this.isBlankCanvas = isBlankCanvas;
    }

    /// <summary>
    /// Gets the image size template.
    /// </summary>
    /// <returns>Value of the image size template</returns>
    public ICImageSizeTemplate GetSizeTemplate()
    {
      return this.imageSizeTemplate;
    }

    /// <summary>
    /// Sets the image size template.
    /// </summary>
    /// <param name="imageSizeTemplate">Value of the image size template</param>
    public void SetSizeTemplate(ICImageSizeTemplate imageSizeTemplate)
    {
      this.imageSizeTemplate = imageSizeTemplate;
    }

    /// <summary>
    /// Gets the image dpi.
    /// </summary>
    /// <returns>Value of the image dpi</returns>
    public ICImageDPISize GetDpiSize()
    {
      return this.imageDPI;
    }

    /// <summary>
    /// Sets the image dpi.
    /// </summary>
    /// <param name="imageDPI">Value of the image dpi</param>
    public void SetDpiSize(ICImageDPISize imageDPI)
    {
      this.imageDPI = imageDPI;
    }

    /// <summary>
    /// Gets the width.
    /// </summary>
    /// <returns>Value of the width</returns>
    public int GetCustomWidth()
    {
      return this.width;
    }

    /// <summary>
    /// Sets the width.
    /// </summary>
    /// <param name="width">Value of the width</param>
    public void SetCustomWidth(int width)
    {
      this.width = width;
    }

    /// <summary>
    /// Gets the height.
    /// </summary>
    /// <returns>Value of the height</returns>
    public int GetCustomHeight()
    {
      return this.height;
    }

    /// <summary>
    /// Sets the height.
    /// </summary>
    /// <param name="height">Value of the height</param>
    public void SetCustomHeight(int height)
    {
      this.height = height;
    }

    /// <summary>
    /// Gets the fill color.
    /// </summary>
    /// <returns>Fill color</returns>
    public Color GetFillColor()
    {
      return this.fillColor;
    }

    /// <summary>
    /// Sets the fill color.
    /// </summary>
    /// <param name="color">Fill color</param>
    public void SetFillColor(Color color)
    {
      this.fillColor = color;
    }

    #endregion

    #region Private Method
    /// <summary>
    /// Event handler for DlgNewImage window loaded
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void DlgNewImage_Loaded(object sender, RoutedEventArgs e)
    {
      this.LoadUI();
    }

    /// <summary>
    /// Load image size template combobox and image dpi combo box
    /// </summary>
    private void LoadUI()
    {
      // Clearing first keeps a repeated Loaded from adding every entry twice.
      this.SizeTemplateComboBox.Items.Clear();
      this.DpiComboBox.Items.Clear();

      ComboBoxItem item = null;

      if (this.GetImage() != null)
      {
        List<Helper.EnumNameValue> sizeTermplates = Helper.EnumToList<ICImageSizeTemplate>();
        foreach (Helper.EnumNameValue one in sizeTermplates)
        {
          item = new ComboBoxItem();
          // Underscores in enum names are shown as spaces, so a name "A_B" appears as "A B".
          item.Content = one.Name.Replace('_', ' ');

          // The tag keeps the enum value; OK unboxes it as int, so Value must be boxed as int.
          item.Tag = one.Value;
          this.SizeTemplateComboBox.Items.Add(item);
        }

        List<Helper.EnumNameValue> dpis = Helper.EnumToList<ICImageDPISize>();
        foreach (Helper.EnumNameValue one in dpis)
        {
          item = new ComboBoxItem();
          item.Content = one.Name.Replace('_', ' ');

          item.Tag = one.Value;
          this.DpiComboBox.Items.Add(item);
        }

        // Selecting the first entry ensures OK has a selected item to read.
        this.SizeTemplateComboBox.SelectedIndex = 0;
        this.DpiComboBox.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Event handler for Button Ok clicked
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      // DPI is stored first on both paths, so it is kept even when custom-size validation fails
      // and the dialog stays open.
      this.SetDpiSize((ICImageDPISize)(int)(((ComboBoxItem)this.DpiComboBox.SelectedItem).Tag));

      if (this.GetIsCustomSize())
      {
        // On failure DialogResult is left unset, so the dialog stays open with the alert showing.
        if (this.CheckAlert())
        {
          // CheckAlert has already rejected empty text and "0", and the key filter admits only
          // digits.
          int customWidth, customHeight;
          if (!int.TryParse(this.WidthTextBox.Text, out customWidth))
          {
            this.AlertControl.SetMessage(ResourceUtility.GetResourceValue("WidthValueInvalid"));
            this.AlertControl.AlertPopupOpen();
            return;
          }

          if (!int.TryParse(this.HeightTextBox.Text, out customHeight))
          {
            this.AlertControl.SetMessage(ResourceUtility.GetResourceValue("HeightValueInvalid"));
            this.AlertControl.AlertPopupOpen();
            return;
          }

          this.SetCustomWidth(customWidth);
          this.SetCustomHeight(customHeight);

          this.DialogResult = true;
        }
      }
      else
      {
        // In template mode the custom width and height are left untouched.
        this.SetSizeTemplate((ICImageSizeTemplate)(int)(((ComboBoxItem)this.SizeTemplateComboBox.SelectedItem).Tag));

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

    }

    /// <summary>
    /// Event handler for text which is number
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void NumberText_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Only the top-row digits and Backspace reach the text box; every other key is marked
      // handled.
      if ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
        (e.Key == Key.Back))
      {
        e.Handled = false;
      }
      else
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Event handler for checkbox custom size was checked
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void CBBlankCanvas_Checked(object sender, RoutedEventArgs e)
    {
      this.PanelSettingEnable(true);
      this.SetIsCustomSize(true);
    }

    /// <summary>
    /// Event handler for checkbox custom size is unchecked
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">RoutedEventArgs arguments</param>
    private void CBBlankCanvas_Unchecked(object sender, RoutedEventArgs e)
    {
      this.PanelSettingEnable(false);
      // Clearing on uncheck means that checking the box again starts with empty fields.
      this.ClearTextBox();

      this.SetIsCustomSize(false);
    }

    /// <summary>
    /// Event handler for fill color rectangle clicked
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">MouseButtonEventArgs arguments</param>
    private void ColorRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
      dialog.AllowFullOpen = true;

      // The rectangle and the stored colour change only when the dialog returns OK; Cancel keeps
      // the previous colour.
      if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // The same converted WPF colour drives both the preview brush and the stored fill.
        Color med = dialog.Color.ToMediaColor();
        this.ColorRectangle.Fill = new SolidColorBrush(med);
        this.SetFillColor(med);
      }
    }

    /// <summary>
    /// Panel setting enable or disable
    /// </summary>
    /// <param name="enable">Panel setting enable if true, otherwise panel setting disable</param>
    private void PanelSettingEnable(bool enable)
    {
      this.CustomSizePanel.IsEnabled = enable;
    }

    /// <summary>
    /// Clear the value of the textbox
    /// </summary>
    private void ClearTextBox()
    {
      this.WidthTextBox.Text = string.Empty;
      this.HeightTextBox.Text = string.Empty;
    }

    /// <summary>
    /// Check alert
    /// </summary>
    /// <returns>True if we want closed all popup otherwise false</returns>
    private bool CheckAlert()
    {
      // The checks run in order (empty width, empty height, width "0", height "0"), and only the
      // first failure is reported.
      if (this.WidthTextBox.Text == string.Empty)
      {
        this.AlertControl.SetMessage(ResourceUtility.GetResourceValue("WidthValueInvalid"));
        this.AlertControl.AlertPopupOpen();
        return false;
      }
      else if (this.HeightTextBox.Text == string.Empty)
      {
        this.AlertControl.SetMessage(ResourceUtility.GetResourceValue("HeightValueInvalid"));
        this.AlertControl.AlertPopupOpen();
        return false;
      }
      else if (this.WidthTextBox.Text == "0")
      {
        this.AlertControl.SetMessage(ResourceUtility.GetResourceValue("WidthValueInvalid"));
        this.AlertControl.AlertPopupOpen();
        return false;
      }
      else if (this.HeightTextBox.Text == "0")
      {
        this.AlertControl.SetMessage(ResourceUtility.GetResourceValue("HeightValueInvalid"));
        this.AlertControl.AlertPopupOpen();
        return false;
      }

      // Closing the popup on success removes any alert left from an earlier failed attempt.
      this.AlertControl.AlertPopupClose();
      return true;
    }
    #endregion
  }
}
