/*
 * Popup panel that takes a source color, a target color and a tolerance, then runs either a color
 * replace or a color removal on the selected page of the ImgEdit it is given. The host must call
 * SetImgEdit, SetMainWindow and SetReplaceMode before the control loads, because Loaded is where
 * the ImgEdit events are attached and the preview is requested. Each completed color choice or
 * tolerance change sends a live preview through replaceColor. Only the Replace button sends a
 * final call, and both buttons close the popup through the main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.IO;
using CyraNia.WPF.Imaging;
using CyraNia.WPF.ImgEdit;
using CyraNia.WPF.Utilities;
using System.Diagnostics.CodeAnalysis;
namespace CyraNia.WPF.ImageEditor.UserControls
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class ucColorReplace : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Members start at 1, so the default replaceMode value of 0 matches neither case, and
        /// replaceColor does nothing until SetReplaceMode is called.
        /// </summary>
        public enum ReplaceMode
        {
            ColorReplace = 1,
            ColorRemove = 2
        }

        private MainWindow mainWindow;
        private CyraNia.WPF.Imaging.ImgEdit imgEdit;
        private ReplaceMode replaceMode;


        /// <summary>
        /// Non-null only while the user picks the source color from the image; it names the border
        /// that hovered pixel colors are copied into.
        /// </summary>
        private Border borderToReplace = null;
        public ucColorReplace()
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
                GetImgEdit().SelectionMouseMove -= new CyraNia.WPF.Imaging.ImgEdit.SelectionMouseMoveEventHandler(ImgEdit_SelectionMouseMove);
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

        public ReplaceMode GetReplaceMode()
        {
            return replaceMode;
        }

        public void SetReplaceMode(ReplaceMode value)
        {
            replaceMode = value;
        }

        private void UserControl_Loaded(object _, RoutedEventArgs __)
        {
            if (GetImgEdit() != null)
            {
                // Nothing is attached if no ImgEdit was set before loading; the handlers go on
                // before GetImagePagePreview so they are ready if that call raises
                // PagePreviewRequested.
                GetImgEdit().PagePreviewRequested += OnPagePreviewRequested;
                GetImgEdit().SelectionMouseMove += ImgEdit_SelectionMouseMove;
                GetImgEdit().SelectionMouseDown += ImgEdit_SelectionMouseDown;
                GetImgEdit().PagePreviewSize = new System.Windows.Size(previewImage.Width, previewImage.Height);
                GetImgEdit().GetImagePagePreview();
            }
        }
        private void ImgEdit_SelectionMouseMove(object _, Point p)
        {
            if (borderToReplace != null)
            {
                // When no color comes back for the point, the border keeps its last color.
                Color? c = GetImgEdit().GetImagePagePixelColor(p);
                if (c != null)
                {
                    borderToReplace.Background = new SolidColorBrush(c.Value);
                }
            }
        }
        private void ImgEdit_SelectionMouseDown(object _, Point p)
        {
            if (borderToReplace != null)
            {
                // Clearing the field first ends pick mode, so later mouse moves stop recoloring
                // the border; the last hovered color stays as the source.
                borderToReplace = null;
                replaceColor(true);
            }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs _)
        {
            // Clicking the source border starts pick mode and turns off ImgEdit selection; any
            // other border opens a color dialog instead.
            if (sender == this.fromColorBorder)
            {
                this.borderToReplace = sender as Border;
                if (this.GetImgEdit() != null)
                {
                    GetImgEdit().EnableSelectionType = ICSelectionType.None;
                }
            }
            else
            {
                using (ColorDialog cDialog = new ColorDialog())
                {
                    cDialog.AllowFullOpen = true;
                    cDialog.AnyColor = true;
                    cDialog.FullOpen = true;
                    // The dialog starts from the border's current color, which must be a
                    // SolidColorBrush, converted to a GDI color and back on OK.
                    cDialog.Color = ((sender as Border).Background as SolidColorBrush).Color.ToGDIColor();
                    if (cDialog.ShowDialog() == DialogResult.OK)
                    {
                        (sender as Border).Background = new SolidColorBrush(cDialog.Color.ToMediaColor());
                        replaceColor(true);
                    }
                }
            }
        }

        private void toleranceSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> _)
        {
            // toleranceLabel can be null while the XAML is still loading and the slider reports
            // its initial value; the check also keeps replaceColor from running that early.
            if (toleranceLabel != null)
            {
                toleranceLabel.Content = ConvertExtensions.ToIntFormat(toleranceSlider.Value) + ResourceStrings.DecodeString(1056608975);
                replaceColor(true);
            }
        }

        private void OnPagePreviewRequested(object _, ImageRequestedEventArgs e)
        {
            using (var mStream = new MemoryStream(e.ImageByteArray))
            {
                var bi = new BitmapImage();
                bi.BeginInit();
                // OnLoad makes the bitmap read the whole stream during EndInit, so disposing the
                // stream afterwards leaves the image intact.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.StreamSource = mStream; ;
                bi.EndInit();
                this.previewImage.Source = bi;
            }
        }

        private void replaceColor(bool isLivePreview)
        {
            switch (GetReplaceMode())
            {
                case ReplaceMode.ColorReplace:
                    // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
                    // number: 12.5 gives 12, 13.5 gives 14.
                    GetImgEdit().ImageColorReplace(GetImgEdit().SelectedPage, ((SolidColorBrush)fromColorBorder.Background).Color,
                        ((SolidColorBrush)toColorBorder.Background).Color, Convert.ToInt32(toleranceSlider.Value), isLivePreview);
                    break;
                case ReplaceMode.ColorRemove:
                    // RemoveBorders takes the tolerance before the target color, unlike
                    // ImageColorReplace.
                    GetImgEdit().RemoveBorders(((SolidColorBrush)fromColorBorder.Background).Color, Convert.ToInt32(toleranceSlider.Value),
                        ((SolidColorBrush)toColorBorder.Background).Color, isLivePreview);
                    break;
            }
        }

        private void buttonReplace_Click(object sender, RoutedEventArgs _)
        {
            // The non-preview call commits the change before the popup closes; Cancel closes it
            // without this call.
            this.replaceColor(false);
            this.GetMainWindow().ShowHideColorPopup(false, 0, 0);
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs _)
        {
            this.GetMainWindow().ShowHideColorPopup(false, 0, 0);
        }
    }
}
