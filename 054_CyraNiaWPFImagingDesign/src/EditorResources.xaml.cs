using System.Windows.Markup;
using Microsoft.Windows.Design.PropertyEditing;

namespace CyraNia.WPF.Imaging.Design
{
    /// <summary>
    /// Interaction logic for EditorResources.xaml
    /// </summary>
    public partial class EditorResources
    {

    }
}
