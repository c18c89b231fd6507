using System.Windows.Markup;

namespace CyraNia.WPF.Imaging.Design
{
    /// <summary>
    /// Interaction logic for EditorResources.xaml
    /// </summary>
    public partial class EditorResources
    {

    }
}
