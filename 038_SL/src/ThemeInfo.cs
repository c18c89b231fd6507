// WPF finds a control's default template in Themes/generic.xaml of its assembly through this attribute
// (Silverlight looks there without it).
[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]
