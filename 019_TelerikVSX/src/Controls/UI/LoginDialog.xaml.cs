using System.Windows;
using Telerik.VSX.WizardEngine.Controls.Models;

namespace Telerik.VSX.Controls.UI
{
    /// <summary>
    /// Interaction logic for LoginDialog.xaml
    /// </summary>
    public partial class LoginDialog : Window
    {
        public LoginDialog()
        {
            this.InitializeComponent();
            this.DataContextChanged += (sender, e) => this.ShowError();
        }

        private LoginDialogViewModel ViewModel
        {
            get { return this.DataContext as LoginDialogViewModel; }
        }

        private void ShowError()
        {
            this.errorText.Visibility = this.ViewModel != null && this.ViewModel.HasError ? Visibility.Visible : Visibility.Collapsed;
        }

        private void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            // The password box does not bind, so its text is handed to the view model here.
            this.ViewModel.Password = this.passwordBox.Password;
            this.ViewModel.Login();
        }
    }
}
