using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;


namespace CyraNia.WPF.ImageEditor
{
    public sealed partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
        }


        private void Window_Loaded(object sender, RoutedEventArgs _)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            VersionText.Text = "Version " + version.Major.ToString(CultureInfo.InvariantCulture) + "." + version.Minor.ToString(CultureInfo.InvariantCulture) +
                "." + version.Build.ToString(CultureInfo.InvariantCulture) + "." + version.Revision.ToString(CultureInfo.InvariantCulture);
            // The year comes from the local clock at load time.
            CopyrightText.Text = "Copyright " + DateTime.Now.Year.ToString();
        }
    }
}
