using System.Windows;

namespace CyraNia.WPF.AppResources.Dialogs
{
    public partial class RegistrationDialog
    {
        private sealed partial class ActivationContext
        {
            /// <summary>
            /// Shows the licence server's answer; a successful activation closes the dialog.
            /// </summary>
            public void ShowResult()
            {
                MessageBox.Show(Owner, Message, "License Management", MessageBoxButton.OK, IsSuccessful ? MessageBoxImage.Information : MessageBoxImage.Warning);
                if (IsSuccessful)
                    Owner.DialogResult = true;
            }
        }
    }
}
