using System.Windows;

namespace CyraNia.SL.ImageEditor
{
    /// <summary>
    /// The image editor application: its one page is MainPage (the Silverlight host shows it as
    /// the root visual; here a window holds it).
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Window rootVisual = new Window();
            rootVisual.Title = "CyraNia Image Editor";
            rootVisual.Content = new MainPage();
            rootVisual.Show();
        }
    }
}
