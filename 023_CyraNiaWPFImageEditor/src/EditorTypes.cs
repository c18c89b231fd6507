using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyraNia.WPF.ImageEditor
{
    // The editor's small types its dialogs, user controls and status bar name (written from their callers).

    /// <summary>The filters ucSingleValuePreview applies.</summary>
    public enum FilterKind
    {
        Contrast, Invert, Smoothing, Brightness, AutoThreshold, GrayScale, Sharpen, Median, BlackWhite,
        BayerDithering, FloydSteinbergDithering, OrderedDithering, EdgeHomogeneity, MeanRemoval, EdgeDetectQuick,
        RandomJitter, Moire, EdgeHorizontal, EdgeVertical, EdgeKirsch, EdgePrewitt, EdgeSobel, CharImprovement,
        EdgeDifference, EdgeEnhance, SwirlFilter, Sphere, TimeWarp, Water, Pixelate, GaussianBlur, AutoCrop, Erode, Dilate
    }

    /// <summary>The filters ucRGBValuePreview applies.</summary>
    public enum FilterMode
    {
        Color,
        Gamma
    }

    /// <summary>The page the status bar's navigation asks for.</summary>
    public enum PageRequest
    {
        PreviousImage,
        NextImage,
        PageNumber
    }

    /// <summary>The file kind the status bar shows.</summary>
    public enum StatusState
    {
        tiff,
        tif
    }

    /// <summary>A row of the application settings' shortcut list.</summary>
    public class ListViewItemData
    {
        public string Shortcut { get; set; }
        public string Event { get; set; }
        public string Icon { get; set; }
    }

    /// <summary>
    /// The mark a dialog shows beside a field whose value is wrong, with the message as its tooltip.
    /// </summary>
    public class ControlAlert : UserControl
    {
        private TextBlock m_Mark = new TextBlock { Text = "!", FontWeight = FontWeights.Bold, Foreground = Brushes.Red, Visibility = Visibility.Collapsed };

        public ControlAlert()
        {
            Content = m_Mark;
        }

        public void ShowControlAlert(string message)
        {
            m_Mark.ToolTip = message;
            m_Mark.Visibility = Visibility.Visible;
        }

        public void ClearControlAlert()
        {
            m_Mark.ToolTip = null;
            m_Mark.Visibility = Visibility.Collapsed;
        }

        public void PlayControlAlertSound()
        {
            System.Media.SystemSounds.Exclamation.Play();
        }

        // The same three steps under the other names the dialogs call: set the message, show the mark, hide it.
        public void SetMessage(string message) { m_Mark.ToolTip = message; }
        public void AlertPopupOpen() { m_Mark.Visibility = Visibility.Visible; }
        public void NotifyFail() { AlertPopupOpen(); }
        public void ShowAlert(string message) { ShowControlAlert(message); }
        public void ShowInfo(string message) { ShowControlAlert(message); }
        public void AlertPopupClose() { ClearControlAlert(); }
        public void CloseAlert() { ClearControlAlert(); }
        public void HideAlert() { ClearControlAlert(); }

        /// <summary>Hides the shown mark after three seconds.</summary>
        public void StartTimer()
        {
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer { Interval = System.TimeSpan.FromSeconds(3) };
            timer.Tick += (sender, e) => { timer.Stop(); ClearControlAlert(); };
            timer.Start();
        }
    }
}

namespace CyraNia.WPF.ImageEditor.Properties
{
    /// <summary>The editor's resource strings its dialogs read by name.</summary>
    internal static class ImageEditorResources
    {
        internal static string Dlg_Enter_Page_Num { get { return "Enter a page number."; } }
        internal static string Dlg_Enter_Move_Page_Num { get { return "Enter the page number to move to."; } }
        internal static string Dlg_BarCodeType_Alert { get { return "Select at least one barcode type."; } }
        internal static string Dlg_BarCodeOrientation_Alert { get { return "Select at least one orientation."; } }
        internal static string Type_All { get { return "All"; } }
        internal static string Horizontal_All { get { return "All"; } }
    }
}

namespace CyraNia.WPF.ImageEditor.InfoManager
{
    // The message types of the activator's SOAP interface, which also stands at the end of ucSingleValuePreview.xaml.cs
    // (its proxy, Reference.cs, stays out with the activator).
    public partial class ActivateFreeLicenseRequest { }
    public partial class ActivateFreeLicenseResponse { }
}
