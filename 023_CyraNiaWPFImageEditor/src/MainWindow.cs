namespace CyraNia.WPF.ImageEditor
{
    public partial class MainWindow : System.Windows.Window
    {
        public void ShowHideColorPopup(bool show, double left, double top) { }
        public void ShowPreviewPanel(bool show, double left, double top) { }
        public void RenderFinal(bool show, double left, double top) { }
    }
}
