using System;
using System.Windows;
using System.Windows.Controls;
using CyraNia.WPF.ImageEditor.UserControls;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// The editor's main window (MainWindow.xaml): the image, its thumbnails and annotations, and a menu that opens
    /// each dialog for its job.
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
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
        }

        public void ShowHideColorPopup(bool show, double left, double top) { ShowFilterHost(show, left, top); }
        public void ShowPreviewPanel(bool show, double left, double top) { ShowFilterHost(show, left, top); }
        public void RenderFinal(bool show, double left, double top) { ShowFilterHost(show, left, top); }

        // The panel that holds a filter's own controls (DlgFilterValues): shown at the place asked, or closed.
        private DlgFilterValues filterHost;

        private void ShowFilterHost(bool show, double left, double top)
        {
            if (filterHost == null)
                return;
            if (!show)
            {
                filterHost.Close();
                return;
            }
            filterHost.Left = left;
            filterHost.Top = top;
        }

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
                    imgEdit.NewImage(dialog.GetCustomWidth(), dialog.GetCustomHeight(), dialog.GetDpiSize(), System.Windows.Media.Colors.White);
                else
                    imgEdit.NewImage(dialog.GetSizeTemplate(), dialog.GetDpiSize(), System.Windows.Media.Colors.White);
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

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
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
                if (dialog.GetScaleEnabled())
                    imgEdit.ResizeImage(dialog.GetScaleFactor());
                else
                    imgEdit.ResizeImage(dialog.GetWidth(), dialog.GetHeight(), dialog.GetKeepAspectRatio());
            }
        }

        private void ShowFilter(Control filterUi)
        {
            DlgFilterValues dialog = new DlgFilterValues();
            dialog.AddFilterControl(filterUi);
            filterHost = dialog;
            OpenDialog(dialog);
            filterHost = null;
        }

        private void RGBFilter(FilterMode mode)
        {
            ucRGBValuePreview filterUi = new ucRGBValuePreview();
            filterUi.SetOwnerWindow(this);
            filterUi.SetImageEditor(imgEdit);
            filterUi.SetFilterMode(mode);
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
            ucSingleValuePreview filterUi = new ucSingleValuePreview();
            filterUi.SetMainWindow(this);
            filterUi.SetImageEditor(imgEdit);
            filterUi.SetFilterKind((FilterKind)((MenuItem)sender).Tag);
            ShowFilter(filterUi);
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
                imgBarCoder.EncodeBarcode((CyraNia.WPF.ImgBarCoder.ICImageBarcodeType)dialog.GetBarcodeType(), dialog.GetBarcodeValue(), dialog.GetForeColor(), dialog.GetBackgroundColor(), dialog.GetEncodeWidth(), dialog.GetEncodeHeight());
        }

        private void BarcodeDecode_Click(object sender, RoutedEventArgs e)
        {
            OpenDialog(new DlgBarDecoderSettings());
        }

        private void OCRSettings_Click(object sender, RoutedEventArgs e)
        {
            OpenDialog(new DlgOCRSettings());
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            OpenDialog(new DlgApplicationSettings());
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            SplashScreen splash = new SplashScreen();
            splash.Owner = this;
            splash.MouseDown += (s, a) => splash.Close();
            splash.Show();
        }
    }
}
