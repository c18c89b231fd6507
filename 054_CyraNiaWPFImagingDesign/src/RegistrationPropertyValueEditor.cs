using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Design.PropertyEditing;
using CyraNia.WPF.AppResources.Dialogs;
using CyraNia.WPF.AppResources.Helpers;
using Application = System.Windows.Application;

namespace CyraNia.WPF.Imaging.Design
{
    /// <summary>
    /// An alternate editing UI which is available from a property
    /// grid using a dialog.
    /// </summary>
    public class RegistrationPropertyValueEditor : DialogPropertyValueEditor
    {
        private EditorResources editorResources = new EditorResources();

        /// <summary/>
        public RegistrationPropertyValueEditor()
        {
            // The template is read by key from the dictionary at that relative resource path; the
            // cast uses "as", so the inline template ends up null if the entry is not a
            // DataTemplate.
            this.InlineEditorTemplate =
                        ((ResourceDictionary)Application.LoadComponent(new System.Uri(@"../Resources/EditorResources.xaml", System.UriKind.RelativeOrAbsolute)))["RegistrationInlineEditorTemplate"] as DataTemplate;
        }

        /// <summary>
        /// Invoked when the value editor needs to invoke a dialog in which to edit
        /// the value.
        /// </summary>
        public override void ShowDialog(PropertyValue propertyValue, IInputElement commandSource)
        {
            var d = new RegistrationDialog(this) { WindowStartupLocation = WindowStartupLocation.CenterScreen };
            // ShowDialog blocks until the dialog closes, so the code read next is whatever the
            // dialog holds at that point.
            d.ShowDialog();
            // The property receives RegistrationCode however the dialog was closed.
            propertyValue.StringValue = d.RegistrationCode;
        }
    }
}
