using System.Windows;

namespace CyraNia.WPF.ImageEditor
{
    /// <summary>
    /// The editor's application: it starts MainWindow (App.xaml).
    /// </summary>
    public partial class App : Application
    {
    }
}
