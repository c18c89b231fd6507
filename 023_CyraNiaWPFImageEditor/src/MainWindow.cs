using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CyraNia.WPF.ImageEditor.Properties;
using CyraNia.WPF.ImageEditor.UserControls;
using CyraNia.WPF.ImgEdit.Keyboard;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// The editor's main window (MainWindow.xaml): the image with its status bar and progress, its thumbnails and
    /// annotations, and a menu that opens each dialog for its job.
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        // Each valued filter's range, start value, value scale (slider units per value) and check box text: the
        // Win32 editor's DlgSingleValue calls, in the units ucSingleValuePreview hands to each filter.
        private static readonly Dictionary<FilterKind, (double Min, double Max, double Value, double Scale, string CheckBox)> filterValues =
            new Dictionary<FilterKind, (double, double, double, double, string)>
        {
            { FilterKind.Brightness, (-255, 255, 0, 1, null) },
            { FilterKind.Contrast, (-100, 100, 0, 1, null) },
            { FilterKind.BlackWhite, (0, 255, 128, 1, null) },
            { FilterKind.GaussianBlur, (1, 20, 4, 1, null) },
            { FilterKind.MeanRemoval, (1, 20, 9, 1, null) },
            { FilterKind.Median, (3, 9, 3, 1, null) },
            { FilterKind.Erode, (3, 9, 3, 1, null) },
            { FilterKind.Dilate, (3, 9, 3, 1, null) },
            { FilterKind.EdgeSobel, (0, 255, 0, 1, null) },
            { FilterKind.EdgePrewitt, (0, 255, 0, 1, null) },
            { FilterKind.EdgeKirsch, (0, 255, 0, 1, null) },
            { FilterKind.EdgeHomogeneity, (0, 255, 0, 1, null) },
            { FilterKind.EdgeDifference, (0, 255, 0, 1, null) },
            { FilterKind.EdgeEnhance, (0, 255, 0, 1, null) },
            { FilterKind.CharImprovement, (0, 255, 128, 1, null) },
            { FilterKind.RandomJitter, (1, 50, 5, 1, null) },
            { FilterKind.SwirlFilter, (0, 0.1, 0.02, 1000, "Anti-alias") },
            { FilterKind.Moire, (0, 0.1, 0.02, 10, null) },
            { FilterKind.TimeWarp, (1, 30, 15, 1, "Anti-alias") },
            { FilterKind.Water, (1, 50, 15, 1, "Anti-alias") },
            { FilterKind.Pixelate, (2, 50, 8, 1, "Grid") },
        };

        // The shortcut keys of Tools > Settings, registered on imgEdit.
        private List<ICShortcutValues> shortcutValues;

        // Where the next encoded barcode goes (Barcode > Encode).
        private int barcodePage;
        private Point barcodePosition;

        public MainWindow()
        {
            InitializeComponent();
            imgThumbnails.ImgEditComponent = imgEdit;
            imgAnnotations.ImgEditComponent = imgEdit;
            foreach (FilterKind kind in Enum.GetValues(typeof(FilterKind)))
            {
                MenuItem item = new MenuItem() { Header = kind.ToString(), Tag = kind };
                item.Click += Filter_Click;
                FiltersMenu.Items.Add(item);
            }
            imgEdit.ErrorOccurred += Component_ErrorOccurred;
            imgAnnotations.ErrorOccurred += Component_ErrorOccurred;
            imgBarCoder.ErrorOccurred += Component_ErrorOccurred;
            imgBarCoder.EncodeFinished += imgBarCoder_EncodeFinished;
            imgEdit.ImageLoaded += (sender) => ShowPageStatus(imgEdit.Page);
            imgEdit.PageDisplayed += (sender, PagePosition) => ShowPageStatus(PagePosition);
            imgEdit.WorkingProgress += (sender, Total, Value) => ShowProgress(Total, Value);
            imgEdit.WorkingFinished += (sender) => ShowProgress(0, 0);
            statusBar.AddNavigationHandler(statusBar_NavigationChanged);
            ApplyOCRSettings();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // The shortcut keys are registered on the window's handle once it is shown, after imgEdit's own Loaded
            // (which hooks the handle itself when ShortcutKeys was touched before it).
            imgEdit.ShortcutKeys.ShortcutKeyPressed += ShortcutKeys_ShortcutKeyPressed;
            ApplyShortcutKeys();
        }

        private void Component_ErrorOccurred(object sender, string ControlName, string MethodName, string ErrorMessage)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => Component_ErrorOccurred(sender, ControlName, MethodName, ErrorMessage)));
                return;
            }
            MessageBox.Show(this, ErrorMessage, ControlName + " - " + MethodName, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        #region Status bar and progress
        private void statusBar_NavigationChanged(PageRequest p_ButtonType, int? p_Position)
        {
            switch (p_ButtonType)
            {
                case PageRequest.PreviousImage:
                    imgEdit.PreviousPage();
                    break;
                case PageRequest.NextImage:
                    imgEdit.NextPage();
                    break;
                case PageRequest.PageNumber:
                    imgEdit.Page = p_Position.Value;
                    break;
            }
        }

        private void ShowPageStatus(int PageIndex)
        {
            statusBar.SetCurrentIndex(imgEdit.PageCount);
            statusBar.DisplayPage(PageIndex);
        }

        private void ShowProgress(int Total, int Value)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action<int, int>(ShowProgress), Total, Value);
                return;
            }
            if (Total == 0)
            {
                workProgress.Reset();
                return;
            }
            workProgress.SetMaximumValue(Total);
            workProgress.UpdateProgress(Value, true);
        }
        #endregion

        #region Filters' panel
        public void ShowHideColorPopup(bool show, double left, double top) { ShowFilterPanel(show, left, top); }
        public void ShowPreviewPanel(bool show, double left, double top) { ShowFilterPanel(show, left, top); }
        public void RenderFinal(bool show, double left, double top) { ShowFilterPanel(show, left, top); }

        // The panel that holds a filter's own controls, open beside the image (not modal, so a click on the image
        // reaches flood fill and colour replace) at the place asked, or closed.
        private void ShowFilterPanel(bool show, double left, double top)
        {
            filterPopup.HorizontalOffset = left;
            filterPopup.VerticalOffset = top;
            filterPopup.IsOpen = show;
            if (!show) RemoveFilterControl();
        }

        // The shown filter control, closed or replaced by another, stops listening to imgEdit (it attached its
        // handlers when it loaded) and leaves the panel.
        private void RemoveFilterControl()
        {
            if (filterPanel.Child is ucFloodFill floodFill) floodFill.DetachHandlers(true);
            else if (filterPanel.Child is ucColorReplace colorReplace) colorReplace.DetachHandlers(true);
            else if (filterPanel.Child is ucRGBValuePreview rgbValue) rgbValue.DetachHandlers(true);
            else if (filterPanel.Child is ucSingleValuePreview singleValue) singleValue.DetachHandlers(true);
            filterPanel.Child = null;
        }

        // Without preview (Tools > Settings), a filter's value is asked in DlgFilterValues and applied on its OK.
        private bool ShowFilterDialog(Control filterUi)
        {
            DlgFilterValues dialog = new DlgFilterValues();
            dialog.AddFilterControl(filterUi);
            return OpenDialog(dialog);
        }

        private void ShowFilter(Control filterUi)
        {
            RemoveFilterControl();
            filterPanel.Child = filterUi;
            filterPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // At the image's top right corner.
            ShowFilterPanel(true, Math.Max(0, imgEdit.ActualWidth - filterPanel.DesiredSize.Width), 0);
        }
        #endregion

        private bool OpenDialog(Window dialog)
        {
            dialog.Owner = this;
            return dialog.ShowDialog() == true;
        }

        private void New_Click(object sender, RoutedEventArgs e)
        {
            DlgNewImage dialog = new DlgNewImage();
            dialog.SetImage(imgEdit);
            if (OpenDialog(dialog))
            {
                if (dialog.GetIsCustomSize())
                    imgEdit.NewImage(dialog.GetCustomWidth(), dialog.GetCustomHeight(), dialog.GetDpiSize(), dialog.GetFillColor());
                else
                    imgEdit.NewImage(dialog.GetSizeTemplate(), dialog.GetDpiSize(), dialog.GetFillColor());
            }
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            DlgOpenImage dialog = new DlgOpenImage();
            dialog.SetImage(imgEdit);
            OpenDialog(dialog);
        }

        private void OpenDB_Click(object sender, RoutedEventArgs e)
        {
            DlgOpenDBImage dialog = new DlgOpenDBImage();
            dialog.SetImage(imgEdit);
            OpenDialog(dialog);
        }

        private void SaveAs_Click(object sender, RoutedEventArgs e)
        {
            DlgSaveImage dialog = new DlgSaveImage();
            dialog.SetImageEdit(imgEdit);
            OpenDialog(dialog);
        }

        private void AppendPages_Click(object sender, RoutedEventArgs e)
        {
            DlgPageManager dialog = new DlgPageManager();
            if (OpenDialog(dialog))
                imgEdit.AppendPage(dialog.GetFilePath(), dialog.GetRangeStart(), dialog.GetRangeEnd());
        }

        private void InsertPages_Click(object sender, RoutedEventArgs e)
        {
            DlgPageManager dialog = new DlgPageManager();
            dialog.SetSinglePageMode(true);
            dialog.SetPageCount(imgEdit.PageCount);
            if (OpenDialog(dialog))
                imgEdit.InsertPage(dialog.GetFilePath(), dialog.GetPageIndex(), dialog.GetRangeStart(), dialog.GetRangeEnd());
        }

        private void MovePage_Click(object sender, RoutedEventArgs e)
        {
            DlgMovePage dialog = new DlgMovePage();
            dialog.SetFromPageIndex(imgEdit.SelectedPage);
            if (OpenDialog(dialog))
                imgEdit.MovePage(dialog.GetFromPageIndex(), dialog.GetToPageIndex());
        }

        private void Resize_Click(object sender, RoutedEventArgs e)
        {
            DlgResizeImage dialog = new DlgResizeImage();
            if (OpenDialog(dialog))
            {
                // GetScaleEnabled is the dialog's "Set size" box: the typed width and height, else the scale.
                if (dialog.GetScaleEnabled())
                    imgEdit.ResizeImage(dialog.GetWidth(), dialog.GetHeight(), dialog.GetKeepAspectRatio());
                else
                    imgEdit.ResizeImage(dialog.GetScaleFactor());
            }
        }

        private void RGBFilter(FilterMode mode)
        {
            // Color from -255 to 255; gamma in tenths, 0.1 to 5, from 1 (no change).
            bool color = mode == FilterMode.Color;
            int minimum = color ? -255 : 1, maximum = color ? 255 : 50, value = color ? 0 : 10;
            if (!Settings.Default._EnablePreview)
            {
                ucRGBValuesNoPreview values = new ucRGBValuesNoPreview();
                values.SetSliderMinimum(minimum);
                values.SetSliderMaximum(maximum);
                values.SetSliderValue(value);
                values.SetSmallChange(1);
                values.SetWholeNumbers(color);
                values.SetValueScale(color ? 1 : 10);
                if (ShowFilterDialog(values))
                {
                    if (color)
                        imgEdit.FilterColor((int)values.GetRedValue(), (int)values.GetGreenValue(), (int)values.GetBlueValue(), false);
                    else
                        imgEdit.FilterGamma(values.GetRedValue(), values.GetGreenValue(), values.GetBlueValue(), false);
                }
                return;
            }
            ucRGBValuePreview filterUi = new ucRGBValuePreview();
            filterUi.SetOwnerWindow(this);
            filterUi.SetImageEditor(imgEdit);
            filterUi.SetFilterMode(mode);
            filterUi.SetSliderMinimum(minimum);
            filterUi.SetSliderMaximum(maximum);
            filterUi.SetSliderValue(value);
            filterUi.SetSmallChange(1);
            filterUi.SetWholeNumbers(color);
            ShowFilter(filterUi);
        }

        private void Color_Click(object sender, RoutedEventArgs e)
        {
            RGBFilter(FilterMode.Color);
        }

        private void Gamma_Click(object sender, RoutedEventArgs e)
        {
            RGBFilter(FilterMode.Gamma);
        }

        private void Filter_Click(object sender, RoutedEventArgs e)
        {
            FilterKind kind = (FilterKind)((MenuItem)sender).Tag;
            (double Min, double Max, double Value, double Scale, string CheckBox) values;
            bool valued = filterValues.TryGetValue(kind, out values);
            if (!Settings.Default._EnablePreview)
            {
                ucSingleValueNoPreview valueUi = new ucSingleValueNoPreview();
                if (valued)
                {
                    valueUi.SetSliderMinimum(values.Min);
                    valueUi.SetSliderMaximum(values.Max);
                    valueUi.SetSliderValue(values.Value);
                    valueUi.SetScale(values.Scale);
                    valueUi.SetWholeNumbers(values.Scale == 1);
                    valueUi.SetCheckBoxContent(values.CheckBox);
                }
                else
                {
                    // A filter without a value: no slider.
                    valueUi.SetPanelVisible(false);
                }
                if (ShowFilterDialog(valueUi))
                    ApplyFilter(kind, valueUi.GetSliderValue(), valueUi.GetCheckedValue());
                return;
            }
            ucSingleValuePreview filterUi = new ucSingleValuePreview();
            filterUi.SetMainWindow(this);
            filterUi.SetImageEditor(imgEdit);
            filterUi.SetFilterKind(kind);
            if (valued)
            {
                filterUi.SetMinimumValue(values.Min);
                filterUi.SetMaximumValue(values.Max);
                filterUi.SetCurrentValue(values.Value);
                filterUi.SetValueScale(values.Scale);
                filterUi.SetIntegerValues(values.Scale == 1);
                filterUi.SetCheckBoxText(values.CheckBox);
            }
            else
            {
                // A filter without a value: no slider.
                filterUi.SetAutoApply(false);
            }
            ShowFilter(filterUi);
        }

        // A filter with the value (and check box) chosen without preview, as ucSingleValuePreview applies it.
        private void ApplyFilter(FilterKind kind, double value, bool check)
        {
            switch (kind)
            {
                case FilterKind.Contrast: imgEdit.FilterContrast((sbyte)value, false); break;
                case FilterKind.Invert: imgEdit.FilterInvert(false); break;
                case FilterKind.Smoothing: imgEdit.FilterSmooth(false); break;
                case FilterKind.Brightness: imgEdit.FilterBrightness((int)value, false); break;
                case FilterKind.AutoThreshold: imgEdit.FilterAutoThreshold(false); break;
                case FilterKind.GrayScale: imgEdit.FilterGrayScale(false); break;
                case FilterKind.Sharpen: imgEdit.FilterSharpen(false); break;
                case FilterKind.Median: imgEdit.FilterMedian((int)value, false); break;
                case FilterKind.BlackWhite: imgEdit.FilterBlackAndWhite((float)value, false); break;
                case FilterKind.BayerDithering: imgEdit.FilterBayerDithering(false); break;
                case FilterKind.FloydSteinbergDithering: imgEdit.FilterFloydSteinbergDithering(false); break;
                case FilterKind.OrderedDithering: imgEdit.FilterOrderedDithering(false); break;
                case FilterKind.EdgeHomogeneity: imgEdit.FilterEdgeHomogeneity((byte)value, false); break;
                case FilterKind.MeanRemoval: imgEdit.FilterMeanRemoval((int)value, false); break;
                case FilterKind.EdgeDetectQuick: imgEdit.FilterEdgeDetectQuick(false); break;
                case FilterKind.RandomJitter: imgEdit.FilterRandomJitter((byte)value, false); break;
                case FilterKind.Moire: imgEdit.FilterMoire(value, false); break;
                case FilterKind.EdgeHorizontal: imgEdit.FilterEdgeHorizontal(false); break;
                case FilterKind.EdgeVertical: imgEdit.FilterEdgeVertical(false); break;
                case FilterKind.EdgeKirsch: imgEdit.FilterEdgeKirsh((byte)value, false); break;
                case FilterKind.EdgePrewitt: imgEdit.FilterEdgePrewitt((byte)value, false); break;
                case FilterKind.EdgeSobel: imgEdit.FilterEdgeSobell((byte)value, false); break;
                case FilterKind.CharImprovement: imgEdit.FilterCharImprovement((byte)value, false); break;
                case FilterKind.EdgeDifference: imgEdit.FilterEdgeDifference((byte)value, false); break;
                case FilterKind.EdgeEnhance: imgEdit.FilterEdgeEnhance((byte)value, false); break;
                case FilterKind.SwirlFilter: imgEdit.FilterSwirl(value, check, false); break;
                case FilterKind.Sphere: imgEdit.FilterSphere(true, false); break;
                case FilterKind.TimeWarp: imgEdit.FilterTimeWarp((byte)value, check, false); break;
                case FilterKind.Water: imgEdit.FilterWater((short)value, check, false); break;
                case FilterKind.Pixelate: imgEdit.FilterPixelate((short)value, check, false); break;
                case FilterKind.GaussianBlur: imgEdit.FilterGaussianBlur((int)value, false); break;
                case FilterKind.AutoCrop: imgEdit.AutoCropImage(false); break;
                case FilterKind.Erode: imgEdit.FilterErode((int)value, true, true, true, false); break;
                case FilterKind.Dilate: imgEdit.FilterDilate((int)value, true, true, true, false); break;
            }
        }

        private void FloodFill_Click(object sender, RoutedEventArgs e)
        {
            ucFloodFill filterUi = new ucFloodFill();
            filterUi.SetMainWindow(this);
            filterUi.SetImgEdit(imgEdit);
            ShowFilter(filterUi);
        }

        private void ColorReplace_Click(object sender, RoutedEventArgs e)
        {
            ucColorReplace filterUi = new ucColorReplace();
            filterUi.SetMainWindow(this);
            filterUi.SetImgEdit(imgEdit);
            filterUi.SetReplaceMode(ucColorReplace.ReplaceMode.ColorReplace);
            ShowFilter(filterUi);
        }

        private void BarcodeEncode_Click(object sender, RoutedEventArgs e)
        {
            DlgBarCoderSettings dialog = new DlgBarCoderSettings();
            dialog.SetImageEditor(imgEdit);
            if (OpenDialog(dialog))
            {
                barcodePage = imgEdit.SelectedPage;
                if (dialog.GetCreateNewImage())
                {
                    barcodePage = 0;
                    if (dialog.GetImageFreeSize())
                        imgEdit.NewImage(dialog.GetImageWidth(), dialog.GetImageHeight(), CyraNia.WPF.ImgEdit.ICImageDPISize.DPI_96, dialog.GetBackgroundColor());
                    else
                        imgEdit.NewImage((CyraNia.WPF.ImgEdit.ICImageSizeTemplate)dialog.GetImageSizeTemplate(), CyraNia.WPF.ImgEdit.ICImageDPISize.DPI_96, dialog.GetBackgroundColor());
                }
                barcodePosition = new Point(dialog.GetXPosition(), dialog.GetYPosition());
                imgBarCoder.HeaderValue = dialog.GetHeaderValue();
                imgBarCoder.ShowHeader = dialog.GetShowHeader();
                imgBarCoder.ShowFooter = dialog.GetShowFooter();
                // The barcode comes back as PNG bytes (EncodeFinished), to be pasted into the page.
                imgBarCoder.EncodeBarcodeOutputFormat = CyraNia.WPF.ImgBarCoder.ICImageOutputFormat.PNG;
                imgBarCoder.EncodeBarcodeOutputType = CyraNia.WPF.ImgBarCoder.ICImageOutputType.ByteArray;
                imgBarCoder.EncodeBarcode((CyraNia.WPF.ImgBarCoder.ICImageBarcodeType)dialog.GetBarcodeType(), dialog.GetBarcodeValue(), dialog.GetForeColor(), dialog.GetBackgroundColor(), dialog.GetEncodeWidth(), dialog.GetEncodeHeight());
            }
        }

        private void imgBarCoder_EncodeFinished(object sender, CyraNia.WPF.Imaging.ImgBarCoder.BarcodeResult Result)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => imgBarCoder_EncodeFinished(sender, Result)));
                return;
            }
            if (Result.BarcodeByteArray != null)
            {
                imgEdit.ImageManager.PasteIntoImage(barcodePage, (int)barcodePosition.X, (int)barcodePosition.Y, Result.BarcodeByteArray);
                imgEdit.ImgEditRefresh(true);
            }
        }

        private void BarcodeDecode_Click(object sender, RoutedEventArgs e)
        {
            OpenDialog(new DlgBarDecoderSettings());
        }

        private void OCRSettings_Click(object sender, RoutedEventArgs e)
        {
            if (OpenDialog(new DlgOCRSettings()))
                ApplyOCRSettings();
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            if (OpenDialog(new DlgApplicationSettings()))
                ApplyShortcutKeys();
        }

        #region Settings
        // The OCR settings DlgOCRSettings keeps, on imgEdit.
        private void ApplyOCRSettings()
        {
            imgEdit.ImageOCRLanguages = new List<CyraNia.WPF.ImgEdit.ICImageOCRLanguages> { (CyraNia.WPF.ImgEdit.ICImageOCRLanguages)Settings.Default.OCRLanguage };
            imgEdit.ImageOCRType = (CyraNia.WPF.ImgEdit.ICImageOCRType)Settings.Default.OCRType;
            imgEdit.OCRAutoOrientation = Settings.Default.OCRAutoOrientation;
            imgEdit.OCRNumericOnly = Settings.Default.OCRNumericOnly;
            imgEdit.OCRBlackList = Settings.Default.OCRBlackList;
            imgEdit.OCRWhiteList = Settings.Default.OCRWhiteList;
        }

        // The shortcut keys DlgApplicationSettings keeps, registered on imgEdit in their place of the old ones.
        private void ApplyShortcutKeys()
        {
            imgEdit.ShortcutKeys.RemoveAllKeys();
            shortcutValues = null;
            if (!string.IsNullOrEmpty(Settings.Default._ShortcutKeys))
                shortcutValues = Utilities.Helper.BinaryDeserialize(Settings.Default._ShortcutKeys) as List<ICShortcutValues>;
            if (shortcutValues != null)
            {
                foreach (ICShortcutValues value in shortcutValues)
                    imgEdit.ShortcutKeys.AddHotKey(value.HotKey);
            }
        }

        private void ShortcutKeys_ShortcutKeyPressed(object sender, ICHotKeyEventArgs e)
        {
            ICShortcutValues value = shortcutValues == null ? null : shortcutValues.Find(item => item.HotKey == e.HotKey);
            if (value == null)
                return;
            switch ((Shared.EventSource)value.EventSource)
            {
                case Shared.EventSource.PreviousPage:
                    imgEdit.PreviousPage();
                    break;
                case Shared.EventSource.NextPage:
                    imgEdit.NextPage();
                    break;
                case Shared.EventSource.RotateLeft:
                    imgEdit.RotateLeft();
                    break;
                case Shared.EventSource.RotateRight:
                    imgEdit.RotateRight();
                    break;
                case Shared.EventSource.Flip:
                    imgEdit.Flip();
                    break;
                case Shared.EventSource.DeletePage:
                    imgEdit.DeletePage();
                    break;
                case Shared.EventSource.MoreZoom:
                    imgEdit.MoreZoom();
                    break;
                case Shared.EventSource.LessZoom:
                    imgEdit.LessZoom();
                    break;
                case Shared.EventSource.Deskew:
                    imgEdit.ImageManager.DeskewImage(imgEdit.SelectedPage, false);
                    imgEdit.ImgEditRefresh(true);
                    break;
                case Shared.EventSource.AutoRotation:
                    imgEdit.AutoRotate();
                    break;
                case Shared.EventSource.SaveImage:
                    SaveAs_Click(this, null);
                    break;
            }
        }
        #endregion

        private void About_Click(object sender, RoutedEventArgs e)
        {
            SplashScreen splash = new SplashScreen();
            splash.Owner = this;
            splash.Show();
        }
    }
}
