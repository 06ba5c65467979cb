using System.ComponentModel;
using System.Windows;

namespace Telerik.VSX.WizardEngine.Controls.Models
{
    /// <summary>
    /// The user name and password a login dialog collects, and whether the last attempt failed.
    /// </summary>
    public class LoginDialogViewModel : INotifyPropertyChanged
    {
        private readonly Window dialog;
        private bool hasError;

        public LoginDialogViewModel(Window dialog)
        {
            this.dialog = dialog;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool HasError
        {
            get
            {
                return this.hasError;
            }
            set
            {
                this.hasError = value;
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("HasError"));
                }
            }
        }

        /// <summary>
        /// Closes the dialog as accepted.
        /// </summary>
        public void Login()
        {
            this.dialog.DialogResult = true;
        }
    }
}
