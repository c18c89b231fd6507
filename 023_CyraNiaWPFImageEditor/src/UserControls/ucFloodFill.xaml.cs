/*
 * Popup panel for flood filling the selected page of the given ImgEdit. A click on the image sets
 * the fill point and sends a live preview. A border holds the fill color chosen in a color dialog,
 * and three sliders build a second color from red, green and blue. SetImgEdit and SetMainWindow
 * must be called before the control loads, since Loaded attaches the ImgEdit events and requests
 * the preview. Apply sends a final fill and closes the popup; Cancel only closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using CyraNia.WPF.Imaging;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Utilities;

namespace CyraNia.WPF.ImageEditor.UserControls
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class ucFloodFill : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Starts at (0,0) and is set only by a mouse down on the image, so a preview or Apply
        /// before any click passes (0,0).
        /// </summary>
        private Point fillPoint;
        private MainWindow mainWindow;
        private CyraNia.WPF.Imaging.ImgEdit imgEdit;
        public ucFloodFill()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(UserControl_Loaded);
        }
        internal void DetachHandlers(bool removeHandler)
        {
            this.Loaded -= new RoutedEventHandler(UserControl_Loaded);
            if (GetImgEdit() != null)
            {
                GetImgEdit().PagePreviewRequested -= new CyraNia.WPF.Imaging.ImgEdit.PagePreviewRequestedEventHandler(OnPagePreviewRequested);
                GetImgEdit().SelectionMouseDown -= new CyraNia.WPF.Imaging.ImgEdit.SelectionMouseDownEventHandler(ImgEdit_SelectionMouseDown);
            }

        }

        public MainWindow GetMainWindow()
        {
            return mainWindow;
        }

        public void SetMainWindow(MainWindow value)
        {
            mainWindow = value;
        }

        public CyraNia.WPF.Imaging.ImgEdit GetImgEdit()
        {
            return imgEdit;
        }

        public void SetImgEdit(CyraNia.WPF.Imaging.ImgEdit value)
        {
            imgEdit = value;
        }

        private void UserControl_Loaded(object _, RoutedEventArgs __)
        {
            if (GetImgEdit() != null)
            {
                // Nothing is attached if no ImgEdit was set before loading; the handlers go on
                // before GetImagePagePreview so they are ready if it raises PagePreviewRequested.
                GetImgEdit().PagePreviewRequested += OnPagePreviewRequested;
                GetImgEdit().SelectionMouseDown += ImgEdit_SelectionMouseDown;
                GetImgEdit().PagePreviewSize = new System.Windows.Size(previewImage.Width, previewImage.Height);
                GetImgEdit().GetImagePagePreview();
            }
        }

        private void ImgEdit_SelectionMouseDown(object _, Point p)
        {
            this.fillPoint = p;
            UpdatePreview(true);
        }

        private void fillColorBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs _)
        {
            if (GetImgEdit() != null)
            {
                // ImgEdit selection is turned off before the dialog opens; the chosen color is
                // stored in the border and read by the next UpdatePreview.
                GetImgEdit().EnableSelectionType = ICSelectionType.None;
            }
            using (ColorDialog cDialog = new ColorDialog())
            {
                cDialog.AllowFullOpen = true;
                cDialog.AnyColor = true;
                cDialog.FullOpen = true;
                cDialog.Color = ((sender as Border).Background as SolidColorBrush).Color.ToGDIColor();
                if (cDialog.ShowDialog() == DialogResult.OK)
                {
                    (sender as Border).Background = new SolidColorBrush(cDialog.Color.ToMediaColor());
                }
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> _)
        {
            var slider = sender as Slider;
            // The label's name is "label" plus the slider name with "slider" removed, so sliderRed
            // maps to labelRed; Replace is case-sensitive, and if no label is found nothing is
            // shown.
            var label = CyraNia.WPF.Utilities.Helper.FindChildElement<System.Windows.Controls.Label>(this.sliderPanel, "label" + slider.Name.Replace("slider", string.Empty));
            if (label != null)
            {
                label.Content = ConvertExtensions.ToIntFormat(slider.Value);
            }
        }

        private void OnPagePreviewRequested(object _, ImageRequestedEventArgs e)
        {
            using (var mStream = new MemoryStream(e.ImageByteArray))
            {
                var bi = new BitmapImage();
                bi.BeginInit();
                // OnLoad reads all bitmap data during EndInit, so the stream can be disposed right
                // after.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.StreamSource = mStream; ;
                bi.EndInit();
                this.previewImage.Source = bi;
            }
        }


        private void UpdatePreview(bool isLivePreview)
        {
            // Casting a slider value to byte truncates toward zero, so 127.9 becomes 127.
            var c = System.Windows.Media.Color.FromRgb((byte)this.redSlider.Value, (byte)this.greenSlider.Value, (byte)this.blueSlider.Value);
            // The border background must be a SolidColorBrush, or the cast throws.
            this.GetImgEdit().FloodFillImage(this.GetImgEdit().SelectedPage, this.fillPoint, ((SolidColorBrush)this.fillColorBorder.Background).Color, c, isLivePreview);
        }


        private void btnApply_Click(object sender, RoutedEventArgs _)
        {
            // The non-preview fill commits the change before the popup closes.
            this.UpdatePreview(false);
            this.GetMainWindow().ShowHideColorPopup(false, 0, 0);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs _)
        {
            this.GetMainWindow().ShowHideColorPopup(false, 0, 0);
        }
    }
}
